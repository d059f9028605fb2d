/*
 * Extension that appends each string of another StringCollection, in order, keeping duplicates.
 */
using System.Collections.Specialized;

namespace System
{
	public static class StringCollection_ExternalMethods
	{
		public static void AddRange(this StringCollection sc, StringCollection collection)
		{
			foreach (string value in collection)
				sc.Add(value);
		}
	}
}
