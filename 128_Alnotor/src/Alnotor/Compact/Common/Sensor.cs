/*
 * Turns accelerometer readings, or rotation-vector readings when there is no accelerometer, into a
 * ScreenOrientation and reports it through a callback. Initialize must run first: it picks the
 * sensor and gets the SensorManager that Start and Stop use to register and unregister this object
 * as listener. Each reading passes through OnSensorChanged, which maps it to an orientation, calls
 * the callback only when the result differs from _lastOrientation, and signals _eventOneTime.
 * GetOrientationOneTime chains these steps and blocks until a single reading has arrived.
 */
using Android.Hardware;
using Android.Views;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Java.Lang;
using Java.Util;
using System.Threading;
using System.Collections.Generic;
using System;

namespace Alnotor.Compact.Common;

/// <summary>
/// Минималистичная обертка для упрощенной работы с сенсорами.
/// В данный момент поддержана работа только с сенсором акселерометра.
/// </summary>
public class Sensor : Java.Lang.Object, ISensorEventListener
{
    /// <summary>
    /// Passed at Start as the sampling period in microseconds for the rotation-vector sensor, so
    /// 500000 asks for a reading about every half second.
    /// </summary>
    private const int DELAY = 500000; //500ms
    /// <summary>
    /// Negative, so the sign of the roll flips during conversion: -1.0 rad of roll becomes 57
    /// degrees.
    /// </summary>
    private const float RAD_TO_DEG = -57f; //значение для перевода из радиан в градусы

    /// <summary>
    /// Thresholds for the accelerometer: an axis reading above G/2 counts as pointing down, and one
    /// below 0.4 G counts as roughly level.
    /// </summary>
    private const float GRAVITY10 = 9.80665f; // (G)
    private const float GRAVITY05 = 4.903325f; // (G / 2)
    private const float GRAVITY04 = 3.92266f; // (G * 0.4)

    private OnRotationCallback _onRotation;
    private SensorManager _managerSensor;
    private Android.Hardware.Sensor _sensorAcceleration;
    private Android.Hardware.Sensor _sensorRotationVector;

    /// <summary>
    /// Replaces any earlier callback. Returns true as soon as an accelerometer is found, leaving
    /// the rotation-vector field untouched, and tries the rotation vector only when there is none.
    /// False means neither sensor exists or the service is unavailable.
    /// </summary>
    public bool Initialize(OnRotationCallback onRotation)
    {
        _onRotation = onRotation;
        _managerSensor = (SensorManager)Alnotor.Common.Context.GetSystemService(Android.Content.Context.SensorService);
        if (_managerSensor == null)
        {
            Log.Write("Sensor:: Can't get SensorService");
            return false;
        }

        Log.Write("Sensor:: Available sensors");
        // Lists every sensor to both the Android debug log and Log.Write, for diagnosis only.
        foreach (var sensor in _managerSensor.GetSensorList(SensorType.All))
        {
            string msg = string.Format("Sensor:: Sensor = {0}; {1}", sensor.Name, sensor.Vendor);
            Android.Util.Log.Debug("Sensor", msg);
            Log.Write(msg);
        }

        _sensorAcceleration = _managerSensor.GetDefaultSensor(SensorType.Accelerometer);
        if (_sensorAcceleration != null)
        {
            Log.Write("Sensor:: Acceleration sensor found");
            return true;
        }

        //Если не получилось получить Acceleration,  то пытаемся получить RotationVector.
        Log.Write("Sensor:: Acceleration sensor not found");
        _sensorRotationVector = _managerSensor.GetDefaultSensor(SensorType.RotationVector);
        if (_sensorRotationVector != null)
        {
            Log.Write("Sensor:: RotationVector sensor found");
            return true;
        }

        Log.Write("Sensor:: RotationVector sensor not found");
        return false;
    }

    /// <summary>
    /// Registers for the sensor Initialize chose. Returns false when there is none, including when
    /// Initialize was never called.
    /// </summary>
    public bool Start()
    {
        if (_sensorAcceleration != null)
        {
            return _managerSensor.RegisterListener(this, _sensorAcceleration, SensorDelay.Ui);
        }
        else
        {
            if (_sensorRotationVector != null)
            {
                return _managerSensor.RegisterListener(this, _sensorRotationVector, (SensorDelay)DELAY);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Unregisters only the sensors that were found.
    /// </summary>
    public void Stop()
    {
        if (_sensorAcceleration != null)
            _managerSensor.UnregisterListener(this, _sensorAcceleration);
        if (_sensorRotationVector != null)
            _managerSensor.UnregisterListener(this, _sensorRotationVector);
    }

    /// <summary>
    /// Readings are copied out of e.Values before mapping. The event is set on every reading,
    /// whether the orientation changed or not, and that is what releases GetOrientationOneTime.
    /// </summary>
    public void OnSensorChanged(SensorEvent e)
    {
        var arrValues = new List<float>(e.Values);
        ScreenOrientation orientation = ScreenOrientation.Unspecified;
        if (e.Sensor == _sensorAcceleration)
        {
            orientation = GetOrientationFromAcceleration(arrValues.ToArray());
        }
        else if (e.Sensor == _sensorRotationVector)
        {
            orientation = GetOrientationFromRotationVector(arrValues.ToArray());
        }

        if (orientation != _lastOrientation)
        {
            _lastOrientation = orientation;
            if (_onRotation != null)
                _onRotation.Invoke(orientation);
        }
        _eventOneTime.Set();
    }

    private ScreenOrientation GetOrientationFromAcceleration(float[] arrValues)
    {
        SurfaceOrientation rotation = ((IWindowManager)Alnotor.Common.Context.GetSystemService(Android.Content.Context.WindowService)).DefaultDisplay.Rotation;
        float x = arrValues[0];
        float y = arrValues[1];
        float z = arrValues[2];
        float absX = System.Math.Abs(x);
        float absY = System.Math.Abs(y);
        // Decides only when gravity lies mostly in the screen plane; a flat device, or a tilt
        // between thresholds, keeps the last orientation. Example: x = 9.5, y = 1, z = 2 passes
        // |z| < 4.9, x > 4.9 and |y| < 3.92, giving Landscape.
        if (System.Math.Abs(z) < GRAVITY05)
        {
            if (x > GRAVITY05 && absY < GRAVITY04)
                return ScreenOrientation.Landscape;
            if (x < -GRAVITY05 && absY < GRAVITY04)
                return ScreenOrientation.ReverseLandscape;
            if (y > GRAVITY05 && absX < GRAVITY04)
                return ScreenOrientation.Portrait;
            if (y < -GRAVITY05 && absX < GRAVITY04)
                return ScreenOrientation.ReversePortrait;
        }

        return _lastOrientation;
    }

    private ScreenOrientation GetOrientationFromRotationVector(float[] arrValues)
    {
        var matrixRotationOri = new float[9];
        var matrixRemapedOri = new float[9];
        var matrixValuesOri = new float[3];

        //получаем матрицу поворота
        SensorManager.GetRotationMatrixFromVector(matrixRotationOri, arrValues);

        //получаем результаты высчета поворота относительно первоначального положения
        SensorManager.RemapCoordinateSystem(matrixRotationOri, Axis.X, Axis.Z, matrixRemapedOri);
        //получение данных о повороте
        SensorManager.GetOrientation(matrixRemapedOri, matrixValuesOri);
        // Index 2 of GetOrientation is roll in radians, taken from the matrix after X and Z were
        // remapped. Example: roll 1.2 rad × -57 = -68.4, truncated to -68, falls in [-135, -45)
        // and gives ReverseLandscape.
        int inclination = (int)(matrixValuesOri[2] * RAD_TO_DEG);
        // Both ends of the scale map to ReversePortrait; only values outside [-180, 180) give
        // Unspecified.
        if (inclination >= -180 && inclination < -135)
            return ScreenOrientation.ReversePortrait;
        if (inclination >= -135 && inclination < -45)
            return ScreenOrientation.ReverseLandscape;
        if (inclination >= -45 && inclination < 45)
            return ScreenOrientation.Portrait;
        if (inclination >= 45 && inclination < 135)
            return ScreenOrientation.Landscape;
        if (inclination >= 135 && inclination < 180)
            return ScreenOrientation.ReversePortrait;
        return ScreenOrientation.Unspecified;
    }

    private float[] CanonicalToScreen(int nDisplayRotation, float[] arrCanonical)
    {
        AxisSwap axisSwap = _axisSwapCanonicalToScreen[nDisplayRotation];
        return new float[3]
        {
            axisSwap.NegateX * arrCanonical[axisSwap.XSrc],
            axisSwap.NegateY * arrCanonical[axisSwap.YSrc],
            arrCanonical[2]
        };
    }

    private struct AxisSwap
    {
        public AxisSwap(float negateX, float negateY, sbyte xSrc, sbyte ySrc)
        {
            NegateX = negateX;
            NegateY = negateY;
            XSrc        = xSrc;
            YSrc        = ySrc;
        }

        public float NegateX;
        public float NegateY;
        public sbyte XSrc;
        public sbyte YSrc;
    }

    private static readonly AxisSwap[] _axisSwapCanonicalToScreen =  new AxisSwap[4]
    {
        new AxisSwap( 1.0f, -1.0f, 0, 1),
        new AxisSwap(-1.0f, -1.0f, 1, 0),
        new AxisSwap(-1.0f,  1.0f, 0, 1),
        new AxisSwap( 1.0f,  1.0f, 1, 0)
    };

    private static readonly AxisSwap[] _axisSwapCanonicalToWorld = new AxisSwap[4]
    {
        new AxisSwap( 1f,  1f, 0, 1),
        new AxisSwap(-1f,  1f, 1, 0),
        new AxisSwap(-1f, -1f, 0, 1),
        new AxisSwap( 1f, -1f, 1, 0)
    };
    /// <summary>
    /// Shared by the reading handlers, the accelerometer fallback and OneTimeRotationCallback;
    /// starts as Unspecified.
    /// </summary>
    private ScreenOrientation _lastOrientation = ScreenOrientation.Unspecified;

    public void OnAccuracyChanged(Android.Hardware.Sensor sensor, SensorStatus accuracy)
    {
    }


    /// <summary>
    /// Возвращает текущую ориентацию экрана.
    /// При вызове, метод регистрирует слушателя и ожидает сигнала потока с помощью AutoResetEvent на любое срабатывание сенсоров.
    /// Потом закрывает слушателя, после чего возвращает ориентацию.
    /// </summary>
    /// <returns></returns>
    private AutoResetEvent _eventOneTime = new AutoResetEvent(false);
    /// <summary>
    /// Blocks until a sensor reading arrives, so it must not run on the main thread, where sensor events
    /// arrive by default, or the wait never ends.
    /// </summary>
    public ScreenOrientation GetOrientationOneTime()
    {
        // Re-initializing swaps in OneTimeRotationCallback, so a callback passed to an earlier
        // Initialize is no longer notified. If no sensor is found or registration fails, the
        // method returns the current _lastOrientation without waiting.
        if (!Initialize(OneTimeRotationCallback))
            return _lastOrientation;
        // Cleared before Start so that a signal left by earlier readings cannot release the wait
        // before a fresh reading arrives.
        _eventOneTime.Reset();
        if (!Start())
            return _lastOrientation;
        // There is no timeout: if no reading ever arrives, this call never returns.
        _eventOneTime.WaitOne();
        Stop();
        return _lastOrientation;
    }

    /// <summary>
    /// OnSensorChanged calls this only when the orientation changes, and it repeats that method's
    /// own update and signal.
    /// </summary>
    private void OneTimeRotationCallback(ScreenOrientation orientation)
    {        
        _lastOrientation = orientation;
        _eventOneTime.Set();
    }
}
