/*
 * Holds an event name, a direction and two string collections, OutKeys and OutValues. Both strings
 * default to empty. The collections are created once per handler and exposed only through getters,
 * so callers fill them in place rather than replacing them.
 */
using Alnotor.Platform.Metadata;
using System.Collections.Specialized;
using System.Xml.Serialization;

namespace Alnotor.Warehouse
{
	public class OperationHandler
	{
        private string _event = "";       
        private string _direction = "";

		private StringCollection outkeys = new StringCollection();
		private StringCollection outvalues = new StringCollection();

		public OperationHandler()
		{
		}
		public OperationHandler(string eventName)
		{
			_event = eventName;
		}

        public string Event
        {
            get { return _event; }
            set { _event = value; }
        }

        public string Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }	

		public StringCollection OutKeys
		{
			get { return outkeys; }
		}
		public StringCollection OutValues
		{
			get { return outvalues; }
		}
	}
}
