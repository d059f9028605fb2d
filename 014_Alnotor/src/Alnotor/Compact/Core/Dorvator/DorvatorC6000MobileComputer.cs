/*
 * Models the Dorvator C6000 handheld on the generic MobileComputer base. The scanner is built on
 * first access. If a package named com.rscja.scanner is installed, the decoder implementation from
 * the hardware namespace is used; otherwise the 2D soft implementation is used. The chosen scanner
 * is then cached for the life of the object. The class reports a keyboard and numeric keypad,
 * creates a Bluetooth interface on demand, and treats two key codes as hardware triggers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Alnotor.Warehouse.Compact;
using MelleVia;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Compact.Core.Dorvator.ScannerImpl;
using Alnotor.Compact.Hardware.DorvaTor.ScannerImpl;

namespace Alnotor.Compact.Core.Dorvator
{
    /// <summary>
    /// The scanner implementation is picked at run time according to whether the Dorvator scanner
    /// service package is installed.
    /// </summary>
    public class DorvatorC6000MobileComputer : MobileComputer
    {
        /// <summary>
        /// This package name is what DoesPackageExists looks for, case-insensitively, to decide
        /// which scanner implementation to build.
        /// </summary>
        private const string RSCJA_SCANNER_PACKAGENAME = "com.rscja.scanner";

        BarcodeScanner _scanner;
        protected override string GetManufacturer()
        {
            return "dorvator";
        }

        private Context _context;
        public DorvatorC6000MobileComputer(Context context)
        {
            _context = context;
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                // Returning the cached instance means the package check runs only until a scanner
                // exists; installing or removing the package later does not change the scanner
                // this object uses.
                if (_scanner != null) return _scanner;

                if (DoesPackageExists(RSCJA_SCANNER_PACKAGENAME))
                {
                    return _scanner = new Alnotor.Compact.Hardware.DorvaTor.ScannerImpl.BarcodeDecoderImpl(_context);
                }
                else
                {
                    //Used barocde2d soft impl for dorvator C6000 barcode2d
                    return _scanner = new Barcode2DSoftImpl(_context);
                }
            }
        }

        private bool DoesPackageExists(string packageName)
        {
            // Fetches every installed package with activity info and walks the list linearly,
            // returning at the first match and false when the list holds no match.
            List<PackageInfo> packageInfoList = _context.PackageManager.GetInstalledPackages(PackageInfoFlags.Activities).ToList();
            foreach (PackageInfo packageInfo in packageInfoList)
            {
                // The comparison is ordinal and ignores case, so a package reported as
                // COM.RSCJA.SCANNER would also match.
                if (string.Equals(packageInfo.PackageName, packageName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        public override bool HasKeyboard
        {
            get
            {
                return true;
            }
        }

        public override bool HasNumericKeyboard
        {
            get
            {
                return true;
            }
        }
        #region Bluetooth

        private BluetoothInterface _bluetooth;
        public override BluetoothInterface Bluetooth
        {
            get
            {
                // Created on first access; later reads return the same instance.
                return _bluetooth ?? (_bluetooth = new BluetoothInterface());
            }
        }
        #endregion Bluetooth

        public override bool IsSupportHardwareTriggerKey
        {
            get { return true; }
        }

        /// <summary>
        /// Determines if the key is a hardware Trigger key
        /// </summary>
        /// <param name="keycode">Number of checked key</param>
        /// <returns>True if key is a trigger</returns>
        public override bool IsTriggerKey(int keycode)
        {
            // Key codes 280 and 139 both count as triggers; for example 139 returns true and 112
            // returns false.
            return (keycode == 280) || (keycode == 139);
        }
    }
}
