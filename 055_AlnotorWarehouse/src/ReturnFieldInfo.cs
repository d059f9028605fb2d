/*
 * Extends FieldInfo with a returnNull flag that is read from the value named returnNull and
 * written as an attribute after the base data.
 */
using System;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	public class ReturnFieldInfo : FieldInfo, IXmlSelfSerializable
	{
		bool returnNull = false;

		public ReturnFieldInfo() { }

		protected override void ReadValue(string name, string value)
		{
			if (name == "returnNull")
			{
				// An empty value leaves the flag at its default of false; other text goes through
				// Boolean.Parse, which accepts True or false in any casing and throws on "1".
				if (!String.IsNullOrEmpty(value))
					returnNull = Boolean.Parse(value);
				return;
			}

			base.ReadValue(name, value);
		}

		public ReturnFieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
			: base(schema, formater)
		{
		}

		public override void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			base.WriteObjectData(schema, formater);
			formater.WriteAttribute(schema, "returnNull", returnNull, false);
		}


		/// <summary>
		/// Signalise that value from DB was NULL
		/// </summary>
		public bool ReturnNull
		{
			get { return returnNull; }
			set { returnNull = value; }
		}
	}
}
