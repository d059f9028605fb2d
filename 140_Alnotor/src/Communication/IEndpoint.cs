namespace Alnotor.Communication
{
	/// <summary>
	/// The address a transport connects to or listens on (EndpointTcp, EndpointMessageQueue); the transport casts it
	/// to its own kind. Written from its implementers (in no part).
	/// </summary>
	public interface IEndpoint
	{
	}
}
