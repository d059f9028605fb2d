// Stand-in for Android.OS of Mono.Android (Xamarin/.NET for Android). Binder and Parcel work in-process:
// IBinder.Transact calls the stub's OnTransact at once, and a Parcel reads back, in order, what was written
// into it. Build reports the API level the projects are compiled for.
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Android.OS
{
    public interface IInterface : IJavaObject, IDisposable, IJavaPeerable
    {
        IBinder AsBinder();
    }

    public interface IBinder : IJavaObject, IDisposable, IJavaPeerable
    {
        IInterface QueryLocalInterface(string descriptor);
        bool Transact(int code, Parcel data, Parcel reply, [GeneratedEnum] TransactionFlags flags);
        // The first transaction code of a user's interface (AIDL stubs number theirs from it) and the descriptor's:
        // interface constants, as the binding declares them (the stand-in's project takes them: LangVersion preview).
        const int FirstCallTransaction = 1;
        const int InterfaceTransaction = 1598968902;
    }

    [Flags]
    public enum TransactionFlags
    {
        None = 0,
    }

    public class Binder : Java.Lang.Object, IBinder
    {
        public const int InterfaceTransaction = 1598968902;

        IInterface owner;
        string descriptor;

        public Binder() { }

        protected Binder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public void AttachInterface(IInterface owner, string descriptor)
        {
            this.owner = owner;
            this.descriptor = descriptor;
        }

        public IInterface QueryLocalInterface(string descriptor)
        {
            return this.descriptor != null && this.descriptor == descriptor ? owner : null;
        }

        /// <summary>As Android's Binder.transact does for a binder of this process: both parcels are read from their start.</summary>
        public bool Transact(int code, Parcel data, Parcel reply, [GeneratedEnum] TransactionFlags flags)
        {
            data?.SetDataPosition(0);
            bool r = OnTransact(code, data, reply, flags);
            reply?.SetDataPosition(0);
            return r;
        }

        protected virtual bool OnTransact(int code, Parcel data, Parcel reply, [GeneratedEnum] TransactionFlags flags) => false;
    }

    public sealed class Parcel : Java.Lang.Object
    {
        readonly List<object> values = new List<object>();
        int position;

        Parcel() { }

        public static Parcel Obtain() => new Parcel();

        public void Recycle()
        {
            values.Clear();
            position = 0;
        }

        public void SetDataPosition(int pos) => position = pos;

        void Write(object value)
        {
            if (position < values.Count)
                values[position] = value;
            else
                values.Add(value);
            position++;
        }

        object Read() => position < values.Count ? values[position++] : null;

        public void WriteInterfaceToken(string interfaceName) => Write(interfaceName);

        public void EnforceInterface(string interfaceName)
        {
            if ((string)Read() != interfaceName)
                throw new Java.Lang.SecurityException("Binder invocation to an incorrect interface");
        }

        public void WriteNoException() => Write(0);

        public void ReadException() => Read();

        public void WriteString(string val) => Write(val);

        public string ReadString() => (string)Read();

        public void WriteStringArray(string[] val) => Write(val == null ? null : (string[])val.Clone());

        public string[] CreateStringArray() => (string[])Read();

        public void WriteInt(int val) => Write(val);

        public int ReadInt() => (int)(Read() ?? 0);

        public void WriteLong(long val) => Write(val);

        public long ReadLong() => (long)(Read() ?? 0L);

        public void WriteStrongBinder(IBinder val) => Write(val);

        public IBinder ReadStrongBinder() => (IBinder)Read();
        public void WriteByte(sbyte val) => Write(val);
        public void WriteFloat(float val) => Write(val);
        public float ReadFloat() => (float)(Read() ?? 0f);
    }

    public sealed class Bundle : Java.Lang.Object, IParcelable
    {
        readonly Dictionary<string, object> strings = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(int capacity) { }
        public string GetString(string key) => strings.TryGetValue(key, out var value) ? value as string : null;
        public void PutString(string key, string value) { strings[key] = value; }
        internal Bundle(IDictionary<string, object> values) { strings = new Dictionary<string, object>(values); }
        public void PutInt(string key, int value) { strings[key] = value; }
        public void PutBoolean(string key, bool value) { strings[key] = value; }
        public void PutBundle(string key, Bundle value) { strings[key] = value; }
        public void PutStringArray(string key, string[] value) { strings[key] = value; }
        public void PutParcelableArray(string key, IParcelable[] value) { strings[key] = value; }
        public int GetInt(string key) => GetInt(key, 0);
        public bool GetBoolean(string key, bool defaultValue) => strings.TryGetValue(key, out var value) && value is bool b ? b : defaultValue;
        public int GetInt(string key, int defaultValue) => strings.TryGetValue(key, out var value) && value is int i ? i : defaultValue;
        public void PutByte(string key, sbyte value) { strings[key] = value; }
        public Bundle GetBundle(string key) => strings.TryGetValue(key, out var value) ? value as Bundle : null;
        public object Get(string key) => strings.TryGetValue(key, out var value) ? value : null;
        public ICollection<string> KeySet() => strings.Keys;
        public void Remove(string key) { strings.Remove(key); }
        public IList<IParcelable> GetParcelableArrayList(string key) => Get(key) as IList<IParcelable>;
        // the entries' count, then each key and its value's text
        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            dest.WriteInt(strings.Count);
            foreach (var entry in strings)
            {
                dest.WriteString(entry.Key);
                dest.WriteString(entry.Value?.ToString());
            }
        }
        public bool ContainsKey(string key) => strings.ContainsKey(key);
        public sbyte GetByte(string key) => strings.TryGetValue(key, out var value) && value is sbyte b ? b : (sbyte)0;
    }

    public sealed class LocaleList : Java.Lang.Object
    {
        public Java.Util.Locale Get(int index) => null;
    }

    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        public Handler(Looper looper) { }
        // no message loop runs: a posted action is not run
        public bool Post(System.Action action) => true;
        public bool PostDelayed(System.Action action, long delayMillis) => true;
        // for 154's progress control: a message is handled when sent (no loop queues it)
        public virtual void HandleMessage(Message msg) { callback?.Invoke(msg); }
        public bool SendEmptyMessage(int what) { HandleMessage(new Message { What = what }); return true; }
        // a handler of the messages given as a callback (148's Honeywell scanner, the decoder's results)
        readonly System.Action<Message> callback;
        public Handler(System.Action<Message> handler) { callback = handler; }
    }

    public sealed class Message : Java.Lang.Object
    {
        public int What { get; set; }
    }

    // One looper, the main one: the calling thread is taken for the main thread.
    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
        public static Looper MyLooper() => MainLooper;
        public Java.Lang.Thread Thread => Java.Lang.Thread.CurrentThread();
    }

    public enum BuildVersionCodes
    {
        M = 23,
        N = 24,
        O = 26,
        R = 30,
        UpsideDownCake = 34,
        JellyBean = 16,
        JellyBeanMr2 = 18,
        Kitkat = 19,
        Tiramisu = 33,
        Q = 29,
    }

    public static class Build
    {
        public static string Manufacturer => string.Empty;
        public static string Model => string.Empty;
        public static string Device => string.Empty;
        public static string Serial => "unknown";
        public static string GetSerial() => Serial;

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
            // the release of SdkInt's level (34)
            public static string Release => "14";
        }
    }
}

namespace Android.OS
{
    // a failed call of a bound Android service (148's Honeywell scanner catches it around the decoder's calls)
    public class RemoteException : Java.Lang.Exception
    {
        public RemoteException(string message) : base(message) { }
    }
}
