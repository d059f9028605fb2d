using Alnotor.Barcoding;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// A stateless singleton exposed to scripts as "go".
    /// </summary>
    public class GO
    {
        private static GO go = null;

        static GO()
        {
            go = new GO();
        }

        [Alnotor.Intellisense(false)]
        public static GO GetGO()
        {
            return go;
        }

        public BarcodeData GetBarcodeData(string barcode)
        {
            return new BarcodeData(barcode);
        }

        /// <summary>Hides the wait message the script's go showed.</summary>
        public void HideWaitMessage()
        {
            Alnotor.CompactForms.FormStack.Current.HideWaitMessage(this);
        }

        /// <summary>Opens the address with the system's handler (the browser); BaseMenu's ExternalLinkAction calls it.</summary>
        public void OpenUrl(string url)
        {
            System.Diagnostics.Process.Start(url);
        }

    }

}
