/*
 * Internal DefaultPostekPrinter for model "TX2r": only ModelId is overridden, and printerName is
 * handed to the base.
 */
namespace MelleVia.Printing.Postek.Printers
{
    internal class PostekTX2r : DefaultPostekPrinter
    {
        public override string ModelId
        {
            get
            {
                return "TX2r";
            }
        }

        public PostekTX2r(string printerName) : base(printerName)
        {
        }
    }
}
