using System.Runtime.InteropServices;

namespace MelleVia.Printing
{
    /// <summary>
    /// Zebra ZD500R: ZPL-принтер с тем же набором RFID-команд, что и ZT410.
    /// </summary>
    [ComVisible(false)]
    public class PrinterZD500 : PrinterZT410
    {
        public PrinterZD500(string name) : base(name)
        {
        }

        public override string ModelId
        {
            get { return "ZD500"; }
        }

        public override string DriverFileName { get { return "BAZD50R2.wdf"; } }
    }

    /// <summary>
    /// Zebra RZ400: ZPL-принтер с тем же набором RFID-команд, что и ZT410.
    /// </summary>
    [ComVisible(false)]
    public class PrinterRZ400 : PrinterZT410
    {
        public PrinterRZ400(string name) : base(name)
        {
        }

        public override string ModelId
        {
            get { return "RZ400"; }
        }

        public override string DriverFileName { get { return "BRZ42.wdf"; } }
    }
}
