using System;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Представление типа и описания поля с признаком ReturnNull, указывающим на необходимость передачи пустого значения в случае, если поле в форме не заполнено.
    /// </summary>
    public class ReturnFieldInfo : FieldInfo, IXmlSelfSerializable
    {
        private bool returnNull;

        /// <summary>
        /// Creates new instance of ReturnFieldInfo with default parameters.
        /// </summary>
        public ReturnFieldInfo()
        {
        }

        /// <summary>
        /// An empty returnNull value keeps the previous value; any other text that is not a boolean
        /// makes Boolean.Parse throw.
        /// </summary>
        protected override void ReadValue(string name, string value)
        {
            if (name == "returnNull")
            {
                if (!String.IsNullOrEmpty(value))
                    this.returnNull = Boolean.Parse(value);
            }
            else
            {
                base.ReadValue(name, value);
            }
        }

        /// <summary>
        /// Initializes field information from XML serialization context.
        /// </summary>
        /// <param name="schema">Serialization context.</param>
        /// <param name="formater">Serialization container.</param>
        public ReturnFieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
        }

        /// <summary>
        /// Saves field information to XML serialization context.
        /// </summary>
        /// <param name="schema">Serialization context.</param>
        /// <param name="formater">Serialization container.</param>
        public override void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            base.WriteObjectData(schema, formater);
            // Written after the attributes of the base class, and written whether it is true or
            // false.
            formater.WriteAttribute(schema, "returnNull", returnNull);
        }

        /// <summary>
        /// Признак, означающий надобность в передаче на сервер поля с пустым значением, если оно не было заполнено в GUI.
        /// </summary>
        public bool ReturnNull
        {
            get { return this.returnNull; }
            set { this.returnNull = value; }
        }
    }
}
