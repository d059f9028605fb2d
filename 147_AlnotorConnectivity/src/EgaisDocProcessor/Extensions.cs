/*
 * Reads a document item field as text, giving an empty string when the field is null.
 */
using Alnotor.Collections;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.EgaisDocProcessor
{
	public static class Extensions
	{
		public static string GetStringField(this DocumentItem item, string fieldName)
		{
			if (item.GetField(fieldName) != null)
				return item.GetField(fieldName).ToString();
			else
				return string.Empty;
		}
	}
}
