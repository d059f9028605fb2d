/*
 * Holds an operation event's name, empty by default, and its collection of return field
 * descriptions. Returns is created once and has only a getter, so callers fill it in place. Abort
 * is the constant "abort".
 */
using Alnotor.Platform.Metadata;
using System.Xml.Serialization;

namespace Alnotor.Warehouse
{
	public class OperationEvent
	{
		public static readonly string Abort = "abort";

        private string _name = "";
        private ReturnFieldInfoCollection _returns = new ReturnFieldInfoCollection();

		public OperationEvent()
		{
		}
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public ReturnFieldInfoCollection Returns
        {
            get { return _returns; }
        }
	}
}
