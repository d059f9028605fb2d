/*
 * Describes a device with no arrow keys and no keyboard of either kind, inheriting all other
 * behaviour from CipherLabMobileComputer.
 */
namespace Alnotor.Hardware.CipherLab
{
    using Android.Content;

    public class CipherLabRS50MobileComputer : CipherLabMobileComputer
    {
        public CipherLabRS50MobileComputer(Context context) : base(context)
        {
        }

        public override bool HasArrows => false;

        public override bool HasKeyboard => false;

        public override bool HasNumericKeyboard => false;
    }
}
