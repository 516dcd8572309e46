/*
 * The results tab: a read-only seven-column grid with full-row selection, plus two lists that
 * other code fills, page elements in lstAd and Lead records in Datas. Translate sets the headers
 * from FormTexts.
 */
using Sunny.UI;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsalin
{
	public class ResultView : UserControl
	{
		public DataGridView GridView = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, ReadOnly = true, ColumnCount = 7, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
		public List<WebView2.DevTools.Dom.HtmlElement> lstAd = new List<WebView2.DevTools.Dom.HtmlElement>();
		public List<Lead> Datas = new List<Lead>();

		public ResultView()
		{
			Controls.Add(GridView);
		}

		public void Translate()
		{
			var texts = BaseConfig<FormTexts>.Current;
			// The array order sets columns 0 to 6; the count must stay at the grid's ColumnCount
			// of 7, or Columns[i] goes out of range.
			var headers = new[] { texts.No, texts.Title, texts.Category, texts.Page, texts.Scroll, texts.Time, texts.Url };
			for (int i = 0; i < headers.Length; i++)
				GridView.Columns[i].HeaderText = headers[i];
		}
	}
}
