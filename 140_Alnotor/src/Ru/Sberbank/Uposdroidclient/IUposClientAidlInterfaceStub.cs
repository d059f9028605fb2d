/*
 * Android binder plumbing for the payment client interface, with a server-side stub and a
 * client-side Proxy. The Proxy writes the interface token and the arguments into a Parcel and
 * sends a numbered transaction. OnTransact on the receiving stub checks the token, reads the
 * arguments in the same order and calls the matching abstract method, which a subclass implements.
 * The transaction numbers and the write/read order of each argument must stay identical on both
 * sides, or calls land on the wrong method or misread their data.
 */
using System;

using Android.OS;

namespace Ru.Sberbank.Uposdroidclient
{
    /// <summary>
    /// Local-side IPC implementation stub class.
    /// </summary>
    public abstract class IUposClientAidlInterfaceStub : Binder, IInterface, IUposClientAidlInterface
    {
        /// <summary>
        /// Sent as the interface token with every call and checked on receipt; AttachInterface and
        /// QueryLocalInterface also use it to find a local implementation.
        /// </summary>
        private const string descriptor = "ru.sberbank.uposdroidclient.IUposClientAidlInterface";

        /// <summary>
        /// Incoming transactions with this code are answered with the descriptor instead of a
        /// method call.
        /// </summary>
        private const int InterfaceTransaction = 1598968902;

        /// <summary>
        /// Construct the stub at attach it to the interface.
        /// </summary>
        public IUposClientAidlInterfaceStub()
        {
            // Registering this object under the descriptor lets AsInterface return it directly
            // when the binder lives in the same process.
            this.AttachInterface(this, descriptor);
        }

        /// <summary>
        /// Cast an IBinder object into an UposClientAidlInterface interface,
        /// generating a proxy if needed.
        /// </summary>
        public static IUposClientAidlInterface AsInterface(IBinder obj)
        {
            // A null binder yields a null interface rather than a proxy around nothing.
            if (obj == null)
                return null;
            // A local object attached under this descriptor is returned as is, so in-process calls
            // skip parceling.
            IInterface iin = obj.QueryLocalInterface(descriptor);
            if (((iin != null) && (iin is IUposClientAidlInterface)))
                return ((IUposClientAidlInterface)iin);
            // Any other binder is treated as remote and wrapped, so every call becomes a Parcel
            // transaction.
            return new Proxy(obj);
        }

        public IBinder AsBinder()
        {
            return this;
        }

        /// <summary>
        /// Dispatches on the transaction number written by Proxy; cases 1 to 6 match the
        /// Transaction constants below.
        /// </summary>
        protected override bool OnTransact(int code, Parcel data, Parcel reply, Android.OS.TransactionFlags flags)
        {
            switch (code)
            {
                case 1:
                    {
                        // Throws if the caller's interface token does not match the descriptor, so
                        // a parcel meant for another interface is rejected before any argument is
                        // read.
                        data.EnforceInterface(descriptor);
                        string _arg0;
                        _arg0 = data.ReadString();
                        string _arg1;
                        _arg1 = data.ReadString();
                        bool _arg2;
                        // Booleans travel as an int, 1 or 0; any non-zero value is read as true.
                        _arg2 = (0 != data.ReadInt());
                        this.StartPayment(_arg0, _arg1, _arg2);
                        // Pairs with ReadException in the proxy: it tells the caller the call
                        // finished without a remote exception.
                        reply.WriteNoException();
                        data.WriteString(_arg0);
                        data.WriteString(_arg1);
                        data.WriteInt((_arg2 ? 1 : 0));
                        return true;
                    }
                case 2:
                    {
                        data.EnforceInterface(descriptor);
                        string _arg0;
                        _arg0 = data.ReadString();
                        string _arg1;
                        _arg1 = data.ReadString();
                        bool _arg2;
                        _arg2 = (0 != data.ReadInt());
                        string _arg3;
                        _arg3 = data.ReadString();
                        this.StartRefund(_arg0, _arg1, _arg2, _arg3);
                        reply.WriteNoException();
                        data.WriteString(_arg0);
                        data.WriteString(_arg1);
                        data.WriteInt((_arg2 ? 1 : 0));
                        data.WriteString(_arg3);
                        return true;
                    }
                case 3:
                    {
                        data.EnforceInterface(descriptor);
                        bool _arg0;
                        _arg0 = (0 != data.ReadInt());
                        this.StartReconciliation(_arg0);
                        reply.WriteNoException();
                        data.WriteInt((_arg0 ? 1 : 0));
                        return true;
                    }
                case 4:
                    {
                        data.EnforceInterface(descriptor);
                        bool _arg0;
                        _arg0 = (0 != data.ReadInt());
                        this.PrintCompleted(_arg0);
                        reply.WriteNoException();
                        data.WriteInt((_arg0 ? 1 : 0));
                        return true;
                    }
                case 5:
                    {
                        data.EnforceInterface(descriptor);
                        IUposClientCallbackListener _arg0;
                        // The listener arrives as a binder and is turned into a local object or a
                        // proxy; a null binder becomes a null listener.
                        _arg0 = IUposClientCallbackListenerStub.AsInterface(data.ReadStrongBinder());
                        this.RegisterUposClientCallbackListener(_arg0);
                        reply.WriteNoException();
                        data.WriteStrongBinder(((_arg0 != null) ? _arg0.AsBinder() : null));
                        return true;
                    }
                case 6:
                    {
                        data.EnforceInterface(descriptor);
                        IUposClientCallbackListener _arg0;
                        _arg0 = IUposClientCallbackListenerStub.AsInterface(data.ReadStrongBinder());
                        this.UnregisterUposClientCallbackListener(_arg0);
                        reply.WriteNoException();
                        data.WriteStrongBinder(((_arg0 != null) ? _arg0.AsBinder() : null));
                        return true;
                    }
                default:
                    {
                        // Codes outside 1 to 6 are checked against the descriptor query;
                        // everything else goes to the base Binder handling.
                        if (code == InterfaceTransaction)
                        {
                            reply.WriteString(descriptor);
                            return true;
                        }
                        return base.OnTransact(code, data, reply, flags);
                    }
            }
        }
        
        /// <summary>
        /// Shared by Proxy when sending and must equal the case labels in OnTransact.
        /// </summary>
        internal const int TransactionStartPayment = 1;
        internal const int TransactionStartRefund = 2;
        internal const int TransactionStartReconciliation = 3;
        internal const int TransactionPrintCompleted = 4;
        internal const int TransactionRegisterUposClientCallbackListener = 5;
        internal const int TransactionUnregisterUposClientCallbackListener = 6;
        
        /// <summary>
        /// Implemented by the concrete service; OnTransact calls these with the unpacked arguments.
        /// </summary>
        public abstract void StartPayment(string amount, string currencyCode, bool paperState);
        public abstract void StartRefund(string amount, string currencyCode, bool paperState, string rrn);
        public abstract void StartReconciliation(bool paperState);
        public abstract void PrintCompleted(bool isFinished);
        public abstract void RegisterUposClientCallbackListener(IUposClientCallbackListener uposClientCallbackListener);
        public abstract void UnregisterUposClientCallbackListener(IUposClientCallbackListener uposClientCallbackListener);

        /// <summary>
        /// Proxy.
        /// </summary>
        public class Proxy : Java.Lang.Object, IUposClientAidlInterface
        {
            /// <summary>
            /// Binder of the remote side; every call is forwarded to it as a transaction.
            /// </summary>
            IBinder remote;
            
            public Proxy(IBinder remote)
            {
                this.remote = remote;
            }

            public IBinder AsBinder()
            {
                // Returns the wrapped remote binder, so passing this proxy through another call
                // sends the original binder onward.
                return this.remote;
            }

            public string GetInterfaceDescriptor()
            {
                return IUposClientAidlInterfaceStub.descriptor;
            }

            public void StartPayment(string amount, string currencyCode, bool paperState)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    // Written first because EnforceInterface on the receiving side expects the
                    // token before any argument.
                    _data.WriteInterfaceToken(IUposClientAidlInterfaceStub.descriptor);
                    _data.WriteString(amount);
                    _data.WriteString(currencyCode);
                    // Encodes the flag as 1 or 0 to match the int read on the stub side.
                    _data.WriteInt((paperState ? 1 : 0));
                    // Flags 0 makes this a synchronous call that waits for the remote OnTransact
                    // to return.
                    this.remote.Transact(TransactionStartPayment, _data, _reply, 0);
                    // Rethrows locally any exception the remote side recorded in the reply.
                    _reply.ReadException();
                }
                finally
                {
                    // Returns the request parcel to the pool; it must not be touched afterwards.
                    _data.Recycle();
                }
            }
            
            public void StartRefund(string amount, string currencyCode, bool paperState, string rrn)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IUposClientAidlInterfaceStub.descriptor);
                    _data.WriteString(amount);
                    _data.WriteString(currencyCode);
                    _data.WriteInt((paperState ? 1 : 0));
                    // The refund id goes last, after the flag, matching the read order in case 2.
                    _data.WriteString(rrn);
                    this.remote.Transact(TransactionStartRefund, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _data.Recycle();
                }
            }
            
            public void StartReconciliation(bool paperState)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IUposClientAidlInterfaceStub.descriptor);
                    // Reconciliation sends only the flag after the token.
                    _data.WriteInt((paperState ? 1 : 0));
                    this.remote.Transact(TransactionStartReconciliation, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _data.Recycle();
                }
            }
            
            public void PrintCompleted(bool isFinished)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IUposClientAidlInterfaceStub.descriptor);
                    // The completion flag travels as 1 or 0, like the other booleans.
                    _data.WriteInt((isFinished ? 1 : 0));
                    this.remote.Transact(TransactionPrintCompleted, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _data.Recycle();
                }
            }

            public void RegisterUposClientCallbackListener(IUposClientCallbackListener uposClientCallbackListener)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IUposClientAidlInterfaceStub.descriptor);
                    // Sends the listener's binder so the other side can call back into it; a null
                    // listener is sent as a null binder.
                    _data.WriteStrongBinder(((uposClientCallbackListener != null) ? uposClientCallbackListener.AsBinder() : null));
                    this.remote.Transact(TransactionRegisterUposClientCallbackListener, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _data.Recycle();
                }
            }

            public void UnregisterUposClientCallbackListener(IUposClientCallbackListener uposClientCallbackListener)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IUposClientAidlInterfaceStub.descriptor);
                    // Unregistering sends the same binder form as registering, so the receiving
                    // side can match it against a registered listener.
                    _data.WriteStrongBinder(((uposClientCallbackListener != null) ? uposClientCallbackListener.AsBinder() : null));
                    this.remote.Transact(TransactionUnregisterUposClientCallbackListener, _data, _reply, 0);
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
