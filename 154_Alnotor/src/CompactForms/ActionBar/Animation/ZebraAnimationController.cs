/*
 * Drives a ZebraAnimationRenderCore built for one view from a status value: two statuses set a
 * cycle length and stripe width and then start the animation, while the rest stop it. Online stops
 * it only once it has played for a minimum time since its last start. SetAnimationType serialises
 * status changes under its own lock and ignores a repeated status. StartAnimation and
 * StopAnimation keep a running flag and a start timestamp. A one-shot System.Threading.Timer does
 * the deferred stop, and any start or stop cancels it. After Dispose every public method returns
 * at once.
 */
using Android.Animation;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views.Animations;
using System;
using System.Threading;
using Path = Android.Graphics.Path;

namespace Alnotor.CompactForms.ActionBar.Animation
{
    public class ZebraAnimationController : IDisposable
    {
        /// <summary>
        /// Minimum play time measured from the last real start. If the animation started 1200 ms
        /// ago, Online schedules the stop 1800 ms later.
        /// </summary>
        private const int MIN_ANIMATION_PLAY_MS = 3000;
        private const int NORMAL_SPEED_CYCLE_MS = 1500;
        private const float NORMAL_SPEED_ANIMATION_WIDE = 1.0f;

        /// <summary>
        /// Preparation plays slower than exchange, with a 5000 ms cycle against 1500 ms, and uses
        /// stripes twice as wide.
        /// </summary>
        private const int PREPARATION_SPEED_CYCLE_MS = 5000;
        private const float PREPARATION_ANIMATION_WIDE = 2f;

        private readonly ZebraAnimationRenderCore _loadingAnimation;

        /// <summary>
        /// Starts at the enum's default value, so a first call that passes that value returns
        /// without doing anything.
        /// </summary>
        private ZebraAnimationType _currentAnimationType;
        private bool _isAnimationRunning = false;
        private bool _disposed = false;

        /// <summary>
        /// Holds at most one pending delayed stop. It is created and disposed only under
        /// _delayedStopLock.
        /// </summary>
        private Timer _delayedStopTimer;
        private readonly object _delayedStopLock = new object();
        private DateTime _animationStartedUtc = DateTime.MinValue;
        private object _setAnimationLock = new object();

        public ZebraAnimationController(global::Android.Views.View targetView)
        {
            _loadingAnimation = new ZebraAnimationRenderCore(targetView);
        }

        public ZebraAnimationRenderCore AnimationDrawable { get { return _loadingAnimation; } }
        public bool IsAnimationRunning => _isAnimationRunning;

        public void SetAnimationType(ZebraAnimationType status)
        {
            lock (_setAnimationLock)
            {
                // A repeated status returns here, so it neither retunes the stripe cycle nor moves
                // a pending stop.
                if (_disposed || _currentAnimationType == status)
                    return;

                _currentAnimationType = status;

                int millisecondsOneCycle;
                float animationWidth;

                switch (_currentAnimationType)
                {
                    case ZebraAnimationType.Offline:
                        StopAnimation();
                        return;
                    case ZebraAnimationType.Online:
                        StopAnimationDelayedIfNeeded();
                        return;
                    case ZebraAnimationType.WaitingFiles:
                        millisecondsOneCycle = PREPARATION_SPEED_CYCLE_MS;
                        animationWidth = PREPARATION_ANIMATION_WIDE;
                        break;
                    case ZebraAnimationType.ExchangeInProcess:
                        millisecondsOneCycle = NORMAL_SPEED_CYCLE_MS;
                        animationWidth = NORMAL_SPEED_ANIMATION_WIDE;
                        break;
                    default:
                        StopAnimation();
                        return;
                }

                // The new cycle and width go to the render core even while the animation is
                // already running. StartAnimation then only cancels a pending stop.
                _loadingAnimation?.AnimateStripeCycle(millisecondsOneCycle, animationWidth);
                StartAnimation();
            }
        }

        public void StartAnimation()
        {
            if (_disposed)
                return;

            // Cancelling comes before the running check, so switching back to an active status
            // during a delayed stop keeps the animation playing.
            CancelDelayedStop();
            if (_isAnimationRunning)
                return;

            // Set only on a real start. This is the reference point for the minimum play time.
            _animationStartedUtc = DateTime.UtcNow;
            _loadingAnimation?.Start();
            _isAnimationRunning = true;
        }

        public void StopAnimation()
        {
            if (_disposed || !_isAnimationRunning)
                return;

            CancelDelayedStop();
            _loadingAnimation?.Stop();
            _isAnimationRunning = false;
        }

        private void StopAnimationDelayedIfNeeded()
        {
            if (_disposed || !_isAnimationRunning)
                return;

            // Example: started 3400 ms ago gives delayMs = -400, so the animation stops at once.
            // Started 500 ms ago gives a timer of 2500 ms.
            int elapsedMs = (int)(DateTime.UtcNow - _animationStartedUtc).TotalMilliseconds;
            int delayMs = MIN_ANIMATION_PLAY_MS - elapsedMs;

            if (delayMs <= 0)
            {
                StopAnimation();
                return;
            }

            lock (_delayedStopLock)
            {
                // Any earlier pending timer is dropped, so only the latest Online request can stop
                // the animation.
                _delayedStopTimer?.Dispose();
                _delayedStopTimer = new Timer(_ =>
                {
                    // The callback runs on a thread-pool thread and checks the state again. A
                    // start or dispose that happened meanwhile makes it return. StopAnimation then
                    // cancels and disposes this same timer.
                    lock (_delayedStopLock)
                    {
                        if (_disposed || !IsAnimationRunning)
                            return;
                    }

                    StopAnimation();

                }, null, delayMs, Timeout.Infinite);
            }
        }

        private void CancelDelayedStop()
        {
            lock (_delayedStopLock)
            {
                if (_delayedStopTimer != null)
                {
                    _delayedStopTimer.Dispose();
                    _delayedStopTimer = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing.
            if (_disposed) return;

            if (disposing)
            {
                CancelDelayedStop();

                if (_isAnimationRunning)
                {
                    // The render core is stopped directly here, and then disposed on the next
                    // step.
                    _isAnimationRunning = false;
                    _loadingAnimation?.Stop();
                }
                _loadingAnimation?.Dispose();
            }

            _disposed = true;
        }
    }
}
