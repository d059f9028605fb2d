/*
 * Carries a two-call scanner interface, scan and stop, over Android binder IPC. A subclass of the
 * stub supplies Scan and Stop, and OnTransact checks each incoming parcel's token, dispatches on
 * the transaction code and writes a no-exception reply. Callers holding an IBinder use
 * AsInterface, which returns the in-process object when there is one and otherwise wraps the
 * binder in Proxy. Proxy and the remote stub must agree on the descriptor string and the
 * transaction codes.
 */
using Android.OS;

namespace Com.Sunmi.Scanner
{

    public abstract class IScanInterfaceStub : Android.OS.Binder, Com.Sunmi.Scanner.IScanInterface
    {
        /// <summary>
        /// Client side for a binder in another process. Each call is synchronous, since flags are
        /// 0, and blocks until the remote side replies.
        /// </summary>
        public class Proxy : Java.Lang.Object, Com.Sunmi.Scanner.IScanInterface
        {
            private Android.OS.IBinder remote;

            public Proxy(Android.OS.IBinder remote)
            {
                this.@remote = remote;
            }

            public Android.OS.IBinder AsBinder()
            {
                return @remote;
            }

            public string GetInterfaceDescriptor()
            {
                return Com.Sunmi.Scanner.IScanInterfaceStub.descriptor;
            }

            public void Scan()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                try
                {
                    // The token must come first, because the receiving stub's EnforceInterface
                    // rejects a parcel whose token differs from its descriptor.
                    _data.WriteInterfaceToken(Com.Sunmi.Scanner.IScanInterfaceStub.descriptor);
                    @remote.Transact(Com.Sunmi.Scanner.IScanInterfaceStub.TransactionScan, _data, _reply, 0);
                    // Rethrows here any exception the remote implementation reported in the reply.
                    _reply.ReadException();
                }
                finally
                {
                    _data.Recycle();
                }
            }

            public void Stop()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(Com.Sunmi.Scanner.IScanInterfaceStub.descriptor);
                    @remote.Transact(Com.Sunmi.Scanner.IScanInterfaceStub.TransactionStop, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _data.Recycle();
                }
            }
        }


        private const string descriptor = "com.sunmi.scanner.IScanInterface";

        /// <summary>
        /// Registering under the descriptor lets QueryLocalInterface in AsInterface return this
        /// object directly within the same process.
        /// </summary>
        public IScanInterfaceStub()
        {
            this.AttachInterface(this, descriptor);
        }

        /// <summary>
        /// A null binder gives null. A local object is returned only if it actually implements the
        /// interface, and anything else is treated as remote.
        /// </summary>
        public static Com.Sunmi.Scanner.IScanInterface AsInterface(Android.OS.IBinder obj)
        {
            if ((obj == null))
            {
                return null;
            }
            Android.OS.IInterface iin = obj.QueryLocalInterface(descriptor);
            if (((iin != null) && (iin is Com.Sunmi.Scanner.IScanInterface)))
            {
                return ((Com.Sunmi.Scanner.IScanInterface)iin);
            }
            return new Com.Sunmi.Scanner.IScanInterfaceStub.Proxy(obj);
        }



        public Android.OS.IBinder AsBinder()
        {
            return this;
        }

        /// <summary>
        /// Returns true for the codes it handles, and all other codes fall through to the base
        /// Binder.
        /// </summary>
        protected override bool OnTransact(int code, Android.OS.Parcel data, Android.OS.Parcel reply, Android.OS.TransactionFlags flags)
        {

            switch (code)
            {
                case TransactionScan:
                    {
                        data.EnforceInterface(descriptor);
                        this.Scan();
                        reply.WriteNoException();
                        return true;
                    }

                case TransactionStop:
                    {
                        data.EnforceInterface(descriptor);
                        this.Stop();
                        reply.WriteNoException();
                        return true;
                    }

                // Answers the standard descriptor query without a token check, so a caller can
                // learn the interface name.
                case Android.OS.IBinder.InterfaceTransaction:
                    {
                        reply.WriteString(descriptor);
                        return true;
                    }
            }
            return base.OnTransact(code, data, reply, flags);
        }

        public abstract void Scan();
        public abstract void Stop();

        /// <summary>
        /// Scan is FirstCallTransaction+0 and Stop is +1, and a remote peer must use the same
        /// numbering.
        /// </summary>
        internal const int TransactionScan = ((int)(Android.OS.IBinder.FirstCallTransaction + 0));

        internal const int TransactionStop = ((int)(Android.OS.IBinder.FirstCallTransaction + 1));
    }
}
