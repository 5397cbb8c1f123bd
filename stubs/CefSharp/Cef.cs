// Stand-in for the CefSharp browser library, which no package registry here serves.
// Only the members that ppw calls; see ChromiumWebBrowser.cs for what the browser does.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CefSharp
{
    public static class Cef
    {
        public static void Initialize(CefSettings settings) { }
    }

    public class CefSettings
    {
        public string CachePath;
        public Dictionary<string, string> CefCommandLineArgs = new Dictionary<string, string>();
    }

    public interface IFrame
    {
        bool IsMain { get; }
        Task EvaluateScriptAsync(string script);
    }

    public interface IDownloadHandler
    {
        void OnBeforeDownload(DownloadItem downloadItem, IBeforeDownloadCallback callback);
    }

    public interface IBeforeDownloadCallback
    {
        void Continue(string downloadPath, bool showDialog);
    }

    public class DownloadItem
    {
        public string SuggestedFileName;
    }

    public class TitleChangedEventArgs : EventArgs
    {
        public string Title;
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public IFrame Frame;
        public string Url;
    }

    public class LoadingStateChangedEventArgs : EventArgs { }

    public class StatusMessageEventArgs : EventArgs
    {
        public string Value;
    }
}
