namespace MelleVia
{
	/// <summary>
	/// The handheld client's reader state (in no part; written from its users: the reader base, its state control and
	/// the Windows CE reader drivers, each of which names the states of its own device).
	/// </summary>
	public enum RfidReaderState
	{
		None,
		Initialization,
		Connected,
		Reading,
		Writing,
		Stage1,
		Stage2,
		Stage3,
		Disabled,
		Disconnected,
		NotInitialized,
		Active,
		Waiting,
		// 074's reader: connected and not reading or writing, and while it starts.
		Idle = Connected,
		Initializing = Initialization,
		// 122's BRI reader: connected and idle, and a state it cannot tell.
		Ready = Connected,
		Unknown = None,
		// Other names of the reader base's reading and turned-on, not reading, states: the client's read action's (135)
		// and the Nordic ID reader's (138).
		ReadingTags = Reading,
		Standby = Connected,
		Running = Reading,
		Off = Connected,
		// 144's RFID3 reader's names: connected and idle, reading, writing, and a state it cannot tell.
		On = Connected,
		ReadStarted = Reading,
		WriteStarted = Writing,
		Error = None,
		// 140's Android reader base's names: not connected, connecting.
		NotConnected = Disconnected,
		Connecting = Initialization,
		// 014's Dorvator reader's names: initializing and working (connected, idle, the state reading starts from), reading,
		// switched off, and an error it does not restore from.
		INITIALIZATION = Initialization,
		OPERATING = Connected,
		Enabled = Connected,
		Busy = Reading,
		DEINITIALIZATION = Disconnected,
		OFF = Disconnected,
		FATAL_ERROR = Disabled
	}
}
