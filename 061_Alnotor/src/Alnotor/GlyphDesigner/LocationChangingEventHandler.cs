/*
 * Handler signature for location-changing events, receiving the sender and
 * LocationChangingEventArgs.
 */
namespace Alnotor.GlyphDesigner
{
	public delegate void LocationChangingEventHandler(object sender, LocationChangingEventArgs e);
}
