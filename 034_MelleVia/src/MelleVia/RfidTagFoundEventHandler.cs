namespace MelleVia
{
	///<summary>Делегат обработчика сообщений с новыми RFID метками</summary>
	public delegate void RfidTagFoundEventHandler (object sender, RfidTagFoundEventArgs e);
}
