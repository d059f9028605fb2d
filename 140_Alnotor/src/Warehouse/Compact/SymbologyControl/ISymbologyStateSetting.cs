using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact.SymbologyControl
{
	/// <summary>
	/// Provide necessary methods for sharing symbology state
	/// </summary>
	public interface ISymbologyStateSetting
	{
		/// <summary>
		/// Change symbology state in device
		/// </summary>
		/// <param name="type"> Symbology type</param>
		/// <param name="state"> Symbology state</param>
		void ToggleSymbologyState(BarcodeType type, bool state);
		/// <summary>
		/// Return symbology state
		/// </summary>
		/// <param name="type"> Symbology type</param>
		bool GetSymbologyState(BarcodeType type);
    }
}
