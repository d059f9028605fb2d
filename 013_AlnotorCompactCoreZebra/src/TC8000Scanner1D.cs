using Android.Content;
namespace Alnotor.Compact.Core.Zebra
{
    /// <summary>
    /// Расширение для TC8000 с поддержкой сканера 1d.
    /// </summary>
    public class TC8000Scanner1D : TC8000Scanner
    {
        /// <summary>
        /// Создает экземпляр класса TC8000Scanner1D.
        /// </summary>
        public TC8000Scanner1D(Context context) : base(context, TC8000ScannerType.CCD)
        { }
    }
}
