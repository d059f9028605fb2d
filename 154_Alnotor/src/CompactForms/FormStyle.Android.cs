namespace Alnotor.CompactForms
{
    /// <summary>
    /// The Android forms' look (the Android version of the shared FormStyle, written from its Android callers): the
    /// style in use and the horizontal space between a form's views and their edges, in pixels.
    /// </summary>
    public class FormStyle
    {
        public static FormStyle CurrentStyle { get; set; } = new FormStyle();

        public float MainHorizSpacing { get; set; } = 8;
    }
}
