using System;
using System.Collections.Generic;
using System.Globalization;

namespace Alnotor.Printing.Labels
{
    /// <summary>
    /// A printer model's settings (in no part; written from its callers, the print server's and the client's
    /// PrintHelper, PrintersInformation and PrintingRaw): its name, the folder of its label templates, its resolution
    /// and command language. PrintHelper reads one from each PrinterModel element of PrinterModels.xml
    /// (XmlToDynamic's form: <c>&lt;PrinterModel Name="Zebra ZQ620" Directory="Zebra QLn320" Language="ZPL"
    /// DpiX="203" DpiY="203" /&gt;</c>, with SearchPattern/SearchPatterns and the Bluetooth identity MajorClass, Subversion,
    /// Manufacturer where the client finds the model from the printer's answer or its Bluetooth scan); the folder is the model's name and the resolution 203 dpi unless given.
    /// </summary>
    public class PrinterSetting
    {
        public PrinterSetting(float dpiX, float dpiY, PrinterLanguageType languageType)
        {
            DpiX = dpiX;
            DpiY = dpiY;
            LanguageType = languageType;
        }

        public PrinterSetting(string name, float dpiX, float dpiY, PrinterLanguageType languageType)
            : this(dpiX, dpiY, languageType)
        {
            Name = name;
            Directory = name;
        }

        /// <summary>
        /// The built-in model table's form (PrintHelper.LoadFromArray, which nothing calls): the flags' meaning its
        /// callers do not show, so they are not kept.
        /// </summary>
        public PrinterSetting(string name, float dpiX, float dpiY, PrinterLanguageType languageType, params bool[] flags)
            : this(name, dpiX, dpiY, languageType)
        {
        }

        public PrinterSetting(Dictionary<string, object> values)
            : this(Get(values, "Name"), ToDpi(Get(values, "DpiX")), ToDpi(Get(values, "DpiY")),
                (PrinterLanguageType)Enum.Parse(typeof(PrinterLanguageType), Get(values, "Language") ?? "ZPL", true))
        {
            Directory = Get(values, "Directory") ?? Name;
            SearchPattern = Get(values, "SearchPattern");
            var patterns = Get(values, "SearchPatterns");
            SearchPatterns = patterns == null ? null : patterns.Split(';');
            bluetoothInfo = new[] { Get(values, "MajorClass"), Get(values, "Subversion"), Get(values, "Manufacturer") };
        }

        string[] bluetoothInfo = new string[3];

        /// <summary>
        /// Whether a Bluetooth device's identity (class, subversion, manufacturer, as the client's Bluetooth scan reads
        /// them) is this model's: each of the model's MajorClass, Subversion and Manufacturer that is given must match.
        /// </summary>
        public bool CheckWelverexInfo(uint majorClass, byte version, ushort subversion, ushort manufacturer)
        {
            var values = new[] { majorClass.ToString(CultureInfo.InvariantCulture), subversion.ToString(CultureInfo.InvariantCulture), manufacturer.ToString(CultureInfo.InvariantCulture) };
            bool any = false;
            for (int i = 0; i < values.Length; i++)
            {
                if (bluetoothInfo[i] == null)
                    continue;
                if (bluetoothInfo[i] != values[i])
                    return false;
                any = true;
            }
            return any;
        }

        static string Get(Dictionary<string, object> values, string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value as string : null;
        }

        static float ToDpi(string value)
        {
            return value == null ? 203.0f : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public string Name { get; private set; }

        public string Directory { get; private set; }

        public float DpiX { get; private set; }

        public float DpiY { get; private set; }

        public PrinterLanguageType LanguageType { get; private set; }

        /// <summary>
        /// A text the model's answer to the model query holds (PrintHelper.CheckModelForPattern), or its SearchPatterns, ';'-separated.
        /// </summary>
        public string SearchPattern { get; private set; }

        public string[] SearchPatterns { get; private set; }
    }
}
