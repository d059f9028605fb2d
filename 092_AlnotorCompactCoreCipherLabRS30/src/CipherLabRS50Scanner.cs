/*
 * Reuses the RS30 scanner's behaviour unchanged, except that the default sound is turned off.
 */
using Android.Content;

namespace Alnotor.Compact.Core.CipherLab.RS30
{
    public class CipherLabRS50Scanner : CipherLabRS30Scanner
    {
        public CipherLabRS50Scanner(Context context) : base(context)
        {
            // Runs after the base constructor, so this value replaces whatever the base
            // constructor set.
            DisableDefaultSound = true;
        }
    }
}
