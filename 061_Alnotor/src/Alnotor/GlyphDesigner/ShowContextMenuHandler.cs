/*
 * Handler for showing a context menu at a point with the verbs offered.
 */
using Special.Drawing;

namespace Alnotor.GlyphDesigner
{
	public delegate void ShowContextMenuHandler(object sender, System.Drawing.Point p, DesignVerb[] verbs);
}
