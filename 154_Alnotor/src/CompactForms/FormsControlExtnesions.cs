/*
 * Helpers for Windows Forms controls: a native window-handle check, and conversion of a font's
 * point size to pixels using a vertical DPI that is read only once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    public static class FormsControlExtnesions
    {
        public static bool IsDisposed(Control control)
        {
            return NativeMethods.IsWindow(control.Handle) == 0;
        }

        /// <summary>
        /// -1 means the DPI has not been read yet; the first SizeInPixels call fills it and later
        /// calls reuse it.
        /// </summary>
        static int _ydpi = -1;
        public static float SizeInPixels(Font fnt)
        {
            ValidateDPI();

            // Points are 1/72 inch, so a 12pt font at 96 DPI gives 12 * 96 / 72 = 16 pixels.
            return fnt.Size * _ydpi / 72f;
        }

        private static void ValidateDPI()
        {
            if (_ydpi != -1)
                return;
            _ydpi = NativeMethods.GetDeviceCaps(IntPtr.Zero, NativeMethods.LOGPIXELSY);
        }
    }
}
