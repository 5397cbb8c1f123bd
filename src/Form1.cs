/*
 * Hosts a Chromium browser that opens a web login page, then fills in the password by simulated
 * keystrokes. The constructor initializes CEF, merges saved settings, config values and
 * command-line arguments into the fields, loads BuildUrl and starts two thread-pool tasks: a
 * version check that can download and run an installer, and a report carrying the settings and the
 * Windows account name. After each main-frame load the page source is scanned for the username and
 * password input ids, and AutoLogin focuses the password field and arms a one-shot timer whose
 * tick types the password and Enter. The settings icon appears only while the page title contains
 * "Login".
 */
using CefSharp.WinForms;
using CefSharp;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace ppw
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Current connection values; they are filled in the constructor and may be replaced by
        /// picSettings_Click, and BuildUrl and LogVersion read them at the moment they run.
        /// </summary>
        string Username = "";
        string Password = "";
        string Start = "";
        string UserNameId = "";
        string PasswordId = "";
        string CMP = "";
        string PL = "";
        string LANG = "";
        string URL = "";
        /// <summary>
        /// Counts AutoLogin attempts and is never reset, so after three attempts (values 0, 1 and 2
        /// pass the check) automatic login stops for the life of the form.
        /// </summary>
        int LoginCount = 0;
        /// <summary>
        /// Download progress window; created on the UI thread when an update download starts and
        /// set back to null when the download completes.
        /// </summary>
        private frmProgress progress;
        /// <summary>
        /// One-shot timer: AutoLogin starts it and the tick handler disables it, which leaves the
        /// page 300 ms after the focus script before keys are sent.
        /// </summary>
        private System.Windows.Forms.Timer tmrUserName = new System.Windows.Forms.Timer();

        /// <summary>
        /// Appends CMP, USER, PL and LANG as URL-encoded query parameters to URL, and START only
        /// when Start is non-empty; "?" is added directly, so URL is used as a bare base address.
        /// Example: URL "base/app", CMP "A B", Username "u", PL "", LANG "en" gives
        /// "base/app?CMP=A+B&amp;USER=u&amp;PL=&amp;LANG=en".
        /// </summary>
        private string BuildUrl()
        {
            var url = URL + "?CMP=" + WebUtility.UrlEncode(CMP) + "&USER=" + WebUtility.UrlEncode(Username) + "&PL=" + WebUtility.UrlEncode(PL) + "&LANG=" + WebUtility.UrlEncode(LANG);
            if (!string.IsNullOrEmpty(Start))
                url = url + "&START=" + WebUtility.UrlEncode(Start);
            return url;
        }

        public Form1(string[] args)
        {
            // CEF is initialized before InitializeComponent creates the browser control, so these
            // settings apply instead of defaults; the cache under local application data, with
            // session cookies persisted, keeps the web session across runs.
            CefSettings settings = new CefSettings();
            settings.CachePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\CEF";
            settings.CefCommandLineArgs.Add("persist_session_cookies", "1");
            CefSharp.Cef.Initialize(settings);

            InitializeComponent();
            // Precedence: saved user settings first, then application config values for a missing
            // URL or CMP and for PL and LANG, and finally command-line arguments override them
            // all.
            Username = Settings.Username;
            Password = Settings.Password;
            Start = Settings.Start;
            URL = Settings.Url;
            CMP = Settings.Cmp;
            PL = ReadSettingString("PL");
            LANG = ReadSettingString("LANG");

            // An empty saved URL falls back to the config key URL, but CMP falls back only when it
            // is null, so an empty saved CMP stays empty.
            if (URL == string.Empty)
                URL = ReadSettingString("URL");
            if (URL == null)
                URL = ReadSettingString("URL");
            if (CMP == null)
                CMP = ReadSettingString("CMP");

            // Each argument is key=value with a case-insensitive key; the value keeps its case and
            // everything after the key's "=". Example: "LANG=en" sets LANG to "en". A later
            // duplicate overrides an earlier one.
            foreach (string arg in args)
            {
                if (arg.ToLower().StartsWith("cmp="))
                {
                    CMP = arg.Substring(4);
                }
                if (arg.ToLower().StartsWith("lang="))
                {
                    LANG = arg.Substring(5);
                }
                if (arg.ToLower().StartsWith("pl="))
                {
                    PL = arg.Substring(3);
                }
                if (arg.ToLower().StartsWith("url="))
                {
                    URL = arg.Substring(4);
                }
                if (arg.ToLower().StartsWith("start="))
                {
                    Start = arg.Substring(6);
                }

            }
            // Navigation starts with the merged values; the browser's load events then drive the
            // login steps.
            chromiumWebBrowser1.Load(BuildUrl());
            tmrUserName.Interval = 300;
            tmrUserName.Tick += TmrUserName_Tick;
            chromiumWebBrowser1.DownloadHandler = new DownloadHandler();
            //Kolla version
            Task.Factory.StartNew(() => ShowVersion());
            // The version check and this report run on thread-pool threads, so their network calls
            // do not block the form; ShowVersion uses Invoke for its UI work.
            Task.Factory.StartNew(() => LogVersion());
        }
        /// <summary>
        /// Raised on a CEF thread, not the UI thread, for each frame that finishes loading. For the
        /// main frame it reads the page source and takes the ids of the inputs marked data-id 11
        /// and 12 into UserNameId and PasswordId; if either marker is missing it stops and
        /// AutoLogin is not called. Other frames only have their source written to the console.
        /// </summary>
        private void chromiumWebBrowser1_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {

            var chromiumWebBrowser1 = sender as ChromiumWebBrowser;

            Console.WriteLine("chromiumWebBrowser1_FrameLoadEnd");
            Console.WriteLine(chromiumWebBrowser1.Address.ToString());

            // Check to see if loaded frame is the main frame (aka top) and not an iframe
            if (e.Frame.IsMain)
            {
                chromiumWebBrowser1.GetSourceAsync().ContinueWith(taskHtml =>
                {
                    try
                    {
                        var html = taskHtml.Result;
                        // The window starts at max(pos-60,0) and is min(pos,60) characters long,
                        // so it always ends just before the marker; the id is the text between
                        // "<input id=\"" (11 characters) and the next quote. Example: "<input
                        // id=\"user1\" data-id=\"11\"" yields "user1".
                        int pos = html.IndexOf("data-id=\"11\"");
                        if (pos < 0)
                            return;
                        string htmlpart = html.Substring(Math.Max(pos - 60, 0), Math.Min(pos, 60));
                        pos = htmlpart.IndexOf("<input id=\"");
                        htmlpart = htmlpart.Substring(pos + 11);
                        pos = htmlpart.IndexOf("\"");
                        htmlpart = htmlpart.Substring(0, pos);
                        UserNameId = htmlpart;

                        pos = html.IndexOf("data-id=\"12\"");
                        if (pos < 0)
                            return;
                        htmlpart = html.Substring(Math.Max(pos - 60, 0), Math.Min(pos, 60));
                        pos = htmlpart.IndexOf("<input id=\"");
                        htmlpart = htmlpart.Substring(pos + 11);
                        pos = htmlpart.IndexOf("\"");
                        htmlpart = htmlpart.Substring(0, pos);
                        PasswordId = htmlpart;

                        // Login is attempted only on pages whose address begins with the
                        // configured URL, so the password is not typed into other sites.
                        if (e.Url.StartsWith(URL))
                        {
                            AutoLogin();            
                        }
                    } catch (Exception ex)
                    {
                        // Failures from the source task or from the string parsing are shown to
                        // the user in a message box.
                        MessageBox.Show(ex.Message);
                    }

                });
            }
            else
            {
                chromiumWebBrowser1.GetSourceAsync().ContinueWith(taskHtml =>
                {
                    try
                    {
                        var html = taskHtml.Result;
                        Console.WriteLine(html);

                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }


                });
            }
        }

        /// <summary>
        /// Called from the FrameLoadEnd continuation, off the UI thread. It focuses the password
        /// input by id, then starts the timer through Invoke so its ticks arrive on the UI thread.
        /// It does nothing once LoginCount exceeds 2, so at most three attempts are made.
        /// </summary>
        private void AutoLogin()
        {
            if (LoginCount > 2)
                return;
            IFrame frame = chromiumWebBrowser1.GetMainFrame();
            var javascript = "document.getElementById(\"" + PasswordId + "\").focus();";
            frame.EvaluateScriptAsync(javascript);
            this.Invoke(new Action(() =>
            {
                tmrUserName.Enabled = true;
                tmrUserName.Start();
            }));
            LoginCount++;
        }

        /// <summary>
        /// Refocuses the browser control and the password input, then types the password and Enter
        /// as keystrokes into the focused window. Nothing is typed unless both Password and
        /// Username are non-empty. The timer is disabled after one tick.
        /// </summary>
        private void TmrUserName_Tick(object sender, EventArgs e)
        {
            this.Invoke(new Action(() =>
            {
                IFrame frame = chromiumWebBrowser1.GetMainFrame();
                chromiumWebBrowser1.Focus();
                var javascript = "document.getElementById(\"" + PasswordId + "\").focus();";
                frame.EvaluateScriptAsync(javascript);


                if (!string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(Username))
                {
                    // SendKeys treats + ^ % ~ ( ) { } [ ] as special, so each one is wrapped in
                    // braces to be typed literally; for example "a+b" is sent as "a{+}b".
                    SendKeys.Send(Regex.Replace(Password, "[+^%~(){}[\\]]", "{$0}"));
                    SendKeys.Send("{ENTER}");
                }
            }));
            tmrUserName.Enabled = false;
        }

        readonly System.Configuration.AppSettingsReader appSettingsReader = new System.Configuration.AppSettingsReader();
        /// <summary>
        /// Installer path shared between ShowVersion and Client_DownloadFileCompleted.
        /// </summary>
        string targetPath = string.Empty;

        /// <summary>
        /// Returns the appSettings value for key, or an empty string when the key is missing or the
        /// read fails; the error goes to the console instead of being thrown.
        /// </summary>
        private string ReadSettingString(string key)
        {
            string result = string.Empty;
            try
            {
                result = (string)(appSettingsReader.GetValue(key, typeof(string)));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return result;
        }

        private void chromiumWebBrowser1_StatusMessage(object sender, StatusMessageEventArgs e)
        {
            Console.WriteLine(e.Value.ToString());
        }

        private void picClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Raised off the UI thread, hence the Invoke; the settings icon is visible only while the
        /// title contains "Login", compared case-sensitively.
        /// </summary>
        private void chromiumWebBrowser1_TitleChanged(object sender, TitleChangedEventArgs e)
        {
            Console.WriteLine(e.ToString());
            this.Invoke(new Action(() => {
                picSettings.Visible = e.Title.Contains("Login");
            }));
        }

        private void chromiumWebBrowser1_Click(object sender, EventArgs e)
        {

        }
        
        /// <summary>
        /// Opens the settings dialog filled with the current values. On OK it updates the fields
        /// and the persisted settings, saves them to disk and reloads the page with the new URL. PL
        /// and LANG are not edited here and keep their values.
        /// </summary>
        private void picSettings_Click(object sender, EventArgs e)
        {
            var xForm = new frmSettings();
            xForm.txtUser.Text = Username;
            xForm.txtPassword.Text = Password;
            xForm.txtStart.Text = Start;
            xForm.txtUrl.Text = URL;
            xForm.txtCmp.Text = CMP;
            if (xForm.ShowDialog()== DialogResult.OK)
            {
                Username = xForm.txtUser.Text;
                Password = xForm.txtPassword.Text;
                Start = xForm.txtStart.Text;
                URL = xForm.txtUrl.Text;
                CMP = xForm.txtCmp.Text;
                Settings.Username = Username;
                Settings.Password = Password;
                Settings.Start = Start;
                Settings.Url = URL;
                Settings.Cmp = CMP;
                Settings.Save();
                this.chromiumWebBrowser1.Load(BuildUrl());
            }
        }

        void ShowVersion()
        {
            var bNew = false;
            var ver = Version.LoadContent();
            var ver1 = Assembly.GetExecutingAssembly().GetName().Version;
            var xparts = ver1.ToString().Split('.');
            var myver = (xparts[0].PadLeft(2, '0') +
                        xparts[1].PadLeft(2, '0') +
                        xparts[2].PadLeft(2, '0'));
            if (myver.CompareTo(ver.Number) < 0)
            {
                bNew = true;
            }


            if (bNew == true)
                using (WebClient client = new WebClient())
                {
                    // Any earlier file at this path is deleted first, so the download writes a
                    // fresh copy.
                    targetPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    targetPath = targetPath + @"\Downloads\SetupGartaLin.exe";
                    if (File.Exists(targetPath))
                    {
                        File.Delete(targetPath);
                    }
                    // The progress window and the download are started on the UI thread;
                    // DownloadFileAsync returns at once, and the progress and completion events
                    // report back later.
                    this.Invoke(new Action(() =>
                    {
                        progress = new frmProgress();
                        progress.Show();
                        progress.BringToFront();
                        progress.TopLevel = true;
                        progress.TopMost = true;
                        progress.SetTargetFileName(targetPath);

                        client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Client_DownloadFileCompleted);
                        client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(Client_DownloadProgressChanged);
                        Uri uri = new Uri(ver.Link);
                        client.DownloadFileAsync(uri, targetPath);
                    }));

                }

        }

        /// <summary>
        /// On cancellation or error, the partial file is removed and the progress window closed. On
        /// success, the downloaded installer is started and the application exits.
        /// </summary>
        private void Client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Cancelled || e.Error != null)
            {
                if (File.Exists(targetPath))
                {
                    File.Delete(targetPath);
                }
                if (this.progress != null)
                {
                    this.progress.Close();
                    this.progress = null;
                }
                return;
            }
            var proc = new Process
            {
                StartInfo = new ProcessStartInfo(targetPath)
            };
            proc.Start();
            this.progress.Close();
            this.progress = null;
            Application.Exit();
        }

        /// <summary>
        /// Forwards the byte counts to the progress window; TotalBytesToReceive is -1 when the
        /// server sends no length.
        /// </summary>
        private void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (progress != null)
                this.Invoke(new Action(() =>
                {
                    progress.SetProgress(e.BytesReceived, e.TotalBytesToReceive);
                }));

        }

        public void LogVersion()
        {
            var myuri = ReadSettingString("UPDATEURL") + "kontroll.php?";
            myuri = myuri + WebUtility.UrlEncode(URL) + "&CMP=" + WebUtility.UrlEncode(CMP) + "&USER=" + WebUtility.UrlEncode(Username) + "&PL=" + WebUtility.UrlEncode(PL) + "&LANG=" + WebUtility.UrlEncode(LANG);
            var identity = WindowsIdentity.GetCurrent();
            var username = identity.Name;
            myuri = myuri + "&username=" + WebUtility.UrlEncode(username);

            try
            {
                using (var client = new WebClient())
                using (var reader = new StreamReader(client.OpenRead(myuri)))
                    reader.ReadToEnd();
            } catch
            {

            }
        }

        /// <summary>
        /// Writes the current address to the console on each loading-state change and does nothing
        /// else.
        /// </summary>
        private void chromiumWebBrowser1_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            var chromiumWebBrowser1 = sender as ChromiumWebBrowser;

            Console.WriteLine("chromiumWebBrowser1_LoadingStateChanged");
            Console.WriteLine(chromiumWebBrowser1.Address.ToString());
        }
    }

}
