using Android.Content;

namespace Alnotor.Hardware.CipherLab
{
    /// <summary>
    /// Cipherlab 9700 series based on Android with all additional hardware:
    /// arrows, keyboard(9701), keyboard with numeric pad(9702)
    /// https://www.globalproductresources.com/wp-content/uploads/2021/01/CIPHERLAB-9700-SERIES.pdf
    /// </summary>
    public class CipherLab9700MobileComputer : CipherLabMobileComputer
    {
        public CipherLab9700MobileComputer(Context context)
            : base(context)
        {
        }

        public override bool HasArrows => true;

        public override bool HasKeyboard => true;

        public override bool HasNumericKeyboard => true;
    }
}
