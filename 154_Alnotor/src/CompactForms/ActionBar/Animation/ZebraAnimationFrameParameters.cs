/*
 * Immutable snapshot of one frame: stripe width multiplier and stripe offset, both fixed at
 * construction and read by the drawing code.
 */
namespace Alnotor.CompactForms.ActionBar.Animation
{
    public class ZebraAnimationFrameParameters
    {
        public ZebraAnimationFrameParameters(float currentStripeWidthMultiplier, float currentOffset)
        {
            CurrentStripeWidthMultiplier = currentStripeWidthMultiplier;
            CurrentOffset = currentOffset;
        }

        public float CurrentStripeWidthMultiplier { get; private set; }
        public float CurrentOffset { get; private set; }
    }
}
