/*
 * Message contract that can also hand back its content as a byte array.
 */
using Alnotor.Network;

namespace Alnotor.Communication
{
	/// <summary>
	/// Interface supported by messages which can handle byte stream
	/// </summary>
	public interface IByteMessage: IMessage
	{
		byte[] GetData();
	}
}
