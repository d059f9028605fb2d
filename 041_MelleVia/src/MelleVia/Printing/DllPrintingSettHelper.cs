/*
 * Keeps a per-printer settings record on disk and caches whether per-user RFID settings are in
 * use. PrintingDllSettingsSource.Init builds a PrintingDllSettingsByPrinterStorage over
 * SettByPrinterStorage and loads the record for PrinterId, creating a fresh record when no file
 * exists. UsingForUser reads and writes the nullable flag inside that record, and Persist writes
 * the record back. DllPrintingSettHelper.UsingUserSettings asks the source for the cached flag and
 * runs the user-settings lookup only when the flag is null, then stores the answer. Init has to
 * run before Persist, because SettStorage is assigned nowhere else.
 */
using System;

namespace MelleVia.Printing
{
    public class DllPrintingSettHelper
    {
        /// <summary>
        /// Returns false for a null source. A non-null cached flag wins. Otherwise the lookup
        /// result is written back through UsingForUser. That write only sticks when the source has
        /// loaded settings, so a source without loaded settings repeats the lookup on every call.
        /// </summary>
        public static bool UsingUserSettings(IPrintingDllSettingsSource settingsSource)
        {
            if (settingsSource == null)
            {
                return false;
            }

            if (settingsSource.UsingForUser!=null)
            {
                return (bool)settingsSource.UsingForUser;
            }

            bool existUserSettigns = settingsSource.ExistUserSettigns();
            settingsSource.UsingForUser = existUserSettigns;
            return existUserSettigns;
        }
 

    }


    public class PrintingDllSettingsSource : IPrintingDllSettingsSource
    {
        public PrintingDllSettingsByPrinterStorage SettStorage { get; private set; }

        // IPrintingDllSettingsSource
        public string PrinterId { get; set; }
        public string MachineName { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Reads null whenever no settings record is loaded, and the setter then drops the value
        /// instead of creating storage.
        /// </summary>
        public bool? UsingForUser
        {
            get
            {
                if (SettStorage==null || SettStorage.PrinterSettings == null)
                {
                    return null;
                }
                return SettStorage.PrinterSettings.UsingSettingsForUser;
            }

            set
            {
                if (SettStorage != null && SettStorage.PrinterSettings != null)
                {
                    SettStorage.PrinterSettings.UsingSettingsForUser = value;
                }
                
            }   
        }

        /// <summary>
        /// True only when FindRfidSettings_ForUser returns a record for this printer, machine and
        /// user. A thrown exception is logged with all three values and counts as no settings.
        /// </summary>
        public bool ExistUserSettigns()
        {
            try
            {
                RFIDPrinterSettings rfidSettings =
                    RFIDPrinterSettings.FindRfidSettings_ForUser(PrinterId, MachineName, UserName);

                if (rfidSettings != null)
                {
                    return true;
                }
            }
            catch (Exception exc)
            {
                AppLog.Write(
                    string.Format("Неудалось определить наличие настроек. Принтер: '{0}'. Машина: '{1}'. Пользователь: '{2}'.",
                    PrinterId, MachineName, UserName), exc);
            }

            return false;
        }

        /// <summary>
        /// Replaces any earlier storage. Returns true when Load yields an object, which includes a
        /// missing file, where a new record is created. Returns false for an empty PrinterId or a
        /// load failure.
        /// </summary>
        public bool Init()
        {
            SettStorage = new PrintingDllSettingsByPrinterStorage(Logger.Instance, new SettByPrinterStorage());
            return SettStorage.Load(this.PrinterId) != null;
        }

        public void Persist()
        {
            SettStorage.Save();
        }
    }

    public class SettByPrinterStorage : ISettByPrinterStorage
    {
        /// <summary>
        /// Returns null when the file is absent or when reading or casting throws, and the error is
        /// logged here. Load therefore treats an unreadable file like a missing one and builds a
        /// new record, which a later Save writes over the file.
        /// </summary>
        public object Deserilize(string printerId)
        {
            try
            {
                string pathSett = GetPathToDllSettFileName(printerId);
                if (System.IO.File.Exists(pathSett))
                {
                    return
                        (PrintingDllSettingsByPrinter)Common.Serializer.DeserializeFile(pathSett);
                }

            }
            catch (Exception exc)
            {
                AppLog.Write("Не удалось десериализовать настройки PrintingDllSettingsByPrinter", exc);
            }

            return null;
        }

        /// <summary>
        /// Errors are logged and not rethrown, so a failed write does not reach the caller's catch
        /// block in Save.
        /// </summary>
        public void Serialize(object obj, string printerId)
        {
            try
            {
                string path = GetPathToDllSettFileName(printerId);
                Common.Serializer.Serialize(obj, path);
            }
            catch (Exception exc)
            {
                AppLog.Write("Не удалось сериализовать настройки PrintingDllSettingsByPrinter", exc);
            }
        }

        private static string GetPathToDllSettFolder()
        {
            return Common.CommonPath + @"\settings";
        }

        /// <summary>
        /// Creates the settings folder if it is missing, even when the path is only needed for a
        /// read. Example: printerId "P1" gives P1.sett.xml inside the settings folder under
        /// Common.CommonPath.
        /// </summary>
        private static string GetPathToDllSettFileName(string printerId)
        {
            string folder = GetPathToDllSettFolder();
            if (!System.IO.Directory.Exists(folder))
            {
                System.IO.Directory.CreateDirectory(folder);
            }

            string fileName = System.IO.Path.Combine(folder, printerId + ".sett.xml");
            return fileName;
        }

    }

    /// <summary>
    /// Holds one loaded settings object at a time. Load replaces it, and Save writes it through the
    /// injected ISettByPrinterStorage.
    /// </summary>
    public class PrintingDllSettingsByPrinterStorage
    {
        public ILogger Logger { get; private set; }

        public PrintingDllSettingsByPrinterStorage(ILogger appLog, ISettByPrinterStorage ser)
        {
            this.Logger = appLog;
            this.Ser = ser;
        }

        public ISettByPrinterStorage Ser { get; private set; }

        private PrintingDllSettingsByPrinter _settigns;
        public PrintingDllSettingsByPrinter PrinterSettings
        {
            get { return this._settigns; }
        }

        public bool WasCreateNewAfterLoad { get; private set; }

        /// <summary>
        /// Clears the flag and the current object first, so a failed or empty-id load never leaves
        /// the previous printer's settings behind. WasCreateNewAfterLoad is true only when the
        /// storage returned nothing and a new record was built. A non-null object of another type
        /// ends up as null through the as cast, and the flag stays false.
        /// </summary>
        public PrintingDllSettingsByPrinter Load(string printerId)
        {
            try
            {
                this.WasCreateNewAfterLoad = false;
                this._settigns = null;
                if (string.IsNullOrEmpty(printerId))
                {
                    return null;
                }

                var obj = this.Ser.Deserilize(printerId);
                if (obj == null)
                {
                    this._settigns = new PrintingDllSettingsByPrinter(printerId);
                    this.WasCreateNewAfterLoad = true;
                }
                else
                {
                    this._settigns = obj as PrintingDllSettingsByPrinter;
                }

                return this._settigns;
            }
            catch (Exception exc)
            {
                this.Logger.Write(@"Ошибка загрузки настроек.", exc);
            }

            return null;
        }

        /// <summary>
        /// Returns false when nothing is loaded. The file key is the record's own PrinterId, not
        /// the id last passed to Load.
        /// </summary>
        public bool Save()
        {
            try
            {
                if (_settigns == null)
                {
                    return false;
                }

                this.Ser.Serialize(this._settigns, this._settigns.PrinterId);

                return true;
            }
            catch (Exception exc)
            {
                this.Logger.Write("Ошибка сохрание настроек.", exc);
            }

            return false;
        }
    }

    /// <summary>
    /// A null UsingSettingsForUser means the user-settings lookup has not yet been stored for this
    /// printer.
    /// </summary>
    public class PrintingDllSettingsByPrinter
    {
        public PrintingDllSettingsByPrinter() { }

        public PrintingDllSettingsByPrinter(string printerId)
        {
            this.PrinterId = printerId;
        }

        public string PrinterId { get; set; }
        public bool? UsingSettingsForUser { get; set; }
    }
}
