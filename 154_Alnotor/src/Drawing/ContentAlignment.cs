/*
 * Nine alignments on a 3-by-3 grid; each one is a single bit, rows start at 1, 16 and 256, and
 * None is zero.
 */
namespace Alnotor.Drawing
{
    public enum ContentAlignment : long
    {
        None = 0,
        TopLeft = 1,
        TopCenter = 2,
        TopRight = 4,
        MiddleLeft = 16,
        MiddleCenter = 32,
        MiddleRight = 64,
        BottomLeft = 256,
        BottomCenter = 512,
        BottomRight = 1024
    }
}
