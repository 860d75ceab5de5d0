// Stand-in for CefSharp.Wpf's ChromiumWebBrowser, the WPF control that hosts Chromium.
// There is no browser engine behind it: Address is kept and reported as the main frame's URL,
// no page is loaded (so LoadingStateChanged never fires and script can't run), and scripts
// evaluate to an empty response.

namespace CefSharp.Wpf
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Controls;

    public class ChromiumWebBrowser : ContentControl, IDisposable
    {
        class MainFrame : IFrame
        {
            readonly ChromiumWebBrowser owner;
            public MainFrame(ChromiumWebBrowser owner) { this.owner = owner; }
            public string Url => owner.Address;
            public void ExecuteJavaScriptAsync(string code, string scriptUrl, int startLine) { }
        }

        readonly MainFrame mainFrame;

        public ChromiumWebBrowser()
        {
            mainFrame = new MainFrame(this);
        }

        public BrowserSettings BrowserSettings { get; } = new BrowserSettings();

        public IDownloadHandler DownloadHandler { get; set; }

        public string Address { get; set; }

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public bool CanExecuteJavascriptInMainFrame => false;

        public IFrame GetMainFrame() => mainFrame;

        public Task<JavascriptResponse> EvaluateScriptAsync(string script)
        {
            return Task.FromResult(new JavascriptResponse());
        }

        /// <summary>There is no engine process to release.</summary>
        public void Dispose()
        {
        }
    }
}
