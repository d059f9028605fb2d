/*
 * Calls methods of Android's dalvik.system.VMRuntime through raw JNI. The private constructor
 * finds the class, keeps a global reference to the runtime instance and caches method IDs; the
 * public methods call through those IDs. Runtime hands out one lazily created instance. Each call
 * catches and logs exceptions, returning -1 or false where a value is expected, and Dispose
 * releases the global reference while only zeroing the method IDs.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Alnotor
{
    public class VMRuntime : IDisposable
    {
        private IntPtr _pVMRuntime;
        private IntPtr _pMethodGetMinimumHeapSize;
        private IntPtr _pMethodSetMinimumHeapSize;
        private IntPtr _pMethodTrackExternalAllocation;
        private IntPtr _pMethodTrackExternalFree;
        private IntPtr _pMethodGetExternalBytesAllocated;

        private static VMRuntime _runtime;

        public static VMRuntime Runtime
        {
            get
            {
                if (_runtime == null)
                {
                    _runtime = new VMRuntime();
                }

                return _runtime;
            }
        }

        private VMRuntime()
        {
            IntPtr clazz = JNIEnv.FindClass("dalvik.system.VMRuntime");
            // JNI signature: no arguments, returns a dalvik.system.VMRuntime object.
            IntPtr m_pGetRuntime = JNIEnv.GetStaticMethodID(clazz, "getRuntime", "()Ldalvik/system/VMRuntime;");

            IntPtr localRuntime = JNIEnv.CallStaticObjectMethod(clazz, m_pGetRuntime);
            // The call yields a local reference, valid only in the current native frame; the
            // global reference keeps the runtime object usable across later calls, after which the
            // local one is freed.
            _pVMRuntime = JNIEnv.NewGlobalRef(localRuntime);
            JNIEnv.DeleteLocalRef(localRuntime);
            // Signatures: ()J returns a long, (J)J takes and returns a long, (J)Z takes a long and
            // returns a boolean, (J)V takes a long and returns nothing.
            _pMethodGetMinimumHeapSize = JNIEnv.GetMethodID(clazz, "getMinimumHeapSize", "()J");
            _pMethodSetMinimumHeapSize = JNIEnv.GetMethodID(clazz, "setMinimumHeapSize", "(J)J");
            _pMethodTrackExternalAllocation = JNIEnv.GetMethodID(clazz, "trackExternalAllocation", "(J)Z");
            _pMethodTrackExternalFree = JNIEnv.GetMethodID(clazz, "trackExternalFree", "(J)V");
            _pMethodGetExternalBytesAllocated = JNIEnv.GetMethodID(clazz, "getExternalBytesAllocated", "()J");
        }

        ~VMRuntime()
        {
            // Dispose zeroes each pointer it releases, so running it from both Dispose and the
            // finalizer deletes the global reference only once.
            Dispose();
        }

        public long GetMinimumHeapSize()
        {
            try
            {
                return JNIEnv.CallLongMethod(_pVMRuntime, _pMethodGetMinimumHeapSize);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }

            // -1 marks a failed call.
            return -1;
        }

        public long SetMinimumHeapSize(long lSize)
        {
            try
            {
                // The long argument is passed as a single JValue matching the (J) part of the
                // signature.
                JValue param1 = new JValue(lSize);
                JValue[] parameters = { param1 };
                return JNIEnv.CallLongMethod(_pVMRuntime, _pMethodSetMinimumHeapSize, parameters);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }

            return -1;
        }

        public bool TrackExternalAllocation(long lSize)
        {
            try
            {
                JValue param1 = new JValue(lSize);
                JValue[] parameters = { param1 };
                return JNIEnv.CallBooleanMethod(_pVMRuntime, _pMethodTrackExternalAllocation, parameters);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }

            return false;
        }

        public void TrackExternalFree(long lSize)
        {
            try
            {
                JValue param1 = new JValue(lSize);
                JValue[] parameters = { param1 };
                JNIEnv.CallVoidMethod(_pVMRuntime, _pMethodTrackExternalFree, parameters);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        public long GetExternalBytesAllocated()
        {
            try
            {
                return JNIEnv.CallLongMethod(_pVMRuntime, _pMethodGetExternalBytesAllocated);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }

            return -1;
        }

        public void Dispose()
        {
            if (_pMethodGetExternalBytesAllocated != IntPtr.Zero)
            {
                _pMethodGetExternalBytesAllocated = IntPtr.Zero;
            }

            if (_pMethodTrackExternalFree != IntPtr.Zero)
            {
                _pMethodTrackExternalFree = IntPtr.Zero;
            }

            if (_pMethodTrackExternalAllocation != IntPtr.Zero)
            {
                _pMethodTrackExternalAllocation = IntPtr.Zero;
            }

            if (_pMethodSetMinimumHeapSize != IntPtr.Zero)
            {
                _pMethodSetMinimumHeapSize = IntPtr.Zero;
            }

            if (_pMethodGetMinimumHeapSize != IntPtr.Zero)
            {
                _pMethodGetMinimumHeapSize = IntPtr.Zero;
            }

            // Only the runtime object is a JNI reference that needs DeleteGlobalRef; the method
            // IDs above are plain handles and are just zeroed.
            if (_pVMRuntime != IntPtr.Zero)
            {
                JNIEnv.DeleteGlobalRef(_pVMRuntime);
                _pVMRuntime = IntPtr.Zero;
            }
        }
    }
}
