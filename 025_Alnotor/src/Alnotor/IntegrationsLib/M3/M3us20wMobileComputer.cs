/*
 * Builds a "model-serial" identity string for a handheld. It tries the serial returned by the
 * scanner service first and system properties second. The constructor creates one
 * M3us20wIntentScaner and exposes it as Scanner. Its serial is read through StrSerial, which may
 * block for up to a second, and when no serial is found GetModelAndCodeBase supplies the result.
 */
using Alnotor.Warehouse.Compact;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Nfc;
using Alnotor.Compact.Common;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.M3
{
    public class M3us20wMobileComputer : M3MobileComputer
    {
        Context context;
        M3us20wIntentScaner m3Us20WIntentScaner;

        private const string RoSerialNo = "ro.serialno";
        private const string RoBootSerialNo = "ro.boot.serialno";
        private const string RoProductSerial = "ro.product.serial";
        private const string RadioSN = "persist.radio.sn";
        private const string ERROR_ID = "ERRORID";

        /// <summary>
        /// The properties are checked in this order, which decides the result when several of them
        /// hold a value.
        /// </summary>
        private static readonly IReadOnlyList<string> Props = new List<string>
        {
            RoSerialNo, RoBootSerialNo,
            RoProductSerial, RadioSN
        };

        public override BarcodeScanner Scanner { get { return m3Us20WIntentScaner; } }

        public M3us20wMobileComputer(Context context) : base(context)
        {
            this.context = context;
            m3Us20WIntentScaner = new M3us20wIntentScaner(context);
        }

        private string GetSerialNumber()
        {
            var m3Serial = m3Us20WIntentScaner.StrSerial;
            if (!string.IsNullOrEmpty(m3Serial) && m3Serial != ERROR_ID)
            {
                return m3Serial;
            }

            // if IntentSerial doesn't work, we try to get serial number by props
            // A numeric value is still taken first; another serial only when none is numeric.
            var values = Props.Select(prop => SysProp.GetProp(prop)).ToList();
            // A value that parses as a number wins; otherwise the first non-blank value other than
            // "unknown" is taken. E.g. [null, "ABC12", "unknown", "0042"] gives "0042", while
            // [null, " ", "unknown", "ABC12"] gives "ABC12".
            var serialNo = values.FirstOrDefault(value => double.TryParse(value, out var _))
                ?? values.FirstOrDefault(value => !string.IsNullOrWhiteSpace(value) && !string.Equals(value.Trim(), "unknown", StringComparison.OrdinalIgnoreCase));
            if (!string.IsNullOrEmpty(serialNo))
            {
                return serialNo;
            }

            // if both ways don't work, we don't have any serial numbers by this way
            return ERROR_ID;
        }

        protected override string GetModelAndCode()
        {
            string model = Android.OS.Build.Model.Trim();

            // The prefix test is case-sensitive; e.g. "M3US20W" becomes "US20W", and a dash in
            // "US-20W" is removed below to give "US20W".
            if (model.StartsWith("M3"))
            {
                model = model.Substring(2);
            }

            if (model.Contains("-"))
            {
                model = model.Replace("-", "");
            }

            try
            {
                string code = GetSerialNumber();
                // ERRORID found anywhere in the serial, in any case, sends the result to the base
                // implementation instead.
                if (string.IsNullOrEmpty(code) || code.IndexOf(ERROR_ID, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    code = GetModelAndCodeBase();
                    return code;
                }

                code = code.Trim().Trim('\0');

                // E.g. " ab-12 3\0" is trimmed to "ab-12 3" and then becomes "AB123", giving
                // "US20W-AB123".
                code = code.Replace("-", "").Replace(" ", "").ToUpper();

                // This happens when the serial held only whitespace, nulls, dashes or spaces,
                // which gives e.g. "US20W-ERRORID".
                if (string.IsNullOrEmpty(code))
                {
                    code = ERROR_ID;
                }

                return model + "-" + code;
            }
            catch (Exception)
            {
                // Any exception while building the code yields the model followed by a fixed "-ID
                // error" suffix.
                return model + "-ID error";
            }
        }
    }
}
