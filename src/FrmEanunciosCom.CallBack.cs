/*
 * Runs one step of the scrape loop each time the embedded browser finishes a navigation. While
 * scrolling is allowed, it waits a random interval and looks for a no-results element and an end
 * marker, then either stops, collects the list and starts details, or scrolls further. It then
 * collects the listing and stops once the target count is reached. Otherwise it moves on through a
 * next-page link found on the page. Progress is shared through Session (IsStopScroll, ScrollKe,
 * Page, Targets, IsProcessing), and any exception is logged with the last step number before the
 * scrape stops.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Mapster;
using Microsoft.Web.WebView2.Core;
using Sunny.UI;
using WebView2.DevTools.Dom;
using static Obsalin.Helpers;
using static Module1;
using NPOIHelper = Obsalin.Helpers.NPOIHelper;

namespace Obsalin
{
    public partial class FrmEanunciosCom : FrmWithCallBack
    {
        public async Task CB()
        {
            // Records how far the method got so the catch block can report it; some values appear
            // in more than one branch, so a logged number narrows a failure to a few places rather
            // than one.
            var step = 0;
            try
            {
                step = 1;
                Session.LastProcess = SERT("", 276596121);
                step = 2;

                // BtnProses_Click clears IsStopScroll before its first navigation, so the first
                // callback of a run always enters this scroll phase.
                if (!Session.IsStopScroll)
                {
                    step = 3;
                    // Waits a random number of seconds between IntervalListMin and
                    // IntervalListMax; a draw of 5 shows a 5-second wait and delays 5000 ms.
                    var ranDelay = new RandomGenerator().RandomNumber(Session.Cfg.IntervalListMin, Session.Cfg.IntervalListMax);
                    ShowWaiting(ranDelay);
                    await Task.Delay(ranDelay * 1000);
                    step = 6;
                    var item = await WebView.FindElementSafe(SERT("", 1857049673), true);

                    // A match here means the page reports no results, so the run ends with a
                    // warning dialog instead of collecting anything.
                    if (item != null)
                    {
                        step = 7;
                        StopScrape();
                        AddLog(BaseConfig<FormTexts>.Current.NoResultStop, SERT("\uE577\uE550\uE558\uE551", 932570430), true);
                        ShowWarningDialog(BaseConfig<FormTexts>.Current.NoResultStop, true);
                        return;
                    }
                    else
                    {
                        step = 11;
                        var end = await WebView.FindElementSafe(SERT("", 889907052), true);
                        // With no end marker left there is nothing more to scroll, so scrolling is
                        // switched off and the collected list goes straight to detail fetching.
                        if (end == null)
                        {
                            step = 12;
                            Session.IsStopScroll = true;
                            AddLog(BaseConfig<FormTexts>.Current.ReachedLimitList, SERT("ƚƽƵƼ", 1405813203), true);
                            await GetList();
                            GetDetail();
                            return;
                        }
                        else
                        {
                            step = 13;
                            // Caps the number of scroll passes: once ScrollKe passes 1000, the
                            // method behaves as if the end were reached.
                            if (Session.ScrollKe > 1000)
                            {
                                step = 11;
                                Session.IsStopScroll = true;
                                AddLog(string.Format(SERT("", 765280952), BaseConfig<FormTexts>.Current.ReachedLimitScroll, Session.ScrollKe), SERT("劝劺劲劻", 7492308), true);
                                await GetList();
                                GetDetail();
                                return;
                            }
                            else
                            {
                                // The user may have stopped the run during the delay, so the
                                // method returns here without touching the page.
                                if (!Session.IsProcessing) return;
                                step = 12;
                                if (end != null) await end.ScrollIntoViewIfNeededAsync();
                            }
                        }
                    }

                }

                step = 13;
                var urls = await GetList();
                var c = urls.Count;

                if (Session.IsDebug) AddLog(string.Format(SERT("ʏʾʸʺ˿ʤ˯ʢ˿˲˿ʤˮʢ˿ʺʳʺʲʺʱʫʬ˿˲˿ʎʪʺʪʺ˿ʤ˭ʢ˿ʻʾʫʾ", 1807483615), Session.Page, c, Session.Targets.Count), SERT("ᙜᙻᙳᙺ", 2006849045), true);

                step = 14;
                if (c > 0)
                {
                    step = 15;
                    await GetList();
                    if (!Session.IsProcessing) return;
                    step = 16;
                    var last = urls.FirstOrDefault();
                    if (last != null) await last.ScrollIntoViewIfNeededAsync();

                    step = 17;
                    // TargetLimit comes from LimitResults; with a limit of 10 and 10 targets
                    // gathered, scrolling stops and only details remain.
                    if (Session.Targets.Count >= Session.TargetLimit)
                    {
                        Session.IsStopScroll = true;
                        AddLog(string.Format(SERT("", 1567189146), BaseConfig<FormTexts>.Current.ReachedLimitTarget, Session.TargetLimit, BaseConfig<FormTexts>.Current.Data), SERT("兯先兀光", 1873170726), true);
                        GetDetail();
                        return;
                    }

                    step = 18;
                    var next = await WebView.FindElementSafe(SERT("なな〩〬〞々〬〡へぢ〶〬〢〰〬〠〫〱〠ぢ〘な〡〬〳", 261304389), true);

                    step = 20;
                    // A page turn needs at least 3 listed items; with 1 or 2 the page is not
                    // advanced and the ScrollAndNextPage check below decides what happens next.
                    if (c >= 3)
                    {
                        // Page and ScrollKe change before the link is used, so the next page's
                        // callbacks start a fresh scroll count.
                        Session.Page += 1;
                        Session.ScrollKe = 1;

                        step = 21;
                        if (next != null)
                        {
                            step = 22;
                            var ranDelay = new RandomGenerator().RandomNumber(Session.Cfg.IntervalNextPageMin, Session.Cfg.IntervalNextPageMax);
                            ShowWaiting(ranDelay);
                            await Task.Delay(ranDelay * 1000);

                            if (!Session.IsProcessing) return;
                            step = 23;
                            AddLog(string.Format(SERT("", 1065311257), BaseConfig<FormTexts>.Current.GoToPage, Session.Page), SERT("镭镊镂镋", 139040036), true);
                            await next.ScrollIntoViewIfNeededAsync();
                            // Evaluates a function on the link element; any navigation it starts
                            // fires NavigationCompleted, which calls CB again for the new page.
                            await next.EvaluateFunctionAsync(SERT("ᘐᙕᙈᙋᙕᘐᙛᘖᘙᘜᘖᘞᙝᙜ", 1434719861));

                            step = 24;
                            ranDelay = new RandomGenerator().RandomNumber(Session.Cfg.IntervalNextPageMin, Session.Cfg.IntervalNextPageMax);
                            ShowWaiting(ranDelay);
                            await Task.Delay(ranDelay * 1000);
                        }
                        else
                        {
                            AddLog(BaseConfig<FormTexts>.Current.LinkNextPageNotFound, SERT("", 1568161148), true);
                        }
                    }
                }
                else
                {
                    // An empty list ends the run; setting IsStopScroll also keeps
                    // ScrollAndNextPage from being called below.
                    Session.IsStopScroll = true;
                    AddLog(BaseConfig<FormTexts>.Current.NoResultStop, SERT("", 132003098), true);
                    StopScrape();
                }

                step = 25;
                // Continues the loop only when no branch above switched scrolling off.
                if (!Session.IsStopScroll) ScrollAndNextPage();
            }
            catch (Exception ex)
            {
                // The message includes the step reached, and StopScrape returns the controls to
                // their start state so a new run can begin.
                AddLog(string.Format(SERT("ᔞᔮᔿᔢᔡᔡᔌᔣᔩᔃᔨᔵᔹᔝᔬᔪᔨᕭᔾᔹᔨᔽᕭᔶᕽᔰᕭᕷᕭᔶᕼᔰ", 165156173), step, ex.Message), SERT("橢橕橕橈橕", 2032298535), true);
                StopScrape();
            }
        }
    }
}
