/*
 * Picks the template directory a mobile device should use for a printer model. It returns the
 * model's own directory when that directory holds the requested label file, and otherwise a
 * fallback directory name.
 */
using System;
using System.IO;
using Alnotor.Warehouse;
using Alnotor.Hosting;
using Alnotor.Parsing;
using ICSharpCode.SharpZipLib.Zip;
using Alnotor.Infrastructure;
using Alnotor.Connectivity;
using Alnotor.Connectivity.OneC;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.Compact.Core.Printing
{
    public class PrintHelper
    {
        static string GetDefaultPrinterLabelDir(string PrinterModel)
        {
            // Only this one model is redirected; any other model name comes back unchanged, so its
            // own directory is returned even when the template is absent.
            if (PrinterModel == "Zebra ZQ620")
                return "Zebra QLn320";
            return PrinterModel;
        }
        /// <summary>
        /// Возвращает каталог, соответствующий моделе принтера.
        /// В нем и должны храниться шаблоны бирок. Этот каталок отдается мобильному устроству, чтобы к принетру подставился соответствующий шаблон
        /// </summary>
        public static String GetPrinterLabelDir(String PrinterModel, String labelName)
        {
            // With no printer model, an empty string is returned before the label name is checked,
            // so a missing label raises no error.
            if (String.IsNullOrEmpty(PrinterModel))
                return "";
            if (String.IsNullOrEmpty(labelName))
                throw new Exception("Не задана этикетка для принтера");
            // For example, "box" becomes "box.lbl", while "box.lbl" is kept as is.
            String _labelName = labelName.EndsWith(".lbl")
                                    ? labelName
                                    : (labelName + ".lbl");

            // The expected file path is LabelTemplatesPath/model/label.
            if (!File.Exists(Path.Combine(Alnotor.Warehouse.PathConfiguration.LabelTemplatesPath
                                    , Path.Combine(PrinterModel, _labelName))))
                return GetDefaultPrinterLabelDir(PrinterModel);

            return PrinterModel;
        }
    }
}
