/*
 * Android binder plumbing for the callback listener, the object handed over through
 * RegisterUposClientCallbackListener. It follows the same stub/proxy split: the Proxy packs the
 * token and the arguments and sends numbered transactions, and OnTransact checks the token,
 * unpacks the arguments in the same order and calls the abstract handlers. Codes 1 to 4 select
 * print, completion, reconciliation and error events, and both sides must agree on codes and
 * argument order.
 */
using System;
using Android.OS;

namespace Ru.Sberbank.Uposdroidclient
{
    /// <summary>
    /// Local-side IPC implementation stub class.
    /// </summary>
    public abstract class IUposClientCallbackListenerStub : Binder, IInterface, IUposClientCallbackListener
    {
        /// <summary>
        /// Token that every listener transaction must carry; it also keys the in-process lookup in
        /// AsInterface.
        /// </summary>
        private const string descriptor = "ru.sberbank.uposdroidclient.IUposClientCallbackListener";

        /// <summary>
        /// Handled by replying with the descriptor rather than calling a handler.
        /// </summary>
        private const int InterfaceTransaction = 1598968902;

        /// <summary>
        /// Construct the stub at attach it to the interface.
        /// </summary>
        public IUposClientCallbackListenerStub()
        {
            // Lets AsInterface hand back this object without a proxy when caller and listener
            // share a process.
            this.AttachInterface(this, descriptor);
        }

        /// <summary>
        /// Cast an IBinder object into an UposClientCallbackListener interface,
        /// generating a proxy if needed.
        /// </summary>
        public static IUposClientCallbackListener AsInterface(IBinder obj)
        {
            // A null binder gives a null listener, which is what the registration calls receive
            // for a null argument.
            if (obj == null)
                return null;
            IInterface iin = obj.QueryLocalInterface(descriptor);
            if (((iin != null) && (iin is IUposClientCallbackListener)))
                return ((IUposClientCallbackListener)iin);
            // Binders from another process are wrapped so that event calls are sent as
            // transactions.
            return new Proxy(obj);
        }

        public IBinder AsBinder()
        {
            return this;
        }

        /// <summary>
        /// Maps each transaction number to its handler; the numbers equal the Transaction constants
        /// used by Proxy.
        /// </summary>
        protected override bool OnTransact(int code, Parcel data, Parcel reply, Android.OS.TransactionFlags flags)
        {
            switch (code)
            {
                case 1:
                    {
                        // Rejects a parcel whose token is not this listener's descriptor before
                        // reading the receipt text and copy count.
                        data.EnforceInterface(descriptor);
                        string _arg0;
                        _arg0 = data.ReadString();
                        int _arg1;
                        _arg1 = data.ReadInt();
                        this.OnPrintCheck(_arg0, _arg1);
                        reply.WriteNoException();
                        data.WriteString(_arg0);
                        data.WriteInt(_arg1);
                        return true;
                    }
                case 2:
                    {
                        data.EnforceInterface(descriptor);
                        string _arg0;
                        _arg0 = data.ReadString();
                        this.OnTransactionCompleted(_arg0);
                        reply.WriteNoException();
                        data.WriteString(_arg0);
                        return true;
                    }
                case 3:
                    {
                        data.EnforceInterface(descriptor);
                        // This event has no arguments; only the token is checked.
                        this.OnReconciliationCompleted();
                        reply.WriteNoException();
                        return true;
                    }
                case 4:
                    {
                        data.EnforceInterface(descriptor);
                        int _arg0;
                        // The error code is read before the message, matching the write order in
                        // the proxy's OnTransactionError.
                        _arg0 = data.ReadInt();
                        string _arg1;
                        _arg1 = data.ReadString();
                        this.OnTransactionError(_arg0, _arg1);
                        reply.WriteNoException();
                        data.WriteInt(_arg0);
                        data.WriteString(_arg1);
                        return true;
                    }
                default:
                    {
                        if (code == InterfaceTransaction)
                        {
                            reply.WriteString(descriptor);
                            return true;
                        }
                        // Unknown codes fall back to the base Binder handling.
                        return base.OnTransact(code, data, reply, flags);
                    }
            }
        }
        
        /// <summary>
        /// Must stay equal to the case labels in OnTransact, since Proxy sends these values.
        /// </summary>
        internal const int TransactionOnPrintCheck = 1;
        internal const int TransactionOnTransactionCompleted = 2;
        internal const int TransactionOnReconciliationCompleted = 3;
        internal const int TransactionOnTransactionError = 4;

        /// <summary>
        /// Implemented by the concrete listener; called from OnTransact with the unpacked values.
        /// </summary>
        public abstract void OnPrintCheck(string check, int copies);
        public abstract void OnTransactionCompleted(string rrn);
        public abstract void OnReconciliationCompleted();
        public abstract void OnTransactionError(int errorCode, string error);

        /// <summary>
        /// Proxy.
        /// </summary>
        public class Proxy : Java.Lang.Object, IUposClientCallbackListener
        {
            /// <summary>
            /// Remote listener binder that receives the forwarded events.
            /// </summary>
            IBinder remote;
            
            public Proxy(IBinder remote)
            {
                this.remote = remote;
            }

            public IBinder AsBinder()
            {
                // Returns the remote binder, so forwarding this proxy passes on the original
                // listener.
                return this.remote;
            }

            public string GetInterfaceDescriptor()
            {
                return IUposClientCallbackListenerStub.descriptor;
            }

            public void OnPrintCheck(string check, int copies)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    // Token first, then the text and the copy count, in the order case 1 reads
                    // them.
                    _data.WriteInterfaceToken(IUposClientCallbackListenerStub.descriptor);
                    _data.WriteString(check);
                    _data.WriteInt(copies);
                    // Synchronous call: it returns only after the listener's handler has run.
                    this.remote.Transact(TransactionOnPrintCheck, _data, _reply, 0);
                    // Surfaces locally any exception recorded by the listener side.
                    _reply.ReadException();
                }
                finally
                {
                    // Releases the request parcel back to the pool.
                    _data.Recycle();
                }
            }
            
            public void OnTransactionCompleted(string rrn)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IUposClientCallbackListenerStub.descriptor);
                    _data.WriteString(rrn);
                    this.remote.Transact(TransactionOnTransactionCompleted, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _data.Recycle();
                }
            }
            
            public void OnReconciliationCompleted()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IUposClientCallbackListenerStub.descriptor);
                    // Sends only the token, since this event carries no data.
                    this.remote.Transact(TransactionOnReconciliationCompleted, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _data.Recycle();
                }
            }
            
            public void OnTransactionError(int errorCode, string error)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IUposClientCallbackListenerStub.descriptor);
                    // Code before message; swapping them would misread both on the receiving side.
                    _data.WriteInt(errorCode);
                    _data.WriteString(error);
                    this.remote.Transact(TransactionOnTransactionError, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _data.Recycle();
                }
            }
        }
    }
}
