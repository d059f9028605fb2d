/*
 * Splits text into the pieces found before each separator; text after the last separator is
 * dropped, so "A\r\nB\r\n\r\nbody" gives A, B and an empty string.
 */
using System;
using System.Collections;

namespace Alnotor.DataCollection.Remoting
{
	sealed class StringOperations
	{
		private StringOperations()
		{
		}

		public static string[] Split(string requestData, string separator)
		{
			ArrayList list = new ArrayList();
			int prevPos = 0;
			while(true) 
			{
				int pos = requestData.IndexOf(separator, prevPos, requestData.Length - prevPos);
				if (pos == -1) break;
				list.Add(requestData.Substring(prevPos, pos - prevPos));
				// skip separator chars
				prevPos = pos + 2;
			}
			return (list.ToArray(typeof(string)) as string[]);
		}
	}
}
