/*
 * Tests whether node is reference or lies below it, by walking upward from node until it reaches
 * reference or runs out of parents.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Interop;

namespace Microsoft.Samples.IxsaTec.WPFSamples.DateControls
{
    internal static class DatePickerHelper
    {
        internal static bool IsDescendant(Visual reference, Visual node)
        {
            bool isDescendant = false;
            Visual visual = node;
            while (visual != null)
            {

                // A node equal to reference counts as a descendant.
                if (visual == reference)
                {
                    isDescendant = true;
                    break;
                }


                FrameworkElement fe = visual as FrameworkElement;
                Visual v = null;

                if (fe != null)
                {
                    // The logical parent is tried first and the visual parent is the fallback, so
                    // the walk continues through elements whose logical parent differs from their
                    // visual one.
                    v = fe.Parent as Visual;
                }
                if (v != null)
                {
                    visual = v;
                }
                else
                {
                    visual = VisualTreeHelper.GetParent(visual) as Visual;
                }
            }
            return isDescendant;
        }
    }
}
