/*
 * Maps printer names to supported printer models and lists printers installed on the machine.
 * SupportedPrinters is a lazily created single instance whose constructor fills an ordered list of
 * SupportedPrinterInfo entries. Each entry pairs a display name, a factory that builds the printer
 * object from a printer name, and a predicate over printer and driver names.
 * GetSupportedPrinterInfo asks RawPrinterApi for the driver name and returns the first entry whose
 * predicate accepts the pair, so list order decides between overlapping tests. PrinterPropsHelper
 * separately queries WMI and keeps printers whose driver name contains zdesigner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Alnotor.DataCollection;
using MelleVia;
using MelleVia.Printing.Management.ViewModel;

namespace MelleVia.Printing
{
    /// <summary>
    /// Список всех поддерживаемых моделей принтеров. <para />
    /// Реализует шаблон "Singletone". <para />
    /// </summary>
    public class SupportedPrinters
    {
        /// <summary>
        /// Holds the single instance; stays null until Instance is first read.
        /// </summary>
        private static SupportedPrinters _instance;

        /// <summary>Gets the instance.</summary>
        public static SupportedPrinters Instance
        {
            // Builds the instance on first access and returns the same object afterwards, so the
            // printer list is filled once.
            get
            {
                if (_instance == null) _instance = new SupportedPrinters();
                return _instance;
            }
        }

        /// <summary>
        /// Возвращает список зарегистрированных принтеров.
        /// </summary>
        private List<SupportedPrinterInfo> _supportedPrinters = new List<SupportedPrinterInfo>();

        /// <summary>
        /// <para />
        /// Конструктор по умолчанию.
        /// </summary>
        private SupportedPrinters()
        {
            // The list is filled here, so every later lookup works on the entries added below.
            InitSupportedPrinters();
        }

        /// <summary>
        /// Инициализирует список поддерживаемых принтеров.
        /// </summary>
        private void InitSupportedPrinters()
        {
            // SATO CL4NX Plus must stay ahead of SATO CL4NX. A name containing "SATO CL4NX PLUS"
            // also contains "SATO CL4NX", and GetSupportedPrinterInfo takes the first match.
            // Swapping them would map Plus printers to the plain CL4NX class.
            _supportedPrinters.Add(
                new SupportedPrinterInfo(
                    "SATO CL4NX Plus",
                    delegate(string printerName) { return new SatoCL4NXPlus(printerName); },
                    delegate(string printerName, string driverName)
                    {
                        // SATO models are matched case-insensitively on the printer name, not the
                        // driver name, and a null or empty name never matches. Example: "sato
                        // cl4nx plus (copy 1)" passes this test.
                        return !string.IsNullOrEmpty(printerName) &&
                               printerName.Contains("SATO CL4NX PLUS", StringComparison.InvariantCultureIgnoreCase);
                    })
                {
                    // All three capability flags are switched off for this model. Entries without
                    // an initializer keep whatever defaults SupportedPrinterInfo sets.
                    SupportMediaCalibration = false,
                    SupportRfidCalibaration = false,
                    SupportRifdPermaLock = false
                }
            );

            _supportedPrinters.Add(
                new SupportedPrinterInfo(
                    "SATO CL4NX",
                    delegate(string printerName) { return new SatoCL4NX(printerName); },
                    delegate(string printerName, string driverName)
                    {
                        return !string.IsNullOrEmpty(printerName) &&
                               printerName.Contains("SATO CL4NX", StringComparison.InvariantCultureIgnoreCase);
                    })
                {
                    SupportMediaCalibration = false,
                    SupportRfidCalibaration = false,
                    SupportRifdPermaLock = false
                }
            );

            // From here on, models are matched on the driver name. These entries can only match
            // when the driver lookup in GetSupportedPrinterInfo succeeded and returned a non-empty
            // name.
            _supportedPrinters.Add(
                new SupportedPrinterInfo(
                    "Zebra RZ400",
                    delegate(string printerName) { return new PrinterRZ400(printerName); },
                    delegate(string printerName, string driverName)
                    {
                        return !string.IsNullOrEmpty(driverName) &&
                               driverName.Contains("RZ400", StringComparison.InvariantCultureIgnoreCase);
                    })
            );

            _supportedPrinters.Add(
                new SupportedPrinterInfo(
                    "Zebra ZT410",
                    delegate(string printerName) { return new PrinterZT410(printerName); },
                    delegate(string printerName, string driverName)
                    {
                        return !string.IsNullOrEmpty(driverName) &&
                               driverName.Contains("ZT410", StringComparison.InvariantCultureIgnoreCase);
                    }
                )
            );

            _supportedPrinters.Add(
                new SupportedPrinterInfo(
                    "Zebra ZT411",
                    delegate(string printerName) { return new PrinterZT411(printerName); },
                    delegate(string printerName, string driverName)
                    {
                        return !string.IsNullOrEmpty(driverName) &&
                               driverName.Contains("ZT411", StringComparison.InvariantCultureIgnoreCase);
                    })
            );

            _supportedPrinters.Add(
                new SupportedPrinterInfo(
                    "Zebra ZD500",
                    delegate(string printerName) { return new PrinterZD500(printerName); },
                    delegate(string printerName, string driverName)
                    {
                        return !string.IsNullOrEmpty(driverName) &&
                               driverName.Contains("ZD500",
                                                   StringComparison.InvariantCultureIgnoreCase);
                    }
                )
            );

            _supportedPrinters.Add(
                new SupportedPrinterInfo(
                    "Zebra ZD621R",
                    delegate(string printerName) { return new PrinterZT621R(printerName); },
                    delegate(string printerName, string driverName)
                    {
                        return !string.IsNullOrEmpty(driverName) &&
                               driverName.Contains("ZD621R",
                                                   StringComparison.InvariantCultureIgnoreCase);
                    }
                )
            );

            // Postek, by driver name as Zebra; TX2r before TX2, whose name it contains.
            _supportedPrinters.Add(
                new SupportedPrinterInfo(
                    "Postek TX2r",
                    delegate(string printerName) { return new Postek.Printers.PostekTX2r(printerName); },
                    delegate(string printerName, string driverName)
                    {
                        return !string.IsNullOrEmpty(driverName) &&
                               driverName.Contains("TX2r", StringComparison.InvariantCultureIgnoreCase);
                    }
                )
            );

            _supportedPrinters.Add(
                new SupportedPrinterInfo(
                    "Postek TX3r",
                    delegate(string printerName) { return new Postek.Printers.PostekTX3r(printerName); },
                    delegate(string printerName, string driverName)
                    {
                        return !string.IsNullOrEmpty(driverName) &&
                               driverName.Contains("TX3r", StringComparison.InvariantCultureIgnoreCase);
                    }
                )
            );

            // Only driver names that contain TX2 but not TX2r, in any case, reach this test,
            // because the TX2r entry above catches the rest.
            _supportedPrinters.Add(
                new SupportedPrinterInfo(
                    "Postek TX2",
                    delegate(string printerName) { return new Postek.Printers.PostekTX2(printerName); },
                    delegate(string printerName, string driverName)
                    {
                        return !string.IsNullOrEmpty(driverName) &&
                               driverName.Contains("TX2", StringComparison.InvariantCultureIgnoreCase);
                    }
                )
            );
        }

        /// <summary>
        /// Возвращает информацию о принтере по его имени.
        /// </summary>
        /// <param name="printerName">Имя принтера.</param>
        /// <returns>Информацию о принтере.</returns>
        public SupportedPrinterInfo GetSupportedPrinterInfo(string printerName)
        {
            // Starts empty so that, if the lookup below throws, only the name-based SATO tests can
            // still match; every driver-name test requires a non-empty value.
            string driverName = "";
            try
            {
                // A fresh RawPrinterApi is created for each lookup. Any exception from it is
                // logged and swallowed instead of being passed to the caller.
                driverName = new Management.RawPrinterApi().GetPrinterInfo(printerName).pDriverName;
            }
            catch (Exception ex)
            {
                AppLog.Write(string.Format("Не удалось получить Printer_Info для принтера '{0}'.", printerName), ex);
            }

            // Entries are tried in the order they were added, and the first predicate that returns
            // true wins.
            foreach (SupportedPrinterInfo printerInfo in _supportedPrinters)
            {
                if (printerInfo.IsPrinter(printerName, driverName))
                    return printerInfo;
            }

            // Null means no entry matched, so callers must handle it.
            return null;
        }
    }
}

/// <summary>
/// Пространство имен реализующие вспомогательные функции по работе с принтеров
/// </summary>
namespace MelleVia.Printing.Management
{
    /// <summary>
    /// Вспомогательный класс для получения информации о принтерах
    /// </summary>
    public class PrinterPropsHelper
    {
        /// <summary>
        /// Возвращает перечисление доступных принтеров
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<PrinterProps> GetPrintersList()
        {
            // Collects matching printers into a list, which is returned fully built after the WMI
            // searcher is disposed.
            var result = new List<PrinterProps>();
            //Получение доступных принтеров
            using (var searcher = new System.Management.ManagementObjectSearcher(String.Format("SELECT * from Win32_Printer")))
            {
                var printers = searcher.Get();
                foreach (var _printer in printers)
                {
                    // Lower-cases the driver name with invariant culture and skips any printer
                    // whose driver name lacks zdesigner, so only those printers are returned.
                    if (!_printer.Properties["DriverName"].Value.ToString().ToLowerInvariant().Contains("zdesigner"))
                        continue;

                    //Выбор подходящих для работы принтеров
                    PrinterProps prop;
                    // DeviceId and Name are read with as String, so a value of another type leaves
                    // the field null instead of throwing.
                    prop.Id = _printer.Properties["DeviceId"].Value as String; //Системное имя принтера
                    prop.Name = _printer.Properties["Name"].Value as String;; //Пользовательское имя принтера
                    //Добавление принтера в список доступных для работы
                    result.Add(prop);
                }
            }
            // Empty when no printer passes the driver-name filter.
            return result;
        }
    }
}
