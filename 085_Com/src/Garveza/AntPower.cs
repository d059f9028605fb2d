/*
 * Wraps a Java AntPower object so managed code can create one from two or three integers and read
 * three integer values back through JNI. Every member reaches Java through the shared static
 * _members table, which names the Java class and finds each method by its name and JNI signature.
 * Each readable value has two statics. One is a cached delegate getter that the runtime uses to
 * route Java calls into an n_ callback. The other is that callback, which finds the managed peer
 * and calls the virtual member, so a managed override is the code that runs.
 */
using System;

using Android.Runtime;
using Com.Garveza;
using Java.Interop;

namespace Com.Garveza
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='AntPower']"
    [global::Android.Runtime.Register("com/garveza/AntPower", DoNotGenerateAcw = true)]
    public class AntPower : global::Java.Lang.Object
    {
        /// <summary>
        /// Returns the JNI handle of the Java class, read from _members; the new keyword hides the
        /// base class's own class_ref.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            // Exposes this class's member table, so base-class code resolves methods against
            // com/garveza/AntPower and not against a parent class.
            get { return _members; }
        }

        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            // Reports the Java class handle that the base runtime uses for this type; it is the
            // same handle that class_ref returns.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            // The managed type registered in _members, which is AntPower itself, paired with
            // ThresholdClass.
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java reference instead of creating a Java object; transfer decides
        /// whether this wrapper takes over that reference or leaves it with the caller.
        /// </summary>
        protected AntPower (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='AntPower']/constructor[@name='AntPower' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
        [Register (".ctor", "(II)V", "")]
        public unsafe AntPower (int ant, int pow) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero handle means a Java instance is already attached, so a second Java object
            // is not built.
            if (Handle != IntPtr.Zero)
                return;

            // The two ints are packed into a stack buffer in the order of the (II)V signature; the
            // buffer goes away when the constructor returns.
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (ant);
            __args [1] = new JniArgumentValue (pow);
            // Creation happens in three steps. StartCreateInstance allocates the Java object for
            // GetType(), so a managed subclass gets its own Java type. SetHandle binds it to this
            // wrapper. Only then does FinishCreateInstance run the Java constructor, so any call
            // back into managed code during construction can already find this peer.
            var __r = _members.InstanceMethods.StartCreateInstance ("(II)V", GetType (), __args);
            // TransferLocalRef hands the local reference from StartCreateInstance to this wrapper,
            // which then owns it.
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("(II)V", this, __args);
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='AntPower']/constructor[@name='AntPower' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
        [Register (".ctor", "(III)V", "")]
        public unsafe AntPower (int ant, int readpow, int writepow) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            // Follows the same sequence as the two-argument constructor, with the third int in the
            // third slot of the (III)V signature.
            JniArgumentValue* __args = stackalloc JniArgumentValue [3];
            __args [0] = new JniArgumentValue (ant);
            __args [1] = new JniArgumentValue (readpow);
            __args [2] = new JniArgumentValue (writepow);
            var __r = _members.InstanceMethods.StartCreateInstance ("(III)V", GetType (), __args);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("(III)V", this, __args);
        }

        /// <summary>
        /// Cached callback delegate for Antid; it stays null until GetAntidHandler first runs.
        /// </summary>
        static Delegate cb_Antid;

#pragma warning disable 0169
        /// <summary>
        /// The Register attribute on Antid names this method; the runtime calls it when a Java call
        /// must reach managed code, and it builds the delegate once and then reuses it.
        /// </summary>
        static Delegate GetAntidHandler ()
        {
            if (cb_Antid == null)
                cb_Antid = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_Antid);
            return cb_Antid;
        }

        /// <summary>
        /// Entry point for Java: turns the native this pointer into its managed peer without taking
        /// ownership of the reference, then calls the virtual Antid so an override runs.
        /// </summary>
        static int n_Antid (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Garveza.AntPower __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.AntPower> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Antid ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='AntPower']/method[@name='Antid' and count(parameter)=0]"
        [Register ("Antid", "()I", "GetAntidHandler")]
        public virtual unsafe int Antid ()
        {
            return _members.InstanceMethods.InvokeVirtualInt32Method ("Antid.()I", this, null);
        }

        static Delegate cb_Readpower;

#pragma warning disable 0169
        /// <summary>
        /// Uses the same lazy caching as GetAntidHandler, for Readpower.
        /// </summary>
        static Delegate GetReadpowerHandler ()
        {
            if (cb_Readpower == null)
                cb_Readpower = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_Readpower);
            return cb_Readpower;
        }

        static int n_Readpower (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Garveza.AntPower __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.AntPower> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Readpower ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='AntPower']/method[@name='Readpower' and count(parameter)=0]"
        [Register ("Readpower", "()I", "GetReadpowerHandler")]
        public virtual unsafe int Readpower ()
        {
            // Invokes the Java Readpower method with no arguments and returns its int unchanged.
            return _members.InstanceMethods.InvokeVirtualInt32Method ("Readpower.()I", this, null);
        }

        static Delegate cb_Writepower;

#pragma warning disable 0169
        static Delegate GetWritepowerHandler ()
        {
            if (cb_Writepower == null)
                cb_Writepower = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_Writepower);
            return cb_Writepower;
        }

        /// <summary>
        /// Java-to-managed entry for Writepower, following the same steps as n_Antid.
        /// </summary>
        static int n_Writepower (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Garveza.AntPower __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.AntPower> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Writepower ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='AntPower']/method[@name='Writepower' and count(parameter)=0]"
        [Register ("Writepower", "()I", "GetWritepowerHandler")]
        public virtual unsafe int Writepower ()
        {
            return _members.InstanceMethods.InvokeVirtualInt32Method ("Writepower.()I", this, null);
        }

        /// <summary>
        /// Built once when the type initializes; the JNI class name here must match the Java class,
        /// because every constructor, method and class handle in this file is looked up through it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/AntPower", typeof (AntPower));
    }
}
