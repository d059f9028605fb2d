using Alnotor.Printing.Labels;

namespace Alnotor.Printing
{
    /// <summary>
    /// Информация о принтерах
    /// </summary>
    public static class PrintersInformation
    {
        /// <summary>
        /// Получение информации о принтерах
        /// </summary>
        /// <param name="printerName">Имя принтера</param>
        /// <returns>настройки для принтеров</returns>
        public static PrinterSetting GetPrinterInfo(string printerName)
        {
            PrinterSetting sp = PrintHelper.FindPrinterSetting(printerName);
            if (sp != null)
            {
                return sp;
            }

            // Unknown or empty names fall back to a 203 x 203 dpi ZPL setting, so callers never
            // receive null.
            return new PrinterSetting(203.0f, 203.0f, PrinterLanguageType.ZPL);
        }
    }
}
