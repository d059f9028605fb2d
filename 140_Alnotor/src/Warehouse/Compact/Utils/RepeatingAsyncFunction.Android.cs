/*
 * Repeats an action on a timer, posting every call to the current activity's UI thread through
 * RunOnUiThread. Start creates a System.Timers.Timer that fires every interval ms and can also
 * make one call right away; Stop disables, unhooks and disposes that timer. Run lets the object
 * serve as a Java runnable that makes one such call.
 */
using System;
using System.Timers;
using AndroidX.AppCompat.App;

namespace Alnotor.Warehouse.Compact.Utils
{
    public class RepeatingAsyncFunction : Java.Lang.Object, Java.Lang.IRunnable
    {
        private readonly Action _function;
        private readonly long _interval;

        public RepeatingAsyncFunction(Action function, long interval)
        {
            _function = () => { ActivityStack.Activity.RunOnUiThread(function); };
            _interval = interval;
        }

        public void Run()
        {
            _function.Invoke();
        }

        public void Start(bool instant)
        {
            timer = new Timer {Interval = _interval, Enabled = true};
            timer.Elapsed += new ElapsedEventHandler(Callback);
            if(instant)
                _function.Invoke();
        }

        private void Callback(object sender, ElapsedEventArgs e)
        {
            _function.Invoke();
        }

        public void Stop()
        {
            if (timer != null)
            {
                timer.Enabled = false;
                timer.Elapsed -= Callback;
                timer.Dispose();
            }
        }

        private Timer timer;
    }
}
