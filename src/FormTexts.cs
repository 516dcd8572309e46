/*
 * Holds the display texts of the main window, its result and log grids and its status messages,
 * each with an English default. Readers get them through BaseConfig<FormTexts>.Current, so a
 * property missing from the stored JSON keeps its default here: a file holding only {"Start":"Go"}
 * changes the start button and leaves "Category" as it is.
 */
namespace Obsalin
{
	public class FormTexts
	{
		public string Category { get; set; } = "Category";
		public string LimitResults { get; set; } = "Limit results";
		public string Data { get; set; } = "ads";
		public string SaveToList { get; set; } = "Save to list";
		public string Options { get; set; } = "Options";
		public string IsDebug { get; set; } = "Debug";
		public string IsLoadImages { get; set; } = "Load images";
		public string Start { get; set; } = "Start";
		public string Stop { get; set; } = "Stop";
		public string Continue { get; set; } = "Continue";
		public string ExportToExcel { get; set; } = "Export to Excel";
		public string OtherOptions { get; set; } = "Other options";
		public string Actions { get; set; } = "Actions";
		public string ClearCache { get; set; } = "Clear cache";
		public string Test { get; set; } = "Test";
		public string Process { get; set; } = "Process";
		public string Results { get; set; } = "Results";
		public string Logs { get; set; } = "Logs";
		public string NoResultStop { get; set; } = "No results, stopped";
		/// <summary>
		/// JobTests expects this exact text in the log after a run limited to two ads, so a new
		/// default means changing that test too.
		/// </summary>
		public string ReachedLimitList { get; set; } = "Reached the end of the list";
		public string ReachedLimitScroll { get; set; } = "Reached the scroll limit";
		public string ReachedLimitTarget { get; set; } = "Reached the limit of";
		public string GoToPage { get; set; } = "Go to page";
		public string LinkNextPageNotFound { get; set; } = "No link to the next page";
		public string No { get; set; } = "No";
		public string Title { get; set; } = "Title";
		public string Page { get; set; } = "Page";
		public string Scroll { get; set; } = "Scroll";
		public string Time { get; set; } = "Time";
		/// <summary>
		/// ResultView.Translate puts this on the grid's last column, index 6, which holds the ad
		/// addresses; JobTests expects "Address" there.
		/// </summary>
		public string Url { get; set; } = "Address";
		public string Tool { get; set; } = "Tool";
		public string Message { get; set; } = "Message";
		public string Saved { get; set; } = "Saved";
		public string Ignored { get; set; } = "Not saved, no phone";
		public string SessionSaved { get; set; } = "Session saved";
	}
}
