using Obsalin.Shared;
using System.ComponentModel;
using System.Windows.Forms;

namespace Obsalin
{
	partial class FrmEanunciosCom
	{
		private IContainer components;
		internal Label LblCategory, LblLimitResults, LblData, LblSaveToList, LblOptions;
		internal ComboBox Category, SaveToList;
		internal NumericUpDown LimitResults;
		internal CheckBox IsDebug, IsLoadImages;
		internal Button BtnProses, BtnContinue, BtnExportToExcel, BtnOtherOptions, BtnActions, BtnAddList, BtnRefreshList;
		internal ToolStripMenuItem MnClearCache, MnTest;
		internal TabPage TabProcess, TabResult, TabLogs;
		internal ProgressBar Progres, Waiting;
		internal Timer timerSaveSetting, timerSaveToDb, TimerWaiting;
		internal LogView Log;
		internal ResultView Result;
		internal WebViewBrowser WebView;

		private void InitializeComponent()
		{
			components = new Container();
			timerSaveSetting = new Timer(components) { Interval = 10000 };
			timerSaveToDb = new Timer(components) { Interval = 1000 };
			TimerWaiting = new Timer(components);
			var flow = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
			flow.Controls.AddRange(new Control[]
			{
				LblCategory = new Label { AutoSize = true, Anchor = AnchorStyles.Left },
				Category = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 },
				LblLimitResults = new Label { AutoSize = true, Anchor = AnchorStyles.Left },
				LimitResults = new NumericUpDown { Minimum = 1, Maximum = 100000, Value = 10 },
				LblData = new Label { AutoSize = true, Anchor = AnchorStyles.Left },
				LblSaveToList = new Label { AutoSize = true, Anchor = AnchorStyles.Left },
				SaveToList = new ComboBox { Width = 200 },
				BtnAddList = new Button { AutoSize = true, Text = "+" },
				BtnRefreshList = new Button { AutoSize = true, Text = "↻" },
				LblOptions = new Label { AutoSize = true, Anchor = AnchorStyles.Left },
				IsDebug = new CheckBox { AutoSize = true },
				IsLoadImages = new CheckBox { AutoSize = true },
				BtnOtherOptions = new Button { AutoSize = true },
				BtnProses = new Button { AutoSize = true },
				BtnContinue = new Button { AutoSize = true, Visible = false },
				BtnExportToExcel = new Button { AutoSize = true, Visible = false },
				BtnActions = new Button { AutoSize = true },
				Progres = new ProgressBar { Width = 300, Visible = false },
				Waiting = new ProgressBar { Style = ProgressBarStyle.Marquee, Visible = false }
			});
			foreach (var last in new Control[] { Category, LblData, BtnRefreshList, BtnOtherOptions })
				flow.SetFlowBreak(last, true);
			Category.Items.AddRange(new object[] { "Mobil", "Handphone", "Mobil bekas", "SUV & MPV", "City car", "Hybrid", "Hatchback", "Sedan", "Van", "Crossover", "Coupé", "Truk", "Roadster", "Sport", "Bus" });
			Category.SelectedIndex = 0;
			var actions = new ContextMenuStrip(components);
			actions.Items.AddRange(new ToolStripItem[] { MnClearCache = new ToolStripMenuItem(), MnTest = new ToolStripMenuItem() });
			TabProcess = new TabPage();
			TabProcess.Controls.Add(WebView = new WebViewBrowser { Dock = DockStyle.Fill });
			TabProcess.Controls.Add(flow);
			TabResult = new TabPage();
			TabResult.Controls.Add(Result = new ResultView { Dock = DockStyle.Fill });
			TabLogs = new TabPage();
			TabLogs.Controls.Add(Log = new LogView { Dock = DockStyle.Fill });
			var tabs = new TabControl { Dock = DockStyle.Fill };
			tabs.TabPages.AddRange(new[] { TabProcess, TabResult, TabLogs });
			Controls.Add(tabs);
			ClientSize = new System.Drawing.Size(900, 600);
			Text = ToolName;

			BtnActions.Click += (s, e) => actions.Show(BtnActions, 0, BtnActions.Height);
			BtnProses.Click += BtnProses_Click;
			BtnContinue.Click += (s, e) => SetControlsForProcessing();
			BtnOtherOptions.Click += BtnOtherOptions_Click;
			BtnExportToExcel.Click += BtnExportToExcel_Click;
			BtnAddList.Click += BtnAddList_Click;
			BtnRefreshList.Click += BtnRefreshList_Click;
			TimerWaiting.Tick += (s, e) => HideWaitingIndicator();
			timerSaveSetting.Tick += (s, e) => SaveSession(false);
			timerSaveToDb.Tick += timerSaveToDb_Tick;
			Load += FrmEanunciosCom_Load;
			FormClosing += (s, e) => SaveSession(false);
		}
	}
}
