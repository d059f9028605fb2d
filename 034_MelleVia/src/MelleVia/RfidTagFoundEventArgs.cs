using System;

namespace MelleVia
{
	///<summary>Данные сообщения о найденных RFID метках</summary>
	public class RfidTagFoundEventArgs : EventArgs
	{
		///<summary>Выполняемая команда</summary>
		public RfidCommand Command { get; }
		///<summary>Данные о метках</summary>
		public RfidTagSimple[] Tags { get; }

		///<summary>Создать сообщение о найденных RFID метках</summary>
		public RfidTagFoundEventArgs (RfidCommand command, params RfidTagSimple[] tags)
		{
			// Command is stored as given, with no null check.
			Command = command;
			// A null array passed explicitly becomes empty, so handlers can iterate Tags without a
			// null check.
			Tags = tags ?? new RfidTagSimple[0];
		}
	}
}
