/*
 * Describes a handheld with keys, arrows, a numeric pad and RFID support. Scanner reads go through
 * a switcher built from an MC33Scanner factory and a DataWedge factory, and the RFID reader is
 * made from the inherited context.
 */
using Android.Content;
using Alnotor.Compact.Core.Zebra.EmdkX.MC33;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using MelleVia;
using Alnotor.Warehouse.Compact;
using System;
using System.Threading.Tasks;

namespace Alnotor.Compact.Core.Zebra
{
    public class MC33MobileComputer : ZebraMobileComputer
    {
        public const int GUN_TRIGGER_CODE = 10017;
        public const int NORMAL_TRIGGER_CODE = 10016;
        public const int Android81_CODE = 10036;
        private readonly ScannerConnectionSwitcher<MC33Scanner, DataWedgeScannerBase> scannerSwitcher;

        public MC33MobileComputer(Context context) : base(context)
        {
            this.scannerSwitcher = ScannerConnectionSwitcher.Create(context, () =>
            {
                return new MC33Scanner(context);
            }, () =>
            {
                DataWedgeScannerBase scanner = new DataWedgeScannerBase(context, false);
                // StartNew launches Initialize, and Wait is called before returning, so building
                // this scanner blocks the caller.
                Task.Factory.StartNew(async () => await scanner.Initialize()).Wait();
                return scanner;
            }, false, ConnectionMethod.DataWedge);
        }

        public override BarcodeScanner Scanner => this.scannerSwitcher.GetScanner();

        public override bool HasArrows => true;
        public override bool HasKeyboard => true;
        public override bool HasNumericKeyboard => true;

        public override bool IsRfidSupported => true;

        protected override RfidReader CreateRfidReaderObject()
        {
            // The context used here is the field inherited from the base class, since this class
            // declares none.
            return new MC33RfidReader(this.context as Context);
        }
    }
}
