/*
 * A variant of the M3 device that uses M3us20wIntentScaner, created in the constructor, in place
 * of the base class's lazily created M3Scanner. Its identifier takes the serial from that
 * scanner's service reply, falling back to system properties. If no usable serial is found, it
 * uses the generic identifier through GetModelAndCodeBase. Because Scanner is overridden, base
 * members that read Scanner get this scanner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using AndroidX.Preference;
using Build = Android.OS.Build;

namespace Alnotor.Compact.Core.M3
{
    public class M3us20wMobileComputer : M3MobileComputer
    {
        Context context;
        M3us20wIntentScaner m3Us20WIntentScaner;

        public override BarcodeScanner Scanner
        {
            get
            {
                return m3Us20WIntentScaner;
            }
        }

        public M3us20wMobileComputer(Context context)
            : base(context)
        {
            this.context = context;
            m3Us20WIntentScaner = new M3us20wIntentScaner(context);
        }

        const string RoSerialNo = "ro.serialno";
        const string RoBootSerialNo = "ro.boot.serialno";
        const string RoProductSerial = "ro.product.serial";
        const string RadioSN = "persist.radio.sn";
        /// <summary>
        /// Queried in this order in both passes of GetSerialNumber.
        /// </summary>
        static readonly IReadOnlyList<string> Props = new List<string>
                {
                    RoSerialNo,
                    RoBootSerialNo,
                    RoProductSerial,
                    RadioSN,
                };

        /// <summary>
        /// The service's serial is used first. If it is missing, the first system property that
        /// parses as a number is used, else the first other serial. If none, "Unknown" is returned.
        /// </summary>
        string GetSerialNumber()
        {
            var device = m3Us20WIntentScaner.StrSerial;
            if (!string.IsNullOrEmpty(device) && device != "Unknown")
                return device;


            // Two passes over the properties. If they yield "ABC123" and then "12345", the numeric
            // pass picks "12345" even though it comes later in the list.
            return Props.Select(prop => Alnotor.Compact.Common.SysProp.GetProp(prop))
                .FirstOrDefault(value => double.TryParse(value, out _))
                ?? Props.Select(prop => Alnotor.Compact.Common.SysProp.GetProp(prop))
                .FirstOrDefault(value => !string.IsNullOrWhiteSpace(value) && !value.Trim().Equals("unknown", StringComparison.OrdinalIgnoreCase))
                ?? "Unknown";
        }

        protected override string GetModelAndCode()
        {
            // As in the base class, "M3US20W" becomes the prefix "US20W".
            string prefix = Android.OS.Build.Model.Trim(); //M3M200S4-0190093422
            if (prefix.StartsWith("M3"))
                prefix = prefix.Substring(2);
            if (prefix.Contains("-"))
                prefix = prefix.Replace("-", "");

            try
            {
                string sn = GetSerialNumber();
                // The check for "unknown" is case-sensitive, so "Unknown" from GetSerialNumber is
                // kept and becomes "US20W-UNKNOWN". An empty serial, or one with lowercase
                // "unknown", returns MobileComputer's identifier without the prefix.
                if (string.IsNullOrEmpty(sn) || sn.Contains("unknown"))
                {
                    sn = GetModelAndCodeBase();
                    return sn;
                }
                sn = sn.Trim().Trim('\0');
                sn = sn.Replace("-", "").Replace(" ", "").ToUpper();
                if (string.IsNullOrEmpty(sn))
                {
                    sn = "IDERROR";
                }

                return prefix + "-" + sn;
            }
            catch (Exception)
            {

                // Any exception while reading or cleaning the serial gives, for example, "US20W-ID
                // error".
                return prefix + "-ID error";
            }
        }

    }
}
