using System.Runtime.InteropServices;

namespace Alnotor.DataCollection.Xml
{
	/// <summary>
	/// Implemented by a serializable class to receive mapping notifications.
	/// </summary>
	/// <remarks>This interface is not visible to native code.</remarks>
	[ComVisible(false)]
	public interface IXmlSerializableNotify
	{
		/// <summary>
		/// Called when object deserialization is started.
		/// </summary>
		void Deserializing();

		/// <summary>
		/// Called when object deserialization is ended.
		/// </summary>
		void Deserialized();
	}
}
