/*
 * Reimplements Android's MeasureSpec packing on plain ints: the top two bits hold the mode and the
 * low 30 bits hold the size.
 */
using Android.Views;
namespace Alnotor.CompactForms.Helpers
{

    public static class MeasureSpecHelper
    {
        private static readonly int MODE_SHIFT = 30;
        /// <summary>
        /// 0xC0000000, a negative value as an int.
        /// </summary>
        private static readonly int MODE_MASK = 0x3 << MODE_SHIFT;

        public static MeasureSpecMode GetMode(int measureSpec)
        {
            return (MeasureSpecMode)(measureSpec & MODE_MASK);
        }

        public static int GetSize(int measureSpec)
        {
            return (measureSpec & (~MODE_MASK));
        }

        public static int MakeMeasureSpec(int size, MeasureSpecMode mode)
        {
            // The size is cut to 30 bits before the mode is OR'ed in. For example, 500 with
            // Exactly (0x40000000) gives 0x400001F4, and GetSize returns 500 again.
            return (size & ~MODE_MASK) | ((int)mode & MODE_MASK);
        }
    }
}
