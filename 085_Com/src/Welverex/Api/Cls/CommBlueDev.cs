/*
 * Exposes the Java class com/welverex/api/cls/CommBlueDev to .NET code. Managed callers go through
 * the properties and RssiValue(), which call the Java methods over JNI using the shared static
 * _members table. Calls from Java into managed overrides go the other way, through the static n_*
 * callbacks. Each Register attribute names a Get*Handler method, and that method creates the
 * callback's delegate on first request and caches it in its cb_* field. The constructor builds the
 * Java object from a BluetoothDevice and an int.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Welverex.Api.Cls {
	/// <summary>
	/// <para>CommBlueDev: 封装了一个设备信息类型类 </para>
	/// </summary>
	/// <java-name>
	/// com/welverex/api/cls/CommBlueDev
	/// </java-name>
	[global::Android.Runtime.Register ("com/welverex/api/cls/CommBlueDev", DoNotGenerateAcw=true)]
	public class CommBlueDev : global::Java.Lang.Object {
		/// <summary>
		/// Stays null until GetGetAddressHandler first runs; after that the same delegate is
		/// returned on every request.
		/// </summary>
		static Delegate? cb_getAddress;
#pragma warning disable 0169
		static Delegate GetGetAddressHandler ()
		{
			if (cb_getAddress is null)
				cb_getAddress = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAddress);
			return cb_getAddress;
		}

		/// <summary>
		/// Entry point for Java calls to getAddress that are routed to managed code. It finds the
		/// managed wrapper for native__this without taking ownership of that handle, then returns
		/// Address as a new Java string.
		/// </summary>
		static IntPtr n_GetAddress (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.CommBlueDev __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.CommBlueDev> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Address);
		}
#pragma warning restore 0169

		static Delegate? cb_getBTDev;
#pragma warning disable 0169
		static Delegate GetGetBTDevHandler ()
		{
			if (cb_getBTDev is null)
				cb_getBTDev = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBTDev);
			return cb_getBTDev;
		}

		static IntPtr n_GetBTDev (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.CommBlueDev __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.CommBlueDev> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a local JNI reference to the Java object behind BTDev rather than the
			// managed wrapper itself.
			return JNIEnv.ToLocalJniHandle (__this.BTDev);
		}
#pragma warning restore 0169

		static Delegate? cb_getName;
#pragma warning disable 0169
		static Delegate GetGetNameHandler ()
		{
			if (cb_getName is null)
				cb_getName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetName);
			return cb_getName;
		}

		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.CommBlueDev __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.CommBlueDev> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Name);
		}
#pragma warning restore 0169

		static Delegate? cb_getType;
#pragma warning disable 0169
		static Delegate GetGetTypeHandler ()
		{
			if (cb_getType is null)
				cb_getType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetType);
			return cb_getType;
		}

		static int n_GetType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.CommBlueDev __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.CommBlueDev> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java int needs no conversion, so Type is returned as is.
			return __this.Type;
		}
#pragma warning restore 0169

		static Delegate? cb_RssiValue;
#pragma warning disable 0169
		static Delegate GetRssiValueHandler ()
		{
			if (cb_RssiValue is null)
				cb_RssiValue = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_RssiValue);
			return cb_RssiValue;
		}

		static int n_RssiValue (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.CommBlueDev __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.CommBlueDev> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Routes a Java call to RssiValue to the managed method, so an override of RssiValue()
			// in a subclass is the one that runs.
			return __this.RssiValue ();
		}
#pragma warning restore 0169
	
		/// <summary>
		/// Keyed by the Java class name; every method lookup by name and signature in this class
		/// resolves through this one table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/CommBlueDev", typeof (CommBlueDev));

		/// <summary>
		/// Handle of the Java class object for com/welverex/api/cls/CommBlueDev.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. transfer decides whether this wrapper takes
		/// over the reference or leaves it with the caller.
		/// </summary>
		protected CommBlueDev (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "(Landroid/bluetooth/BluetoothDevice;I)V", "")]
		public unsafe CommBlueDev (global::Android.Bluetooth.BluetoothDevice? bd, int ri) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already attached, no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null bd is passed to Java as a null reference.
				__args [0] = new JniArgumentValue ((bd == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bd).Handle);
				__args [1] = new JniArgumentValue (ri);
				// Passing GetType() rather than a fixed type means a managed subclass is created
				// with its own Java counterpart.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/bluetooth/BluetoothDevice;I)V", GetType (), __args);
				// The handle is attached before FinishCreateInstance runs the Java constructor.
				// Any call back into managed code during that constructor can then find this
				// instance.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/bluetooth/BluetoothDevice;I)V", this, __args);
			} finally {
				// Keeps bd reachable until the Java call is done, so its handle stays valid while
				// it sits in __args.
				GC.KeepAlive (bd);
			}
		}

		public virtual unsafe string Address {
			[global::Android.Runtime.Register ("getAddress", "()Ljava/lang/String;", "GetGetAddressHandler")]
			get {
				// Method name joined with its JNI signature; this string is the lookup key in
				// _members.
				const string __id = "getAddress.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef lets GetString free the local reference. The trailing ! only
				// silences the nullable warning, so a null Java string still comes back as null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		public virtual unsafe global::Android.Bluetooth.BluetoothDevice BTDev {
			[global::Android.Runtime.Register ("getBTDev", "()Landroid/bluetooth/BluetoothDevice;", "GetGetBTDevHandler")]
			get {
				const string __id = "getBTDev.()Landroid/bluetooth/BluetoothDevice;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Gives back a managed wrapper for the returned BluetoothDevice and releases the
				// local reference.
				return global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothDevice> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		public virtual unsafe string Name {
			[global::Android.Runtime.Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				const string __id = "getName.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		public virtual unsafe int Type {
			[global::Android.Runtime.Register ("getType", "()I", "GetGetTypeHandler")]
			get {
				const string __id = "getType.()I";

				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		[global::Android.Runtime.Register ("RssiValue", "()I", "GetRssiValueHandler")]
		public virtual unsafe int RssiValue ()
		{
			const string __id = "RssiValue.()I";

			// Called as a virtual Java method, so a Java subclass override of RssiValue is the one
			// that runs.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

}
}
