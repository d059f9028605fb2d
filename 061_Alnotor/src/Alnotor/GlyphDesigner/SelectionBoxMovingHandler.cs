/*
 * Handler receiving the sender and the current move offset as a Size.
 */
using System.Drawing;

namespace Alnotor.GlyphDesigner
{
	public delegate void SelectionBoxMovingHangler(object sender, System.Drawing.Size currentDelta);
}
