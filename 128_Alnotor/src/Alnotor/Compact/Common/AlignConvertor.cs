/*
 * Converts alignments between Alnotor.Drawing.ContentAlignment and
 * System.Drawing.ContentAlignment, keeping only the horizontal position. Every result on either
 * side is a Top value, so a round trip keeps only the column.
 */
using Alnotor.Drawing;

namespace Alnotor.Compact.Common
{
    public static class AlignConvertor
    {
        /// <summary>
        /// The vertical part is dropped: MiddleRight and BottomRight both become TopRight, and an
        /// unmatched value becomes TopLeft.
        /// </summary>
        public static System.Drawing.ContentAlignment GetValue(ContentAlignment ca)
        {
            switch (ca)
            {
                case ContentAlignment.BottomLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.TopLeft:
                    return System.Drawing.ContentAlignment.TopLeft;

                case ContentAlignment.BottomCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.TopCenter:
                    return System.Drawing.ContentAlignment.TopCenter;

                case ContentAlignment.BottomRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.TopRight:
                    return System.Drawing.ContentAlignment.TopRight;

                default:
                    return System.Drawing.ContentAlignment.TopLeft;
            }
        }

        /// <summary>
        /// Only the three Top values are matched. For example, System.Drawing MiddleCenter returns
        /// TopLeft, not TopCenter.
        /// </summary>
        public static ContentAlignment GetValue(System.Drawing.ContentAlignment ca)
        {
            switch (ca)
            {
                case System.Drawing.ContentAlignment.TopCenter:
                    return ContentAlignment.TopCenter;

                case System.Drawing.ContentAlignment.TopLeft:
                    return ContentAlignment.TopLeft;

                case System.Drawing.ContentAlignment.TopRight:
                    return ContentAlignment.TopRight;

                default:
                    return ContentAlignment.TopLeft;
            }
        }
    }
}
