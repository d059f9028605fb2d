/*
 * Describes a failed RFID command: the command text, the exception it raised and the tags
 * involved, passed as a params array so none or several may be given. A handler sets Handled,
 * which starts false.
 */
using System;

#region Using directives

#endregion

namespace Alnotor.Warehouse.Compact
{
	public class RfidFailEventArgs
	{
		public RfidFailEventArgs(string command, Exception error, params RfidTag[] tags)
		{
			this.command = command;
			this.error = error;
			this.tags = tags;
		}

		private string command;
		private Exception error;
		private RfidTag[] tags;

		public string Command { get { return command; } }
		public Exception Error { get { return error; } }
		public RfidTag[] Tags { get { return tags; } }

		public bool Handled { get { return handled; } set { handled = value; } }
		private bool handled = false;
	}
}
