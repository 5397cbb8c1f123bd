using CefSharp;
using System;

namespace ppw
{
    // Saves the files that the web app sends in the user's Downloads folder, without a dialog.
    public class DownloadHandler : IDownloadHandler
    {
        public void OnBeforeDownload(DownloadItem downloadItem, IBeforeDownloadCallback callback)
        {
            var path = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + @"\Downloads\" + downloadItem.SuggestedFileName;
            callback.Continue(path, false);
        }
    }
}
