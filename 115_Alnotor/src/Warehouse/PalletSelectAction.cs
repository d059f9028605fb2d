/*
 * Configures the storage-selection action so that it accepts pallets but not cells. It reuses
 * CellSelectAction for all other behaviour.
 */
using MultiLang;
using System;
using System.Drawing;
using System.Runtime.InteropServices;


namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL73g-484", "Storage selection")]
    [Alnotor.Warehouse.Design.Icon("Action - Сканирование паллеты")]
    [ml_DisplayGroup("BLL74A-485", "Visual")]
    public class PalletSelectAction : CellSelectAction
    {
        /// <summary>
        /// The base constructor runs first, so these assignments override its defaults for both
        /// selection flags and the welcome text.
        /// </summary>
        public PalletSelectAction() :
            base ()
        {
            CanSelectCell = false;
            CanSelectPallet = true;
            WelcomeText = TR.Translate("AZA24w-34", "Scan the barcode of the pallet:");
        }
    }
}
