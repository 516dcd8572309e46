/*
 * One saved ad, with its address, title, phone, list name and date.
 */
using System;

namespace Obsalin
{
	public class Lead
	{
		public string Url { get; set; }
		public string Title { get; set; }
		public string Phone { get; set; }
		public string List { get; set; }
		public DateTime Date { get; set; }
	}
}
