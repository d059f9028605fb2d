/*
 * Splits text on a two-character separator, keeping each piece that ends at a separator and
 * dropping whatever follows the last one. Example: "A\r\nB\r\n\r\nbody" gives "A", "B" and an
 * empty string, and "body" is omitted.
 */
using System;
using System.Collections;

namespace Alnotor.DataCollection.Remoting
{
	/// <summary>
	/// Used to properly perform string operations.
	/// </summary>
	internal sealed class StringOperations
	{
		
		private StringOperations()
		{
		}
		
		public static string[] Split(string requestData, string separator)
		{
			ArrayList headers = new ArrayList();
			int start = 0;
			while (true)
			{
				int k = requestData.IndexOf(separator, start, requestData.Length - start);
				if (k == -1) break;
				headers.Add(requestData.Substring(start, k - start));
				start = k + 2;
			}

			return headers.ToArray(typeof (string)) as string[];
		}
	}
}
