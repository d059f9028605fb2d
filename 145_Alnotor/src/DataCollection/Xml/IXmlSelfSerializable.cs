using System.Runtime.InteropServices;

namespace Alnotor.DataCollection.Xml
{
	/// <summary>
	/// Defines interface for self serialization.
	/// </summary>
	[ComVisibleAttribute(false)]
	public interface IXmlSelfSerializable
	{
		/// <summary>
		/// Serializes by itself
		/// </summary>
		/// <param name="schema">serialization schema</param>
		/// <param name="formater">xml formatter</param>
		void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater);
	}
}
