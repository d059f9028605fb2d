/*
 * Lets .NET code call a Java object implementing com.garveza.DataListener through IDataListener.
 * The constructor checks the object's class, then keeps a global reference to its concrete class
 * for the ReadData method lookup, which Dispose releases. ReadData sends the array to Java and
 * copies elements back, while n_ReadData handles the opposite direction.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza
{
    /// <summary>
    /// Managed view of a Java object implementing com.garveza.DataListener, used when Java
    /// hands such an object to .NET.
    /// </summary>
    [global::Android.Runtime.Register ("com/garveza/DataListener", DoNotGenerateAcw=true)]
    internal class IDataListenerInvoker : global::Java.Lang.Object, global::Com.Garveza.IDataListener {

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/DataListener", typeof (IDataListenerInvoker));

        static IntPtr java_class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Global reference to the wrapped object's own Java class, which may differ from the
        /// interface class. It is owned by this instance and freed in Dispose.
        /// </summary>
        IntPtr class_ref;

        public static IDataListener GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<IDataListener> (handle, transfer);
        }

        static IntPtr Validate (IntPtr handle)
        {
            // The check runs before the base constructor stores the handle, so a wrong object is
            // rejected with a message naming its actual Java class.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.garveza.DataListener'.");
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            // Zeroing after the delete makes a second Dispose skip the delete instead of freeing
            // the reference twice.
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        public IDataListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
            // A global reference stays valid beyond the current JNI call, unlike the local one
            // from GetObjectClass, which is freed at once.
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        static Delegate cb_ReadData_arrayLcom_garveza_TagReadData_;

        static Delegate GetReadData_arrayLcom_garveza_TagReadData_Handler ()
        {
            // Built once and kept in the static field. JNINativeWrapper.CreateDelegate wraps the
            // callback so managed exceptions are handled before they reach Java.
            if (cb_ReadData_arrayLcom_garveza_TagReadData_ == null)
                cb_ReadData_arrayLcom_garveza_TagReadData_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_ReadData_arrayLcom_garveza_TagReadData_));
            return cb_ReadData_arrayLcom_garveza_TagReadData_;
        }

        static void n_ReadData_arrayLcom_garveza_TagReadData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<IDataListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // DoNotTransfer because the Java caller still owns both references. GetArray copies
            // the Java array into a new managed array.
            var p0 = (TagReadData[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (TagReadData));
            __this.ReadData (p0);
            // Writes elements back so replacements made by the handler are seen by the Java
            // caller. A null Java array gives null and is skipped.
            if (p0 != null)
                JNIEnv.CopyArray<TagReadData> (p0, native_p0);
        }

        IntPtr id_ReadData_arrayLcom_garveza_TagReadData_;

        public unsafe void ReadData (TagReadData[] p0)
        {
            if (id_ReadData_arrayLcom_garveza_TagReadData_ == IntPtr.Zero)
                id_ReadData_arrayLcom_garveza_TagReadData_ = JNIEnv.GetMethodID (class_ref, "ReadData", "([Lcom/garveza/TagReadData;)V");
            IntPtr native_p0 = JNIEnv.NewArray<TagReadData> (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_ReadData_arrayLcom_garveza_TagReadData_, __args);
            // Copies back any elements Java replaced in the array. When p0 is null, nothing is
            // copied or deleted.
            if (p0 != null) {
                JNIEnv.CopyArray<TagReadData> (native_p0, p0);
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }
    }
}
