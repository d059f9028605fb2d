/*
 * Callback signature taking an Android screen orientation value.
 */
namespace Alnotor.Compact.Common
{
	public delegate void OnRotationCallback(Android.Content.PM.ScreenOrientation orientation);
}
