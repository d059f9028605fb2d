/*
 * Describes a device without arrow keys or any keyboard; everything else comes unchanged from
 * CipherLabMobileComputer.
 */
namespace Alnotor.Hardware.CipherLab
{
    using Android.Content;

    public class CipherLabRS30MobileComputer : CipherLabMobileComputer
    {
        public CipherLabRS30MobileComputer(Context context) : base(context)
        {
        }

        public override bool HasArrows => false;

        public override bool HasKeyboard => false;

        public override bool HasNumericKeyboard => false;
    }
}
