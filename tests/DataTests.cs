/*
 * Drives the main window against the local site pages and a MySQL database. Each test starts from
 * an empty leads table with one list named Cars, runs the window or calls it directly, then checks
 * rows in MySQL, the session counters and the grids. Window.Open, Start, Wait and Sql supply
 * setup, polling and queries, and the queue is drained by waiting until the result grid empties.
 */
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Obsalin.Tests
{
	public class DataTests
	{
		public DataTests()
		{
			// xUnit makes a new instance for each test, so every test gets this reset.
			Window.Sql("DELETE FROM leads; DELETE FROM lists; INSERT INTO lists (name) VALUES ('Cars')");
		}

		/// <summary>
		/// Matches only a stored url equal to the page's AbsoluteUri; with no row ExecuteScalar
		/// gives null, so an unsaved ad reads as null.
		/// </summary>
		private static string Phone(string ad) => (string)Window.Sql($"SELECT phone FROM leads JOIN lists ON lists.id = list_id WHERE lists.name = 'Cars' AND url = '{new Uri(Window.Site + ad).AbsoluteUri}'");

		[Fact]
		public void Details_save_each_ad_with_its_own_phone()
		{
			using (var form = Window.Open())
			{
				form.SaveToList.Text = "Cars";
				Window.Start(form, 10);
				// Done when ads were queued and the grid has drained to no rows.
				Window.Wait(() => form.Session.Targets.Count > 0 && form.Result.GridView.Rows.Count == 0);
				// ad3 has no phone, so with the default setting no row exists for it.
				Assert.Equal(new[] { "0812-1111-0001", "0812-1111-0002", null, "0812-1111-0004" }, new[] { "ad1.html", "ad2.html", "ad3.html", "ad4.html" }.Select(Phone));
				Assert.Equal(3L, Window.Sql("SELECT COUNT(*) FROM leads"));
				// Three inserted plus one ignored makes four handled, matching the progress value
				// of 4.
				Assert.Equal(new[] { 3, 1, 4 }, new[] { form.Session.JmlInsert, form.Session.JmlIgnored, form.Progres.Value });
				Assert.Equal(3, form.Result.Datas.Count);
				// No extra target is left open once the run is over.
				Assert.Single(form.WebView.CoreWebView2.Targets);
			}
		}

		[Fact]
		public void SaveToMysql_updates_a_known_address_and_skips_one_without_phone()
		{
			using (var form = Window.Open())
			{
				form.SaveToList.Text = "Cars";
				var url = new Uri(Window.Site + "ad1.html").AbsoluteUri;
				// Three saves of one address: the first inserts, the second updates the phone to
				// "2", the third has no phone and is ignored, giving 1, 1, 1.
				form.SaveToMysql(url, "Car", "1");
				form.SaveToMysql(url, "Car", "2");
				form.SaveToMysql(url, "Car", "");
				Assert.Equal("2", Phone("ad1.html"));
				Assert.Equal(1L, Window.Sql("SELECT COUNT(*) FROM leads"));
				Assert.Equal(new[] { 1, 1, 1 }, new[] { form.Session.JmlInsert, form.Session.JmlUpdate, form.Session.JmlIgnored });
				// With this off an empty phone is written too, replacing "2" with "".
				form.Session.Cfg.IsSaveOnlyHasPhone = false;
				form.SaveToMysql(url, "Car", "");
				Assert.Equal("", Phone("ad1.html"));
			}
		}

		[Fact]
		public void Lists_are_added_and_refreshed_from_mysql()
		{
			using (var form = Window.Open())
			{
				Window.Sql("INSERT INTO lists (name) VALUES ('Vans')");
				// Refresh reloads the dropdown from the lists table, so Vans appears beside Cars.
				form.BtnRefreshList.PerformClick();
				Assert.Equal(new object[] { "Cars", "Vans" }, form.SaveToList.Items.Cast<object>());
				form.SaveToList.Text = "Trucks";
				// Adding takes the typed text, writes one row to lists and adds it to the
				// dropdown.
				form.BtnAddList.PerformClick();
				Assert.Equal(1L, Window.Sql("SELECT COUNT(*) FROM lists WHERE name = 'Trucks'"));
				Assert.Contains("Trucks", form.SaveToList.Items.Cast<object>());
			}
		}

		[Fact]
		public void Stop_leaves_queued_rows_and_Continue_drains_them()
		{
			using (var form = Window.Open())
			{
				Window.Start(form, 10);
				Window.Wait(() => form.Session.Targets.Count > 0);
				// A second click on the start button stops the run, bringing back Continue and
				// re-enabling the inputs.
				form.BtnProses.PerformClick();
				Assert.True(form.BtnContinue.Visible);
				Assert.True(form.Category.Enabled);
				// Waits until any extra target is closed before continuing.
				Window.Wait(() => form.WebView.CoreWebView2.Targets.Count == 1);
				form.Result.GridView.ClearSelection();
				form.BtnContinue.PerformClick();
				Assert.False(form.Category.Enabled);
				Window.Wait(() => form.Result.GridView.Rows.Count == 0);
				// Continue finishes the queued rows, so all four ads end up inserted or ignored.
				Assert.Equal(4, form.Session.JmlInsert + form.Session.JmlIgnored);
			}
		}

		[Fact]
		public void A_failing_save_stops_the_run_and_keeps_the_queue()
		{
			using (var form = Window.Open())
			{
				// Breaking the connection string makes every save fail.
				form.Session.Cfg.ConnectionString += "wrong";
				Window.Start(form, 10);
				Window.Wait(() => form.Session.Targets.Count > 0 && !form.Session.IsProcessing);
				// The failed run stops with all four ads still queued, offers Continue and logs an
				// Error entry.
				Assert.Equal(4, form.Result.GridView.Rows.Count);
				Assert.True(form.BtnContinue.Visible);
				Assert.Contains(form.Log.Datas, l => l.Category == "Error");
			}
		}

		[Fact]
		public void Next_page_link_queues_the_ads_of_the_next_page()
		{
			using (var form = Window.Open())
			{
				Window.Start(form, 10);
				Window.Wait(() => form.Session.Targets.Count > 0);
				// Follows the next-page link, whose page adds a fifth ad, ad5.html.
				form.ScrollAndNextPage();
				Window.Wait(() => form.Session.Targets.Count == 5);
				Assert.EndsWith("ad5.html", form.Session.Targets[4].Url);
				Window.Wait(() => form.Result.GridView.Rows.Count == 0);
			}
		}

		[Fact]
		public void Session_is_saved_and_read_back()
		{
			using (var form = Window.Open())
			{
				form.Session.Cfg.IntervalListMax = 7;
				form.Result.Datas.Add(new Lead { Url = "u", Phone = "1" });
				form.AddLog("hello");
				// Saves the session; leaving the using block closes the first window.
				form.SaveSession(false);
			}
			// Built without Window.Open so the saved session file is not deleted and gets read
			// back.
			using (var form = new FrmEanunciosCom())
			{
				form.Show();
				Assert.Equal(7, form.Session.Cfg.IntervalListMax);
				Assert.Equal("1", form.Result.Datas.Single().Phone);
				Assert.Contains(form.Log.Datas, l => l.Message == "hello");
				Assert.Equal(form.Log.Datas.Count, form.Log.GridView.Rows.Count);
				// The export button shows once read-back results exist.
				Assert.True(form.BtnExportToExcel.Visible);
			}
		}

		[Fact]
		public void Export_writes_the_leads_to_xlsx()
		{
			var file = Path.GetTempFileName() + ".xlsx";
			Helpers.NPOIHelper.Export(new List<Lead> { new Lead { Url = "u", Title = "Car", Phone = "1" } }, file);
			var sheet = new XSSFWorkbook(file).GetSheetAt(0);
			// Row 0 holds the header "Url" in column 0; row 1 holds the title in column 1 and the
			// phone in column 2.
			Assert.Equal(new[] { "Url", "Car", "1" }, new[] { sheet.GetRow(0).GetCell(0).StringCellValue, sheet.GetRow(1).GetCell(1).StringCellValue, sheet.GetRow(1).GetCell(2).StringCellValue });
		}
	}
}
