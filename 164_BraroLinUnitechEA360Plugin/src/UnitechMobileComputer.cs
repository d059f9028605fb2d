/*
 * Describes the device to the plugin host: a fixed manufacturer string, plus hardware that reports
 * arrow keys, a full keyboard and a numeric keypad.
 */
using Alnotor.Barcoding.Remote;

namespace BraroLin.UnitechEA360Plugin
{
    public class UnitechMobileComputer : RemoteBarcodeDeviceBase
    {
        public override string GetManufacturer()
        {
            return "Unitech";
        }

        public override bool HasArrows
        {
            get { return true; }
        }

        public override bool HasKeyboard
        {
            get { return true; }
        }

        public override bool HasNumericKeyboard
        {
            get { return true; }
        }
    }
}
