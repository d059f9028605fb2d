/*
 * Stores and reads back one object per printer, keyed by a printer identifier.
 */
namespace MelleVia.Printing
{
    public interface ISettByPrinterStorage
    {
        void Serialize(object obj, string printerId);
        object Deserilize(string printerId);
    }
}
