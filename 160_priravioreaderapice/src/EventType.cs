/*
 * Names each kind of event a reader can report, with an explicit integer from 0 to 28 pinned to
 * every member, so moving or inserting a line does not change any member's number.
 */
namespace priravio.reader.api.ce
{
	public enum EventType 
	{
		None = 0,
		Connected = 1,
		Disconnected = 2,
		Timeout = 3,
		Timer = 4,
		Inventory = 5,
		ReadMemory = 6,
		WriteMemory = 7,
		Lock = 8,
		Kill = 9,
		Power = 10,
		Version = 11,
		AccessPwd = 12,
		GlobalBand = 13,
		OperationMode = 14,
		Buzzer = 15,
		ContinueMode = 16,
		ReportingType = 17,
		Port = 18,
		Selection = 19,
		Filtering = 20,
		Algorithm = 21,
		TcpIp = 22,
		Command = 23,
		List = 24,
		FtpBlock = 25,
		FtpEof = 26,
		FtpFileError = 27,
		FtpSocketError = 28
	}
}
