namespace Alnotor.Printing
{
    /// <summary>
    /// The printer a label's commands find in the session under "_Printer_" (in no part; written from its callers,
    /// the printer language commands, which only cast the session's value to it).
    /// </summary>
    public interface IPrinter
    {
    }
}
