// Stand-in for WebView2.DevTools.Dom (not served here): the DevTools context and HtmlElement over the
// targets of the WebView2 stand-in, with just the members that the window calls. There is no layout:
// an element's offset is its place in its document, a hidden element has no height, and the view's
// scroll position counts elements. The context works on the last opened target.
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using Microsoft.Web.WebView2.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace WebView2.DevTools.Dom
{
    public class WebView2DevToolsContext
    {
        private readonly CoreWebView2 core;
        internal int ScrollY;

        public WebView2DevToolsContext(CoreWebView2 core)
        {
            this.core = core;
        }

        private CoreWebView2Target Current => core.Targets.Last();

        public string Location => Current.Url;

        public async Task<string> GetContentAsync()
        {
            await Current.Loading;
            return Current.Document.DocumentElement.OuterHtml;
        }

        public Selection PrepareSelector(string selector)
        {
            var document = Current.Document;
            return new Selection(this, document == null ? new List<HtmlElement>() : document.QuerySelectorAll(selector).Select(e => new HtmlElement(e, this)).ToList());
        }

        public Selection PrepareElement(HtmlElement element) => new Selection(this, new List<HtmlElement> { element });

        public void Scroll(int x, int y) => ScrollY += y;

        public void ScrollTo(string selector) => ScrollY = PrepareSelector(selector).Elements.Select(e => e.OffsetTop).FirstOrDefault();

        public TargetQuery QueryTargets() => new TargetQuery(core.Targets.ToList());

        internal void Click(HtmlElement element)
        {
            if (!(element.Element is IHtmlAnchorElement link))
                return;
            if (link.Target == "_blank")
                core.OpenTarget(link.Href);
            else
                core.Navigate(link.Href);
        }
    }

    public class Selection
    {
        private readonly WebView2DevToolsContext context;
        public readonly List<HtmlElement> Elements;

        public Selection(WebView2DevToolsContext context, List<HtmlElement> elements)
        {
            this.context = context;
            Elements = elements;
        }

        public bool AllowAction() => Elements.Count > 0;

        public HtmlElement Asset() => Elements.FirstOrDefault()?.Parent;

        public void Click() => Elements.ForEach(context.Click);

        public Selection Scroll()
        {
            var last = Elements.FirstOrDefault()?.Element.QuerySelectorAll("*").LastOrDefault();
            if (last != null)
                context.ScrollY = new HtmlElement(last, context).OffsetTop;
            return this;
        }

        public bool ScrolledToEnd => Elements.Count > 0 && context.ScrollY >= Elements[0].Element.Owner.All.Length - 1;
    }

    public class HtmlElement
    {
        internal readonly IElement Element;
        private readonly WebView2DevToolsContext context;

        public HtmlElement(IElement element, WebView2DevToolsContext context)
        {
            Element = element;
            this.context = context;
        }

        public int OffsetTop => Element.Owner.All.ToList().IndexOf(Element);

        public int OffsetHeight => Element.HasAttribute("hidden") ? 0 : 1;

        public string Href => (Element as IHtmlAnchorElement)?.Href;

        public string TextContent => Element.TextContent;

        public HtmlElement Parent => Element.ParentElement == null ? null : new HtmlElement(Element.ParentElement, context);

        public HtmlElement Query(string selector)
        {
            var found = Element.QuerySelector(selector);
            return found == null ? null : new HtmlElement(found, context);
        }

        public IEnumerable<HtmlElement> QuerySelectorAll(string selector) => Element.QuerySelectorAll(selector).Select(e => new HtmlElement(e, context));

        public Task ScrollIntoViewIfNeededAsync()
        {
            context.ScrollY = OffsetTop;
            return Task.FromResult(0);
        }

        // There is no script engine here: the function is not run.
        public Task EvaluateFunctionAsync(string function) => Task.FromResult(0);
    }

    public class TargetQuery
    {
        private readonly List<CoreWebView2Target> targets;
        private int index = -1;

        public TargetQuery(List<CoreWebView2Target> targets)
        {
            this.targets = targets;
        }

        public TargetQuery Next()
        {
            index++;
            return this;
        }

        public TargetQuery Isolate(Func<CoreWebView2Target, bool> match) => new TargetQuery(targets.Skip(index).Where(match).ToList());

        public Task<long> GetTargetIdAsync() => Task.FromResult(targets[index].Id);
    }
}
