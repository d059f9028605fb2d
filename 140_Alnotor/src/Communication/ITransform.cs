namespace Alnotor.Communication
{
	/// <summary>
	/// A pipeline node that turns one medium into another (TransformStringToByteArray, TransformByteArrayToString), linked between the serializer and the transport. Written from its implementers and Channel (in no part).
	/// </summary>
	public interface ITransform : INode
	{
	}
}
