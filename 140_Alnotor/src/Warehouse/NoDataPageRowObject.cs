/*
 * Placeholder row: only the first field name requested gets the translated "No data" text, other
 * fields read null and writes are ignored.
 */
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
    [System.Runtime.InteropServices.ComVisible(false)]
	public class NoDataPageRowObject : Expandable
	{
		private string _firstRequestedFieldName;

		public override object GetField(string fieldName)
		{
			if (string.IsNullOrEmpty(_firstRequestedFieldName) || _firstRequestedFieldName == fieldName)
			{
				_firstRequestedFieldName = fieldName;

				return MultiLang.TR.Translate("AZA6LA-74", "No data");
			}

			return null;
		}

		public override void SetField(string fieldName, object value)
		{
			// no-op
		}

	}
}
