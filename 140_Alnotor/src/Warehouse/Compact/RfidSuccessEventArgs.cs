/*
 * Describes a successful RFID command with its command text and the tags involved; a handler can
 * set Handled, which starts false.
 */
#region Using directives

#endregion

namespace Alnotor.Warehouse.Compact
{
	public class RfidSuccessEventArgs
	{
		public RfidSuccessEventArgs(string command, params RfidTag[] tags)
		{
			this.command = command;
			this.tags = tags;
		}

		private string command;
		private RfidTag[] tags;

		public string Command { get { return command; } }
		public RfidTag[] Tags { get { return tags; } }

		public bool Handled { get { return handled; } set { handled = value; } }
		private bool handled = false;
	}
}
