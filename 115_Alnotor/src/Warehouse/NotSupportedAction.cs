/*
 * Stands in for actions that can no longer run. It loads only the id and name from the serialized
 * data, reads past everything else, and writes back only those two attributes.
 */
using MultiLang;
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	/// <summary>Заглушка для действий, которые устарели и больше неподдерживаются в новом формате</summary>
    [MultiLang.ml_DisplayTypeName("BMG6RA-865", "The action is no longer supported")]
    [ComVisible(false)]
    public class NotSupportedAction : Action, Alnotor.DataCollection.Xml.IXmlSelfSerializable
	{

		/// <summary>
		/// Builds the message with Id as the {0} argument and Name as the {1} argument.
		/// </summary>
		public override string ToString()
		{
			return string.Format(TR.Translate("AZA21g-33", "The '{0}' ({1}) action is not supported in the new platform"), Id, Name);
		}

		#region IXmlSelfSerializable Members

		public NotSupportedAction(Alnotor.DataCollection.Xml.XmlSerializationSchema schema, Alnotor.DataCollection.Xml.XmlSerializationFormatter formater)
		{
			string attrname = "";
			string attrval = "";

			// Attributes other than id and name are read and dropped. If neither attribute is
			// present, Id and Name keep whatever the base class gives them.
			while (formater.ReadAttribute(out attrname, out attrval))
			{
				if (attrname == "id") this.Id = attrval;
				else if (attrname == "name") this.Name = attrval;
			}

			string nodename;
			object val = null;

			// Child nodes are read one by one only to move past them, and their values are
			// discarded. An exception from ReadNode is swallowed and the loop calls it again, and
			// reading stops when ReadNode returns false.
			while (true)
			{
				try
				{
					if (!formater.ReadNode(this, schema, out nodename, out val)) return;
				}
				catch { }
			}
		}

		/// <summary>
		/// Only id and name are written, so loading and then saving drops any other content the
		/// constructor read past.
		/// </summary>
		void Alnotor.DataCollection.Xml.IXmlSelfSerializable.WriteObjectData(Alnotor.DataCollection.Xml.XmlSerializationSchema schema, Alnotor.DataCollection.Xml.XmlSerializationFormatter formater)
		{
			formater.WriteAttribute(schema, "id", this.Id, false);
			formater.WriteAttribute(schema, "name", this.Name, false);
		}
		#endregion
	}
}
