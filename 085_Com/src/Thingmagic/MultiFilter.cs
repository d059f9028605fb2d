/*
 * Wraps the Java class com.thingmagic.MultiFilter as a managed peer that implements ITagFilter, so
 * managed code can build one filter from an array of other filters and ask whether a tag's data
 * matches. The constructor marshals the managed array into a Java array and creates the Java
 * object through the shared peer-member table. It then copies the Java array back into the managed
 * one. Calls to Matches go out to Java's matches method, and when Java calls matches on a managed
 * subclass, the registered handler routes the call back through n_Matches to the overriding
 * Matches.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic
{
    [global::Android.Runtime.Register ("com/thingmagic/MultiFilter", DoNotGenerateAcw=true)]
    public class MultiFilter : global::Java.Lang.Object, global::Com.Thingmagic.ITagFilter {
        /// <summary>
        /// JNI class handle for com/thingmagic/MultiFilter, read from the static peer-member table.
        /// </summary>
        internal new static IntPtr 
class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        
        /// <summary>
        /// ThresholdClass and ThresholdType report this class's JNI handle and managed type to the
        /// Java.Lang.Object base, which compares them with the runtime type of an instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        
        [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java reference; transfer says whether this peer takes ownership of the
        /// handle.
        /// </summary>
        protected MultiFilter(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {
        }

		/// <summary>
		/// Lookup table of JNI class and method IDs for this type; the properties, the constructor
		/// and Matches all go through it.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/thingmagic/MultiFilter", typeof (MultiFilter));
        [Register (".ctor", "([Lcom/thingmagic/TagFilter;)V", "")]
        public unsafe 
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic']/class[@name='MultiFilter']/constructor[@name='MultiFilter' and count(parameter)=1 and parameter[1][@type='com.thingmagic.TagFilter[]']]"
		MultiFilter (global::Com.Thingmagic.ITagFilter[]? filters) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
            // If a handle is already set, the Java object exists, and creating another would
            // replace it, so the constructor returns early.
            if (Handle != IntPtr.Zero)
                return;

            IntPtr native_filters = JNIEnv.NewArray (filters);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_filters);
                // StartCreateInstance creates the Java object for this runtime type, SetHandle
                // takes over its local reference, and FinishCreateInstance completes the
                // constructor call with the same signature and arguments, so the handle must be
                // set between the two.
                var __Value = _members.InstanceMethods.StartCreateInstance ("([Lcom/thingmagic/TagFilter;)V", this.GetType (), __args);
                SetHandle (__Value.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("([Lcom/thingmagic/TagFilter;)V", this, __args);
            } finally {
                // For a non-null array, the Java array's elements are copied back into filters and
                // the local reference is freed; with null, neither step runs.
                if (filters != null) {
                    JNIEnv.CopyArray (native_filters, filters);
                    JNIEnv.DeleteLocalRef (native_filters);
                }

                // Keeps the managed array reachable until the native calls that used it are done.
                global::System.GC.KeepAlive (filters);
            }
        }

        /// <summary>
        /// Cached delegate for the native callback, built once on first request by the handler
        /// below.
        /// </summary>
        static Delegate? cb_matches_Lcom_thingmagic_TagData_;
		#pragma warning disable 0169
		static Delegate GetMatches_Lcom_thingmagic_TagData_Handler ()
		{
			if (cb_matches_Lcom_thingmagic_TagData_ == null)
				cb_matches_Lcom_thingmagic_TagData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_Matches_Lcom_thingmagic_TagData_);
			return cb_matches_Lcom_thingmagic_TagData_;
		}

		/// <summary>
		/// Entry point Java uses when matches is invoked on an object backed by a managed instance.
		/// It finds the managed peers for this object and for the tag data without taking ownership
		/// of either reference, then dispatches to the virtual Matches so that a managed override
		/// runs.
		/// </summary>
		static bool n_Matches_Lcom_thingmagic_TagData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_t)
		{
			global::Com.Thingmagic.MultiFilter __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.MultiFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.TagData? t = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagData> (native_t, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.Matches (t);
			return __ret;
		}
		#pragma warning restore 0169

        [Register ("matches", "(Lcom/thingmagic/TagData;)Z", "GetMatches_Lcom_thingmagic_TagData_Handler")]
        public virtual 
		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='MultiFilter']/method[@name='matches']"
		unsafe bool Matches (global::Com.Thingmagic.TagData? t)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null tag is passed to Java as a null reference.
                __args [0] = new JniArgumentValue ((t == null) ? IntPtr.Zero : ((global::Java.Lang.Object) t).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("matches.(Lcom/thingmagic/TagData;)Z", this, __args);
                return __rm;
            } finally {
                // Keeps t alive so its handle stays valid during the Java call.
                global::System.GC.KeepAlive (t);
            }
        }
    }
}
