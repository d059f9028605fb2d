/*
 * Scanner beam contract: try to start or stop firing, report whether the beam is on, and list
 * trigger keys.
 */
using System.Collections.Generic;
using Android.Views;

namespace Alnotor.Warehouse.Compact.QuickScan
{
	public interface IQuickScanBeamStrategy
	{
		bool TryStartFiringBeam();
		bool TryStopFiringBeam();
		bool IsTurnedOn { get; }
		List<Android.Views.Keycode> ScannerTriggerKeys { get; }
	}
}
