using Android.Content;
using Android.Widget;

namespace Alnotor.CompactForms
{
    /// <summary>The Android forms' label (the Android version of the shared Label, written from its Android callers): a text view.</summary>
    public class Label : TextView
    {
        public Label(Context context) : base(context)
        {
        }

        /// <summary>Sets the text (shown as given) when it differs.</summary>
        public void SetOrUpdateTemplatedText(string text)
        {
            if (Text != text)
                Text = text;
        }
    }
}
