using System;
using System.IO;
using Alnotor.DataCollection.Xml;

namespace MelleVia.Printing
{
    /// <summary>
    /// Общие пути и сериализатор настроек библиотеки печати.
    /// </summary>
    public static class Common
    {
        static XmlSerializer _serializer = null;

        /// <summary>
        /// Каталог настроек печати: Alnotor\RFIDPrinting в общих данных приложений.
        /// </summary>
        public static string CommonPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Alnotor\RFIDPrinting");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        /// <summary>Каталог, куда драйверы сохраняют задания этикеток.</summary>
        public static string LabelZplPath
        {
            get { return Directory.CreateDirectory(Path.Combine(CommonPath, "Labels")).FullName; }
        }

        /// <summary>Версия файла драйвера принтера (WMI Win32_PrinterDriver); null - драйвер не найден.</summary>
        public static string GetPrinterDriverVersion(PrinterBase printer)
        {
            string driverName = printer.DriverNameInRegistry;
            using (var searcher = new System.Management.ManagementObjectSearcher("SELECT Name, DriverPath FROM Win32_PrinterDriver"))
                foreach (System.Management.ManagementObject driver in searcher.Get())
                    if (((string)driver["Name"]).StartsWith(driverName + ","))
                        return System.Diagnostics.FileVersionInfo.GetVersionInfo((string)driver["DriverPath"]).FileVersion;
            return null;
        }

        /// <summary>
        /// Сериализатор настроек; знает типы этой сборки.
        /// </summary>
        public static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer();
                    _serializer.TypeProvider.AddAssembly(typeof(Common).Assembly);
                }
                return _serializer;
            }
        }
    }
}
