using MelleVia;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// The server's RFID reader (in no part; written from its callers: the server's RfidReadAction, which keeps one a
	/// reader URI, and ServerRfidReader, which implements it): the members the action uses. Not MelleVia.IRfidReader,
	/// the library reader's COM interface.
	/// </summary>
	public interface IRfidReader
	{
		event RfidSuccessEventHandler SuccessfulTagsReading;
		string URI { get; }
		bool IsConnectionLost { get; set; }
		int TransmitPower { get; set; }
		void Disconnect();
	}
}
