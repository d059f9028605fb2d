/*
 * Registers this stub as a local Binder under a fixed descriptor, and turns any IBinder back into
 * either that local object or a Proxy over the binder.
 */
using Android.Content;
using Android.OS;
using Android.App;
using Java.Lang;
using System.Timers;

namespace App.Torrador.Barcodetray
{
    public abstract partial class IBarcodeInterfaceStub : Binder, IInterface, IBarcodeInterface
    {
        private const string descriptor = "app.dsic.barcodetray.IBarcodeInterface";

        public IBarcodeInterfaceStub()
        {
            AttachInterface(this, descriptor);
        }
        public static IBarcodeInterface AsInterface(IBinder obj)
        {
            if (obj == null)
            {
                return null;
            }

            // A non-null result here is the object attached under the same descriptor in this
            // process; otherwise the binder is wrapped in a Proxy.
            IInterface iInterface = obj.QueryLocalInterface(descriptor);
            if (iInterface != null && iInterface is IBarcodeInterface)
            {
                return ((IBarcodeInterface)iInterface);
            }

            return new Proxy(obj);
        }

        public IBinder AsBinder()
        {
            return this;
        }
    }
}
