using Android.Content;
namespace Alnotor.Compact.Core.Zebra
{
    /// <summary>
    /// Расширение для TC8000 с поддержкой сканера 2d.
    /// </summary>
    public class TC8000Scanner2D : TC8000Scanner
    {
        /// <summary>
        /// Создает экземпляр класса TC8000Scanner2D.
        /// </summary>
        public TC8000Scanner2D(Context context) : base(context, TC8000ScannerType.Imager)
        { }
    }
}
