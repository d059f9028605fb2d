/*
 * Keeps an Android camera refocusing by issuing autofocus requests and re-arming them. Start
 * checks that the focus mode is auto or macro, cancels any pending pass and calls AutoFocus with
 * this object as the callback, retrying on failure. A successful result clears the active flag and
 * starts a periodic timer. Each tick sets the flag again and re-enters through
 * OnAutoFocusInt(false), which calls Start; a failed result while active calls Start at once. One
 * lock guards the flags and the timer, and Stop sets a stopped flag so a tick that fires later
 * ends the timer instead of refocusing.
 */
using Android.Hardware;
using Java.Lang;
using System;
using System.Threading;

namespace Alnotor.Warehouse.Compact.Camera
{
    public class AutoFocusController : Java.Lang.Object, Android.Hardware.Camera.IAutoFocusCallback
    {
        private string TAG = typeof(AutoFocusController).Name;

        private Android.Hardware.Camera _camera;
        /// <summary>
        /// Guards stopped, _fActive and timer across the camera callback thread, the timer thread
        /// and callers of Start and Stop. Monitor locks are reentrant, so Start taking this lock
        /// while TimerCallback or OnAutoFocus already holds it does not deadlock.
        /// </summary>
        private object _objLock = new object();

        /// <summary>
        /// True while a focus request is outstanding or a tick is about to issue one. It is cleared
        /// by a successful focus result or by Stop, and focus callbacks that arrive while it is
        /// false are ignored.
        /// </summary>
        private bool _fActive;
        public bool Active => _fActive;

        public AutoFocusController(Android.Hardware.Camera camera)
        {
            _camera = camera;
        }

        /// <summary>
        /// Any existing timer is disposed first, so at most one runs. The first tick comes after
        /// 2000 ms and later ticks every 2000 ms until the timer is disposed.
        /// </summary>
        private void StartTimer()
        {
            StopTimer();
            timer = new Timer(TimerCallback, null, 2000, 2000);
        }

        private void StopTimer()
        {
            if (timer!=null)
            {
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// Set by Stop and cleared by Start. Each tick checks it, so a tick that was already queued
        /// when Stop ran only disposes the timer.
        /// </summary>
        bool stopped = false;

        Timer timer;
        /// <summary>
        /// Runs on a thread-pool thread. Setting _fActive first makes OnAutoFocusInt(false) take
        /// its last branch and call Start, so every tick issues a fresh focus request.
        /// </summary>
        void TimerCallback(object state)
        {
            lock (_objLock)
            {
                if (stopped)
                {
                    StopTimer();
                    return;
                }
                _fActive=true;
                System.Console.WriteLine("Autofocus timer elapsed");
                OnAutoFocusInt(false);
            }
        }

        /// <summary>
        /// Returns false only when the parameters could be read and the mode is neither auto nor
        /// macro; null parameters give a null mode, which also returns false. If both reads throw,
        /// the default true stands and Start goes on to request focus.
        /// </summary>
        private bool CheckNoAutoFocusMode()
        {
            var fAutoFocus = true;

            try
            {
                var params1 = _camera.GetParameters();
                var strFocusMode = params1?.FocusMode;
                if (strFocusMode != Android.Hardware.Camera.Parameters.FocusModeAuto &&
                    strFocusMode != Android.Hardware.Camera.Parameters.FocusModeMacro)
                {
                    fAutoFocus = false;
                }
            }
            catch (System.Exception exError)
            {
                // Second attempt after the first GetParameters call threw; only the failure of
                // this second attempt is logged.
                try
                {
                    var params2 = _camera.GetParameters();
                    var strFocusMode = params2?.FocusMode;
                    if (strFocusMode != Android.Hardware.Camera.Parameters.FocusModeAuto && strFocusMode != Android.Hardware.Camera.Parameters.FocusModeMacro)
                    {
                        fAutoFocus = false;
                    }
                }
                catch (System.Exception exErr1)
                {
                    Alnotor.Log.Write("AutoFocusController::Start failed can't get camera parameters second try", exErr1);
                }
            }

            return fAutoFocus;
        }

        /// <summary>
        /// Makes up to five AutoFocus calls 200 ms apart and stops at the first that does not
        /// throw. On the fifth failure it makes sure the periodic timer is running so a later tick
        /// retries, then rethrows to Start.
        /// </summary>
        private void TryAutoFocus()
        {
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    _camera.AutoFocus(this);
                }
                catch (System.Exception)
                {
                    if (i == 4)
                    {
                        if (timer==null)
                        {
                            StartTimer();
                        }
                        throw;
                    }
                    Java.Lang.Thread.Sleep(200);
                    continue;
                }
                break;
            }
        }

        public void Start()
        {
            lock (_objLock)
            {
                stopped = false;
                System.Console.WriteLine(string.Format("Autofocus start - active {0}", _fActive));
                if (!CheckNoAutoFocusMode())
                {
                    return;
                }

                try
                {
                    // Clears any pending focus pass before requesting a new one, which matters
                    // when Start is re-entered from a tick or a failed result.
                    _camera.CancelAutoFocus();
                    TryAutoFocus();
                    
                    _fActive = true;
                }
                catch (System.Exception exError)
                {
                    // Second round of up to five attempts after the cancel or the first round
                    // threw. If that also fails, the timer that TryAutoFocus may have started is
                    // stopped and the device is asked to reconnect.
                    Alnotor.Log.Write("AutoFocusController::Start failed", exError, Alnotor.Log.LogType.Информация);

                    try
                    {
                        TryAutoFocus();
                        _fActive = true;
                    }
                    catch (System.Exception)
                    {
                        Alnotor.Log.Write("AutoFocusController::Start failed", exError, Alnotor.Log.LogType.Информация);
                        StopTimer();
                        Device.Reconnect();
                    }
                }
            }
        }

        /// <summary>
        /// Always marks the controller stopped and disposes the timer. The camera's focus is
        /// cancelled only when a request was active.
        /// </summary>
        public void Stop()
        {
            lock (_objLock)
            {
                stopped=true;
                System.Console.WriteLine(string.Format("Autofocus stop - active {0}", _fActive));
                StopTimer();
                if (!_fActive)
                    return;
                _fActive = false;
                _camera.CancelAutoFocus();

            }


        }

        /// <summary>
        /// Caller must hold _objLock. Three outcomes: when inactive the call is ignored, such as a
        /// late callback after Stop; success clears the flag and ensures the 2 s timer, so the next
        /// pass starts on the next tick; failure while active restarts focusing immediately.
        /// </summary>
        private void OnAutoFocusInt(bool success)
        {
            if (!_fActive)
            {
                return;
            }
            else if (success)
            {
                _fActive = false;
                System.Console.WriteLine(string.Format("OnAutofocus timer starting - active {0}", _fActive));
                if (timer==null)
                {
                    StartTimer();
                }
                System.Console.WriteLine(string.Format("OnAutofocus timer started - active {0}", _fActive));
            }
            else if (_fActive)
            {
                Start();
            }
        }
        /// <summary>
        /// Camera callback entry point: it logs outside the lock, then handles the result under the
        /// lock.
        /// </summary>
        public void OnAutoFocus(bool success, Android.Hardware.Camera camera)
        {
            System.Console.WriteLine(string.Format("OnAutofocus - success {0} - active {1}", success, _fActive));
            lock (_objLock)
            {

                OnAutoFocusInt(success);
            }
        }
    }
}
