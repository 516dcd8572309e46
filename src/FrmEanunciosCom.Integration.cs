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
            this.Invoke(new Action(() =>
            {
                uiProgress.ShowWaiting(this.Handle);

                uiProgress.Refresh();
            }));
        }

        public void AddLog(string Message, string Category = "Info", bool AddToDebug = true)
        {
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
            if (this.Log != null)
                this.Log.Translate();
            if (this.Result != null)
                this.Result.Translate();
        }

        public async void ScrollAndNextPage()
        {
            await Task.Delay(1);
            var handleScroll = this.WebView.DevToolsContext.PrepareSelector("html").Scroll().ScrolledToEnd;
            this.WebView.DevToolsContext.Scroll(0, 300);
            var list = await this.GetList();
            if (list.Count < 20)
            {
                if (this.WebView.AllowParentClick("#right-actions .btn-pagination.pag-next", 10, 0, 100))
                    handleScroll = this.WebView.DevToolsContext.PrepareSelector("html").Scroll().ScrolledToEnd;
                else
                    handleScroll = true;

                this.WebView.DevToolsContext.ScrollTo("#right-actions");

                for (int i = 0; i < 20; i++)
                {
                    if (!handleScroll)
                        this.WebView.DevToolsContext.Scroll(0, 300);
                    await Task.Delay(300);
                }
            }
        }

        public async Task<List<WebView2.DevTools.Dom.HtmlElement>> GetList()
        {
            await Task.Run(async () =>
            {
                while (true)
                {
                    await Task.Delay(1);
                    if (this.WebView.DevToolsContext.PrepareSelector("#virtualScroll .singleItem").AllowAction())
                        break;
                }
            });
            return WebView.DevToolsContext.PrepareSelector("#virtualScroll .singleItem").Asset().QuerySelectorAll(".singleItem").OrderByDescending(x => x.OffsetTop).ToList();
        }

        public async void GetDetail()
        {
            if (this.Result.GridView.SelectedRows.Count == 0)
            {
                return;
            }
            var row = this.Result.GridView.SelectedRows[0];
            string Url = row.Cells[6].Value.tryAsString();
            string Car = row.Cells[1].Value.tryAsString();
            var element = this.Result.lstAd.First(x => x.OffsetHeight > 0).Query(".detailsLink");
            this.WebView.DevToolsContext.PrepareElement(element).Click();
            await Task.Delay(1000);
            var currentSource = await this.WebView.DevToolsContext.GetContentAsync();
            var document = await MyBrowsingContext.New().OpenAsync(req => req.Content(currentSource));
            string location = this.WebView.DevToolsContext.Location;
            string Phone = document.QuerySelector(".js-phone-value").TextContent;
            long detailTab = await this.WebView.DevToolsContext.QueryTargets().Next().Isolate(x => x.Url.Equals(location)).Next().GetTargetIdAsync();
            this.WebView.CoreWebView2.CloseDevToolsProtocolTarget(detailTab);
            SaveToMysql(Url, Car, Phone);
            this.Result.GridView.Rows.Remove(row);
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
