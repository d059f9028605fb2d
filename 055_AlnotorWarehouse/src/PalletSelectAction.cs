/*
 * Presets CellSelectAction so it accepts pallets but not cells and asks for a pallet barcode; all
 * other behaviour is inherited.
 */
using System;
using System.Runtime.InteropServices;


namespace Alnotor.Warehouse
{
    /// <summary>
    /// This ProgId is distinct from the one CellSelectAction uses.
    /// </summary>
    [Guid("19CE25B3-B531-4015-A1DF-7E09E3BA9436")]
    [ProgId("Alnotor.Warehouse.PalletSelectAction")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PalletSelectAction : CellSelectAction
    {
        public PalletSelectAction()
            : base()
        {
            // Set after the base constructor runs, so these values replace the base defaults.
            CanSelectCell = false;
            CanSelectPallet = true;
            WelcomeText = "Отсканируйте штрихкод паллеты:";
        }
    }
}
