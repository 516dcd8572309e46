/*
 * Test helpers, run one test at a time by the assembly attribute: Open builds the window on the
 * local pages with one-unit intervals, Start picks a category and limit and clicks the start
 * button, Wait polls while pumping window messages, and Sql runs one MySQL statement.
 */
using MySqlConnector;
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obsalin.Tests
{
	static class Window
	{
		/// <summary>
		/// Four levels up from the test output folder to stubs/site.
		/// </summary>
		public static string Site = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/site/"));

		public static FrmEanunciosCom Open(string filterUrls = "")
		{
			// Removes any saved session so earlier runs don't leak settings into the window.
			File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EanunciosCom.json"));
			// Without a message loop, awaited work posts to this context and runs during Wait's
			// DoEvents calls.
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			var form = new FrmEanunciosCom();
			var cfg = form.Session.Cfg;
			// The {0} placeholder stays in the address for the window to fill.
			cfg.ListUrl = Site + "{0}.html";
			cfg.FilterUrls = filterUrls;
			cfg.IntervalListMax = cfg.IntervalDetailMax = 1;
			form.Show();
			// Waits until the web view has its core before a test starts.
			Wait(() => form.WebView.CoreWebView2 != null);
			return form;
		}

		public static void Start(FrmEanunciosCom form, int limit)
		{
			form.Category.SelectedItem = "Mobil bekas";
			form.LimitResults.Value = limit;
			form.BtnProses.PerformClick();
		}

		/// <summary>
		/// DoEvents runs queued UI work between checks; after the given seconds, 30 by default, a
		/// TimeoutException ends the test.
		/// </summary>
		public static void Wait(Func<bool> done, int seconds = 30)
		{
			var end = DateTime.Now.AddSeconds(seconds);
			while (!done())
			{
				if (DateTime.Now > end)
					throw new TimeoutException();
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		public static object Sql(string sql)
		{
			using (var connection = new MySqlConnection(new AppSettings().ConnectionString))
			using (var command = new MySqlCommand(sql, connection))
			{
				connection.Open();
				// Gives the first column of the first row, e.g. COUNT(*) comes back as a long,
				// which is why tests compare to 3L.
				return command.ExecuteScalar();
			}
		}
	}
}
