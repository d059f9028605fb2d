using System;
using Android.Runtime;

// The bound types of com.honeywell.rfidservice that RfidManager, RfidService and Connector take and return:
// TriggerMode, and the EventListener and ConnectionListener interfaces with the implementors and event arguments
// that their events attach (no Java callback reaches them here).
namespace Com.Honeywell.Rfidservice {

	[global::Android.Runtime.Register ("com/honeywell/rfidservice/TriggerMode", DoNotGenerateAcw=true)]
	public sealed class TriggerMode : global::Java.Lang.Enum {
		internal TriggerMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[global::Android.Runtime.Register ("com/honeywell/rfidservice/EventListener", "", "")]
	public interface IEventListener : IJavaObject {
	}

	[global::Android.Runtime.Register ("com/honeywell/rfidservice/ConnectionListener", "", "")]
	public interface IConnectionListener : IJavaObject {
	}

	public class DeviceConnectedEventArgs : global::System.EventArgs {
	}

	public class DeviceDisconnectedEventArgs : global::System.EventArgs {
	}

	public class ReaderCreatedEventArgs : global::System.EventArgs {
	}

	public class RfidTriggeredEventArgs : global::System.EventArgs {
	}

	public class TriggerModeSwitchedEventArgs : global::System.EventArgs {
	}

	public class ConnectedEventArgs : global::System.EventArgs {
	}

	public class DisconnectedEventArgs : global::System.EventArgs {
	}

	[global::Android.Runtime.Register ("mono/com/honeywell/rfidservice/EventListenerImplementor")]
	internal sealed class IEventListenerImplementor : global::Java.Lang.Object, IEventListener {

		object sender;

		public IEventListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		internal static bool __IsEmpty (IEventListenerImplementor value)
		{
			return value.OnDeviceConnectedHandler == null &&
				value.OnDeviceDisconnectedHandler == null &&
				value.OnReaderCreatedHandler == null &&
				value.OnRfidTriggeredHandler == null &&
				value.OnTriggerModeSwitchedHandler == null;
		}

		public EventHandler<DeviceConnectedEventArgs> OnDeviceConnectedHandler;
		public EventHandler<DeviceDisconnectedEventArgs> OnDeviceDisconnectedHandler;
		public EventHandler<ReaderCreatedEventArgs> OnReaderCreatedHandler;
		public EventHandler<RfidTriggeredEventArgs> OnRfidTriggeredHandler;
		public EventHandler<TriggerModeSwitchedEventArgs> OnTriggerModeSwitchedHandler;
	}

	[global::Android.Runtime.Register ("mono/com/honeywell/rfidservice/ConnectionListenerImplementor")]
	internal sealed class IConnectionListenerImplementor : global::Java.Lang.Object, IConnectionListener {

		object sender;

		public IConnectionListenerImplementor (object sender)
		{
			this.sender = sender;
		}

		internal static bool __IsEmpty (IConnectionListenerImplementor value)
		{
			return value.OnConnectedHandler == null && value.OnDisconnectedHandler == null;
		}

		public EventHandler<ConnectedEventArgs> OnConnectedHandler;
		public EventHandler<DisconnectedEventArgs> OnDisconnectedHandler;
	}
}
