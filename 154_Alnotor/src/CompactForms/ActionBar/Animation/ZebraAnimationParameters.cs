/*
 * Holds the stripe animation state: a speed in cycles per second, a stripe width multiplier, and
 * an offset that moves by speed times elapsed time and wraps within 0 to 1. Speed and width each
 * blend linearly from an initial value to a target value by an animator fraction. One lock guards
 * every field, so target updates, per-frame blending and offset steps from different threads see
 * consistent values. After Init the speed is zero, so the offset moves only after UpdateTarget and
 * then interpolation, SetAnimationEnd or ResetFrameParametersOnNewAnimationStart.
 */
using Java.Lang;

namespace Alnotor.CompactForms.ActionBar.Animation
{
    public class ZebraAnimationParameters
    {
        private float _currentSpeed = 1.0F;
        private float _targetSpeed = 1.0f;
        private float _initialSpeed = 1.0f;

        private float _currentStripeWidthMultiplier = 1f;
        private float _targetStripeWidthMultiplier = 1f;
        private float _initialStripeWidthMultiplier = 1f;

        private float _currentOffsetFactor = 0.0F;
        private long _lastFrameTime;
        private object _lockParameters = new object();

        public void Init()
        {
            lock (_lockParameters)
            {
                // A zero speed makes CalcNextFrame return false until a target speed has been set
                // and applied.
                _currentSpeed = 0.0F;
                _targetSpeed = 0.0F;
                _initialSpeed = 0.0F;

                _currentStripeWidthMultiplier = 1F;
                _targetStripeWidthMultiplier = 1F;
                _initialStripeWidthMultiplier = 1F;

                _currentOffsetFactor = 0;
                _lastFrameTime = JavaSystem.CurrentTimeMillis();
            }
        }

        /// <summary>
        /// Jumps straight to the targets instead of blending. It also restarts the offset at 0 and
        /// the frame clock at now.
        /// </summary>
        public void ResetFrameParametersOnNewAnimationStart()
        {
            lock (_lockParameters)
            {
                _currentSpeed = _targetSpeed;
                _initialSpeed = _targetSpeed;

                _currentStripeWidthMultiplier = _targetStripeWidthMultiplier;
                _initialStripeWidthMultiplier = _targetStripeWidthMultiplier;

                _currentOffsetFactor = 0;
                _lastFrameTime = JavaSystem.CurrentTimeMillis();
            }
        }

        public void UpdateTarget(int targetMillisecondsCycle, float targetWidthMultiplier)
        {
            lock (_lockParameters)
            {
                // Update base parameters
                _initialSpeed = _currentSpeed;
                // Example: a 1500 ms cycle gives a target of 0.667 cycles per second.
                _targetSpeed = CalcSpeedByMillisecondsCycle(targetMillisecondsCycle);

                _initialStripeWidthMultiplier = _currentStripeWidthMultiplier;
                _targetStripeWidthMultiplier = targetWidthMultiplier;
            }
        }

        public float CalcNextAnimationFrameWidth(float frameAnimationValue)
        {
            lock (_lockParameters)
            {
                //Calc width
                _currentSpeed = _initialSpeed + (_targetSpeed - _initialSpeed) * frameAnimationValue;
                // The fraction is not clamped. Example: initial 1, target 2 and fraction 0.5 give
                // 1.5. Speed is blended the same way.
                _currentStripeWidthMultiplier = _initialStripeWidthMultiplier
                    + ((_targetStripeWidthMultiplier - _initialStripeWidthMultiplier) * frameAnimationValue);

                return _currentStripeWidthMultiplier;
            }
        }

        public void SetAnimationEnd()
        {
            lock (_lockParameters)
            {
                // Settles on the exact targets, whatever fraction the last tick used.
                _currentSpeed = _targetSpeed;
                _currentStripeWidthMultiplier = _targetStripeWidthMultiplier;
            }
        }

        public float GetCurrentSpeed()
        {
            lock (_lockParameters)
                return _currentSpeed;
        }

        public bool CalcNextFrame()
        {
            try
            {
                lock (_lockParameters)
                {
                    // A zero speed means no movement, so the caller has no new frame to draw.
                    if (_currentSpeed <= 0)
                        return false;

                    long currentTime = JavaSystem.CurrentTimeMillis();
                    float deltaTime = (currentTime - _lastFrameTime) / 1000.0f; // Convert to seconds

                    // A non-positive gap or one over 100 ms only resynchronises the clock. After a
                    // pause the stripes continue without a visible leap.
                    if (deltaTime <= 0 || deltaTime > 0.1f)
                    {
                        _lastFrameTime = currentTime;
                        return false;
                    }

                    _lastFrameTime = currentTime;
                    // Example: speed 0.667 over 16 ms adds about 0.0107. The modulo keeps the
                    // offset below 1.
                    _currentOffsetFactor += _currentSpeed * deltaTime;
                    _currentOffsetFactor %= 1f;

                    return true;
                }
            }
            catch (System.Exception ex)
            {
                // Any failure is logged and reported as no new frame.
                Log.Write("Error in OnProgressAnimatorUpdate", ex, Log.LogType.Error);
            }

            return false;
        }

        public ZebraAnimationFrameParameters GetCurrentFrameParameters()
        {
            lock (_lockParameters)
            {
                // A new snapshot is built under the lock, so width and offset always come from the
                // same moment.
                return new ZebraAnimationFrameParameters(_currentStripeWidthMultiplier, _currentOffsetFactor);
            }
        }

        private float CalcSpeedByMillisecondsCycle(int millisecondsCycle)
        {
            // Converts a cycle length into cycles per second. For example, 5000 ms gives 0.2.
            return (1000f / millisecondsCycle);
        }
    }
}
