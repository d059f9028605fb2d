namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Enum для переключателя, определяющего взаимодействие с меткой: начинать взаимодействие в начале запуска сканирования и
	/// заканчивать взаимодействие в конце запуска сканирования или начинать взаимодействие по первой и заканчивать по второй команде.
	/// </summary>
	public enum RfidReadMode
	{
		/// <summary>
		/// With this option: send START -> issue READ inventory commands, sequentially trying to read tags in range -> get and process tags from response of each READ command
		/// -> send STOP -> update UI in the active ACT.
		/// </summary>
		StartProcUpdStop = 0,
		/// <summary>
		/// With this option: send START -> issue READ inventory commands, sequentially trying to read tags in range -> get and process tags from response of each READ command
		/// -> update UI in the active ACT. The scanngin process is independauntly stopped while reading from UHF module.
		/// </summary>
		StartProcStopUpd = 1,
		/// <summary>
		/// With this option: send START -> issue READ inventory command (without sequential consecutive inventory commands) -> send STOP -> process tags from response of the READ command
		/// -> update UI in the active ACT. Use this option to save power, make single-shot reads but to still be able to use START/STOP rfid messages to send additional inventory commands
		/// to read additional tags.
		/// </summary>
		StartStopProcUpd = 2,
		// 050's names of the reading of all tags in range, read after read, and of the single-shot read.
		Multiple = StartProcUpdStop,
		Single = StartStopProcUpd,
		// The Windows CE read action's (135) names: tags handled as each read reports them, handled on the form's thread
		// while the reader stops by itself at the limit, and buffered until STOP, then handled.
		Simple = StartProcUpdStop,
		Async = StartProcStopUpd,
		StartStopProcessing = StartStopProcUpd,
		// The Windows CE search action's (135) name: tags handled as each read reports them.
		Normal = StartProcUpdStop
	}

	/// <summary>
	/// Enum для переключателя, определяющего режим работы кнопки считывания метки
	/// </summary>
	public enum RfidTriggerMode
	{
		/// <summary>
		/// При нажатии происходит считывание, при отпускании кнопки сканирование останавливается
		/// </summary>
		OnStartOffStop = 0,
		/// <summary>
		/// Первое нажатие кнопки запускает считывание, повторное нажатие его останавливает
		/// </summary>
		OnOffStartOnOffStop = 1,
		// The Windows CE readers' names of the two modes (138).
		Pressing = OnStartOffStop,
		OneClick = OnOffStartOnOffStop,
		// 050's names: the read while the button is held, as a scanner reads, and the read from one press to the next.
		Scanner = OnStartOffStop,
		Continuous = OnOffStartOnOffStop,
		// 074's reader's names: the press starts and the release stops, or one press starts and the next stops.
		AutomaticStart = OnStartOffStop,
		PushToStart = OnOffStartOnOffStop,
		// 144's RFID3 reader's names of the same.
		Automatic = OnStartOffStop,
		Manual = OnOffStartOnOffStop,
		// 014's Android readers' names: read while held, or from one press to the next.
		Hold = OnStartOffStop,
		StartStop = OnOffStartOnOffStop,
		OnePress = OnStartOffStop,
		TwoPress = OnOffStartOnOffStop
	}
}
