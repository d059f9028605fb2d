/*
 * Java-bound scanner interface with calls to start a scan and to stop it.
 */
using System;

namespace Com.Sunmi.Scanner
{
    public interface IScanInterface : Android.OS.IInterface, Android.Runtime.IJavaObject, IDisposable, Java.Interop.IJavaPeerable
    {
        void Scan();
        void Stop();
    }
}
