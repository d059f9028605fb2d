/*
 * Wraps the WPF clipboard with retries and keeps a two-dimensional spreadsheet array together with
 * the text copied alongside it. Each text call retries up to ten times, sleeping 100 ms after each
 * exception.
 */
using System.Windows;

namespace Alnotor.Windows.Controls
{
	public static class Clipboard_ExternalMethods
	{
		private static object[,] spreadsheetData;
		private static string spreadsheetDataText = "";

		public static void SetSpreadsheetData(object[,] data, string dataText)
		{
			spreadsheetData = data;
			spreadsheetDataText = dataText;
		}

		public static object[,] GetSpreadsheetData()
		{
			// The cached array is returned only while the clipboard still holds exactly the text
			// stored with it; after any other copy the result is null.
			if (GetText() == spreadsheetDataText)
				return spreadsheetData;
			else
				return null;
		}

		public static void SetText(string text)
		{
			for (int i = 0; i < 10; i++)
			{
				try
				{
					Clipboard.SetText(text);
				}
				catch
				{
					System.Threading.Thread.Sleep(100);
					continue;
				}
				break;
			}
		}

		public static string GetText()
		{
			for (int i = 0; i < 10; i++)
			{
				try
				{
					return Clipboard.GetText();
				}
				catch
				{
					System.Threading.Thread.Sleep(100);
					continue;
				}
			}
			return Clipboard.GetText(); // Try rethrow excaption
		}
	}
}
