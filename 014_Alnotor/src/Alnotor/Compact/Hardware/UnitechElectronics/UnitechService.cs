/*
 * Chooses the device profile from Build.Model. The name is compared in lower case, so "HT330"
 * matches "ht330", and both "ea630" and any model not listed get the default Unitech profile.
 */
using Android.Content;
using Android.OS;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using System;

namespace Alnotor.Compact.Hardware.UnitechElectronics
{
    public class UnitechService
    {
        public static MobileComputer InitializeMobileComputer(Context context)
        {
            // Lower-casing with the invariant culture keeps the match independent of the device
            // locale; for example "HT730" becomes "ht730" and returns HT730MobileComputer.
            switch (Build.Model.ToLowerInvariant())
            {
                case "ea630":
                    return new UnitechDefaultMobileComputer(context);
                case "ht730":
                    return new HT730MobileComputer(context);
                case "ht330":
                    return new HT330MobileComputer(context);

                default:
                    return new UnitechDefaultMobileComputer(context);
            }
        }
    }
}
