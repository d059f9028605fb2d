/*
 * Carries the receiving context and the intent from a broadcast receiver to event handlers; both
 * are fixed at construction.
 */
using System;
using Android.App;
using Android.Content;

namespace BraroLin.UnitechEA360Plugin
{
    class BroadcastReceivedEventArgs : EventArgs
    {
        public Context Context { get; private set; }
        public Intent Intent { get; private set; }

        public BroadcastReceivedEventArgs(Context context, Intent intent)
        {
            Context = context;
            Intent = intent;
        }
    }
}
