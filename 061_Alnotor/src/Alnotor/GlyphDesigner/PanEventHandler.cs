/*
 * Handler signature for pan events, receiving the sender and PanEventArgs.
 */
namespace Alnotor.GlyphDesigner
{
	public delegate void PanEventHandler(object sender, PanEventArgs e);
}
