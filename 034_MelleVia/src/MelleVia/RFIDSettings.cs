/*
 * Keeps the stationary reader's global settings in one shared instance. The static constructor
 * builds it with default timeouts and then tries to replace it from an XML file under the common
 * application data folder. Load either reads that file or, when it is absent, writes the current
 * values out so the file exists afterwards. The lazily built Serializer is reused by other classes
 * that persist their own files in the same folder. Load and the static constructor log failures
 * instead of throwing them.
 */
namespace MelleVia
{
    #region Using Directives

    using System;
    using System.IO;
    using System.Runtime.InteropServices;

    using Alnotor.DataCollection.DataAccess;
    using Alnotor.DataCollection.Xml;

    using Alnotor.Core;
    #endregion

    /// <summary>
    /// Разные глобальные настройки
    /// </summary>
    [ComVisible(false)]
    public class RFIDSettings
    {
        public const string SETTINGS_FILE_NAME = "RFIDStationary.config.xml";

        /// <summary>
        /// Load replaces this object outright, so callers that kept an earlier Instance reference
        /// still see the old values.
        /// </summary>
        private static RFIDSettings _sets;
        private static XmlSerializer _serializer;

        #region Instance Property - Static

        /// <summary>
        /// Настройки стационарного считывателя
        /// </summary>
        public static RFIDSettings Instance
        {
            get { return _sets; }
        }
        #endregion
        #region Storage properties

        public int WriteBankTimeout { get; set; }

        public int CheckWriteBankTimeout { get; set; }

        public RFIDSettings()
        {
            WriteBankTimeout = 900;
            CheckWriteBankTimeout = 500;
        }
        #endregion

        public static string GetSettingsPath()
        {
            // Each call creates the folder if it is missing, so later reads and writes never hit
            // an absent directory.
            string path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Alnotor"), "RFIDStationary");
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            return path;
        }

        public static string GetSettingsFileName()
        {
            return System.IO.Path.Combine(GetSettingsPath(), SETTINGS_FILE_NAME);
        }

        public static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    // Sets a process-wide default reader rooted at the settings folder before the
                    // first serializer is built. Registering this assembly lets the serializer
                    // resolve types such as RFIDSettings.
                    SerializationContext.DefaultReader = new XmlSerializationReader(GetSettingsPath());
                    _serializer = new XmlSerializer();
                    ((XmlSerializerBase)_serializer).TypeProvider.AddAssembly(typeof(RFIDSettings).Assembly);
                }
                return _serializer;
            }
        }

        static RFIDSettings()
        {
            _sets = new RFIDSettings();
            _serializer = null;
            try
            {
                Load();
            }
            catch (Exception ex)
            {
                Log.Write("static RFIDSettings()", ex);
            }
        }

        public static void Load()
        {
            try
            {
                string fileName = GetSettingsFileName();
                // When the file is missing, it is created from the current _sets, which on the
                // first load are the constructor defaults.
                if (File.Exists(fileName))
                {
                    lock (typeof(RFIDSettings))
                    {
                        _sets = (RFIDSettings)Serializer.DeserializeFile(GetSettingsFileName());
                    }
                }
                else
                {
                    Serializer.Serialize(_sets, fileName);
                }
            }
            catch (Exception ex)
            {
                Log.Write("RFIDSettings.Load", ex);
            }

        }
    }
}
