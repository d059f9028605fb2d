/*
 * Decides from a device serial whether it is in one of two fixed serial lists;
 * PoscenterMobileComputer uses these checks to choose the manufacturer and model names it reports.
 * Both checks upper-case the serial before an exact lookup and return false for null or empty
 * input.
 */
using System.Collections.Generic;

namespace Alnotor.IntegrationsLib.Poscenter {
    class PoscenterAxis {
        static readonly HashSet<string> OldBuildLicenseGrantedSerialAxis = new HashSet<string>()
        { 
            "AXI491725A257A3B52C",
            "AXIAE04986F06E42784",
            "AXI4529841B8DFE2BE3"
        };

        static readonly HashSet<string> UnhandledLicenseGrantedSerialAxis = new HashSet<string>()
        {
            "AXIAE04986F06E42784",
        };

        /// <summary>
        /// Returns true only for a serial in the first list. The lookup ignores case because every
        /// stored entry is upper-case and the input is upper-cased first.
        /// </summary>
        public static bool IsSerialLicenseActive(string deviceSerial) {
            if (string.IsNullOrEmpty(deviceSerial))
                return false;

            var suffix = deviceSerial.ToUpper();
            if (OldBuildLicenseGrantedSerialAxis.Contains(suffix)) {
                return true;
            }

            return false;
        }

        public static bool IsUnhandledSerialLicenseActive(string deviceSerial) {
            if (string.IsNullOrEmpty(deviceSerial))
                return false;

            var suffix = deviceSerial.ToUpper();
            if (UnhandledLicenseGrantedSerialAxis.Contains(suffix)) {
                return true;
            }

            return false;
        }
    }
}
