/*
 * Keeps a fixed table of known driver models, each paired with a driver settings file name and a
 * predicate that recognises the model in a driver name. The single instance builds the table on
 * first access. GetInfoByPrinterDriverName returns the first entry whose predicate accepts the
 * given name, and printer classes use it to find their settings file.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelleVia.Printing
{
    /// <summary>
    /// Известные драйерные имена
    /// </summary>
    public class SupportedDrivers
    {
        private static SupportedDrivers _instance;

        public static SupportedDrivers Instance 
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SupportedDrivers();
                }

                return _instance;
            }
        }

        private SupportedDrivers()
        {
            InitDrivers();    
        }
        
        /// <summary>
        /// Keyed by model string, and each key equals its entry's Name.
        /// </summary>
        private Dictionary<string, SupportedDriverInfo> _drivers = new Dictionary<string, SupportedDriverInfo>();

        private void InitDrivers()
        {
            // Every predicate rejects null or empty names and otherwise looks for the model string
            // anywhere in the name, ignoring case, so "xzt411-203dpi" matches ZT411.
            _drivers["RZ400"] = new SupportedDriverInfo
                ("RZ400",
                 "BRZ42.wdf", 
                 driverName =>
                {
                    return
                        !string.IsNullOrEmpty(driverName) &&
                        driverName.Contains("RZ400", StringComparison.InvariantCultureIgnoreCase);
                });

            _drivers["ZD500"] = new SupportedDriverInfo
                (
                "ZD500", 
                "BAZD50R2.wdf", 
                driverName => { return !string.IsNullOrEmpty(driverName) && 
                    driverName.Contains("ZD500", StringComparison.InvariantCultureIgnoreCase); });

            _drivers["ZT410"] = new SupportedDriverInfo(
                "ZT410", 
                "BZZT41R2.wdf", 
                driverName => { return !string.IsNullOrEmpty(driverName) && 
                    driverName.Contains("ZT410", StringComparison.InvariantCultureIgnoreCase); });

            _drivers["ZT411"] = new SupportedDriverInfo("ZT411", 
                "BZT411R2.wdf", 
                driverName => { return !string.IsNullOrEmpty(driverName) && 
                    driverName.Contains("ZT411", StringComparison.InvariantCultureIgnoreCase); });

            // ZT621R reuses the ZT411 settings file name.
            _drivers["ZT621R"] = new SupportedDriverInfo("ZT621R", 
                "BZT411R2.wdf",
                driverName => { return !string.IsNullOrEmpty(driverName) && 
                    driverName.Contains("ZT621R", StringComparison.InvariantCultureIgnoreCase); });
        }

        /// <summary>
        /// Returns null when no entry matches, including for null or empty input. A name that
        /// contains two model strings matches whichever entry the dictionary enumerates first.
        /// </summary>
        public SupportedDriverInfo GetInfoByPrinterDriverName(string printerDriverName)
        {
            foreach (var kvp in _drivers)
            {
                if (kvp.Value.IsDriver(printerDriverName))
                {
                    return kvp.Value;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Fixed after construction: name, settings file name and matching predicate.
    /// </summary>
    public class SupportedDriverInfo
    {
        private string _name;
        private IsDriverByName _isDriverByName;
        private string _driverSettingsFileName; 

        public SupportedDriverInfo(string name, string driverSettingsFileName, IsDriverByName isDriver)
        {
            _name = name;
            _driverSettingsFileName = driverSettingsFileName;
            _isDriverByName = isDriver;
        }

        public string Name
        {
            get { return _name;}
        }

        public IsDriverByName IsDriver
        {
            get { return _isDriverByName; }
        }

        public string DriverSettingsFileName
        {
            get { return _driverSettingsFileName; }
        }

        public delegate bool IsDriverByName(string driverName); // определяетну ДРАЙВЕРНУЮ строку
    }
}
