/*
 * Describes a Unitech handheld with arrow keys, a full keyboard and a numeric keyboard, and picks
 * its barcode scanner on first read by the installed version of the Unitech scan service package.
 * Only one exact version code gets the HT330 scanner; any other version gets the default Unitech
 * scanner. Dispose releases the scanner it made, then lets the base release its own.
 */
using System.Linq;
using Android.Content;
using Alnotor.Warehouse.Compact;

namespace Alnotor.IntegrationsLib.UnitechElectronics
{
    internal class HT330MobileComputer : UnitechDefaultMobileComputer
    {
        private const int _scanServiceVersionHT330JalrilorScanner = 31202;
        private readonly Context _context;

        public HT330MobileComputer(Context context) : base(context)
        {
            _context = context;
        }

        public override bool HasArrows => true;
        public override bool HasKeyboard => true;
        public override bool HasNumericKeyboard => true;

        private BarcodeScanner _scanner;

        public override BarcodeScanner Scanner
        {
            get
            {
                if (_scanner == null)
                {
                    var packages = _context.PackageManager.GetInstalledPackages(Android.Content.PM.PackageInfoFlags.MetaData);
                    // First throws InvalidOperationException if the scan service package is not
                    // installed.
                    var scanService = packages.First(app => app.PackageName.Equals("com.unitech.scanservice"));
                    var versionCode = scanService.VersionCode;
                    // The match is exact, so for example version 31203 falls to the default
                    // scanner.
                    if (versionCode == _scanServiceVersionHT330JalrilorScanner)
                    {
                        _scanner = new UnitechHT330Scanner(_context);
                    }
                    else
                    {
                        _scanner = new UnitechDefaultScanner(_context); // Not supported new scanner appi version
                    }
                }

                return _scanner;
            }
        }

        public override void Dispose()
        {
            if (_scanner != null)
            {
                _scanner.Dispose();
                // Clearing the field makes the next Scanner read build a fresh scanner.
                _scanner = null;
            }
            base.Dispose();
        }
    }
}
