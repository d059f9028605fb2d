namespace Alnotor.Printing.Labels
{
    /// <summary>
    /// The command language of a printer model (in no part; written from its callers: PrinterSetting, the
    /// ImgPrintingGraphics kinds, PrintHelper's model table, PrinterModelAndLanguage).
    /// </summary>
    public enum PrinterLanguageType
    {
        ZPL,
        CPCL,
        TSPL,
        EZPL,
        EscPos,
        TPCL,
        DPL
    }
}
