/*
 * Describes the HT330 handheld and picks its barcode scanner implementation from the installed
 * Unitech scan service version. The scanner is created on first access, reused afterward, and
 * released by Dispose.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Alnotor.Warehouse.Compact;
using System;
using System.Linq;

namespace Alnotor.Compact.Hardware.UnitechElectronics
{
    class HT330MobileComputer : UnitechDefaultMobileComputer
    {
        public override bool HasArrows => true;

        public override bool HasKeyboard => true;

        public override bool HasNumericKeyboard => true;

        private BarcodeScanner _scanner;

        private readonly Context _context;

        /// <summary>
        /// 31202 encodes scan service version 3.1.202; only this exact VersionCode selects the
        /// Jalrilor-specific scanner.
        /// </summary>
        const int _scanServiceVersionHT330JalrilorScanner = 31202; // version scanservice.apk = 3.1.202
        public override BarcodeScanner Scanner
        {
            get
            {
                if (this._scanner == null)
                {
                    // Searches every installed package for com.unitech.scanservice; a missing
                    // package or any other VersionCode, e.g. 31203, selects UnitechDefaultScanner.
                    PackageInfo packageInfo = this._context.PackageManager.GetInstalledPackages(PackageInfoFlags.MatchAll).FirstOrDefault(app => app.PackageName.Equals("com.unitech.scanservice"));
                    if (packageInfo != null && packageInfo.VersionCode == _scanServiceVersionHT330JalrilorScanner)
                    {
                        this._scanner = new UnitechHT330Scanner(this._context);
                    }
                    else
                    {
                        this._scanner = new UnitechDefaultScanner(this._context);
                    }
                }

                return this._scanner;
            }
        }

        public HT330MobileComputer(Context context) : base(context)
        {
            this._context = context;
        }

        /// <summary>
        /// Nulling the field after disposing lets a later Scanner access build a fresh scanner
        /// instead of returning a disposed one; the base is disposed last.
        /// </summary>
        public override void Dispose()
        {
            if (this._scanner != null)
            {
                this._scanner.Dispose();
                this._scanner = null;
            }
            base.Dispose();
        }
    }
}
