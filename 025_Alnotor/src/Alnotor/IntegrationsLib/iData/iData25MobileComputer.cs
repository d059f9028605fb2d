using System;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Compact.Hardware.iData;
using Android.Content;
using System.Text.RegularExpressions;

namespace Alnotor.IntegrationsLib.iData
{
    /// <summary>
    /// Integration for iData 25 models
    /// </summary>
    public class iData25MobileComputer : MobileComputer
    {
        /// <summary>
        /// Kept only to be handed to the scanner when it is first requested; the constructor itself
        /// touches no hardware.
        /// </summary>
        private readonly Context context;
        /// <summary>
        /// Constructs new iData25MobileComputer instance
        /// </summary>
        /// <param name="context">Context that is used to initialize the device hardware API</param>
        public iData25MobileComputer( Context context )
        {
            this.context = context;

        }
        /// <summary>
        /// Releases only what was actually created, then clears each field so a later access to
        /// Scanner or Bluetooth builds a fresh instance instead of returning a disposed one.
        /// </summary>
        public override void Dispose()
        {
            if( scanner != null )
            {
                scanner.Dispose();
                scanner = null;
            }
            if( bluetooth != null )
            {
                bluetooth.Dispose();
                bluetooth = null;
            }
        }
        /// <summary>
        /// Gets a value indicating whether the device is equipped with a qwerty keyboard
        /// </summary>
        public override bool HasKeyboard
        {
            get { return true; }
        }
        /// <returns>true iData25 has arrow keys</returns>
        public override bool HasArrows
        {
            get { return true; }
        }
        /// <returns>true iData25 has numeric keyboard</returns>
        public override bool HasNumericKeyboard
        {
            get { return true; }
        }
        private BarcodeScanner scanner = null;

        /// <summary>
        /// An instance of the scanner interface to control the barcode scanner and get the scanning results
        /// </summary>
        public override BarcodeScanner Scanner
        {
            // Created lazily on first access and reused afterwards, so the scanner hardware is set
            // up only when scanning is needed.
            get { return scanner ?? (scanner = new iData25Scanner( context )); }
        }

        private BluetoothInterface bluetooth = null;

        public override BluetoothInterface Bluetooth
        {
            get { return bluetooth ?? ( bluetooth = new BluetoothInterface() ); }
        }

        protected override string GetManufacturer()
        {
            // Some units report the generic manufacturer "android", so the name is replaced with
            // "iData"; any other value passes through unchanged.
            if( Android.OS.Build.Manufacturer.ToLower() == "android" ) 
                return "iData";
            else
                return base.GetManufacturer();
        }

        protected override string GetModelAndCode()
        {
            switch( Android.OS.Build.Model.ToLower() )
            {
                case "a25":
                    // Leading dashes are trimmed so the result has exactly one dash after "25".
                    return "25-" + GetDeviceCode().TrimStart( '-' );

                case "idata i3":
                    // Removes the brand from the model text in any letter case, since the
                    // manufacturer is reported separately.
                    return Regex.Replace( base.GetModelAndCode(), "idata", "", RegexOptions.IgnoreCase );

                case "t3-2":
                    // Dashes are trimmed at both ends here, unlike the a25 case, so nothing stray
                    // precedes or follows the code.
                    return "T3Pro-" + GetDeviceCode().Trim( '-' );
                default:
                    return base.GetModelAndCode();
            }
        }
    }
}
