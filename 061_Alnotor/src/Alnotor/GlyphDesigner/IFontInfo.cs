/*
 * Exposes a System.Drawing Font, read-only, from whatever implements it.
 */
using System.Drawing;

namespace Alnotor.GlyphDesigner
{
	public interface IFontInfo
	{
		Font Font {get;}
	}
}
