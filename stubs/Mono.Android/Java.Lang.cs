// Stand-in for Java.Lang.Object, Throwable and Exception of Mono.Android (Xamarin/.NET for Android).
// Object keeps the JNI handle it is given; nothing behind the handle exists here.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        IntPtr handle;

        public Object() { }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public IntPtr Handle => handle;
        public int JniIdentityHashCode => GetHashCode();
        public JniObjectReference PeerReference => new JniObjectReference(handle);
        public virtual JniPeerMembers JniPeerMembers => null;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

        public void UnregisterFromRuntime() { }

        public static explicit operator bool(Object value) => bool.Parse(value.ToString());

        public static explicit operator string(Object value) => value?.ToString();

        public static explicit operator float(Object value) => float.Parse(value.ToString(), System.Globalization.CultureInfo.InvariantCulture);

        public static implicit operator Object(string value) => value == null ? null : new String(value);

        public static implicit operator Object(int value) => new Integer(value);

        public static implicit operator Object(bool value) => new Boolean(value);

        public static explicit operator int(Object value) => ((Integer)value).Value;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            handle = IntPtr.Zero;
        }

        /// <summary>The object's Java class (getClass()).</summary>
        public Class Class => Class.FromType(GetType());
    }

    public class Throwable : System.Exception, IJavaObject, IJavaPeerable
    {
        IntPtr handle;

        public Throwable(string message) : base(message) { }

        protected Throwable(IntPtr javaReference, JniHandleOwnership transfer)
        {
            SetHandle(javaReference, transfer);
        }

        public IntPtr Handle => handle;
        public int JniIdentityHashCode => GetHashCode();
        public JniObjectReference PeerReference => new JniObjectReference(handle);
        public virtual JniPeerMembers JniPeerMembers => null;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
        }

        public void UnregisterFromRuntime() { }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            handle = IntPtr.Zero;
        }
    }

    public class Exception : Throwable
    {
        public Exception(string message) : base(message) { }

        protected Exception(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class SecurityException : Throwable
    {
        public SecurityException(string message) : base(message) { }
    }

    /// <summary>A Java class the device lacks (a vendor's library not installed); no Java VM here throws it.</summary>
    public class NoClassDefFoundError : Throwable
    {
        public NoClassDefFoundError(string message) : base(message) { }
    }

    /// <summary>A Java method the device's library lacks (an older SDK on the device); nothing here throws it.</summary>
    public class IllegalArgumentException : Exception
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class NoSuchMethodError : Throwable
    {
        public NoSuchMethodError(string message) : base(message) { }
    }

    public class IndexOutOfBoundsException : Exception
    {
        public IndexOutOfBoundsException(string message) : base(message) { }
    }
}
