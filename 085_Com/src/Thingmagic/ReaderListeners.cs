using System;
using Android.Runtime;

// The bound types of com.thingmagic that the binding's other classes derive from, implement, take or return:
// the TagFilter and ReadPlan bases, the SerialTransport interface, and the reader's listener interfaces with the
// implementors and event arguments that Reader's events attach (no Java callback reaches them here).
namespace Com.Thingmagic {

	[global::Android.Runtime.Register ("com/thingmagic/TagFilter", "", "Com.Thingmagic.ITagFilterInvoker")]
	public interface ITagFilter : IJavaObject {
		bool Matches (global::Com.Thingmagic.TagData? p0);
	}

	[global::Android.Runtime.Register ("com/thingmagic/SerialTransport", "", "")]
	public interface ISerialTransport : IJavaObject {
	}

	[global::Android.Runtime.Register ("com/thingmagic/ReadPlan", DoNotGenerateAcw=true)]
	public abstract class ReadPlan : global::Java.Lang.Object {
		protected ReadPlan (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[global::Android.Runtime.Register ("com/thingmagic/ReadListener", "", "")]
	public interface IReadListener : IJavaObject {
	}

	[global::Android.Runtime.Register ("com/thingmagic/ReadExceptionListener", "", "")]
	public interface IReadExceptionListener : IJavaObject {
	}

	[global::Android.Runtime.Register ("com/thingmagic/TransportListener", "", "")]
	public interface ITransportListener : IJavaObject {
	}

	public class ReadEventArgs : global::System.EventArgs {
	}

	public class ReadExceptionEventArgs : global::System.EventArgs {
	}

	public class TransportEventArgs : global::System.EventArgs {
	}

	[global::Android.Runtime.Register ("mono/com/thingmagic/ReadListenerImplementor")]
	internal sealed class IReadListenerImplementor : global::Java.Lang.Object, IReadListener {

		object sender;

		public IReadListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		internal static bool __IsEmpty (IReadListenerImplementor value)
		{
			return value.Handler == null;
		}

		public EventHandler<ReadEventArgs> Handler;
	}

	[global::Android.Runtime.Register ("mono/com/thingmagic/ReadExceptionListenerImplementor")]
	internal sealed class IReadExceptionListenerImplementor : global::Java.Lang.Object, IReadExceptionListener {

		object sender;

		public IReadExceptionListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		internal static bool __IsEmpty (IReadExceptionListenerImplementor value)
		{
			return value.Handler == null;
		}

		public EventHandler<ReadExceptionEventArgs> Handler;
	}

	[global::Android.Runtime.Register ("mono/com/thingmagic/TransportListenerImplementor")]
	internal sealed class ITransportListenerImplementor : global::Java.Lang.Object, ITransportListener {

		object sender;

		public ITransportListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		internal static bool __IsEmpty (ITransportListenerImplementor value)
		{
			return value.Handler == null;
		}

		public EventHandler<TransportEventArgs> Handler;
	}
}
