namespace Alnotor.ZalvaVik.Printing
{
    /// <summary>
    /// Fills a label template with the values of its keys (written from its implementation LabelFormatter and its
    /// caller PrintingService).
    /// </summary>
    public interface ILabelFormatter
    {
        string Format(string template, string[] keys, object[] values, int labelsCount);
    }

    /// <summary>
    /// A printer a label is sent to (written from its implementation NetworkPrinter and its caller PrintingService).
    /// </summary>
    public interface IPrinter
    {
        PrinterInfo PrinterInfo { get; }

        void Print(string label, int count);
    }
}
