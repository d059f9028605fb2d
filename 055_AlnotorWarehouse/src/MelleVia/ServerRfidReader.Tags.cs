namespace MelleVia
{
	/// <summary>
	/// The other half of the server's reader (in no part; written from the calls of ServerRfidReader.cs): the reader's
	/// information (its capabilities, with the antennas whose power the server reads) and the tags the reader reports,
	/// their extra fields filled from the read command, handed on to the server's read action.
	/// </summary>
	public partial class ServerRfidReader
	{
		private RfidReaderCapabilities GetRFIDInfo()
		{
			return rfidReader.GetCapabilities();
		}

		private void ProcessInputTags(RfidTag[] tags)
		{
			FillExtraFieldsForTags(readCommand, tags);
			var handler = SuccessfulTagsReading;
			if (handler != null)
				handler(this, new RfidSuccessEventArgs(readCommand, tags));
		}
	}
}
