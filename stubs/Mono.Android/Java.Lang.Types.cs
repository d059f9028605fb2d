// Stand-in for the Java.Lang value and helper classes of Mono.Android (Xamarin/.NET for Android): Enum, the boxed
// primitives, ICloneable and Thread, as bound types. No Java VM runs here: they hold no Java value.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public abstract class Enum : Object
    {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        // holds no Java value: no constant's name
        public string Name() => null;
    }

    public abstract class Number : Object
    {
        protected Number(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        // a number a reflected Java call returns (148's Honeywell Decoder): no Java VM gives one here, so it holds none
        public sbyte ByteValue() => 0;
        public virtual int IntValue() => 0;
    }

    public sealed class Boolean : Object
    {
        public Boolean() { }

        public Boolean(bool value) { Value = value; }

        internal bool Value { get; }

        public override string ToString() => Value ? "true" : "false";

        public static Class Type => new Class();

        public bool BooleanValue() => Value;
    }

    public sealed class Byte : Number
    {
        public Byte(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public sealed class Double : Number
    {
        public Double(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public sealed class Float : Number
    {
        public Float(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public sealed class Integer : Number
    {
        public Integer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Integer(int value) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { Value = value; }

        internal int Value { get; }

        public static Class Type => new Class();

        public override int IntValue() => Value;
    }

    public sealed class Long : Number
    {
        public Long(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public interface ICloneable : IJavaObject
    {
    }

    public class Thread : Object
    {
        protected Thread(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual void Run() { }

        // A Java thread subclass runs its Run on a background thread of its own; Interrupt sets the flag its loop reads.
        volatile bool interrupted;

        public Thread() { }

        public void Start() => new System.Threading.Thread(Run) { IsBackground = true }.Start();

        public void Interrupt() => interrupted = true;

        public bool IsInterrupted => interrupted;

        public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);

        [ThreadStatic] static Thread current;
        public static Thread CurrentThread() => current ?? (current = new Thread());
    }

    public class InterruptedException : Exception
    {
        public InterruptedException(string message) : base(message) { }
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        // no Java VM is here to load a native library into (140's PiTECH reader)
        public static void LoadLibrary(string libname) { }

        public static void Load(string filename) { }
    }
}
