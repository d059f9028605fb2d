/*
 * Carries a screen orientation as event data, where the parameterless form leaves Orientation at
 * its default, plus the matching handler delegate.
 */
using Android.Content.Res;
using System;

namespace Alnotor.CompactForms
{
    public class OrientationChangedEventArgs : EventArgs
    {
        public OrientationChangedEventArgs() { }

        public OrientationChangedEventArgs(Orientation orientation)
        {
            Orientation = orientation;
        }
        public Orientation Orientation;
    };

    public delegate void OrientationChangedEventHandler(object sender, OrientationChangedEventArgs e);
}
