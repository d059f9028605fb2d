using System.Xml;

namespace Alnotor.DataCollection.Xml
{
	/// <summary>
	/// Provides a way to perform own serialization along with type info.
	/// </summary>
	public interface IXmlSerializableWithTypeName
	{
		/// <summary>
		/// This method is reserved and should not be used.
		/// </summary>
		/// <param name="reader">This parameter is reserved and should not be used. </param>
		void ReadXml(XmlReader reader);

		/// <summary>
		/// This method is reserved and should not be used.
		/// </summary>
		/// <param name="writer">This parameter is reserved and should not be used.</param>
		void WriteXml(XmlWriter writer);
	}
}
