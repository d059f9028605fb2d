/*
 * Wraps a Java object implementing the TagFilter interface and exposes its four members, Attribe,
 * FilterData, Filteraddress and Filterlength, to managed code. Each managed member looks up its
 * Java method once by name and signature on the object's concrete class, calls it, and converts
 * the result. For every member, a static n_ callback and a cached delegate handle the other
 * direction, where Java calls into a managed ITagFilter. The constructor validates the handle and
 * takes a global class reference that Dispose releases.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {
	/// <summary>
	/// Wraps a Java object that implements com.garveza.TagFilter so managed code can call its
	/// methods through JNI.
	/// </summary>
	[global::Android.Runtime.Register ("com/garveza/TagFilter", DoNotGenerateAcw=true)]
	internal class ITagFilterInvoker : global::Java.Lang.Object, global::Com.Garveza.ITagFilter {
		/// <summary>
		/// Class of the TagFilter interface, used only to check handles in Validate.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		IntPtr class_ref;
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.ManagedPeerType; }
		}

		public static global::Com.Garveza.ITagFilter? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (handle, transfer);
		}

		/// <summary>
		/// Rejects a handle whose object does not implement com.garveza.TagFilter, so a wrong
		/// handle fails at construction with InvalidCastException.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.garveza.TagFilter"));
			return handle;
		}

		/// <summary>
		/// Releases the global class reference before the base dispose and zeroes it, so a repeated
		/// Dispose does not delete it again.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs in the base-constructor call, so a handle of the wrong type throws before
		/// the wrapper stores it.
		/// </summary>
		public ITagFilterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The object's concrete class is held as a global reference because method IDs are
			// later resolved against it, and a local reference would not outlive this call.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_GetAttribe;
#pragma warning disable 0169
		static Delegate GetGetAttribeHandler ()
		{
			if (cb_GetAttribe == null)
				cb_GetAttribe = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAttribe);
			return cb_GetAttribe;
		}

		/// <summary>
		/// Called from Java. It finds the managed peer for the Java this without taking ownership
		/// of its handle, reads Attribe, and hands back a new local reference for Java to receive.
		/// </summary>
		static IntPtr n_GetAttribe (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.ITagFilter __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Attribe);
		}
#pragma warning restore 0169

		IntPtr id_GetAttribe;
		public global::Java.Lang.Object? Attribe {
			get {
				if (id_GetAttribe == IntPtr.Zero)
					id_GetAttribe = JNIEnv.GetMethodID (class_ref, "GetAttribe", "()Ljava/lang/Object;");
				// CallObjectMethod returns a local reference. TransferLocalRef lets the wrapper
				// take it over and release it, so no local reference is left behind.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_GetAttribe), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_FilterData;
#pragma warning disable 0169
		static Delegate GetFilterDataHandler ()
		{
			if (cb_FilterData == null)
				cb_FilterData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_FilterData);
			return cb_FilterData;
		}

		/// <summary>
		/// NewArray copies the managed byte array into a new Java byte array, which is what Java
		/// gets back.
		/// </summary>
		static IntPtr n_FilterData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.ITagFilter __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewArray (__this.FilterData ());
		}
#pragma warning restore 0169

		IntPtr id_FilterData;
		public unsafe byte[] FilterData ()
		{
			if (id_FilterData == IntPtr.Zero)
				id_FilterData = JNIEnv.GetMethodID (class_ref, "FilterData", "()[B");
			// "()[B" means no arguments and a byte array result. GetArray copies that Java array
			// into a new managed byte[], and TransferLocalRef releases the returned local
			// reference.
			return (byte[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_FilterData), JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static Delegate cb_Filteraddress;
#pragma warning disable 0169
		static Delegate GetFilteraddressHandler ()
		{
			if (cb_Filteraddress == null)
				cb_Filteraddress = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Filteraddress);
			return cb_Filteraddress;
		}

		/// <summary>
		/// Returns the managed implementation's int as is, since ints cross JNI without conversion.
		/// </summary>
		static int n_Filteraddress (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.ITagFilter __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Filteraddress ();
		}
#pragma warning restore 0169

		IntPtr id_Filteraddress;
		public unsafe int Filteraddress ()
		{
			if (id_Filteraddress == IntPtr.Zero)
				id_Filteraddress = JNIEnv.GetMethodID (class_ref, "Filteraddress", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_Filteraddress);
		}

		static Delegate cb_Filterlength;
#pragma warning disable 0169
		static Delegate GetFilterlengthHandler ()
		{
			if (cb_Filterlength == null)
				cb_Filterlength = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Filterlength);
			return cb_Filterlength;
		}

		static int n_Filterlength (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.ITagFilter __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Filterlength ();
		}
#pragma warning restore 0169

		IntPtr id_Filterlength;
		public unsafe int Filterlength ()
		{
			if (id_Filterlength == IntPtr.Zero)
				id_Filterlength = JNIEnv.GetMethodID (class_ref, "Filterlength", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_Filterlength);
		}

		/// <summary>
		/// Binds this wrapper to the Java TagFilter class. java_class_ref and the JniPeerMembers
		/// property both read it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/TagFilter", typeof (ITagFilterInvoker));
	}

}
