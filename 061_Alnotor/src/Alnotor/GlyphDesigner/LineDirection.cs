/*
 * Six line directions with fixed numbers 0 to 5; the diagonals are told apart by their starting
 * corner.
 */
namespace Alnotor.GlyphDesigner
{
	public enum LineDirection
	{
		Horizontal = 0,             // -
		Vertical = 1,               // |
		BottomLeftToTopRight = 2,   // /
		TopLeftToBottomRight = 3,   // \
		TopRightToBottomLeft = 4,   // /
		BottomRightToTopLeft = 5    // \
	}
}
