/*
 * Creates a Java SeekBarPreference from the scanner utilities package and exposes its setters and
 * SeekBar listener methods to .NET. The base constructor is given a zero handle with
 * DoNotTransfer. The constructor then builds the Java object with NewObject and attaches it
 * through SetHandle, so this wrapper holds the new instance. Method IDs are cached per instance
 * right after construction, and each public method forwards its arguments, in signature order, to
 * the Java method of the same name.
 */
using System;
using Android.Runtime;
using Android.Widget;
using Alnotor.Warehouse.Compact.Core;

namespace Alnotor.IntegrationsLib
{
    public class SeekBarPreference : Android.Preferences.DialogPreference, SeekBar.IOnSeekBarChangeListener
    {
        private IntPtr _pMethodSetMin = IntPtr.Zero;
        private IntPtr _pMethodSetMax = IntPtr.Zero;
        private IntPtr _pMethodSetStep = IntPtr.Zero;
        private IntPtr _pMethodSetDefault = IntPtr.Zero;
        private IntPtr _pMethodOnProgressChanged = IntPtr.Zero;
        private IntPtr _pMethodOnStartTrackingTouch = IntPtr.Zero;
        private IntPtr _pMethodOnStopTrackingTouch = IntPtr.Zero;

        public SeekBarPreference(Android.Content.Context context) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The class is loaded through ScannerLoader, and the constructor and all method IDs
            // are resolved on that class.
            var classObject = ScannerLoader.LoadClass("com.motorolasolutions.emdk.scanning.utilities.SeekBarPreference");
            // "<init>" is the JNI name for a constructor; this one takes only a Context.
            IntPtr pConstructor = JNIEnv.GetMethodID(classObject.Handle, "<init>", "(Landroid/content/Context;)V");

            JValue[] jParams = new JValue[] { new JValue(context) };
            // TransferLocalRef lets SetHandle take over the local reference from NewObject. Handle
            // is zero until this line runs, so no Java call on this wrapper may come before it.
            this.SetHandle(JNIEnv.NewObject(classObject.Handle, pConstructor, jParams), JniHandleOwnership.TransferLocalRef);

            _pMethodSetMin = Android.Runtime.JNIEnv.GetMethodID(classObject.Handle, "setMin", "(I)V");
            _pMethodSetMax = Android.Runtime.JNIEnv.GetMethodID(classObject.Handle, "setMax", "(I)V");
            _pMethodSetStep = Android.Runtime.JNIEnv.GetMethodID(classObject.Handle, "setStep", "(I)V");
            _pMethodSetDefault = Android.Runtime.JNIEnv.GetMethodID(classObject.Handle, "setDefault", "(I)V");
            _pMethodOnProgressChanged = Android.Runtime.JNIEnv.GetMethodID(classObject.Handle, "onProgressChanged", "(Landroid/widget/SeekBar;IZ)V");
            _pMethodOnStartTrackingTouch = Android.Runtime.JNIEnv.GetMethodID(classObject.Handle, "onStartTrackingTouch", "(Landroid/widget/SeekBar;)V");
            _pMethodOnStopTrackingTouch = Android.Runtime.JNIEnv.GetMethodID(classObject.Handle, "onStopTrackingTouch", "(Landroid/widget/SeekBar;)V");
        }

        /// <summary>
        /// SetMin, SetMax, SetStep and SetDefault pass their int unchanged to Java, with no checks
        /// on this side.
        /// </summary>
        public void SetMin(int nMin)
        {
            JValue[] jParams = new JValue[] { new JValue(nMin) };
            Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, _pMethodSetMin, jParams);
        }

        public void SetMax(int nMax)
        {
            JValue[] jParams = new JValue[] { new JValue(nMax) };
            Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, _pMethodSetMax, jParams);
        }

        public void SetStep(int nStep)
        {
            JValue[] jParams = new JValue[] { new JValue(nStep) };
            Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, _pMethodSetStep, jParams);
        }

        public void SetDefault(int nDefault)
        {
            JValue[] jParams = new JValue[] { new JValue(nDefault) };
            Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, _pMethodSetDefault, jParams);
        }

        /// <summary>
        /// Listener calls on this wrapper are forwarded to the Java object's own implementation.
        /// fromUser is sent as a Java boolean, matching the (SeekBar,int,boolean) signature.
        /// </summary>
        public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            JValue[] jParams = new JValue[] { new JValue(seekBar), new JValue(progress), new JValue(fromUser) };
            Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, _pMethodOnProgressChanged, jParams);
        }

        public void OnStartTrackingTouch(SeekBar seekBar)
        {
            JValue[] jParams = new JValue[] { new JValue(seekBar) };
            Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, _pMethodOnStartTrackingTouch, jParams);
        }

        public void OnStopTrackingTouch(SeekBar seekBar)
        {
            JValue[] jParams = new JValue[] { new JValue(seekBar) };
            Android.Runtime.JNIEnv.CallVoidMethod(this.Handle, _pMethodOnStopTrackingTouch, jParams);
        }
    }
}
