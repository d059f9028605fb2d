/*
 * Gives a Binder-side IBarcodeInterface: the constructor registers the object under a descriptor,
 * and AsInterface returns the registered same-process object directly or wraps any other binder in
 * a Proxy.
 */
using System;
using Java.Interop;
using Android.OS;

namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable, IBarcodeInterface
	{
		const string descriptor = "app.dsic.barcodetray.IBarcodeInterface";

		public IBarcodeInterfaceStub ()
		{
			// Without this registration, QueryLocalInterface in AsInterface finds nothing, so
			// same-process callers would get a Proxy.
			this.AttachInterface ((Android.OS.IInterface) this, descriptor);
		}

		public static IBarcodeInterface AsInterface (Android.OS.IBinder obj)
		{
			if (obj == null) {
				return null;
			}

			var iin = obj.QueryLocalInterface (descriptor);
			if (iin != null && iin is IBarcodeInterface)
				return (IBarcodeInterface)iin;

			// Reached when no matching local object is registered, as for a binder from another
			// process.
			return new IBarcodeInterfaceStub.Proxy (obj);
		}

		public Android.OS.IBinder AsBinder ()
		{
			return this;
		}
	}
}
