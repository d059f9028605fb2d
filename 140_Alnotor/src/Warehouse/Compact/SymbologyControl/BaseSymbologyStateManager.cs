/*
 * Saves and restores the on/off state of a fixed set of barcode symbologies. BackupCurrent reads
 * each symbology's state from the setting, and RestoreLast writes the saved values back.
 */
using Alnotor.Barcoding;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact.SymbologyControl
{
    public abstract class BaseSymbologyStateManager
    {
        protected ISymbologyStateSetting setting;
        public abstract void BackupCurrent();
        public abstract void RestoreLast();
    }

    public class InMemorySymbologyStateManager : BaseSymbologyStateManager
    {
        private List<BarcodeType> _defaultStates;
        private Dictionary<BarcodeType, bool> _backupStates = new Dictionary<BarcodeType, bool>();

        /// <summary>
        /// The list is copied, so later changes to the passed sequence do not alter which
        /// symbologies are backed up.
        /// </summary>
        public InMemorySymbologyStateManager(IEnumerable<BarcodeType> defaultStates, ISymbologyStateSetting setting)
        {
            this.setting = setting;
            _defaultStates = new List<BarcodeType>();
            _defaultStates.AddRange(defaultStates);
        }

        public override void BackupCurrent()
        {
            foreach (var state in _defaultStates)
            {
                _backupStates[state] = setting.GetSymbologyState(state);
            }
        }

        public override void RestoreLast()
        {
            // Without an earlier BackupCurrent the dictionary is empty and nothing is restored.
            foreach (var (key, value) in _backupStates)
            {
                setting.ToggleSymbologyState(key, value);
            }
        }
    }
}
