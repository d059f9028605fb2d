/*
 * Gives Opticon devices an "H19-" prefix on their device id and creates the scanner only on first
 * access. Disposal first blocks any new scanner from being created, then turns off an existing one
 * before running the base cleanup.
 */
using System.Collections.Generic;
namespace Alnotor.Warehouse.Compact
{
    public class OpticonMobileComputer : MobileComputer
    {
        static Dictionary<string, bool> ids = new Dictionary<string, bool>();
        static OpticonMobileComputer()
        {
            ids.Add("024B0224", true);
            ids.Add("0108A6846240A8846441-0030BD2EAF98", true);
        }

        OpticonScanner scanner;
        bool disposing;

        public override string GetDeviceId()
        {
            return "H19-" + base.GetDeviceId();
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                if (scanner == null)
                    if (!this.disposing)
                        scanner = new OpticonScanner();
                return scanner;
            }
        }

        public override void Dispose()
        {
            // Set first, so reading Scanner during or after disposal returns null instead of
            // building a new OpticonScanner.
            this.disposing = true;
            if (scanner != null)
                scanner.TurnOff();
            base.Dispose();
        }
    }
}
