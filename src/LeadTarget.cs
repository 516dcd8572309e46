/*
 * An ad waiting to be visited: address, title, category and page number.
 */
namespace Obsalin
{
	public class LeadTarget
	{
		public string Url { get; set; }
		public string Title { get; set; }
		public string Category { get; set; }
		public int Page { get; set; }
	}
}
