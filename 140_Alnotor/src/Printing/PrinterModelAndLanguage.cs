using System;
using Alnotor.Printing.Labels;

namespace Alnotor.Printing
{
    /// <summary>
    /// Структура для конвертра строки информации принтера в описание для модели принтера и языка ему
    /// </summary>
    public class PrinterModelAndLanguage
    {
        static string FindModel(string zplModel, string findedModel)
        {
            // Uses the name directly when it is already a model key, and falls back to matching
            // the raw reply against the patterns.
            if (PrintHelper.PrinterSettings.ContainsKey(findedModel))
                return findedModel;

            return PrintHelper.CheckModelForPattern(zplModel);
        }
        static string GetModel(string model)
        {
            if (string.IsNullOrEmpty(model))
                return null;

            // The MDL value is uppercased before matching. Matching already ignores case, so this
            // does not change which model is found.
            model = model.ToUpper();
            return PrintHelper.CheckModelForPattern(model);
        }
        /// <summary>
        /// Конвертация используемая при чтении модели для zpl принтера
        /// </summary>
        /// <param name="str">Строка из принтера</param>
        public PrinterModelAndLanguage(string str)
        {
            Language = PrinterLanguageType.ZPL;
            // Splits on all three line-ending styles, because printers differ in which one they
            // send.
            var arr = str.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            string strModel ="";
            string strCmd = "";
            //// MFG - manufacturer name
            //// MDL - model name and thermal mode
            //// DPI - resolution of the printer in dots per inch
            //// PXW - printhead width in pixels
            //// RAM - printer's RAM installed (expressed in KB) see note below
            //// ROM – printer’s on-board Flash memory available to the user in KB
            //// CMD - supported command language (ZPL, CPCL, EPL)
            //// DYN – dynamic RAM installed in KB
            //// FMT – available space for storing formats in KB
            //// LBL – label length in dots

            foreach (var item in arr)
            {
                int i = item.IndexOf(":");
                // Lines without a colon, or with a colon in first position, are skipped. Only the
                // first colon splits tag from value, so values may contain colons.
                if (i > 0)
                {
                    string tag = item.Substring(0, i).Trim();
                    string value = item.Substring(i + 1).Trim();

                    // Tags are compared with exact case; a lowercase "mdl" would be ignored.
                    switch (tag)
                    {
                        case "MFG":
                            break;
                        case "MDL":
                            // Модель
                            strModel = value;
                            break;
                        case "CMD":
                            // Команды
                            strCmd = value;
                            break;
                    }
                }
            }
            Model = GetModel(strModel);
            if (Model == null)
            {
                Log.Write(string.Format(LR.GetLog("Not found model! Orig string {0}"), str), Log.LogType.Error);
                // Leaves Model null and Language ZPL; callers treat a null Model as "not
                // detected".
                return;
            }

            switch (strCmd)
            {
                case "CPCL":
                    Language = PrinterLanguageType.CPCL;
                    break;
                case "ZPL":
                // A missing or unrecognised CMD value, such as EPL, falls back to ZPL.
                default:
                    Language = PrinterLanguageType.ZPL;
                    break;
            }
        }

        /// <summary>
        /// Конвертация используемая при чтении модели для cpcl и ecspos принтера
        /// </summary>
        /// <param name="model">Строка из принтера</param>
        /// <param name="language">Язык по умолчанию</param>
        public PrinterModelAndLanguage(string model, PrinterLanguageType language)
        {
            this.Model  = model;
            this.Language = language;
        }

        /// <summary>
        /// Возвращает или задает модель принтера.
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Возвращает или задает используемый принтером язык.
        /// </summary>
        public PrinterLanguageType Language { get; set; }
    }
}
