/*
 * DefaultPostekPrinter for model "TX2": only ModelId is overridden, and printerName goes straight
 * to the base.
 */
namespace MelleVia.Printing.Postek.Printers
{
    public class PostekTX2 : DefaultPostekPrinter
    {
        public override string ModelId
        {
            get
            {
                return "TX2";
            }
        }

        public PostekTX2(string printerName) : base(printerName)
        { }
    }
}
