/*
 * Hosts the scraper window. The session is loaded from a JSON file beside the executable, or
 * created fresh, and its collections back the result and log views. It is saved back by a timer,
 * on close and after options change. The start button builds a new session from the form inputs
 * and navigates to the list URL; each completed navigation then runs CB. A timer fetches details
 * at random intervals. Leads are written to MySQL by trying an update on url and inserting when
 * nothing matched, with list names kept in a lists table.
 */
using MySqlConnector;
using Newtonsoft.Json;
using Sunny.UI;
using System;
using System.IO;
using System.Windows.Forms;

namespace Obsalin
{
	public partial class FrmEanunciosCom : FrmWithCallBack
	{
		public AppSession Session { get; set; }
		public string ToolName => "EanunciosCom";
		private string SessionFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ToolName + ".json");
		private bool IsGettingDetail;

		public FrmEanunciosCom()
		{
			InitializeComponent();
			// Result and Log receive the session's own collections, so edits in either view change
			// what SaveSession writes.
			Session = File.Exists(SessionFile) ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile)) : new AppSession(ToolName, Text, new AppSettings());
			Result.Datas = Session.Results;
			Log.Datas = Session.Logs;
		}

		private async void FrmEanunciosCom_Load(object sender, EventArgs e)
		{
			TranslateForm();
			SetControlsForStart();
			BtnRefreshList_Click(sender, e);
			await WebView.EnsureCoreWebView2Async();
			// The handler can only be attached after EnsureCoreWebView2Async, and it makes every
			// navigation, including the start one, run CB.
			WebView.CoreWebView2.NavigationCompleted += async (s, a) => await CB();
			ApplyFilterUrls();
		}

		private void BtnProses_Click(object sender, EventArgs e)
		{
			// The same button both starts and stops a run, depending on IsProcessing.
			if (Session.IsProcessing)
			{
				StopScrape();
				return;
			}
			// A fresh session keeps only Cfg from the old one; SetData then carries over the
			// current results and logs.
			Session = new AppSession(ToolName, Text, Session.Cfg);
			Session.SetData(Result.Datas, Log.Datas);
			Session.Category = Category.Text;
			Session.TargetLimit = (int)LimitResults.Value;
			Session.IsDebug = IsDebug.Checked;
			Session.IsLoadImage = IsLoadImages.Checked;
			Result.GridView.Rows.Clear();
			Result.lstAd.Clear();
			Progres.Maximum = Session.TargetLimit;
			Progres.Value = 0;
			SetControlsForProcessing();
			Session.IsStopScroll = false;
			WebView.CoreWebView2.Navigate(string.Format(Session.Cfg.ListUrl, GetCategoryId(Session.Category)));
		}

		public void StopScrape()
		{
			SetControlsForStart();
			// Continue appears only when the grid holds rows, which start clears, so it needs at
			// least one row from the stopped run.
			BtnContinue.Visible = Result.GridView.Rows.Count > 0;
		}

		private void timerSaveToDb_Tick(object sender, EventArgs e)
		{
			// Each tick resets the next interval to a random number of seconds times 1000;
			// Math.Max keeps it at least 1 ms, so a draw of 0 still gives a valid Timer interval.
			timerSaveToDb.Interval = Math.Max(1, new RandomGenerator().RandomNumber(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax) * 1000);
			GetDetail();
		}

		public void SaveSession(bool showLog)
		{
			if (showLog)
				AddLog(BaseConfig<FormTexts>.Current.SessionSaved);
			Session.SetData(Result.Datas, Log.Datas);
			File.WriteAllText(SessionFile, JsonConvert.SerializeObject(Session, Formatting.Indented));
		}

		public void ShowWarningDialog(string message, bool isWarning)
		{
			MessageBox.Show(this, message, Text, MessageBoxButtons.OK, isWarning ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
		}

		private void BtnOtherOptions_Click(object sender, EventArgs e)
		{
			using (var dialog = new Form { Text = BtnOtherOptions.Text, ClientSize = new System.Drawing.Size(500, 500) })
			{
				dialog.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = Session.Cfg });
				dialog.Controls.Add(new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK });
				dialog.ShowDialog(this);
			}
			ApplyFilterUrls();
			SaveSession(true);
		}

		private void BtnExportToExcel_Click(object sender, EventArgs e)
		{
			using (var dialog = new SaveFileDialog { Filter = "Excel|*.xlsx", FileName = ToolName + ".xlsx" })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
					Helpers.NPOIHelper.Export(Result.Datas, dialog.FileName);
			}
		}

		internal void SaveToMysql(string url, string car, string phone)
		{
			var texts = BaseConfig<FormTexts>.Current;
			// When only leads with phones are wanted, an empty phone is counted in JmlIgnored and
			// nothing reaches the database or Result.Datas.
			if (string.IsNullOrEmpty(phone) && Session.Cfg.IsSaveOnlyHasPhone)
			{
				Session.JmlIgnored++;
				AddLog(texts.Ignored + ": " + url);
				return;
			}
			using (var connection = new MySqlConnection(Session.Cfg.ConnectionString))
			using (var command = new MySqlCommand("UPDATE leads SET title = @title, phone = @phone, list_id = (SELECT id FROM lists WHERE name = @list) WHERE url = @url", connection))
			{
				connection.Open();
				command.Parameters.AddWithValue("@url", url);
				command.Parameters.AddWithValue("@title", car);
				command.Parameters.AddWithValue("@phone", phone);
				command.Parameters.AddWithValue("@list", SaveToList.Text);
				// The update is tried first; only when it affects no rows is the same command
				// reused as an insert with the same parameters. A list name with no row in lists
				// leaves list_id NULL.
				if (command.ExecuteNonQuery() > 0)
					Session.JmlUpdate++;
				else
				{
					command.CommandText = "INSERT INTO leads (url, title, phone, list_id) VALUES (@url, @title, @phone, (SELECT id FROM lists WHERE name = @list))";
					command.ExecuteNonQuery();
					Session.JmlInsert++;
				}
			}
			// Earlier entries for the same url are removed first, so Result.Datas keeps one lead
			// per url, stamped with UTC time.
			Result.Datas.RemoveAll(l => l.Url == url);
			Result.Datas.Add(new Lead { Url = url, Title = car, Phone = phone, List = SaveToList.Text, Date = DateTime.UtcNow });
			AddLog(texts.Saved + ": " + url);
		}

		private void BtnAddList_Click(object sender, EventArgs e)
		{
			var name = SaveToList.Text.Trim();
			try
			{
				using (var connection = new MySqlConnection(Session.Cfg.ConnectionString))
				using (var command = new MySqlCommand("INSERT IGNORE INTO lists (name) VALUES (@name)", connection))
				{
					connection.Open();
					command.Parameters.AddWithValue("@name", name);
					// INSERT IGNORE lets an existing name pass without an error.
					command.ExecuteNonQuery();
				}
			}
			catch (MySqlException ex)
			{
				AddLog(ex.Message, "Error");
			}
			// Reloads the names so a newly added list appears in the dropdown.
			BtnRefreshList_Click(sender, e);
		}

		private void BtnRefreshList_Click(object sender, EventArgs e)
		{
			// The typed text is put back at the end so reloading the items doesn't lose the user's
			// entry.
			var name = SaveToList.Text;
			SaveToList.Items.Clear();
			try
			{
				using (var connection = new MySqlConnection(Session.Cfg.ConnectionString))
				using (var command = new MySqlCommand("SELECT name FROM lists ORDER BY name", connection))
				{
					connection.Open();
					using (var reader = command.ExecuteReader())
						while (reader.Read())
							SaveToList.Items.Add(reader.GetString(0));
				}
			}
			catch (MySqlException ex)
			{
				// On a database error the dropdown stays empty except for the restored text.
				AddLog(ex.Message, "Error");
			}
			SaveToList.Text = name;
		}
	}
}
