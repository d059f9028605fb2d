/*
 * Keeps one boxed true and one boxed false, so converting a bool to object reuses them instead of
 * allocating a new box.
 */
namespace Microsoft.Samples.IxsaTec.WPFSamples.DateControls {
    using System.Windows;

    static class BooleanBoxes {
        internal static object Box(bool value) {
            if (value) {
                return BooleanBoxes.TrueBox;
            } else {
                return BooleanBoxes.FalseBox;
            }
        }

        internal static object TrueBox = true, FalseBox = false;
    }
}
