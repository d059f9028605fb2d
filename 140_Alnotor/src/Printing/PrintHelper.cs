/*
 * Loads printer model settings from PrinterModels.xml into a static, case-insensitive dictionary
 * on first use, and answers model questions from that cache: matching strings a printer reports,
 * matching Bluetooth scan data, and listing known models. It also finds label templates under
 * PathConfiguration.LabelTemplatesPath by trying folders in a fixed order: the folder named after
 * the model, the folder configured for it, the default folder mapped by GetDefaultPrinterLabelDir,
 * then the template root. A separate scan of the template tree reports which template kinds exist,
 * as lbl and raw flags. Every lookup goes through the PrinterSettings property, so
 * ResetPrinterModels forces a reload from file on the next access.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alnotor.Printing.Labels;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.XmlExtension;

namespace Alnotor.Printing
{
    /// <summary>
    /// Класс для получения данных о принтерах
    /// </summary>
    public class PrintHelper
    {
        #region Фильтры и настройки
        /// <summary>
        /// Cache behind PrinterSettings; null means not loaded yet, and ResetPrinterModels sets it
        /// back to null.
        /// </summary>
        static Dictionary<string, PrinterSetting> printerSettings = null;

        /// <summary>
        /// Настройки принтеров, постоянная только в памяти
        /// </summary>
        internal static Dictionary<string, PrinterSetting> PrinterSettings
        {
            get
            {
                // The dictionary is stored before loading, so a failed load leaves an empty or
                // partly filled dictionary cached and logs the error only once; no reload happens
                // until ResetPrinterModels.
                if (printerSettings == null)
                {
                    // OrdinalIgnoreCase makes every ContainsKey and indexer lookup in this class
                    // case-insensitive, so a key stored as "ABC" also matches "abc".
                    printerSettings = new Dictionary<string, PrinterSetting>(StringComparer.OrdinalIgnoreCase);
                    if (!LoadPrinterSettingsFromFile())
                    {
                        Log.Write(LR.Get("Printer model data could not be read"), Log.LogType.Error);
                    }
                }
                return printerSettings;
            }
        }

        static bool LoadPrinterSettingsFromFile()
        {
            // BooksPath is tried first and the application startup folder second; when neither
            // holds the file, the method returns false without touching the dictionary.
            string fileName = System.IO.Path.Combine(PathConfiguration.BooksPath, "PrinterModels.xml");
            if (!File.Exists(fileName))
            {
                fileName = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "PrinterModels.xml");
                if (!File.Exists(fileName))
                {
                    return false;
                }
            }

            try
            {
                using (var file = File.OpenRead(fileName))
                {
                    var xml = XmlToDynamic.ParseXML(file);
                    var list = xml["PrinterModels"] as Dictionary<string, object>;
                    // The PrinterModel entry is handled either as one dictionary or as a list of
                    // dictionaries; any other shape adds nothing and ends in the empty-result
                    // check below.
                    var objPrinter = list["PrinterModel"];
                    if (objPrinter is Dictionary<string, object>)
                    {
                        PrinterSetting setting = new PrinterSetting(objPrinter as Dictionary<string, object>);
                        // Keyed by Name through the indexer, so a later entry with the same name
                        // in any letter case replaces an earlier one instead of throwing.
                        printerSettings[setting.Name] = setting;
                    }
                    else if (objPrinter is List<object>)
                    {
                        var arrPrinters = objPrinter as List<object>;
                        foreach (Dictionary<string, object> item in arrPrinters)
                        {
                            PrinterSetting setting = new PrinterSetting(item);
                            printerSettings[setting.Name] = setting;
                        }
                    }
                }

                // A file that parses but yields no models still counts as a failure, so the
                // PrinterSettings getter logs it.
                if (printerSettings.Count == 0)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Parse errors, a missing PrinterModels or PrinterModel key, or a bad entry end
                // here and return false; entries added before the exception stay in the cache.
                Log.Write(ex);
            }

            return false;
        }

        /// <summary>
        /// Найти конфигурацию для указанной модели.
        /// </summary>
        /// <param name="PrinterModel">Модель принтера или папка с шаблонами.</param>
        public static PrinterSetting FindPrinterSetting(string PrinterModel)
        {
            // Null or empty returns null without logging, unlike the not-found case below.
            if (string.IsNullOrEmpty(PrinterModel))
            {
                return null;
            }

            if (!string.IsNullOrEmpty(PrinterModel) && PrinterSettings.ContainsKey(PrinterModel))
            {
                // Exact lookup by model name first, case-insensitive through the dictionary
                // comparer.
                return PrinterSettings[PrinterModel];
            }

            // Otherwise the argument is treated as a template folder name, compared with the
            // current culture ignoring case; when several models share one Directory, the first in
            // dictionary order is returned.
            foreach (var item in PrinterSettings.Values)
            {
                if (PrinterModel.Equals(item.Directory, StringComparison.CurrentCultureIgnoreCase))
                {
                    return item;
                }
            }

            Log.Write(string.Format(LR.Get("Model or directory '{0}' not found in PrinterModels.xml"), PrinterModel), Log.LogType.Error);
            return null;
        }

        #endregion

        #region Список принтеров

        /// <summary>
        /// Writes a fixed list of built-in settings into the cache keyed by name, replacing any
        /// loaded entry of the same name; it writes to printerSettings directly, so the dictionary
        /// must already exist.
        /// </summary>
        static void LoadFromArray()
        {
            foreach (var printClass in new PrinterSetting[] {
                new PrinterSetting("Zebra QLn320", 203.0f, 203.0f, PrinterLanguageType.CPCL),
                new PrinterSetting("Zebra MZ 320", 203.0f, 203.0f, PrinterLanguageType.CPCL),
                new PrinterSetting("Sewoo LK-P11", 203.0f, 203.0f, PrinterLanguageType.CPCL),
                new PrinterSetting("Bixolon SPP-R300 (SPP-R200)", 203.0f, 203.0f, PrinterLanguageType.EscPos),
                new PrinterSetting("Citizen CMP-10BT", 203.0f, 203.0f, PrinterLanguageType.EscPos),
                new PrinterSetting("TSC Alpha-3RB", 203.0f, 203.0f, PrinterLanguageType.TSPL),
                new PrinterSetting("Zebra RW 420", 203.0f, 203.0f, PrinterLanguageType.ZPL),
                new PrinterSetting("Sewoo LK-P12", 203.0f, 203.0f, PrinterLanguageType.ZPL),
                new PrinterSetting("Rongta RPP300(RPP300-E)", 203.0f, 203.0f, PrinterLanguageType.EscPos),
                new PrinterSetting("Rongta RPP02(RPP02N)", 203.0f, 203.0f, PrinterLanguageType.EscPos),
                new PrinterSetting("TOSHIBA TEC B-EP2DL", 203.0f, 203.0f, PrinterLanguageType.TPCL),
                new PrinterSetting("Zebra EZ320", 203.0f, 203.0f, PrinterLanguageType.ZPL),
                new PrinterSetting("Zebra ZQ620", 203.0f, 203.0f, PrinterLanguageType.ZPL),
                new PrinterSetting("Godex MX", 203.0f, 203.0f, PrinterLanguageType.EZPL),
                new PrinterSetting("SATO PW208NX", 203.0f, 203.0f, PrinterLanguageType.ZPL),
                new PrinterSetting("SATO PW208mNX", 203.0f, 203.0f, PrinterLanguageType.ZPL),
                new PrinterSetting("Zebra ZQ3XX", 203.0f, 203.0f, PrinterLanguageType.ZPL),
                new PrinterSetting("HPRT HM-E200 (ME-21)", 203.0f, 203.0f, PrinterLanguageType.EscPos),
                new PrinterSetting("Honeywell RP2D", 203.0f, 203.0f, PrinterLanguageType.ZPL),
                new PrinterSetting("Honeywell MPD31D", 203.0f, 203.0f, PrinterLanguageType.ZPL, true, true, true),
                new PrinterSetting("CheckWay Print R20", 203.0f, 203.0f, PrinterLanguageType.ZPL),
                new PrinterSetting("WSP-R240", 203.0f, 203.0f, PrinterLanguageType.ZPL),
                new PrinterSetting("BIXOLON SPP-L310", 203.0f, 203.0f, PrinterLanguageType.ZPL),
                new PrinterSetting("Ixvenor K319", 203.0f, 203.0f, PrinterLanguageType.CPCL),
                new PrinterSetting("АТОЛ ХР-323В", 203.0f, 203.0f, PrinterLanguageType.CPCL),
                new PrinterSetting("TSC TDM-30", 203.0f, 203.0f, PrinterLanguageType.CPCL),
                new PrinterSetting("HRPT HM-Z3", 203.0f, 203.0f, PrinterLanguageType.CPCL),
                new PrinterSetting("Mercury MPrint E300", 203.0f, 203.0f, PrinterLanguageType.EscPos, false),
                new PrinterSetting("RPP200-BWU", 203.0f, 203.0f, PrinterLanguageType.EscPos),
            }
            )
            {
                printerSettings[printClass.Name] = printClass;
            }
        }

        /// <summary>
        /// Only drops the cache; the file is read again on the next PrinterSettings access.
        /// </summary>
        internal static void ResetPrinterModels()
        {
            printerSettings = null;
        }        

        /// <summary>
        /// Проверка строку на регулярное выражение.
        /// </summary>
        /// <param name="str">Строка для проверки.</param>
        /// <returns>Имя принтера.</returns>
        public static string CheckModelForPattern(string str)
        {
            // Null or empty input returns null before the settings are even loaded.
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            // Models are tried in dictionary order and the first whose pattern occurs anywhere in
            // the string wins, so overlapping patterns are resolved by that order. Example: a
            // SearchPattern "ab12" matches the reply "XX AB12 v3" because the substring test
            // ignores case.
            foreach (var printClass in PrinterSettings)
            {
                var modelSettings = printClass.Value;
                // Для одного строкового патерна
                if (modelSettings.SearchPattern != null && (str.IndexOf(modelSettings.SearchPattern, StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    return modelSettings.Name;
                }

                // для массива строк
                if (modelSettings.SearchPatterns != null)
                {
                    foreach (var pattern in modelSettings.SearchPatterns)
                    {
                        // Skipped because an empty pattern would match every string, as IndexOf
                        // with an empty string returns 0.
                        if (string.IsNullOrEmpty(pattern))
                            continue;

                        if (str.IndexOf(pattern, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            return modelSettings.Name;
                        }
                    }
                }
            }

            // No match gives null; the ModelSelector checks log this and treat the probe as
            // failed.
            return null;
        }

        /// <summary>
        /// Ищем из информации полученной при сканировании Bluetooth, модель принтера
        /// </summary>
        /// <param name="majorClass">Код класса</param>
        /// <param name="version">Версия Bluetooth</param>
        /// <param name="subversion">Подверсия Bluetooth</param>
        /// <param name="manufacturer">Код производителя</param>
        /// <returns>Имя результата</returns>
        public static string CheckModelForBtnInfo(uint majorClass, byte version, ushort subversion, ushort manufacturer)
        {
            Log.Write(String.Format("Printer parameters: majorClass {0}, subversion {1}, manufacturer {2}", majorClass, subversion, manufacturer), Log.LogType.Trace);
            string model = null;
            // Every model whose CheckWelverexInfo accepts the scan data is collected, not just the
            // first. Example: keys A and B both match, giving "A|B"; no match gives null.
            foreach (var printClass in PrinterSettings)
            {
                if (printClass.Value.CheckWelverexInfo(majorClass, version, subversion, manufacturer))
                {
                    if (model == null)
                    {
                        model = printClass.Key;
                    }
                    else
                    {
                        model += "|" + printClass.Key;
                    }
                }
            }

            return model;
        }

        /// <summary>
        /// Список поддерживаемых типов принтеров
        /// </summary>
        public static List<string> GetPrinterModels()
        {
            // Returns a copy of the current keys, loading the settings first if needed.
            return PrinterSettings.Keys.ToList();
        } 
        #endregion

        #region Шаблоны этикеток

        /// <summary>
        /// Получение имени папки в которой лежат шаблоны для выбранной модели принтера.
        /// </summary>
        /// <param name="PrinterModel">Модель принтера</param>
        /// <returns>Папка по умолчанию.</returns>
        public static string GetDefaultPrinterLabelDir(string PrinterModel)
        {
            // Maps some models onto a shared template folder; any other value, null included,
            // comes back unchanged, which the callers use to skip a repeat search when the result
            // equals the model name.
            switch (PrinterModel)
            {
                case "Zebra ZQ620":
                    return "Zebra QLn320";
                case "Zebra ZQ3XX":
                    return "Zebra QLn320";
                case "SATO PW208NX":
                    return "SATO PW208";
                case "SATO PW208mNX":
                    return "SATO PW208";
                default:
                    return PrinterModel;
            }
        }

        #endregion

        #region Тестирование файлов принтеров

        private static bool DirExist(string dirName)
        {
            // A null or empty name tests the template root itself.
            string path = PathConfiguration.LabelTemplatesPath;
            if (!String.IsNullOrEmpty(dirName))
            {
                path = System.IO.Path.Combine(path, dirName);
            }

            return Directory.Exists(path);
        }
        
        /// <summary>
        /// Получить папку по имени модели принтера. Если папку нельзя найти, то вернется null.
        /// </summary>
        /// <param name="printerModel">Модель принтера</param>
        /// <returns>Имя папки с шаблонами.</returns>
        public static string GetPrinterModelDirectory(string printerModel)
        {
            // printerModel must not be null, since Dictionary.ContainsKey throws on a null key; an
            // unknown model returns null.
            if (PrinterSettings.ContainsKey(printerModel))
            {
                string dir = PrinterSettings[printerModel].Directory;
                // When the configured folder is missing, the default-mapped folder is tried, only
                // if it differs from the model name. Example: a model mapped to "Zebra QLn320"
                // whose own Directory is absent returns "Zebra QLn320" if that folder exists. A
                // null or empty Directory makes DirExist test the root, so that value is returned
                // when the root exists.
                if (!DirExist(dir))
                {
                    // Пытаемся подобрать папку в случае если та, что указана в конфиге не существует
                    string defDir = GetDefaultPrinterLabelDir(printerModel);
                    if ((printerModel != defDir) && DirExist(defDir))
                        return defDir;

                    return null;
                }
                return dir;
            }

            return null;
        }

        static bool FindTypeLabelInDir(string dirName, LabelTypes labelType)
        {
            // Looks only at files directly in the folder, not subfolders, and returns true on the
            // first file of the requested kind.
            string path = PathConfiguration.LabelTemplatesPath;
            if (!String.IsNullOrEmpty(dirName))
            {
                path = System.IO.Path.Combine(path, dirName);
            }
            if (!Directory.Exists(path))
            {
                return false;
            }
            foreach (var file in Directory.GetFiles(path, "*.*"))
            {
                string fileName = System.IO.Path.GetFileName(file);
                // Only this exact name is skipped here; any other file, setup or not, is judged
                // like a template.
                if ("printer_setup.lbl".Equals(fileName, StringComparison.OrdinalIgnoreCase))
                    continue;

                if (EndsWithLabel(file))
                {
                    // For a raw request, a .raw extension is enough without reading the file;
                    // otherwise the content decides through GetTypeLabel, so a .lbl file can count
                    // as raw and a .raw file as lbl.
                    if ((labelType == LabelTypes.raw) && file.EndsWith(".raw", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }

                    if (PrintHelper.GetTypeLabel(file) == labelType)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Проверка существования типа файла, в папке принтера или по умолчанию
        /// </summary>
        /// <param name="PrinterModel">Модель принтера</param>
        /// <param name="labelType">Тип файла для проверки</param>
        public static bool FindTypeLabelDir(string PrinterModel, LabelTypes labelType)
        {
            // Search order: folder named after the model, configured Directory, default-mapped
            // folder, then the root for lbl only. PrinterModel must not be null, because after the
            // first scan it is used as a dictionary key and with Equals.
            if (FindTypeLabelInDir(PrinterModel, labelType))
            {
                return true;
            }

            string mainDir = "";
            if (PrinterSettings.ContainsKey(PrinterModel))
            {
                mainDir = PrinterSettings[PrinterModel].Directory;
                // Skipped when the configured folder equals the model name, since that folder was
                // just scanned.
                if (!PrinterModel.Equals(mainDir, StringComparison.OrdinalIgnoreCase)
                    && FindTypeLabelInDir(mainDir, labelType))
                {
                    return true;
                }
            }

            // файлы по умолчанию записаны в папку Zebra QLn320
            mainDir = GetDefaultPrinterLabelDir(PrinterModel);
            if (!PrinterModel.Equals(mainDir, StringComparison.OrdinalIgnoreCase)
                && FindTypeLabelInDir(mainDir, labelType))
            {
                return true;
            }

            // The root is only searched for lbl templates; raw templates count only inside a
            // printer folder, matching how GetLabelTypes ignores raw content in the root.
            if (labelType == LabelTypes.lbl)
            {
                if (FindTypeLabelInDir("", labelType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Проверка что это или модель или папка
        /// </summary>
        /// <param name="PrinterModel">Модель принтера</param>
        public static bool IsPrinterModelOrDir(string PrinterModel)
        {
            // True for a known model, for an existing folder of that name under the template path,
            // or for an existing default-mapped folder; for unmapped names the last check repeats
            // the folder check.
            if (String.IsNullOrEmpty(PrinterModel))
                return false;

            if (PrinterSettings.ContainsKey(PrinterModel))
                return true;

            string mainDir = PathConfiguration.LabelTemplatesPath;
            if (System.IO.Directory.Exists(System.IO.Path.Combine(mainDir, PrinterModel)))
            {
                return true;
            }

            string dir = GetDefaultPrinterLabelDir(PrinterModel);
            if (System.IO.Directory.Exists(System.IO.Path.Combine(mainDir, dir)))
            {
                return true;
            }

            return false;
        }

        static bool EndsWithLabel(string labelName)
        {
            // Extension test ignoring case; these two are the only template extensions used here.
            return labelName.EndsWith(".lbl", StringComparison.InvariantCultureIgnoreCase)
                || labelName.EndsWith(".raw", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Проверка что файл лежит в заданной папке
        /// </summary>
        static bool FindLabelInDir(string dirName, string labelName, out string fileName)
        {
            // fileName is the full path of the match, or null when the method returns false.
            fileName = null;
            string path = PathConfiguration.LabelTemplatesPath;
            if (!String.IsNullOrEmpty(dirName))
            {
                path = System.IO.Path.Combine(path, dirName);
            }

            if (!Directory.Exists(path))
            {
                return false;
            }

            // A name that already carries .lbl or .raw is tried as an exact file first; if it is
            // missing, the wildcard search below runs with that full name as its prefix.
            if (EndsWithLabel(labelName))
            {
                //Если передали имя файла с расширением .lbl или .raw
                var tmpFile = System.IO.Path.Combine(path, labelName);
                if (File.Exists(tmpFile))
                {
                    fileName = tmpFile;
                    return true;
                }
            }

            // Files named labelName plus any extension are filtered to .lbl or .raw and the first
            // one listed wins. Example: "price" with both price.lbl and price.raw returns
            // whichever GetFiles lists first.
            foreach (var file in Directory.GetFiles(path, labelName + ".*"))
            {
                if (EndsWithLabel(file))
                {
                    fileName = file;
                    return true;
                }
            }

            return false;
        }

        static string FindLabelInRoot(string PrinterModel, string labelName, out string fileName)
        {
            fileName = null;
            // Setup templates are never taken from the root, so this returns null for any name
            // starting with printer_setup.
            if (labelName.StartsWith("printer_setup", StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }
            if (FindLabelInDir("", labelName, out fileName))
            {
                // On success the model name is returned, not a folder name, even though the file
                // sits in the root; fileName carries the actual path.
                return PrinterModel;
            }
            return null;
        }
        /// <summary>
        /// Поиск папки и файла для данной модели принтера
        /// </summary>
        public static string FindLabelDir(string PrinterModel, string labelName, out string fileName)
        {
            // Returns the folder name, relative to the template path, where the label was found,
            // with fileName set to its full path; null means not found. In the root case the model
            // name is returned instead, as FindLabelInRoot does.
            fileName = null;
            if (String.IsNullOrEmpty(labelName))
            {
                return null;
            }

            // Если модель не определена проверяем dir.lbl или dir.raw
            if (PrinterModel == BluetoothDevice.modelsDictionary[Warehouse.Compact.BluetoothDevice.PrinterModel.Unknown] ||
                String.IsNullOrEmpty(PrinterModel))
            {
                // An unknown or empty model skips all printer folders and searches only the root.
                return FindLabelInRoot(PrinterModel, labelName, out fileName);
            }

            // 1. Ищем в папке модели принтера
            if (FindLabelInDir(PrinterModel, labelName, out fileName))
            {
                return PrinterModel;
            }

            // 2. Ищем по настройкам из PrinterModels.xml
            string mainDir = "";
            if (PrinterSettings.ContainsKey(PrinterModel))
            {
                mainDir = PrinterSettings[PrinterModel].Directory;
                if (!PrinterModel.Equals(mainDir, StringComparison.OrdinalIgnoreCase)
                    && FindLabelInDir(mainDir, labelName, out fileName))
                {
                    return mainDir;
                }
            }

            // 3. Ищем в папке по умолчанию для модели
            mainDir = GetDefaultPrinterLabelDir(PrinterModel);
            if (!PrinterModel.Equals(mainDir, StringComparison.OrdinalIgnoreCase)
                && FindLabelInDir(mainDir, labelName, out fileName))
            {
                return mainDir;
            }

            // 4. Ищем в корне
            return FindLabelInRoot(PrinterModel, labelName, out fileName);
        }

        #endregion

        #region Типы

        /// <summary>
        /// Получение папки и имени для структуры принтера
        /// </summary>
        /// <param name="PrinterModel">Модель принтера</param>
        /// <param name="labelName">Имя lbl шаблона</param>
        /// <returns>Возвращаем пустое значение если ничего не вычислили</returns>
        public static string GetPrinterLabelDir(string PrinterModel, string labelName)
        {
            // An empty model gives "" rather than null, while a missing label name throws;
            // otherwise the result is FindLabelDir's folder name or null, and the found file path
            // is discarded.
            if (String.IsNullOrEmpty(PrinterModel))
            {
                return "";
            }
            if (String.IsNullOrEmpty(labelName))
            {
                throw new Exception(LR.Get("No label set for the printer"));
            }

            string fileName = null;
            return FindLabelDir(PrinterModel, labelName, out fileName);
        }

        /// <summary>
        /// Определяем тип lbl файла по содержимому
        /// </summary>
        /// <param name="fileName">Полное имя файла для чтения</param>
        /// <returns>Тип шаблона</returns>
        public static LabelTypes GetTypeLabel(string fileName)
        {
            // The file is opened as text and its content, not its extension, decides the type; I/O
            // errors go to the caller.
            using (StreamReader reader = File.OpenText(fileName))
            {
                return LabelTemplate.GetLabelType(reader);
            }
        }

        #endregion

        #region Работа с файлами
        /// <summary>
        /// Получения всех файлов по шаблону из директории
        /// </summary>
        /// <param name="path">Директория для поиска</param>
        /// <param name="searchPattern">Шаблон ил Расширение файла</param>
        /// <returns>Список файлов</returns>
        private static string[] GetAllFilesInDir(string path, string searchPattern)
        {
            // Recursive through SearchOption.AllDirectories, the root folder included.
            return Directory.GetFiles(path, searchPattern, SearchOption.AllDirectories);
        }

        /// <summary>
        /// Получения всех файлов по шаблону из директории и сохранение в список
        /// </summary>
        /// <param name="path">Директория, которую рассматриваем</param>
        /// <param name="searchPattern">Шаблон или расширение</param>
        /// <param name="list">Куда сохраняем список</param>
        private static void GetAllFilesInDir(string path, string searchPattern, List<string> list)
        {
            // Depth first: each subfolder's files are added before the folder's own files.
            foreach (string dir in Directory.GetDirectories(path))
            {
                GetAllFilesInDir(dir, searchPattern, list);
            }

            AddFilesFromDir(path, searchPattern, list);
        }

        /// <summary>
        /// Получения всех файлов по шаблону из подпапок корня
        /// </summary>
        /// <param name="path">Корень</param>
        /// <param name="searchPattern">Шаблон</param>
        /// <returns>Список файлов</returns>
        private static string[] GetAllFilesInDirWithoutRoot(string path, string searchPattern)
        {
            // Only the immediate subfolders are scanned: neither the root's own files nor deeper
            // levels are included.
            List<string> list = new List<string>();
            foreach (string dir in Directory.GetDirectories(path))
            {
                AddFilesFromDir(dir, searchPattern, list);
            }

            return list.ToArray();

        }

        /// <summary>
        /// Получения всех файлов по шаблону из директории
        /// </summary>
        /// <param name="path">Директория для поиска</param>
        /// <param name="searchPattern">Шаблон ил Расширение файла</param>
        /// <param name="list">Куда сохраняем список</param>
        private static void AddFilesFromDir(string path, string searchPattern, List<string> list)
        {
            foreach (string file in Directory.GetFiles(path, searchPattern))
            {
                list.Add(file);
            }
        }

        /// <summary>
        /// Получение списка файлов корня
        /// </summary>
        /// <param name="path">Директория</param>
        /// <param name="searchPattern">Шаблон для поиска</param>
        /// <returns>Список файлов</returns>
        private static string[] GetFilesInRoot(string path, string searchPattern)
        {
            // Files directly in the folder only, no subfolders.
            List<string> list = new List<string>();
            AddFilesFromDir(path, searchPattern, list);
            return list.ToArray();
        }


        #endregion

        #region Определение типа шаблонов

        /// <summary>
        /// Узнаем о типе lbl файлов внутри
        /// </summary>
        /// <param name="files">Список файлов</param>
        /// <param name="isRoot">Это корень</param>
        /// <param name="res">Куда записываем результат</param>
        private static void CheckLabelTypes(string[] files, bool isRoot, ref LabelTypesForDevice res)
        {
            // Flags are ORed into res, so the result only grows across calls; printer_setup.lbl is
            // ignored by name.
            foreach (string file in files)
            {
                string fileName = System.IO.Path.GetFileName(file);
                if ("printer_setup.lbl".Equals(fileName, StringComparison.OrdinalIgnoreCase))
                    continue;

                LabelTypes type = GetTypeLabel(file);
                switch (type)
                {
                    case LabelTypes.lbl:
                        res = res | LabelTypesForDevice.LBL;
                        break;
                    case LabelTypes.raw:
                        // Raw content found in the root is not counted, so a root-level file can
                        // add only the lbl flag.
                        if (!isRoot)
                        {
                            res = res | LabelTypesForDevice.RAW;
                        }
                        break;
                    default:
                        break;
                }

                // Выйти если дошли до максимума
                if (res == LabelTypesForDevice.All)
                    break;
            }
        }

        /// <summary>
        /// Определяем для всех доступных принтеров, какие типы шаблонов используются
        /// </summary>
        /// <returns>Тип шаблонов</returns>
        public static LabelTypesForDevice GetLabelTypes()
        {
            // Starts with no flags; a missing template folder logs an error and returns None.
            LabelTypesForDevice label = LabelTypesForDevice.None;
            if (!System.IO.Directory.Exists(PathConfiguration.LabelTemplatesPath))
            {
                Log.Write(String.Format(LR.GetLog("Directory '{0}' not exists"), PathConfiguration.LabelTemplatesPath), Log.LogType.Error);
                return label;
            }

            // Проверяем наличием сырых файлов
            // raw файлы должны быть в папке принтера
            foreach (var rawFile in GetAllFilesInDirWithoutRoot(Alnotor.Warehouse.PathConfiguration.LabelTemplatesPath, "*.raw"))
            {
                // Raw support is detected by the .raw extension alone, in the immediate printer
                // folders only; one file other than printer_setup.raw is enough.
                string fileName = System.IO.Path.GetFileName(rawFile);
                if ("printer_setup.raw".Equals(fileName, StringComparison.OrdinalIgnoreCase))
                    continue;

                // Plain assignment is enough here because label is still None at this point.
                label = LabelTypesForDevice.RAW;
                break;
            }

            // Проверяем lbl файлы вне корня
            CheckLabelTypes(GetAllFilesInDirWithoutRoot(Alnotor.Warehouse.PathConfiguration.LabelTemplatesPath, "*.lbl"), false, ref label);
            // Example: folder A holds a .raw file and folder B holds a .lbl file with lbl content,
            // giving RAW then LBL; once the result equals All, the root scan is skipped.
            if (label == LabelTypesForDevice.All)
            {
                return label;
            }

            // Проверяем lbl файлы в корне
            CheckLabelTypes(GetFilesInRoot(Alnotor.Warehouse.PathConfiguration.LabelTemplatesPath, "*.lbl"), true, ref label);
            // Root .lbl files are checked last with isRoot true, so they can only add the LBL
            // flag.
            return label;
        } 

        #endregion

        /// <summary>
        /// Поле для проверки что ячейка содержит текст.
        /// </summary>
        public static string FlagIsLabelText =  "EECAC2E8-AD3E-4AB7-931E-8AA4D573E686";
    }
}
