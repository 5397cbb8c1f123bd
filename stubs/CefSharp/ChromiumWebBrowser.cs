// Stand-in for CefSharp's WinForms browser control. It runs no JavaScript and renders no HTML:
// Load fetches the address over HTTP once the control's window exists and raises the browser's
// events; a response marked as an attachment goes to the DownloadHandler instead. Scripts and the
// keys typed into the control are recorded, and it paints the address, the title and a dot a key.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IFrame
    {
        string pending, html = "", title = "";
        public readonly List<string> Scripts = new List<string>();
        public string Typed = "";

        public bool ActivateBrowserOnCreation { get; set; }
        public string Address { get; private set; }
        public IDownloadHandler DownloadHandler { get; set; }
        public bool IsMain => true;

        public event EventHandler<TitleChangedEventArgs> TitleChanged;
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        public event EventHandler<StatusMessageEventArgs> StatusMessage;

        public ChromiumWebBrowser()
        {
            SetStyle(ControlStyles.Selectable, true);
        }

        /// <summary>
        /// Fetches the address with HttpWebRequest and renders nothing, unlike CefSharp, which
        /// loads the page in Chromium.
        /// </summary>
        public void Load(string url)
        {
            pending = url;
            if (IsHandleCreated)
                Task.Run(() => Fetch());
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (pending != null)
                Task.Run(() => Fetch());
        }

        void Fetch()
        {
            var url = pending;
            try
            {
                // The browser's own connections, apart from those that the program opens through .NET
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.ConnectionGroupName = "browser";
                var data = new MemoryStream();
                string disposition;
                using (var response = request.GetResponse())
                {
                    response.GetResponseStream().CopyTo(data);
                    disposition = response.Headers["Content-Disposition"] ?? "";
                }
                if (disposition.StartsWith("attachment"))
                {
                    var name = Regex.Match(disposition, "filename=\"?([^\";]+)").Groups[1].Value;
                    DownloadHandler.OnBeforeDownload(new DownloadItem { SuggestedFileName = name }, new Download { Data = data.ToArray() });
                    return;
                }
                html = Encoding.UTF8.GetString(data.ToArray());
                Address = url;
                LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs());
                title = Regex.Match(html, "<title>(.*?)</title>").Groups[1].Value;
                TitleChanged?.Invoke(this, new TitleChangedEventArgs { Title = title });
                FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs { Frame = this, Url = url });
                LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs());
                BeginInvoke(new Action(Invalidate));
            }
            catch (Exception ex)
            {
                Console.WriteLine(url + ": " + ex.Message);
            }
        }

        public Task<string> GetSourceAsync() => Task.FromResult(html);

        public IFrame GetMainFrame() => this;

        /// <summary>
        /// This stub only records the script and returns a finished task, where CefSharp runs it in
        /// the frame and returns its result.
        /// </summary>
        public Task EvaluateScriptAsync(string script)
        {
            lock (Scripts)
                Scripts.Add(script);
            return Task.FromResult(0);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            Typed += e.KeyChar;
            Invalidate();
            base.OnKeyPress(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawString(Address + "\n" + title + "\n" + new string('\u2022', Typed.Length), Font, Brushes.Black, 90, 10);
        }

        class Download : IBeforeDownloadCallback
        {
            public byte[] Data;
            /// <summary>
            /// Writes the whole body at once and ignores showDialog, where CefSharp shows a save
            /// dialog when it is true.
            /// </summary>
            public void Continue(string downloadPath, bool showDialog) => File.WriteAllBytes(downloadPath, Data);
        }
    }
}
