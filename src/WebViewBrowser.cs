/*
 * A WebView2 control whose helpers all go through one DevTools context made on first use: a
 * selector lookup that gives null for a bad selector, address filters registered on CoreWebView2,
 * and a click that climbs from an element to a parent link. The context wraps CoreWebView2 as it
 * is at that first use, so CoreWebView2 must be set before any helper runs.
 */
using Microsoft.Web.WebView2.Core;
using System.Linq;
using System.Threading.Tasks;
using WebView2.DevTools.Dom;

namespace Obsalin.Shared
{
	public class WebViewBrowser : Microsoft.Web.WebView2.WinForms.WebView2
	{
		private WebView2DevToolsContext devToolsContext;

		/// <summary>
		/// Created once and reused for the control's lifetime.
		/// </summary>
		public WebView2DevToolsContext DevToolsContext => devToolsContext ?? (devToolsContext = new WebView2DevToolsContext(CoreWebView2));

		public Task<HtmlElement> FindElementSafe(string selector, bool visibleOnly)
		{
			try
			{
				// With visibleOnly, matches with zero OffsetHeight are passed over; the work is
				// done at once and handed back as a finished task.
				return Task.FromResult(DevToolsContext.PrepareSelector(selector).Elements.FirstOrDefault(x => !visibleOnly || x.OffsetHeight > 0));
			}
			catch (AngleSharp.Dom.DomException)
			{
				// A selector AngleSharp cannot parse yields null rather than an exception.
				return Task.FromResult<HtmlElement>(null);
			}
		}

		public void InitFilterUrl(string[] urls, CoreWebView2WebResourceContext context)
		{
			foreach (var url in urls)
				CoreWebView2.AddWebResourceRequestedFilter("*" + url + "*", context);
		}

		// Clicks the first match, or the nearest of its parents up to parentLevels above it that is a link.
		public bool AllowParentClick(string selector, int parentLevels, int scrollX, int scrollY)
		{
			var element = DevToolsContext.PrepareSelector(selector).Elements.FirstOrDefault();
			// With parentLevels 2 the match, its parent and its grandparent are tried in turn, and
			// climbing stops at the first one with an Href.
			for (int i = 0; i < parentLevels && element != null && element.Href == null; i++)
				element = element.Parent;
			if (element?.Href == null)
				return false;
			// Scrolling targets the selector's first match, not the climbed parent, and then moves
			// by the given offsets before the click.
			DevToolsContext.ScrollTo(selector);
			DevToolsContext.Scroll(scrollX, scrollY);
			DevToolsContext.PrepareElement(element).Click();
			return true;
		}
	}
}
