/*
 * Reuses the cell-selection flow but turns off cell scans and allows only pallet scans, prompting
 * for a pallet barcode.
 */
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.Compact
{
    public class ContainerSelectAction : CellSelectAction
    {
        public ContainerSelectAction()
        {
            CanSelectCell = false;
            CanSelectPallet = true;

            WelcomeText = LR.Get("Scan the barcode of the pallet:");
        }
    }
}
