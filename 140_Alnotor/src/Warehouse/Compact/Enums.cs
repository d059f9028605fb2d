namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Тип прерывания действий
	/// </summary>
	public enum CancelType
	{
		/// <summary>
		/// Без прерывания
		/// </summary>
		None,
		/// <summary>
		/// Перейти в начало текущего сценария
		/// </summary>
		ToStart,
		/// <summary>
		/// Перейти на первый шаг
		/// </summary>
		OneAction,
		/// <summary>
		/// Завершить текст и перейти на первый шаг
		/// </summary>
		EndSub,
		/// <summary>
		/// Завершить текст и перейти на первый шаг
		/// </summary>
		AllDocument
	}

	/// <summary>
	/// Операционная система
	/// </summary>
	public enum OSVersion
	{
		/// <summary>
		/// Mobile 5/6
		/// </summary>
		Mobile,

		/// <summary>
		/// CE
		/// </summary>
		CE
	}

	///<summary> Единицы измерения размера </summary>
	public enum LengthUnits
	{
		/// <summary> Размер в процентах, выделенных под высоту контола </summary>
		Percents = 1,

		/// <summary> Размер в пикселях </summary>
		Pixels = 0
	}

	///<summary> RFID Reader state </summary>
	public enum RfidReaderState
	{
		///<summary> Reader is disconnected </summary>
		Disconnected = 0,
		///<summary> Reader is connecting </summary>
		Connecting = 1,
		///<summary> Reader is connected </summary>
		Connected = 2,
		///<summary> Reader is reading the tags </summary>
		ReadingTags = 3,
		///<summary> Reader is writing the tags </summary>
		WritingTags = 4,
		///<summary> Reader is disconnecting </summary>
		Disconnecting = 5,
		///<summary> Reader is in error state </summary>
		Error = 6
	}
}
