using System.Xml;

namespace Alnotor.DataCollection.Xml
{
	/// <summary>
	/// Xml serialization interface since .Net 2.0
	/// </summary>
	public interface IXmlSerializableWithTypeName
	{
		/// <summary>
		/// Method is called when deserialization
		/// </summary>
		/// <param name="reader">Xml reader</param>
		void ReadXml(XmlReader reader);

		/// <summary>
		/// Method is called when serialization
		/// </summary>
		/// <param name="writer">Xml writer</param>
		void WriteXml(XmlWriter writer);
	}
}
