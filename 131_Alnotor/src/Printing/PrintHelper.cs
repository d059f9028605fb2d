// ReSharper disable once CheckNamespace
namespace Alnotor.Printing
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Alnotor.Printing.Labels;
    using Alnotor.Warehouse;
    using Alnotor.XmlExtension;

    /// <summary>
    /// Класс PrintHelper.
    /// </summary>
    public class PrintHelper
    {
        /// <summary>
        /// Поиск и загрузка категорий принтеров
        /// </summary>
        internal static Dictionary<string, PrinterSetting> PrinterSettings
        {
            get
            {
                // The dictionary is assigned before loading, so a failed or partial read is kept
                // and never retried. Keys ignore case.
                if (printerSettings == null)
                {
                    printerSettings = new Dictionary<string, PrinterSetting>(StringComparer.OrdinalIgnoreCase);

                    if (!LoadPrinterSettingsFromFile())
                    {
                        Log.Write(LR.Get("Printer model data could not be read"), Log.LogType.Error);
                    }
                }

                return printerSettings;
            }
        }

        /// <summary>
        /// Models that share a template set are mapped to one directory, and unknown models map to
        /// themselves. The match is exact and case-sensitive.
        /// </summary>
        public static string GetDefaultPrinterLabelDir(string PrinterModel)
        {
            switch (PrinterModel)
            {
                case "Zebra ZQ620":
                    return "Zebra QLn320";
                case "Zebra ZQ3XX":
                    return "Zebra QLn320";
                case "SATO PW208NX":
                case "SATO PW208mNX":
                    return "SATO PW208";
                default:
                    return PrinterModel;
            }
        }

        /// <summary>
        /// Получение директории с файлами печатающего устройства.
        /// Проверяет наличие файлов для этого принтера. Если нет, то берет директорию похожей модели принтера.
        /// </summary>
        /// <param name="PrinterModel">Модель принтера</param>
        /// <param name="labelName">Имя этикетки, которую необходимо проверить</param>
        /// <returns>Директория с файлами принтера</returns>
        public static string GetPrinterLabelDir(string PrinterModel, string labelName)
        {
            // With no model there is no directory, and an empty string is returned rather than an
            // error.
            if (string.IsNullOrEmpty(PrinterModel))
            {
                return "";
            }

            if (string.IsNullOrEmpty(labelName))
            {
                throw new Exception(LR.Get("No label set for the printer"));
            }

            string labelFileName;
            string labelFileName1C = "";
            // The extension check is case-sensitive, so "Box.LBL" is treated as bare and becomes
            // "Box.LBL.raw".
            if (labelName.EndsWith(".lbl") || labelName.EndsWith(".raw"))
            {
                labelFileName = labelName;
            }
            else
            {
                labelFileName = labelName + ".raw";
                labelFileName1C = labelName + ".lbl";
            }

            string checkPath =
                Path.Combine(
                    PathConfiguration.LabelTemplatesPath,
                    Path.Combine(PrinterModel, labelFileName));

            // проверяем наличие файла этикетки, если нет, то берем модель принтера по умолчанию
            if (!File.Exists(checkPath) && labelFileName1C == "")
            {
                return GetDefaultPrinterLabelDir(PrinterModel);
            }

            // For a bare name the model's own directory is kept when either the .raw or the .lbl
            // file exists there.
            checkPath =
                Path.Combine(PathConfiguration.LabelTemplatesPath, Path.Combine(PrinterModel, labelFileName1C));

            // проверяем наличие файла этикетки, если нет, то берем модель принтера по умолчанию
            if (!File.Exists(checkPath) && !File.Exists(Path.Combine(PathConfiguration.LabelTemplatesPath, Path.Combine(PrinterModel, labelFileName))))
            {
                return GetDefaultPrinterLabelDir(PrinterModel);
            }

            // The model's own directory is returned only when the label file exists there.
            return PrinterModel;
        }

        /// <summary>
        /// Загружает данные о принтерах из файла PrinterModels.xml, расположенного в директории PathConfiguration.DocumentsPath
        /// </summary>
        /// <returns>Признак успешной загрузки данных</returns>
        private static bool LoadPrinterSettingsFromFile()
        {
            const string fileName = "PrinterModels.xml";
            var fullName = Path.Combine(PathConfiguration.DocumentsPath, fileName);
            try
            {
                using (Stream stream = File.OpenRead(fullName))
                {
                    var parsed = XmlToDynamic.ParseXML(stream);
                    // A single `PrinterModel` element parses as a dictionary, while several parse
                    // as a list; both shapes are handled below.
                    var printerModels = parsed["PrinterModels"];
                    var printerModel = (printerModels as Dictionary<string, object>)["PrinterModel"];
                    if (printerModel is Dictionary<string, object>)
                    {
                        var setting = new PrinterSetting(printerModel as Dictionary<string, object>);
                        // If two entries share a Name, the later one replaces the earlier.
                        printerSettings[setting.Name] = setting;
                    }
                    else
                    {
                        var arrSetting = printerModel as List<object>;
                        foreach (var val in arrSetting)
                        {
                            var setting = new PrinterSetting(val as Dictionary<string, object>);
                            printerSettings[setting.Name] = setting;
                        }
                    }
                }

                // A file with no models counts as a failure. On an exception, the entries added
                // before it stay in the dictionary.
                return printerSettings.Count != 0;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }

            return false;
        }

        /// <summary>
        /// Ищет настройку принтера по имени модели (или по Directory)
        /// </summary>
        /// <returns>
        /// Нашел настройку
        /// </returns>
        /// <param name="PrinterModel">Искомая модель или Directory</param>
        public static PrinterSetting FindPrinterSetting(string PrinterModel)
        {
            if (string.IsNullOrEmpty(PrinterModel))
            {
                return null;
            }

            // The name lookup ignores case ordinally, while the Directory match below uses
            // current-culture rules and returns the first match.
            if (!string.IsNullOrEmpty(PrinterModel) &&
                PrinterSettings.ContainsKey(PrinterModel))
            {
                return PrinterSettings[PrinterModel];
            }
            else
            {
                foreach (var setting in PrinterSettings.Values)
                {
                    if (PrinterModel.Equals(setting.Directory, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return setting;
                    }
                }

                // A miss is logged and gives null, which callers receive as is.
                Log.Write(string.Format(LR.Get("Model or directory '{0}' not found in PrinterModels.xml"), PrinterModel), Log.LogType.Error);
                return null;
            }
        }

        private static Dictionary<string, PrinterSetting> printerSettings = null;

        /// <summary>
        /// Флаг для режима редактирования. Этот набор символов не должен встречаться явно в полях с текстом
        /// </summary>
        // НЕ НУЖНО МЕНЯТЬ, ДЛЯ СОВМЕЩЕНИЯ С ПРОЕКТОМ ПЕЧАТИ 1С
        public static string FlagIsLabelText = "EECAC2E8-AD3E-4AB7-931E-8AA4D573E686";
    }
}
