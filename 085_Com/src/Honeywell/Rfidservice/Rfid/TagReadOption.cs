/*
 * Wraps a Java options object that holds seven boolean switches and one integer stop percentage,
 * and supplies the JNI plumbing for calls in both directions. The zero-argument constructor
 * creates the Java object. Each accessor pair gets a cached delegate factory and an n_ callback
 * that unwraps the Java instance, then reads or writes the matching managed property. The
 * factories are found through the handler names in the Register attributes on the property
 * accessors in the partial class, so when Java calls a getter or setter on a managed subclass, the
 * override runs. All values cross as primitives, so no references need freeing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Tracing;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Honeywell.Rfidservice.Rfid {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.honeywell.rfidservice.rfid']/class[@name='TagReadOption']"
	[global::Android.Runtime.Register ("com/honeywell/rfidservice/rfid/TagReadOption", DoNotGenerateAcw=true)]
	public partial class TagReadOption : global::Java.Lang.Object {
		/// <summary>
		/// One lookup table for the Java class; the constructor here and the properties in the
		/// partial class both resolve their methods through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/honeywell/rfidservice/rfid/TagReadOption", typeof (TagReadOption));

		/// <summary>
		/// Raw handle of the Java class; 'new' hides the inherited Java.Lang.Object class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Used with ThresholdType to choose between virtual and non-virtual Java calls when a
		/// managed subclass is involved.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java instance; transfer decides whether this wrapper owns the handle.
		/// </summary>
		protected TagReadOption (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.honeywell.rfidservice.rfid']/class[@name='TagReadOption']/constructor[@name='TagReadOption' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe TagReadOption () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when Java has already built the object and is only attaching the
			// managed peer.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			const string __id = "()V";

			// With no constructor arguments, null stands for the argument array. The steps run in
			// order: create, bind the handle, then finish.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
			
		/// <summary>
		/// The delegates below come in getter/setter pairs, each built on first request and reused
		/// for later native registration.
		/// </summary>
		static Delegate? cb_isAntennaId;

		static Delegate GetIsAntennaIdHandler ()
		{
			cb_isAntennaId ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsAntennaId));
			return cb_isAntennaId;
		}

		/// <summary>
		/// Returns the managed AntennaId to Java. For a subclass that overrides the property this
		/// runs the override; otherwise the base getter calls back into the Java method.
		/// </summary>
		static bool n_IsAntennaId (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __rm = __this.AntennaId;
			return __rm;
		}


		static Delegate? cb_setAntennaId_Z;

		static Delegate GetSetAntennaId_ZHandler ()
		{
			cb_setAntennaId_Z ??= global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetAntennaId_Z));
			return cb_setAntennaId_Z;
		}

		/// <summary>
		/// Java's boolean arrives already converted to bool, so the setter callback only has to
		/// resolve the instance before assigning.
		/// </summary>
		static void n_SetAntennaId_Z (IntPtr jnienv, IntPtr native__this, bool antennaId)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.AntennaId = antennaId;
		}
		
		static Delegate? cb_isData;

		static Delegate GetIsDataHandler ()
		{
			cb_isData ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsData));
			return cb_isData;
		}

		/// <summary>
		/// Same getter pattern for Data: resolve the peer without taking ownership, then read the
		/// property.
		/// </summary>
		static bool n_IsData (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __rm = __this.Data;
			return __rm;
		}


		static Delegate? cb_setData_Z;

		static Delegate GetSetData_ZHandler ()
		{
			cb_setData_Z ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetData_Z));
			return cb_setData_Z;
		}

		/// <summary>
		/// Assigning the property routes through the managed setter, which for a non-overridden
		/// property calls Java's setData.
		/// </summary>
		static void n_SetData_Z (IntPtr jnienv, IntPtr native__this, bool data)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Data = data;
		}
		
		static Delegate? cb_isFrequency;

		static Delegate GetIsFrequencyHandler ()
		{
			cb_isFrequency ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsFrequency));
			return cb_isFrequency;
		}

		/// <summary>
		/// Reads Frequency through the managed property, so any override decides the value Java
		/// sees.
		/// </summary>
		static bool n_IsFrequency (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __rm = __this.Frequency;
			return __rm;
		}


		static Delegate? cb_setFrequency_Z;

		static Delegate GetSetFrequency_ZHandler ()
		{
			cb_setFrequency_Z ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetFrequency_Z));
			return cb_setFrequency_Z;
		}

		static void n_SetFrequency_Z (IntPtr jnienv, IntPtr native__this, bool frequency)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Frequency = frequency;
		}
		
		static Delegate? cb_isProtocol;

		static Delegate GetIsProtocolHandler ()
		{
			cb_isProtocol ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsProtocol));
			return cb_isProtocol;
		}

		/// <summary>
		/// Getter callback for Protocol, following the same resolve-then-read steps.
		/// </summary>
		static bool n_IsProtocol (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __rm = __this.Protocol;
			return __rm;
		}


		static Delegate? cb_setProtocol_Z;

		static Delegate GetSetProtocol_ZHandler ()
		{
			cb_setProtocol_Z ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetProtocol_Z));
			return cb_setProtocol_Z;
		}

		static void n_SetProtocol_Z (IntPtr jnienv, IntPtr native__this, bool protocol)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Protocol = protocol;
		}
		
		static Delegate? cb_isReadCount;

		static Delegate GetIsReadCountHandler ()
		{
			cb_isReadCount ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsReadCount));
			return cb_isReadCount;
		}

		/// <summary>
		/// Java's isReadCount lands here when a managed subclass overrides ReadCount.
		/// </summary>
		static bool n_IsReadCount (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __rm = __this.ReadCount;
			return __rm;
		}


		static Delegate? cb_setReadCount_Z;

		static Delegate GetSetReadCount_ZHandler ()
		{
			cb_setReadCount_Z ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetReadCount_Z));
			return cb_setReadCount_Z;
		}

		static void n_SetReadCount_Z (IntPtr jnienv, IntPtr native__this, bool readCount)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ReadCount = readCount;
		}
		
		static Delegate? cb_isRssi;

		static Delegate GetIsRssiHandler ()
		{
			cb_isRssi ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsRssi));
			return cb_isRssi;
		}

		/// <summary>
		/// Getter callback for Rssi; it returns the bool unchanged.
		/// </summary>
		static bool n_IsRssi (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __rm = __this.Rssi;
			return __rm;
		}


		static Delegate? cb_setRssi_Z;

		static Delegate GetSetRssi_ZHandler ()
		{
			cb_setRssi_Z ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetRssi_Z));
			return cb_setRssi_Z;
		}

		static void n_SetRssi_Z (IntPtr jnienv, IntPtr native__this, bool rssi)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Rssi = rssi;
		}
		
		/// <summary>
		/// StopPercent is the only int member, so its callbacks use the int marshaller types
		/// (_JniMarshal_PP_I and _JniMarshal_PPI_V) instead of the boolean ones.
		/// </summary>
		static Delegate? cb_getStopPercent;

		static Delegate GetGetStopPercentHandler ()
		{
			cb_getStopPercent ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetStopPercent));
			return cb_getStopPercent;
		}

		/// <summary>
		/// Returns the int as the property gives it; no conversion or range check happens here.
		/// </summary>
		static int n_GetStopPercent (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __rm = __this.StopPercent;
			return __rm;
		}


		static Delegate? cb_setStopPercent_I;

		static Delegate GetSetStopPercent_IHandler ()
		{
			cb_setStopPercent_I ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetStopPercent_I));
			return cb_setStopPercent_I;
		}

		/// <summary>
		/// Passes Java's int straight to the property setter, unchecked.
		/// </summary>
		static void n_SetStopPercent_I (IntPtr jnienv, IntPtr native__this, int stopPercent)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StopPercent = stopPercent;
		}
		
		static Delegate? cb_isTimestamp;

		static Delegate GetIsTimestampHandler ()
		{
			cb_isTimestamp ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsTimestamp));
			return cb_isTimestamp;
		}

		/// <summary>
		/// Getter callback for Timestamp, following the same resolve-then-read steps.
		/// </summary>
		static bool n_IsTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __rm = __this.Timestamp;
			return __rm;
		}


		static Delegate? cb_setTimestamp_Z;

		static Delegate GetSetTimestamp_ZHandler ()
		{
			cb_setTimestamp_Z ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetTimestamp_Z));
			return cb_setTimestamp_Z;
		}

		/// <summary>
		/// Setter callback for Timestamp, the last of the eight accessor pairs.
		/// </summary>
		static void n_SetTimestamp_Z (IntPtr jnienv, IntPtr native__this, bool timestamp)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Rfid.TagReadOption> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Timestamp = timestamp;
		}
		
	}
}
