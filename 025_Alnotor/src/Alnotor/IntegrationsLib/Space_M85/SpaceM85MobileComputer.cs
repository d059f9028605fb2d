/*
 * Describes a handheld with physical keys: it reports a full keyboard, arrows and numeric keys. It
 * creates its scanner and Bluetooth objects on first access and reuses them, and it rewrites the
 * manufacturer name to "Space" when the device reports "tyd".
 */
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.OS;


using Alnotor.Warehouse.Compact;
using System;
using Android.Text;
using Android.Views.InputMethods;

namespace Alnotor.IntegrationsLib.Space_M85
{
    public class SpaceM85MobileComputer : MobileComputer
    {
        Context _context;
        BarcodeScanner _scanner;
        BluetoothInterface _bluetooth;

        public SpaceM85MobileComputer(Context context)
        {
            this._context = context;
        }

        public override bool HasKeyboard { get { return true; } }

        public override bool HasArrows { get { return true; } }

        public override bool HasNumericKeyboard { get { return true; } }

        public override BarcodeScanner Scanner
        {
            // Created on first read and cached in _scanner, so every caller shares one scanner
            // bound to the context given to the constructor.
            get { return this._scanner = this._scanner ?? new SpaceM85Scanner(this._context); }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                return this._bluetooth = this._bluetooth ?? new BluetoothInterface();
            }
        }

        protected override string GetManufacturer()
        {
            if(Build.Manufacturer.ToLower()=="tyd")
            {
                return "Space";
            }

            return base.GetManufacturer();
        }

    }
}
