namespace MelleVia
{
	/// <summary>
	/// Prototype for event handler successfull RFID operations
	/// </summary>
	/// <param name="sender">RFID Reader</param>
	/// <param name="e">Event parameters</param>
	public delegate void RfidSuccessEventHandler( object sender, RfidSuccessEventArgs e );
}
