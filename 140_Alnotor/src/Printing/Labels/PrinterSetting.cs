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
    /// DpiX="203" DpiY="203" /&gt;</c>); the folder is the model's name and the resolution 203 dpi unless given.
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

        public PrinterSetting(Dictionary<string, object> values)
            : this(Get(values, "Name"), ToDpi(Get(values, "DpiX")), ToDpi(Get(values, "DpiY")),
                (PrinterLanguageType)Enum.Parse(typeof(PrinterLanguageType), Get(values, "Language") ?? "ZPL", true))
        {
            Directory = Get(values, "Directory") ?? Name;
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
    }
}
