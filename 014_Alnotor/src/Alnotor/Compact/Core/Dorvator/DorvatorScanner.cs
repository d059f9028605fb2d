using Com.Rscja.Deviceapi;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Dorvator
{
	/// <summary>
	///   Сканер штрих-кода на устройстве с поддержкой Dorvator
	/// </summary>
	public class DorvatorScanner : BarcodeScanner
	{
		/// <summary>
		/// Always reports off, and turning on or off does nothing, so this scanner has no hardware
		/// behavior.
		/// </summary>
		public override bool IsTurnedOn
		{
			get { return false; }
		}

		protected override void TurnOffInternal()
		{
		}

		protected override void TurnOnInternal()
		{
		}
	}
}
