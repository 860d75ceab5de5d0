// Stand-in for the CefSharp core types (namespace CefSharp) that 002_EvviToControlsWeb calls.
// Chromium can't be had here and no browser engine is rebuilt: these are the called members only.

namespace CefSharp
{
    using System;

    public enum CefState
    {
        Default,
        Enabled,
        Disabled
    }

    /// <summary>Per-browser settings, set before the first page loads.</summary>
    public class BrowserSettings
    {
        public CefState FileAccessFromFileUrls { get; set; }
        public CefState JavascriptOpenWindows { get; set; }
        public CefState Javascript { get; set; }
        public CefState JavascriptCloseWindows { get; set; }
        public CefState JavascriptAccessClipboard { get; set; }
        public CefState UniversalAccessFromFileUrls { get; set; }
        public CefState JavascriptDomPaste { get; set; }
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(bool canReload, bool isLoading)
        {
            CanReload = canReload;
            IsLoading = isLoading;
        }

        public bool CanReload { get; }
        public bool IsLoading { get; }
    }

    /// <summary>The result of a script run in a page.</summary>
    public class JavascriptResponse
    {
        public object Result { get; set; }
    }

    public interface IBrowser
    {
    }

    public interface IFrame
    {
        string Url { get; }
        void ExecuteJavaScriptAsync(string code, string scriptUrl, int startLine);
    }

    public class DownloadItem
    {
        public string SuggestedFileName { get; set; }
    }

    public interface IBeforeDownloadCallback : IDisposable
    {
        bool IsDisposed { get; }
        void Continue(string downloadPath, bool showDialog);
    }

    public interface IDownloadItemCallback : IDisposable
    {
    }

    /// <summary>Told of each download the page starts and of its progress.</summary>
    public interface IDownloadHandler
    {
        void OnBeforeDownload(IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback);
        void OnDownloadUpdated(IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback);
    }
}
