namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Делегат, описывающий обработчик события, возникаемого при успешном считывании/записи метки
	/// </summary>
	public delegate void RfidSuccessEventHandler(object sender, RfidSuccessEventArgs e);
	/// <summary>
	/// Делегат, описывающий обработчик события, возникаемого при неудачном считывании/записи метки
	/// </summary>
	public delegate void RfidFailEventHandler(object sender, RfidFailEventArgs e);
}
