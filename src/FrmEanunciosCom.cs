/*
 * Switches the form's controls between a busy processing state and an idle start state, installs
 * URL filters on the embedded WebView, and drives the progress and waiting indicators.
 * SetControlsForProcessing locks the inputs, shows progress, starts both save timers and calls
 * GetDetail, but only when Session.LastProcess equals one value returned by Module1.SERT.
 * SetControlsForStart reverses this, shows export only when results exist, and saves the session.
 * Both methods write Session.IsProcessing and Session.IsStopScroll.
 */
using Microsoft.Web.WebView2.Core;
using Obsalin.Shared;
using Sunny.UI;
using System;

namespace Obsalin
{
    public partial class FrmEanunciosCom : FrmWithCallBack
    {
        private void SetControlsForProcessing()
        {
            // BtnContinue is hidden even when the branch below is not taken.
            BtnContinue.Visible = false;
            if (Session.LastProcess == Module1.SERT("", 216316642))
            {
                Category.Enabled = false;
                LimitResults.Enabled = false;
                SaveToList.Enabled = false;
                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;
                Progres.Visible = true;
                BtnExportToExcel.Visible = false;
                Session.IsProcessing = true;
                Session.IsStopScroll = true;
                BtnProses.Text = BaseConfig<FormTexts>.Current.Stop;
                BtnProses.Enabled = true;
                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;
                // GetDetail is called only after the flags, button text and timers are set.
                GetDetail();
            }
        }

        private void HideWaitingIndicator()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }

        private void ApplyFilterUrls()
        {
            if (!string.IsNullOrEmpty(Session.Cfg.FilterUrls))
            {
                string separator = Module1.SERT("⼹", 394669893);
                // StringSplitOptions.None keeps empty entries, so a trailing separator passes an
                // empty final entry to InitFilterUrl.
                string[] filterUrls = Session.Cfg.FilterUrls.Split(new[] { separator }, StringSplitOptions.None);
                WebView.InitFilterUrl(filterUrls, CoreWebView2WebResourceContext.All);
            }
        }

        private void SetControlsForStart()
        {
            Session.IsStopScroll = true;
            Session.IsProcessing = false;
            Category.Enabled = true;
            LimitResults.Enabled = true;
            SaveToList.Enabled = true;
            BtnAddList.Enabled = true;
            BtnRefreshList.Enabled = true;
            BtnOtherOptions.Enabled = true;
            BtnActions.Enabled = true;
            BtnProses.Text = BaseConfig<FormTexts>.Current.Start;
            BtnProses.Enabled = true;
            Progres.Visible = false;
            // Export is shown only when at least one result is held.
            BtnExportToExcel.Visible = Result.Datas.Count > 0;
            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;
            // LastUpdate is set before SaveSession, so the saved session includes this time.
            Session.LastUpdate = DateTime.UtcNow;
            SaveSession(false);
        }

        private void AdvanceProgress()
        {
            // Adds one per call, with no upper-bound check here.
            Progres.Value = Progres.Value + 1;
        }
    }
}
