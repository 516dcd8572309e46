/*
 * Keeps a list of Log records and mirrors it as rows of a four-column grid. AddData appends to
 * both, setting Datas replaces both, and Translate fills the headers from FormTexts. Column order
 * is Time, Tool, Category, Message in ShowData, Translate and the Fill setting alike.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsalin
{
	public class LogView : UserControl
	{
		private List<Log> datas = new List<Log>();
		public DataGridView GridView = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, ReadOnly = true, ColumnCount = 4 };

		public LogView()
		{
			Controls.Add(GridView);
			GridView.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		}

		public List<Log> Datas
		{
			get { return datas; }
			set
			{
				// The caller's list is kept by reference, so later AddData calls also grow that
				// list; JobTests checks that Session.Logs is this same list.
				datas = value;
				GridView.Rows.Clear();
				// Clearing first keeps the grid equal to the new list, e.g. ten old rows and three
				// new entries leave three rows.
				value.ForEach(ShowData);
			}
		}

		public void AddData(string tool, string message, string category, bool addToDebug)
		{
			// Time is stored in UTC; ShowData converts it to local time for display, while the
			// console line prints it in UTC with the "u" format.
			var log = new Log { Time = DateTime.UtcNow, Tool = tool, Category = category, Message = message };
			datas.Add(log);
			ShowData(log);
			if (addToDebug)
				Console.WriteLine("{0:u} {1} {2}: {3}", log.Time, tool, category, message);
		}

		private void ShowData(Log log)
		{
			GridView.Rows.Add(log.Time.ToLocalTime(), log.Tool, log.Category, log.Message);
		}

		public void Translate()
		{
			var texts = BaseConfig<FormTexts>.Current;
			GridView.Columns[0].HeaderText = texts.Time;
			GridView.Columns[1].HeaderText = texts.Tool;
			GridView.Columns[2].HeaderText = texts.Category;
			GridView.Columns[3].HeaderText = texts.Message;
		}
	}
}
