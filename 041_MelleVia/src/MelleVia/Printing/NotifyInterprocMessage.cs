/*
 * Carries a code string and a list of parameters between processes as serialized text. One static
 * serializer, with this type registered once in the static constructor, handles both directions.
 */
using System.Collections.Generic;
using Alnotor.DataCollection.Xml;

namespace MelleVia.Printing
{
    public class NotifyInterprocMessage
    {
        private static XmlSerializer _serializer;

        static NotifyInterprocMessage()
        {
            _serializer = new XmlSerializer();
            // The type is registered before any call to Serialize or Deserialize can reach the
            // serializer.
            _serializer.TypeProvider.Add(typeof(NotifyInterprocMessage));
        }

        string _code;
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        List<object> _parameters = new List<object>();
        public List<object> Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        public static NotifyInterprocMessage Deserialize(string data)
        {
            // The cast throws if the data holds an object of another type.
            return (NotifyInterprocMessage)_serializer.Deserialize(data);
        }

        public string Serialize()
        {
            return _serializer.Serialize(this);
        }
    }
}
