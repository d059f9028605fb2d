/*
 * DefaultPostekPrinter for model "TX3r", internal by default: only ModelId differs, and
 * printerName is passed to the base.
 */
namespace MelleVia.Printing.Postek.Printers
{
    class PostekTX3r : DefaultPostekPrinter
    {
        public override string ModelId
        {
            get
            {
                return "TX3r";
            }
        }

        public PostekTX3r(string printerName) : base(printerName)
        { 
        }
    }
}
