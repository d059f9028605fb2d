/*
 * Describes a device with arrow keys and both keyboards; after the base constructor runs, it
 * stores the context and assigns a plain CipherLabScanner.
 */
namespace Alnotor.Hardware.CipherLab
{
    using Android.Content;

    public class CipherLabRK95MobileComputer : CipherLabMobileComputer
    {
        public CipherLabRK95MobileComputer(Context context) : base(context)
        {
            this.context = context;
            this.scanner = new CipherLabScanner(context);
        }

        public override bool HasArrows => true;

        public override bool HasKeyboard => true;

        public override bool HasNumericKeyboard => true;
    }
}
