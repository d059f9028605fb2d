// Stand-in for Android.Hardware's sensor API of Mono.Android (Xamarin/.NET for Android), as 128's Sensor calls it.
// No sensors are here: the sensor list is empty, no default sensor exists, a listener is never registered, and the
// rotation-matrix helpers leave their output arrays as given.
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Hardware
{
    public sealed class Sensor : Java.Lang.Object
    {
        public string Name => null;
        public string Vendor => null;
    }

    public class SensorEvent : Java.Lang.Object
    {
        public IList<float> Values => new float[0];
        public Sensor Sensor => null;
    }

    public interface ISensorEventListener : IJavaObject
    {
        void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy);
        void OnSensorChanged(SensorEvent e);
    }

    public class SensorManager : Java.Lang.Object
    {
        public virtual IList<Sensor> GetSensorList(SensorType type) => new List<Sensor>();
        public virtual Sensor GetDefaultSensor(SensorType type) => null;
        public virtual bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay samplingPeriodUs) => false;
        public virtual void UnregisterListener(ISensorEventListener listener, Sensor sensor) { }
        public static bool GetRotationMatrixFromVector(float[] r, IList<float> rotationVector) => false;
        public static bool RemapCoordinateSystem(float[] inR, Axis x, Axis y, float[] outR) => false;
        public static float[] GetOrientation(float[] r, float[] values) => values;
    }

    public enum SensorType
    {
        All = -1,
        Accelerometer = 1,
        RotationVector = 11,
    }

    public enum SensorDelay
    {
        Ui = 2,
    }

    public enum SensorStatus
    {
        Unreliable = 0,
    }

    public enum Axis
    {
        X = 1,
        Z = 3,
    }
}

// The input service (Context.InputService), as 014's Zebra WT6000 computer looks its external keyboard up: no input
// device is attached here, so it lists none.
namespace Android.Hardware.Input
{
    public class InputManager : Java.Lang.Object
    {
        public int[] GetInputDeviceIds() => new int[0];
        public Android.Views.InputDevice GetInputDevice(int id) => null;
    }
}
