using System.Runtime.InteropServices;

namespace Alnotor.DataCollection.Xml
{
	/// <summary>
	/// Xml Serialization lifecycle notification.
	/// </summary>
	[ComVisibleAttribute(false)]
	public interface IXmlSerializableNotify
	{
        /// <summary>
        /// Method is called when deserialization is started
        /// </summary>
		void Deserializing();

        /// <summary>
        /// Method is called when deserialization is finished
        /// </summary>
		void Deserialized();
	}
}
