/*
 * Saves the current state of a fixed list of barcode types through an ISymbologyStateSetting, and
 * later writes those saved states back. The list is copied when the object is built, so later
 * changes to the caller's sequence have no effect.
 */
using System.Collections.Generic;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact.SymbologyControl;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.SymbologyControl
{
	public class InMemorySymbologyStateManager : BaseSymbologyStateManager
	{
		private List<BarcodeType> _defaultStates;
		private Dictionary<BarcodeType, bool> _backupStates = new Dictionary<BarcodeType, bool>();

		public InMemorySymbologyStateManager(IEnumerable<BarcodeType> defaultStates, ISymbologyStateSetting setting)
		{
			this.setting = setting;
			_defaultStates = new List<BarcodeType>();
			_defaultStates.AddRange(defaultStates);
		}

		public override void BackupCurrent()
		{
			foreach (var symbology in _defaultStates)
			{
				// A repeated backup overwrites each entry, so every type keeps only its latest
				// state.
				_backupStates[symbology] = setting.GetSymbologyState(symbology);
			}
		}

		public override void RestoreLast()
		{
			// Does nothing if BackupCurrent was never called, because the dictionary starts empty.
			foreach (var (symb, state) in _backupStates)
			{
				setting.ToggleSymbologyState(symb, state);
			}
		}
	}
}
