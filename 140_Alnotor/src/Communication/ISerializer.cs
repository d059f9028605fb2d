namespace Alnotor.Communication
{
	/// <summary>
	/// A pipeline node that turns a message object into the transport's medium and back (XmlSerializer, BinarySerializer): Channel links it between the channel and the transform or transport by its medium types. Written from its implementers and Channel (in no part).
	/// </summary>
	public interface ISerializer : INode
	{
	}
}
