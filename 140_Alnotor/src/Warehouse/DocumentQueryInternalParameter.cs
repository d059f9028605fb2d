/*
 * Holds a numbered query parameter and its value, and both Name and ToString render it as an at
 * sign followed by the number, so parameter 3 becomes @3.
 */
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse
{
    [System.Runtime.InteropServices.ComVisible(false)]
	public class DocumentQueryInternalParameter
	{
		private int _number;
		private object _value;

		public DocumentQueryInternalParameter()
		{
		}

		public DocumentQueryInternalParameter(int number, object value)
		{
			this._number = number;
			this._value = value;
		}

		public object Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public string Name
		{
			get { return ToString(); }
		}

		public int Number
		{
			get { return _number; }
			set { _number = value; }
		}

		public override string ToString()
		{
			return "@" + Number;
		}
	}
}
