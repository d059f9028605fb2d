/*
 * Wraps Java classes for C# use on Android. Each type holds a static JniPeerMembers table keyed by
 * a JNI class name, and every property or method forwards through that table: managed arguments
 * become JNI references, and returned references are wrapped as managed objects. TagLockAction and
 * TagOp are abstract, so each is paired with an internal invoker, a concrete type the runtime can
 * build when Java hands back such an object. TagProtocol and TagReadData.TagMetadataFlag expose
 * Java enum constants as static properties, read through JNI on each access. TagReadData also
 * carries callback stubs so Java can reach a managed subclass that overrides its getters.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='TagLockAction']"
	[global::Android.Runtime.RegisterAttribute("com/thingmagic/TagLockAction", DoNotGenerateAcw=true)]
	public abstract class TagLockAction : global::Java.Lang.Object {

		/// <summary>
		/// Hides the base class_ref with the JNI class handle for this wrapper's Java class. The
		/// handle comes from the shared _members table rather than from a fresh lookup.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this type's own table makes the inherited Java.Lang.Object plumbing resolve
		/// members against this Java class instead of java/lang/Object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType together name the point where JNI dispatch decides
		/// between a virtual and a non-virtual call for this wrapper.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// ManagedPeerType is the typeof given when _members was built, which here is TagLockAction
		/// itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference, and no Java object is created. The transfer value
		/// tells the base class whether to take over that reference or leave it with the caller.
		/// </summary>
		protected TagLockAction (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// One table is shared by every instance. It ties the Java class name to the managed type
		/// and caches the class and member IDs the properties above use.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/TagLockAction", typeof (TagLockAction));
	}

	/// <summary>
	/// Registers under the same Java class name as the abstract type, so the runtime has a concrete
	/// class to construct when Java returns such an object. DoNotGenerateAcw stops a second Java
	/// class from being emitted for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/thingmagic/TagLockAction", DoNotGenerateAcw=true)]
	internal class TagLockActionInvoker : TagLockAction {
		/// <summary>
		/// The runtime uses this handle-and-transfer constructor to wrap a Java reference, so its
		/// signature has to stay exactly as it is.
		/// </summary>
		public TagLockActionInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// The invoker keeps its own table, so its ThresholdType is the invoker and not the
		/// abstract base.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Uses the same Java class name as the base but the invoker as the managed type. Having
		/// two tables for one Java class is intended.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/TagLockAction", typeof (TagLockActionInvoker));
	}
}

namespace Com.Thingmagic
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='TagOp']"
	[global::Android.Runtime.RegisterAttribute("com/thingmagic/TagOp", DoNotGenerateAcw=true)]
	public abstract class TagOp : global::Java.Lang.Object {

		/// <summary>
		/// Resolves against the TagOp Java class through this type's own _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a Java TagOp reference is wrapped. Unlike the public constructor below, it
		/// never creates a Java object.
		/// </summary>
		protected TagOp (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// A static readonly field is set during type initialization, so the public constructor
		/// below can rely on it already existing.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/TagOp", typeof (TagOp));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic']/class[@name='TagOp']/constructor[@name='TagOp' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe TagOp () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle may already be set if a derived constructor or the runtime attached one
			// first. Returning here keeps a second Java object from being made and replacing it.
			if (Handle != IntPtr.Zero)
				return;

			// This is the JNI signature of the Java no-argument constructor: no parameters, void
			// result.
			const string __id = "()V";
			
			// Passing GetType() instead of typeof(TagOp) lets a managed subclass get an instance
			// of its own Java class rather than a plain TagOp.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// Binds the new reference to this wrapper before FinishCreateInstance runs, because
			// that call targets this and needs the handle in place. TransferLocalRef hands
			// ownership of the local reference to the wrapper.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Finishes creation with the same signature and this as the target, so both calls must
			// use matching __id strings.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

	}

	/// <summary>
	/// Lets the runtime wrap Java TagOp objects, since the abstract TagOp cannot be instantiated
	/// directly.
	/// </summary>
	[global::Android.Runtime.Register ("com/thingmagic/TagOp", DoNotGenerateAcw=true)]
	internal class TagOpInvoker : TagOp {
		/// <summary>
		/// Only wraps an existing reference. Unlike TagOp's parameterless constructor, it does not
		/// create a Java object.
		/// </summary>
		public TagOpInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The managed type is the invoker, so calls on an invoker count as calls on the registered
		/// type itself.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/TagOp", typeof (TagOpInvoker));
	}
}

namespace Com.Thingmagic
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='TagProtocol']"
	[global::Android.Runtime.RegisterAttribute("com/thingmagic/TagProtocol", DoNotGenerateAcw=true)]
	public sealed class TagProtocol : global::Java.Lang.Enum {

		/// <summary>
		/// Handle of the Java enum class whose static fields and methods this wrapper reads.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, because enum constants only come from Java. Callers get them from the static
		/// properties, ValueOf, GetProtocol or Values.
		/// </summary>
		internal TagProtocol (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='TagProtocol']/method[@name='getProtocol' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getProtocol", "(Ljava/lang/String;)Lcom/thingmagic/TagProtocol;", "")]
		public static unsafe global::Com.Thingmagic.TagProtocol GetProtocol (string s)
		{
			// The key joins the method name with its JNI signature: one String parameter and a
			// TagProtocol result.
			const string __id = "getProtocol.(Ljava/lang/String;)Lcom/thingmagic/TagProtocol;";
			// Creates a Java string local reference from s. It has to be freed on every path,
			// which is why the finally block follows.
			IntPtr native_s = global::Android.Runtime.JNIEnv.NewString (s);
			try {
				// Holds the single argument on the stack. The slot only needs to live for this one
				// JNI call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_s);
				// Calls the static method. GetObject takes over the returned local reference via
				// TransferLocalRef, so nothing else needs freeing.
				global::Com.Thingmagic.TagProtocol __rm = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (_members.StaticMethods.InvokeObjectMethod (__id, __args).Handle, JniHandleOwnership.TransferLocalRef);
				return __rm;
			} finally {
				// Frees the argument string even when the call throws, so repeated calls do not
				// pile up JNI local references.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_s);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='TagProtocol']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/TagProtocol;", "")]
		public static unsafe global::Com.Thingmagic.TagProtocol ValueOf (string name)
		{
			// Java enum valueOf matches names exactly, including case. An unknown name makes Java
			// throw, and that surfaces here as a managed exception.
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/thingmagic/TagProtocol;";
			// A null name reaches Java's valueOf as null, which makes it throw rather than return.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				global::Com.Thingmagic.TagProtocol __rm = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (_members.StaticMethods.InvokeObjectMethod (__id, __args).Handle, JniHandleOwnership.TransferLocalRef);
				return __rm;
			} finally {
				// Same cleanup as in GetProtocol: the argument string is released whether or not
				// valueOf succeeded.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='TagProtocol']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/thingmagic/TagProtocol;", "")]
		public static unsafe global::Com.Thingmagic.TagProtocol[] Values ()
		{
			// Signature ()[L...; means no arguments and an array of TagProtocol as the result.
			const string __id = "values.()[Lcom/thingmagic/TagProtocol;";
			// GetArray turns the Java array into a new managed TagProtocol[] of wrappers and
			// releases the array reference. Each call returns a fresh managed array.
			return (global::Com.Thingmagic.TagProtocol[]) global::Android.Runtime.JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.TagProtocol));
		}

		/// <summary>
		/// Placed after the methods but still initialized before first use, because static field
		/// initializers run when the type is initialized.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/TagProtocol", typeof (TagProtocol));
		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagProtocol']/field[@name='GEN2']"
		[global::Android.Runtime.Register ("GEN2")]
		public static global::Com.Thingmagic.TagProtocol Gen2 {
			get {
				// Reads the static field on every access and caches nothing on the managed side.
				// The descriptor after the dot must match the Java field type, or the lookup
				// fails.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (_members.StaticFields.GetObjectValue ("GEN2.Lcom/thingmagic/TagProtocol;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagProtocol']/field[@name='IPX256']"
		[global::Android.Runtime.Register ("IPX256")]
		public static global::Com.Thingmagic.TagProtocol Ipx256 {
			get {
				// Same single field read as Gen2; only the field name differs.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (_members.StaticFields.GetObjectValue ("IPX256.Lcom/thingmagic/TagProtocol;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagProtocol']/field[@name='IPX64']"
		[global::Android.Runtime.Register ("IPX64")]
		public static global::Com.Thingmagic.TagProtocol Ipx64 {
			get {
				// Each access goes through JNI again, so callers reading constants in a loop can
				// keep the result.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (_members.StaticFields.GetObjectValue ("IPX64.Lcom/thingmagic/TagProtocol;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagProtocol']/field[@name='ISO180006B']"
		[global::Android.Runtime.Register ("ISO180006B")]
		public static global::Com.Thingmagic.TagProtocol Iso180006b {
			get {
				// The field key is the Java field name, not the managed property name.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (_members.StaticFields.GetObjectValue ("ISO180006B.Lcom/thingmagic/TagProtocol;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagProtocol']/field[@name='ISO180006B_UCODE']"
		[global::Android.Runtime.Register ("ISO180006B_UCODE")]
		public static global::Com.Thingmagic.TagProtocol Iso180006bUcode {
			get {
				// The underscore in the Java field name is kept in the key even though the
				// property name drops it.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (_members.StaticFields.GetObjectValue ("ISO180006B_UCODE.Lcom/thingmagic/TagProtocol;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagProtocol']/field[@name='NONE']"
		[global::Android.Runtime.Register ("NONE")]
		public static global::Com.Thingmagic.TagProtocol None {
			get {
				// This is an ordinary Java enum constant fetched like the others. It is not a
				// managed null.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (_members.StaticFields.GetObjectValue ("NONE.Lcom/thingmagic/TagProtocol;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}

namespace Com.Thingmagic
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData']"
	[global::Android.Runtime.RegisterAttribute("com/thingmagic/TagReadData", DoNotGenerateAcw=true)]
	public class TagReadData : global::Java.Lang.Object {

		/// <summary>
		/// Class handle for TagReadData. Its nested TagMetadataFlag keeps its own separate handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected, with no public constructor, so managed code gets instances from Java rather
		/// than creating them.
		/// </summary>
		protected TagReadData (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Caches the delegate Java uses to call back into managed code for getAntenna. It stays
		/// null until first requested.
		/// </summary>
		static Delegate cb_getAntenna;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on Antenna's getter names this method, and the runtime calls it
		/// by that name when a managed subclass overrides Antenna. The first call builds the
		/// wrapped delegate, and later calls reuse it.
		/// </summary>
		static Delegate GetGetAntennaHandler ()
		{
			if (cb_getAntenna == null)
				cb_getAntenna = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetAntenna);
			return cb_getAntenna;
		}

		/// <summary>
		/// Java reaches this method for an overridden getAntenna. It finds the managed peer for the
		/// Java this and reads the virtual property, which runs the subclass override.
		/// </summary>
		static int n_GetAntenna (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer, because the reference belongs to the calling JNI frame and the
			// wrapper must not free it.
			global::Com.Thingmagic.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Antenna;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData']/method[@name='getAntenna' and count(parameter)=0]"
		public virtual unsafe int Antenna {
			// The third Register argument ties this getter to GetGetAntennaHandler for the
			// Java-to-managed direction.
			[global::Android.Runtime.Register ("getAntenna", "()I", "GetGetAntennaHandler")]
			get {
				const string __id = "getAntenna.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		static Delegate cb_getFrequency;
#pragma warning disable 0169
		static Delegate GetGetFrequencyHandler ()
		{
			if (cb_getFrequency == null)
				cb_getFrequency = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFrequency);
			return cb_getFrequency;
		}

		/// <summary>
		/// Same callback shape as n_GetAntenna. The int goes straight back to Java with no
		/// reference to manage.
		/// </summary>
		static int n_GetFrequency (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Frequency;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData']/method[@name='getFrequency' and count(parameter)=0]"
		public virtual unsafe int Frequency {
			[global::Android.Runtime.Register ("getFrequency", "()I", "GetGetFrequencyHandler")]
			get {
				const string __id = "getFrequency.()I";
				// The int result needs no reference handling and is returned exactly as Java gave
				// it.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		static Delegate cb_getReadCount;
#pragma warning disable 0169
		static Delegate GetGetReadCountHandler ()
		{
			if (cb_getReadCount == null)
				cb_getReadCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetReadCount);
			return cb_getReadCount;
		}

		/// <summary>
		/// Callback for an overridden getReadCount, resolved through GetGetReadCountHandler.
		/// </summary>
		static int n_GetReadCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ReadCount;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData']/method[@name='getReadCount' and count(parameter)=0]"
		public virtual unsafe int ReadCount {
			[global::Android.Runtime.Register ("getReadCount", "()I", "GetGetReadCountHandler")]
			get {
				const string __id = "getReadCount.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		static Delegate cb_getRssi;
#pragma warning disable 0169
		static Delegate GetGetRssiHandler ()
		{
			if (cb_getRssi == null)
				cb_getRssi = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetRssi);
			return cb_getRssi;
		}

		/// <summary>
		/// Callback for an overridden getRssi. The managed override's int value is passed back to
		/// Java unchanged.
		/// </summary>
		static int n_GetRssi (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Rssi;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData']/method[@name='getRssi' and count(parameter)=0]"
		public virtual unsafe int Rssi {
			[global::Android.Runtime.Register ("getRssi", "()I", "GetGetRssiHandler")]
			get {
				const string __id = "getRssi.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		static Delegate cb_getTag;
#pragma warning disable 0169
		static Delegate GetGetTagHandler ()
		{
			if (cb_getTag == null)
				cb_getTag = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTag);
			return cb_getTag;
		}

		/// <summary>
		/// The delegate type here returns IntPtr, not int, because getTag hands back an object
		/// reference.
		/// </summary>
		static IntPtr n_GetTag (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a new local reference to the Java object behind the managed TagData, and the
			// Java caller owns that reference.
			return JNIEnv.ToLocalJniHandle (__this.Tag);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData']/method[@name='getTag' and count(parameter)=0]"
		public virtual unsafe global::Com.Thingmagic.TagData Tag {
			[global::Android.Runtime.Register ("getTag", "()Lcom/thingmagic/TagData;", "GetGetTagHandler")]
			get {
				const string __id = "getTag.()Lcom/thingmagic/TagData;";
				
				// GetObject takes over the returned local reference. A null Java result gives a
				// zero handle and a null TagData.
				global::Com.Thingmagic.TagData __rm = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagData> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				return __rm;
			}
		}

		static Delegate cb_getTime;
#pragma warning disable 0169
		static Delegate GetGetTimeHandler ()
		{
			if (cb_getTime == null)
				cb_getTime = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetTime);
			return cb_getTime;
		}

		/// <summary>
		/// Uses long both in the delegate and here, because the Java method returns a 64-bit value.
		/// </summary>
		static long n_GetTime (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Time;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData']/method[@name='getTime' and count(parameter)=0]"
		public virtual unsafe long Time {
			[global::Android.Runtime.Register ("getTime", "()J", "GetGetTimeHandler")]
			get {
				const string __id = "getTime.()J";
				// J in the signature ()J is the JNI code for a Java long, which is why this calls
				// InvokeVirtualInt64Method.
				return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
			}
		}

		static Delegate cb_epcString;
#pragma warning disable 0169
		static Delegate GetEpcStringHandler ()
		{
			if (cb_epcString == null)
				cb_epcString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_EpcString);
			return cb_epcString;
		}

		/// <summary>
		/// The managed override's string result has to become a Java string before Java can use it.
		/// </summary>
		static IntPtr n_EpcString (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Creates a new Java string local reference from the managed string for the caller.
			return JNIEnv.NewString (__this.EpcString ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData']/method[@name='epcString' and count(parameter)=0]"
		[global::Android.Runtime.Register ("epcString", "()Ljava/lang/String;", "GetEpcStringHandler")]
		public virtual unsafe string EpcString ()
		{
			const string __id = "epcString.()Ljava/lang/String;";
			
			// GetString copies the Java string into a managed string and, with TransferLocalRef,
			// frees the returned reference.
			string __rsz = JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			return __rsz;
		}

		static Delegate cb_getData;
#pragma warning disable 0169
		static Delegate GetGetDataHandler ()
		{
			if (cb_getData == null)
				cb_getData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetData);
			return cb_getData;
		}

		static IntPtr n_GetData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewArray builds a Java byte[] from the managed result, and the Java caller owns that
			// new reference.
			return JNIEnv.NewArray (__this.GetData ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData']/method[@name='getData' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getData", "()[B", "GetGetDataHandler")]
		public virtual unsafe byte[] GetData ()
		{
			const string __id = "getData.()[B";
			
			// [B denotes a Java byte array. GetArray copies it into a new managed byte[], so
			// writes to the returned array do not change the Java-side data.
			return (byte[]) global::Android.Runtime.JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static Delegate cb_getGpio;
#pragma warning disable 0169
		static Delegate GetGetGpioHandler ()
		{
			if (cb_getGpio == null)
				cb_getGpio = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetGpio);
			return cb_getGpio;
		}

		static IntPtr n_GetGpio (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Builds a Java array of GpioPin references from the managed GpioPin[] the override
			// returns.
			return JNIEnv.NewArray (__this.GetGpio ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData']/method[@name='getGpio' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getGpio", "()[Lcom/thingmagic/Reader$GpioPin;", "GetGetGpioHandler")]
		public virtual unsafe global::Com.Thingmagic.Reader.GpioPin[] GetGpio ()
		{
			// The $ in Reader$GpioPin is how JNI names a nested class, which corresponds to the
			// managed Reader.GpioPin.
			const string __id = "getGpio.()[Lcom/thingmagic/Reader$GpioPin;";
			
			// Produces a new managed array of GpioPin wrappers on each call and releases the Java
			// array reference.
			return (global::Com.Thingmagic.Reader.GpioPin[]) global::Android.Runtime.JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.Reader.GpioPin));
		}

		/// <summary>
		/// Serves only TagReadData's own members. The nested enum below declares its own _members,
		/// which hides this one inside it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/TagReadData", typeof (TagReadData));
		// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData.TagMetadataFlag']"
		[global::Android.Runtime.RegisterAttribute("com/thingmagic/TagReadData$TagMetadataFlag", DoNotGenerateAcw=true)]
		public sealed class TagMetadataFlag : global::Java.Lang.Enum {

			/// <summary>
			/// Refers to the nested Java class TagReadData$TagMetadataFlag, not to the outer
			/// TagReadData.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal for the same reason as TagProtocol's constructor: constants come only from
			/// Java.
			/// </summary>
			internal TagMetadataFlag (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData.TagMetadataFlag']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/TagReadData$TagMetadataFlag;", "")]
			public static unsafe global::Com.Thingmagic.TagReadData.TagMetadataFlag ValueOf (string name)
			{
				// Signature: one String argument and a nested-enum result. Unknown or null names
				// make Java throw, as with TagProtocol.ValueOf.
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/thingmagic/TagReadData$TagMetadataFlag;";
				IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					global::Com.Thingmagic.TagReadData.TagMetadataFlag __rm = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData.TagMetadataFlag> (_members.StaticMethods.InvokeObjectMethod (__id, __args).Handle, JniHandleOwnership.TransferLocalRef);
					return __rm;
				} finally {
					// Releases the name string on both the success path and the exception path.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData.TagMetadataFlag']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/thingmagic/TagReadData$TagMetadataFlag;", "")]
			public static unsafe global::Com.Thingmagic.TagReadData.TagMetadataFlag[] Values ()
			{
				const string __id = "values.()[Lcom/thingmagic/TagReadData$TagMetadataFlag;";
				// Returns a new managed array of wrappers for the nested enum's constants.
				return (global::Com.Thingmagic.TagReadData.TagMetadataFlag[]) global::Android.Runtime.JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.TagReadData.TagMetadataFlag));
			}

			/// <summary>
			/// This table uses the nested class name, so field and method lookups in this enum
			/// resolve against TagMetadataFlag.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/TagReadData$TagMetadataFlag", typeof (TagMetadataFlag));
			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData.TagMetadataFlag']/field[@name='ALL']"
			[global::Android.Runtime.Register ("ALL")]
			public static global::Com.Thingmagic.TagReadData.TagMetadataFlag All {
				get {
					// Read through JNI on each access, like every constant in this enum.
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData.TagMetadataFlag> (_members.StaticFields.GetObjectValue ("ALL.Lcom/thingmagic/TagReadData$TagMetadataFlag;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData.TagMetadataFlag']/field[@name='ANTENNAID']"
			[global::Android.Runtime.Register ("ANTENNAID")]
			public static global::Com.Thingmagic.TagReadData.TagMetadataFlag Antennaid {
				get {
					// The managed name Antennaid keeps the Java field's single-word form.
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData.TagMetadataFlag> (_members.StaticFields.GetObjectValue ("ANTENNAID.Lcom/thingmagic/TagReadData$TagMetadataFlag;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData.TagMetadataFlag']/field[@name='DATA']"
			[global::Android.Runtime.Register ("DATA")]
			public static global::Com.Thingmagic.TagReadData.TagMetadataFlag Data {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData.TagMetadataFlag> (_members.StaticFields.GetObjectValue ("DATA.Lcom/thingmagic/TagReadData$TagMetadataFlag;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData.TagMetadataFlag']/field[@name='FREQUENCY']"
			[global::Android.Runtime.Register ("FREQUENCY")]
			public static global::Com.Thingmagic.TagReadData.TagMetadataFlag Frequency {
				get {
					// This is a static enum constant read from a field. It is unrelated to the
					// TagReadData.Frequency instance property.
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData.TagMetadataFlag> (_members.StaticFields.GetObjectValue ("FREQUENCY.Lcom/thingmagic/TagReadData$TagMetadataFlag;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData.TagMetadataFlag']/field[@name='GPIO_STATUS']"
			[global::Android.Runtime.Register ("GPIO_STATUS")]
			public static global::Com.Thingmagic.TagReadData.TagMetadataFlag GpioStatus {
				get {
					// The field key keeps the underscore from the Java name GPIO_STATUS.
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData.TagMetadataFlag> (_members.StaticFields.GetObjectValue ("GPIO_STATUS.Lcom/thingmagic/TagReadData$TagMetadataFlag;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData.TagMetadataFlag']/field[@name='PHASE']"
			[global::Android.Runtime.Register ("PHASE")]
			public static global::Com.Thingmagic.TagReadData.TagMetadataFlag Phase {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData.TagMetadataFlag> (_members.StaticFields.GetObjectValue ("PHASE.Lcom/thingmagic/TagReadData$TagMetadataFlag;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData.TagMetadataFlag']/field[@name='PROTOCOL']"
			[global::Android.Runtime.Register ("PROTOCOL")]
			public static global::Com.Thingmagic.TagReadData.TagMetadataFlag Protocol {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData.TagMetadataFlag> (_members.StaticFields.GetObjectValue ("PROTOCOL.Lcom/thingmagic/TagReadData$TagMetadataFlag;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData.TagMetadataFlag']/field[@name='READCOUNT']"
			[global::Android.Runtime.Register ("READCOUNT")]
			public static global::Com.Thingmagic.TagReadData.TagMetadataFlag Readcount {
				get {
					// This constant is distinct from the ReadCount instance property. It names a
					// Java enum value rather than returning a count.
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData.TagMetadataFlag> (_members.StaticFields.GetObjectValue ("READCOUNT.Lcom/thingmagic/TagReadData$TagMetadataFlag;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData.TagMetadataFlag']/field[@name='RSSI']"
			[global::Android.Runtime.Register ("RSSI")]
			public static global::Com.Thingmagic.TagReadData.TagMetadataFlag Rssi {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData.TagMetadataFlag> (_members.StaticFields.GetObjectValue ("RSSI.Lcom/thingmagic/TagReadData$TagMetadataFlag;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='TagReadData.TagMetadataFlag']/field[@name='TIMESTAMP']"
			[global::Android.Runtime.Register ("TIMESTAMP")]
			public static global::Com.Thingmagic.TagReadData.TagMetadataFlag Timestamp {
				get {
					// Like every constant here, it is fetched from a Java static field on each
					// access, not from a managed enum value.
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData.TagMetadataFlag> (_members.StaticFields.GetObjectValue ("TIMESTAMP.Lcom/thingmagic/TagReadData$TagMetadataFlag;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}

	}
}
