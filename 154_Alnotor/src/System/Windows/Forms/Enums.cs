/*
 * Provides WinForms-named types: anchor sides as combinable flags (Top|Left is 5), border styles,
 * horizontal text alignment used by Graphics.DrawString, and a key event delegate.
 */
namespace System.Windows.Forms
{
    [Flags]
    public enum AnchorStyles
    {
        None = 0,
        Top = 1,
        Bottom = 2,
        Left = 4,
        Right = 8
    }

    public enum BorderStyle
    {
        None = 0,
        FixedSingle = 1,
        Fixed3D = 2
    }

    public enum HorizontalAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
}
