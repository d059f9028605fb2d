namespace MelleVia
{
	///<summary>Простое хранение прочитанного тега</summary>
	public struct RfidTagSimple
	{
		///<summary>Код тега</summary>
		public string TagId;
		///<summary>Максимальный сигнал</summary>
		public int PeakRSSI;
	}
}
