// Stand-in for Microsoft.Web.WebView2 (Core and WinForms): CoreWebView2 only comes from the Edge
// WebView2 runtime, which cannot run here. This control fetches http and file pages, parses them with
// AngleSharp and keeps one target per opened page; no rendering, no script. An address that matches
// an added filter is refused.
using AngleSharp;
using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2WebResourceContext { All }

    public class CoreWebView2Target
    {
        public long Id;
        public string Url;
        public IDocument Document;
        public Task Loading = Task.FromResult(0);
    }

    public class CoreWebView2
    {
        public readonly List<CoreWebView2Target> Targets = new List<CoreWebView2Target> { new CoreWebView2Target { Id = 1 } };
        private readonly List<Regex> filters = new List<Regex>();
        private long lastId = 1;

        public event EventHandler NavigationCompleted;

        /// <summary>
        /// In WebView2 a filter only makes matching requests raise WebResourceRequested and blocks
        /// nothing by itself; here a matching address is never loaded.
        /// </summary>
        public void AddWebResourceRequestedFilter(string uri, CoreWebView2WebResourceContext context)
        {
            filters.Add(new Regex("^" + Regex.Escape(uri).Replace(@"\*", ".*") + "$"));
        }

        public void Navigate(string uri)
        {
            Targets[0].Loading = Load(Targets[0], uri);
        }

        public void OpenTarget(string uri)
        {
            var target = new CoreWebView2Target { Id = ++lastId };
            Targets.Add(target);
            target.Loading = Load(target, uri);
        }

        public void CloseDevToolsProtocolTarget(long id)
        {
            Targets.RemoveAll(t => t.Id == id);
        }

        private async Task Load(CoreWebView2Target target, string uri)
        {
            // The real Navigate takes only absolute URIs and throws on others; this one turns a
            // relative path into a file address.
            var address = Uri.TryCreate(uri, UriKind.Absolute, out var absolute) ? absolute : new Uri(Path.GetFullPath(uri));
            if (filters.Any(f => f.IsMatch(address.AbsoluteUri)))
                return;
            var html = address.IsFile ? File.ReadAllText(address.LocalPath) : await new WebClient().DownloadStringTaskAsync(address);
            target.Document = await BrowsingContext.New().OpenAsync(r => r.Content(html).Address(address.AbsoluteUri));
            target.Url = address.AbsoluteUri;
            if (target == Targets[0])
                NavigationCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : System.Windows.Forms.Control
    {
        public Core.CoreWebView2 CoreWebView2 { get; private set; }

        public Task EnsureCoreWebView2Async()
        {
            CoreWebView2 = CoreWebView2 ?? new Core.CoreWebView2();
            return Task.FromResult(0);
        }
    }
}
