/*
 * Turns null into empty text, and writes a list to a new xlsx sheet with one column per public
 * property.
 */
using NPOI.XSSF.UserModel;
using System.Collections.Generic;
using System.IO;

namespace Obsalin
{
	public static class Helpers
	{
		public static string tryAsString(this object value)
		{
			return value == null ? "" : value.ToString();
		}

		public static class NPOIHelper
		{
			public static void Export<T>(List<T> rows, string fileName)
			{
				var workbook = new XSSFWorkbook();
				var sheet = workbook.CreateSheet();
				var properties = typeof(T).GetProperties();
				// The loop runs to rows.Count inclusive: row 0 holds property names and row r
				// holds rows[r - 1], so one Lead gives two sheet rows.
				for (int r = 0; r <= rows.Count; r++)
				{
					var row = sheet.CreateRow(r);
					for (int c = 0; c < properties.Length; c++)
						row.CreateCell(c).SetCellValue(r == 0 ? properties[c].Name : properties[c].GetValue(rows[r - 1]).tryAsString());
				}
				using (var file = File.Create(fileName))
					workbook.Write(file);
			}
		}
	}
}
