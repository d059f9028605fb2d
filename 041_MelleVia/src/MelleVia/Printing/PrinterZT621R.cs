/*
 * ZT621R printer that behaves exactly like PrinterZT411, except for ModelId, which
 * SpecifiedModelId follows.
 */
using System.Runtime.InteropServices;

namespace MelleVia.Printing
{
    [ComVisible(true)]
    public class PrinterZT621R : PrinterZT411
    {
        public PrinterZT621R(string name)
            : base(name)
        {
        }

        public override string ModelId
        {
            get { return "ZT621R"; }
        }
    }
}
