using Android.Content;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.CipherLab.RS30
{
    /// <summary>
    /// Класс инициализации сканера и упрвления сканированием на КПК CipherLab RS50
    /// </summary>
    public class CipherLabRS50MobileComputer : CipherLabRS30MobileComputer
    {
        /// <summary>
        /// Класс инициализации сканера и упрвления сканированием на КПК CipherLab RS50
        /// </summary>
        /// <param name="context">Контекст</param>
        public CipherLabRS50MobileComputer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Сканер на мобильном терминале
        /// </summary>
        public override BarcodeScanner Scanner
        {
            get
            {
                // Created lazily on first access and cached in the inherited field, so every later
                // read returns the same scanner; the override makes this model get its own scanner
                // type instead of the base model's.
                if (scanner == null)
                {
                    // No locking: two threads reading first at once could each create a scanner.
                    scanner = new CipherLabRS50Scanner(context);
                }

                return scanner;
            }
        }
    }
}
