/*
 * Chooses which printer-model folder under the label templates path holds a given label.
 * GetPrinterLabelDir looks for the label file in the model's own folder and, when it is not there,
 * falls back to GetDefaultPrinterLabelDir, which maps some models onto another model's folder.
 */
using System;
using System.IO;

namespace Alnotor.Printing
{
    public class PrintHelper
    {
        public static string FlagIsLabelText = "EECAC2E8-AD3E-4AB7-931E-8AA4D573E686";

        /// <summary>
        /// The models listed here share another model's templates. Any other model, null included,
        /// is returned unchanged as its own folder name.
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

        public static string GetPrinterLabelDir(string PrinterModel, string labelName)
        {
            // An empty model yields an empty folder name before the label name is checked, so no
            // exception is thrown in that case.
            if (String.IsNullOrEmpty(PrinterModel)) return "";
  
            if (String.IsNullOrEmpty(labelName)) throw new Exception(LR.Get("No label set for the printer"));

            string _fullPath;
            string _fullPath2 = "";

            // A name with an extension is looked up as given. A bare name is tried as .raw and as
            // .lbl, and either one keeps the model's own folder. Example: for model 'X' and label
            // 'Ship', if neither Ship.raw nor Ship.lbl is under X, the result is
            // GetDefaultPrinterLabelDir('X').
            if (labelName.EndsWith(".lbl") || labelName.EndsWith(".raw"))
            {
                _fullPath = labelName;
            }
            else
            {
                _fullPath = labelName + ".raw";
                _fullPath2 = labelName + ".lbl";
            }

            if (!File.Exists(Path.Combine(Warehouse.PathConfiguration.LabelTemplatesPath, Path.Combine(PrinterModel, _fullPath))))
                    if (_fullPath2 == "")
                        return GetDefaultPrinterLabelDir(PrinterModel);

            if (_fullPath2 != "" && !File.Exists(Path.Combine(Warehouse.PathConfiguration.LabelTemplatesPath, Path.Combine(PrinterModel, _fullPath))) && !File.Exists(Path.Combine(Warehouse.PathConfiguration.LabelTemplatesPath, Path.Combine(PrinterModel, _fullPath2))))
                return GetDefaultPrinterLabelDir(PrinterModel);

            return PrinterModel;


        }

}
}
