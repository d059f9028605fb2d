/*
 * Gets and toggles the enabled state of a given barcode type.
 */
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.SymbologyControl
{
	public interface ISymbologyStateSetting
	{
		void ToggleSymbologyState(BarcodeType type, bool state);
		bool GetSymbologyState(BarcodeType type);
	}
}
