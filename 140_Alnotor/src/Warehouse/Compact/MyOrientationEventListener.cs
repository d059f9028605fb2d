/*
 * Turns raw sensor angles in degrees into one of four screen orientations and hands each result to
 * the callback given at construction. Android calls OnOrientationChanged only while the listener
 * is enabled.
 */
using Android.Content;
using Android.Content.PM;
using Android.Views;

using Alnotor.Compact.Common;

using JetBrains.Annotations;

namespace Alnotor.Warehouse.Compact
{
    public sealed class MyOrientationEventListener : OrientationEventListener
    {
        private readonly OnRotationCallback _onRotation;

        public MyOrientationEventListener([NotNull] Context context, [NotNull] OnRotationCallback onRotation) : base(
            context)
        {
            // Whether the sensor can detect orientation is only logged here; the listener is built
            // either way.
            var can = CanDetectOrientation();
            Log.Write("MyOrientationEventListener: Can detect = " + can);
            _onRotation = onRotation;
        }

        public override void OnOrientationChanged(int orientation)
        {
            var so = ScreenOrientation.Unspecified;
            // Rounds to the nearest multiple of 90 and wraps 360 back to 0, e.g. 44 gives 0, 46
            // gives 90, 350 gives 0. An unknown angle (-1) matches no case and so stays
            // Unspecified.
            switch (orientation < 0 ? -1 : (90 * ((orientation + 45) / 90)) % 360)
            {
                case 0:
                    so = ScreenOrientation.Portrait;
                    break;
                // A device turned 90 degrees clockwise from upright reports 90, which is reverse
                // landscape, so 270 maps to plain landscape.
                case 90:
                    so = ScreenOrientation.ReverseLandscape;
                    break;
                case 180:
                    so = ScreenOrientation.ReversePortrait;
                    break;
                case 270:
                    so = ScreenOrientation.Landscape;
                    break;
            }

            // The callback runs on every sensor event, including Unspecified for an unknown angle,
            // and also when the angle has not changed.
            _onRotation?.Invoke(so);
        }
    }
}
