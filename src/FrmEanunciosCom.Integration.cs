/*
 * Scrapes ad listings from the page loaded in the WebView and fills the session's target list and
 * the result grid, then opens listings one at a time to read a phone value and save it. GetList
 * stores each new listing in Session.Targets, Session.ListIds, Result.GridView and Result.lstAd.
 * GetDetail depends on that order: it reads the grid row and finds the matching element in lstAd.
 * ScrollAndNextPage calls GetList and moves to the next page when a page yields fewer than 20
 * items. The rest maps category labels to ids, shows a waiting indicator, logs and applies
 * translated texts.
 */
using AngleSharp;
using AngleSharp.Dom;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmEanunciosCom : FrmWithCallBack
    {

        /// <summary>
        /// Matching is exact and case-sensitive; any label not listed, including null, falls
        /// through the switch and yields an empty string.
        /// </summary>
        private string GetCategoryId(string Category)
        {
            String result = "";
            switch (Category)
            {
                case "Mobil":
                    result = "214";
                    break;
                case "Handphone":
                    result = "217";
                    break;
                case "Mobil bekas":
                    result = "213";
                    break;
                case "SUV & MPV":
                    result = "189";
                    break;
                case "City car":
                    result = "216";
                    break;
                case "Hybrid":
                    result = "199";
                    break;
                case "Hatchback":
                    result = "190";
                    break;
                case "Sedan":
                    result = "192";
                    break;
                case "Van":
                    result = "193";
                    break;
                case "Crossover":
                    result = "196";
                    break;
                case "Coupé":
                    result = "195";
                    break;
                case "Truk":
                    result = "197";
                    break;
                case "Roadster":
                    result = "191";
                    break;
                case "Sport":
                    result = "198";
                    break;
                case "Bus":
                    result = "194";
                    break;
            }
            return result;
        }

        public void ShowWaiting(int inSecond)
        {
            // Invoke runs the update on the UI thread, so this may be called from background work.
            this.Invoke(new Action(() =>
            {
                Waiting.Visible = true;
                // The timer interval is in milliseconds; Math.Max keeps it at least 1, so zero or
                // negative seconds give a 1 ms interval.
                TimerWaiting.Interval = Math.Max(1, inSecond * 1000);
                TimerWaiting.Start();
            }));
        }

        public void AddLog(string Message, string Category = "Info", bool AddToDebug = true)
        {
            // When no log panel is attached, the message is silently dropped.
            if (this.Log != null)
                this.Log.AddData(ToolName, Message, Category, AddToDebug);
        }

        public void TranslateForm()
        {
            var CurrentConfig = Sunny.UI.BaseConfig<FormTexts>.Current;
            LblCategory.Text = CurrentConfig.Category;
            LblLimitResults.Text = CurrentConfig.LimitResults;
            LblData.Text = CurrentConfig.Data;
            LblSaveToList.Text = CurrentConfig.SaveToList;
            LblOptions.Text = CurrentConfig.Options;
            IsDebug.Text = CurrentConfig.IsDebug;
            IsLoadImages.Text = CurrentConfig.IsLoadImages;
            BtnProses.Text = CurrentConfig.Start;
            BtnContinue.Text = CurrentConfig.Continue;
            BtnExportToExcel.Text = CurrentConfig.ExportToExcel;
            BtnOtherOptions.Text = CurrentConfig.OtherOptions;
            BtnActions.Text = CurrentConfig.Actions;
            this.MnClearCache.Text = CurrentConfig.ClearCache;
            this.MnTest.Text = CurrentConfig.Test;
            this.TabProcess.Text = CurrentConfig.Process;
            this.TabResult.Text = CurrentConfig.Results;
            this.TabLogs.Text = CurrentConfig.Logs;
            // The log and result panels translate their own texts, and only when they exist.
            if (this.Log != null)
                this.Log.Translate();
            if (this.Result != null)
                this.Result.Translate();
        }

        /// <summary>
        /// Being async void, callers cannot await this or catch its exceptions; Task.Delay(1) makes
        /// the rest run after the caller's code continues.
        /// </summary>
        public async void ScrollAndNextPage()
        {
            await Task.Delay(1);
            var scrolledToEnd = this.WebView.DevToolsContext.PrepareSelector("html").Scroll().ScrolledToEnd;
            this.WebView.DevToolsContext.Scroll(0, 300);
            var list = await this.GetList();
            // The count is of all items on the page, not only new ones, so a full page of 20 or
            // more skips paging.
            if (list.Count < 20)
            {
                // If the next-page button cannot be clicked, scrolledToEnd is forced true so the
                // loop below only waits.
                if (this.WebView.AllowParentClick("#right-actions .btn-pagination.pag-next", 10, 0, 100))
                    scrolledToEnd = this.WebView.DevToolsContext.PrepareSelector("html").Scroll().ScrolledToEnd;
                else
                    scrolledToEnd = true;

                this.WebView.DevToolsContext.ScrollTo("#right-actions");

                // Twenty passes of 300 ms give the new page about six seconds, scrolling 300 px
                // per pass while not at the end.
                for (int i = 0; i < 20; i++)
                {
                    if (!scrolledToEnd)
                        this.WebView.DevToolsContext.Scroll(0, 300);
                    await Task.Delay(300);
                }
            }
        }

        public async Task<List<WebView2.DevTools.Dom.HtmlElement>> GetList()
        {
            // Polls on a thread-pool thread every millisecond and leaves the loop only once the
            // listing selector reports it is ready.
            await Task.Run(async () =>
            {
                while (true)
                {
                    await Task.Delay(1);
                    if (this.WebView.DevToolsContext.PrepareSelector("#virtualScroll .singleItem").AllowAction())
                        break;
                }
            });
            var ads = WebView.DevToolsContext.PrepareSelector("#virtualScroll .singleItem").Asset().QuerySelectorAll(".singleItem").ToList();
            foreach (var ad in ads)
            {
                var link = ad.Query(".detailsLink");
                // Items are skipped once the target limit is reached or when their link was
                // already collected, so ListIds removes duplicates across pages.
                if (Session.Targets.Count >= Session.TargetLimit || Session.ListIds.Contains(link.Href))
                    continue;
                var title = link.TextContent.Trim();
                Session.ListIds.Add(link.Href);
                Session.Targets.Add(new LeadTarget { Url = link.Href, Title = title, Category = Session.Category, Page = Session.Page });
                // Column order matters: GetDetail reads the title from cell 1 and the link from
                // cell 6. The first cell is the 1-based target count.
                Result.GridView.Rows.Add(Session.Targets.Count, title, Session.Category, Session.Page, Session.ScrollKe, DateTime.Now, link.Href);
                // The element is kept so GetDetail can click it later without querying the page
                // again.
                Result.lstAd.Add(ad);
            }
            // Returns every item found, ordered from the lowest on the page upward.
            return ads.OrderByDescending(x => x.OffsetTop).ToList();
        }

        public async void GetDetail()
        {
            // IsGettingDetail stops overlapping runs, because this async void method can be
            // triggered again while it is still awaiting.
            if (this.Result.GridView.Rows.Count == 0 || IsGettingDetail)
            {
                return;
            }
            IsGettingDetail = true;
            try
            {
                // Uses the selected row if there is one, otherwise the first row.
                var row = this.Result.GridView.SelectedRows.Count > 0 ? this.Result.GridView.SelectedRows[0] : this.Result.GridView.Rows[0];
                string Url = row.Cells[6].Value.tryAsString();
                string Car = row.Cells[1].Value.tryAsString();
                // First throws when no rendered stored element has this link; the catch below then
                // logs the error and stops the scrape.
                var element = this.Result.lstAd.First(x => x.OffsetHeight > 0 && x.Query(".detailsLink").Href == Url).Query(".detailsLink");
                this.WebView.DevToolsContext.PrepareElement(element).Click();
                // A fixed one-second wait lets the detail view load before its HTML is read.
                await Task.Delay(1000);
                var currentSource = await this.WebView.DevToolsContext.GetContentAsync();
                // AngleSharp parses a snapshot of the HTML so it can be queried offline.
                var document = await BrowsingContext.New().OpenAsync(req => req.Content(currentSource));
                string location = this.WebView.DevToolsContext.Location;
                // Phone is null when the page has no phone element, and it is saved as null.
                string Phone = document.QuerySelector(".js-phone-value")?.TextContent;
                // Picks the DevTools target whose URL matches the current location and closes it.
                long detailTab = await this.WebView.DevToolsContext.QueryTargets().Next().Isolate(x => x.Url.Equals(location)).Next().GetTargetIdAsync();
                this.WebView.CoreWebView2.CloseDevToolsProtocolTarget(detailTab);
                SaveToMysql(Url, Car, Phone);
                // Removing the processed row makes the next call pick the next listing.
                this.Result.GridView.Rows.Remove(row);
                AdvanceProgress();
            }
            catch (Exception ex)
            {
                AddLog(ex.Message, "Error", true);
                StopScrape();
            }
            // This runs after both success and failure, so a later call can start again.
            IsGettingDetail = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
