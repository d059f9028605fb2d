/*
 * Adapts the DataListener callback to a .NET event. IDataListenerImplementor is itself a Java
 * DataListener object, and each ReadData it receives is passed to Handler, when one is set, as a
 * DataEventArgs carrying the same array, with the sender given at construction.
 */
using System;
using Android.Runtime;

namespace Com.Garveza
{
    public class DataEventArgs : System.EventArgs
    {
         private TagReadData[] p0;
         public DataEventArgs (TagReadData[] p0)
         {
            this.p0 = p0;
         }

         public TagReadData[] P0 {
             get { return p0; }
         }
    }

    [global::Android.Runtime.Register ("mono/com/garveza/DataListenerImplementor")]
    internal sealed class IDataListenerImplementor : global::Java.Lang.Object, global::Com.Garveza.IDataListener {
        object sender;

        public IDataListenerImplementor (object sender) : base (
            global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/garveza/DataListenerImplementor", "()V"),
            JniHandleOwnership.TransferLocalRef)
        {
            global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
            this.sender = sender;
        }

        public EventHandler<DataEventArgs> Handler;

        internal static bool __IsEmpty (IDataListenerImplementor value)
        {
            return value.Handler == null;
        }

        public void ReadData (TagReadData[] p0)
        {
            // Copying Handler first means a handler removed on another thread between the check
            // and the call cannot cause a null invocation.
            var __h = Handler;
            if (__h != null)
                __h (sender, new DataEventArgs (p0));
        }
    }
}
