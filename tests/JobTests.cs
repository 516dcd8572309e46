/*
 * Checks window texts, JSON reading of the user record and the start/stop cycle, using the Window
 * helpers. One test writes FormTexts.json beside the program to override a single text, and
 * another adds a filter that matches the list address so that nothing loads.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using Xunit;

namespace Obsalin.Tests
{
	public class JobTests
	{
		[Fact]
		public void Window_takes_its_texts_from_FormTexts()
		{
			// The same path BaseConfig reads FormTexts from.
			var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FormTexts.json");
			using (var form = Window.Open())
			{
				// With no file, every text is the FormTexts default.
				Assert.Equal(new[] { "Category", "Start", "Results", "Logs", "Address", "Message" },
					new[] { form.LblCategory.Text, form.BtnProses.Text, form.TabResult.Text, form.TabLogs.Text, form.Result.GridView.Columns[6].HeaderText, form.Log.GridView.Columns[3].HeaderText });
				try
				{
					File.WriteAllText(file, "{\"Start\":\"Go\"}");
					// TranslateForm reads the texts again, so only Start changes.
					form.TranslateForm();
					Assert.Equal("Go", form.BtnProses.Text);
					Assert.Equal("Category", form.LblCategory.Text);
				}
				finally
				{
					// Deleted even if an assert fails, so later tests see the defaults.
					File.Delete(file);
				}
			}
		}

		[Fact]
		public void User_record_reads_from_json()
		{
			// The JSON uses snake_case keys such as has_phone and showroom_address.
			var user = JsonConvert.DeserializeObject<MojautoRsUser>("{\"data\":{\"id\":7,\"name\":\"Ana\",\"has_phone\":true,\"phone\":\"0812\",\"images\":[{}],\"showroom_address\":{}}}");
			Assert.Equal(7, user.Data.id);
			Assert.Equal("Ana", user.Data.name);
			Assert.True(user.Data.has_phone);
			Assert.Equal("0812", user.Data.phone);
			Assert.Single(user.Data.images);
		}

		[Fact]
		public void Start_queues_new_ads_up_to_the_limit_and_Start_again_stops()
		{
			using (var form = Window.Open())
			{
				// A limit of 2 queues two ads, and the log reports the end of the list.
				Window.Start(form, 2);
				Window.Wait(() => form.Waiting.Visible);
				Window.Wait(() => form.Session.Targets.Count > 0);
				var rows = form.Result.GridView.Rows;
				Assert.Equal(2, rows.Count);
				Assert.Equal("Toyota Avanza 2015", rows[0].Cells[1].Value);
				Assert.Equal(new Uri(Window.Site + "ad2.html").AbsoluteUri, rows[1].Cells[6].Value);
				Assert.Equal(2, form.Result.lstAd.Count);
				Assert.Contains(form.Log.Datas, l => l.Message == "Reached the end of the list");
				Assert.Same(form.Log.Datas, form.Session.Logs);
				Window.Wait(() => !form.Waiting.Visible);
				// Clicking again stops the run: the button reads Start again and the inputs
				// unlock.
				form.BtnProses.PerformClick();
				Assert.Equal("Start", form.BtnProses.Text);
				Assert.True(form.Category.Enabled);
				Assert.False(form.Session.IsProcessing);
				// After the stop, the test expects one of the two rows to remain.
				Window.Wait(() => rows.Count == 1);
			}
		}

		[Fact]
		public void Filtered_list_address_loads_nothing()
		{
			using (var form = Window.Open("other.html⼹213.html"))
			{
				Window.Start(form, 10);
				// Waits a fixed three seconds, since nothing is expected to load.
				var end = DateTime.Now.AddSeconds(3);
				Window.Wait(() => DateTime.Now > end);
				// A null Location and no queued ads show the list page was refused.
				Assert.Null(form.WebView.DevToolsContext.Location);
				Assert.Empty(form.Session.Targets);
			}
		}
	}
}
