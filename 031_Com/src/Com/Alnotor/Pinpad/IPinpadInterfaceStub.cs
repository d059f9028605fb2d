/*
 * Carries IPinpadInterface calls over Android Binder. The abstract stub's OnTransact checks the
 * interface token, reads the arguments, calls the implementation and writes the reply, while the
 * nested Proxy packs each call into a parcel for a remote binder. AsInterface picks between a
 * local object and a Proxy, so callers see one interface either way. Purchase and PaymentReversal
 * results travel as binder objects wrapped by IPinpadResultStub.
 */
using System;
using Android.OS;
using Java.Interop;

namespace Com.Alnotor.Pinpad
{
    public abstract class IPinpadInterfaceStub : Binder, global::Android.OS.IInterface, global::Java.Interop.IJavaPeerable, global::System.IDisposable, IPinpadInterface
    {
        /// <summary>
        /// Interface token: each proxy request starts with it and each numbered stub case checks
        /// it, so both sides must use this exact string.
        /// </summary>
        const string descriptor = "com.alnotor.Pinpad.IPinpadInterface";

        /// <summary>
        /// Each code must map to the same method on stub and proxy; any other code except the
        /// interface query goes to the base Binder handler.
        /// </summary>
        internal const int TransactionInit = 1;
        internal const int TransactionActivateTerminal = 2;
        internal const int TransactionPurchase = 3;
        internal const int TransactionPaymentReversal = 4;

        public abstract void Init();

        public abstract void ActivateTerminal(string? address);

        public abstract IPinpadResult? Purchase(string amount);

        public abstract IPinpadResult PaymentReversal(string transId, string amount);

        public IPinpadInterfaceStub()
        {
            // Registering under the descriptor lets QueryLocalInterface return this object
            // in-process instead of a proxy.
            this.AttachInterface(this, descriptor);
        }

        /// <summary>
        /// A null binder gives null; a binder with a local IPinpadInterface is used directly,
        /// skipping parcels; any other binder is wrapped in a new Proxy.
        /// </summary>
        public static IPinpadInterface? AsInterface(IBinder? obj)
        {
            if ((obj == null))
            {
                return null;
            }
            var iin = obj.QueryLocalInterface(descriptor);
            if (((iin != null) && (iin is IPinpadInterface)))
            {
                return ((IPinpadInterface)(iin));
            }
            return new IPinpadInterfaceStub.Proxy(obj);
        }

        public IBinder AsBinder() => this;

        protected override bool OnTransact(int code, Parcel data, Parcel? reply, TransactionFlags flags)
        {
            switch (code)
            {
                default:
                    // The platform's interface query is answered with the descriptor; other
                    // unknown codes break out to base.OnTransact.
                    if ((code == Binder.InterfaceTransaction))
                    {
                        reply?.WriteString(descriptor);
                        return true;
                    }
                    break;
                case TransactionInit:
                    // EnforceInterface consumes the token and throws on a mismatch, so arguments
                    // are read only after it.
                    data.EnforceInterface(descriptor);
                    this.Init();
                    // Reply may be null for one-way calls, hence the ?. calls; the no-exception
                    // header is what the proxy's ReadException consumes.
                    reply?.WriteNoException();
                    return true;
                case TransactionActivateTerminal:
                    data.EnforceInterface(descriptor);
                    string? address = default(string);
                    address = data.ReadString();
                    this.ActivateTerminal(address);
                    reply?.WriteNoException();
                    data.WriteString(address);
                    return true;
                case TransactionPurchase:
                    data.EnforceInterface(descriptor);
                    string amount = null!;
                    // The ! only silences the nullable warning; a null amount sent by the caller
                    // still reaches Purchase.
                    amount = data.ReadString()!;
                    var result = this.Purchase(amount);
                    reply?.WriteNoException();
                    // A null result goes out as a null binder, which IPinpadResultStub.AsInterface
                    // on the caller side turns back into null.
                    reply?.WriteStrongBinder((result != null) ? ((global::Android.OS.IInterface)result).AsBinder() : null);
                    data.WriteString(amount);
                    return true;
                case TransactionPaymentReversal:
                    data.EnforceInterface(descriptor);
                    string? transId = default(string);
                    // The read order must match the proxy's write order, transId then amount, or
                    // the two strings swap.
                    transId = data.ReadString();
                    string? amount_ = default(string);
                    amount_ = data.ReadString();
                    var result_ = this.PaymentReversal(transId!, amount_!);
                    reply?.WriteNoException();
                    reply?.WriteStrongBinder((result_ != null) ? ((global::Android.OS.IInterface)result_).AsBinder() : null);
                    data.WriteString(transId);
                    data.WriteString(amount_);
                    return true;
            }
            return base.OnTransact(code, data, reply, flags);
        }

        /// <summary>
        /// Client side: each call writes the token and arguments, sends a blocking transaction
        /// (flags 0) and reads the exception header before any value.
        /// </summary>
        public class Proxy : global::Java.Lang.Object, IPinpadInterface
        {
            IBinder remote;
            public Proxy(IBinder remote)
            {
                this.remote = remote;
            }
            public IBinder AsBinder() => this.remote;

            public string GetInterfaceDescriptor() => descriptor;

            public void Init()
            {
                var data = Parcel.Obtain();
                var reply = Parcel.Obtain();
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    this.remote.Transact(IPinpadInterfaceStub.TransactionInit, data, reply, 0);
                    // Rethrows an exception reported by the remote side; on success it only
                    // consumes the header.
                    reply.ReadException();
                }
                finally
                {
                    data.Recycle();
                }
            }

            public void ActivateTerminal(string? address)
            {
                var data = Parcel.Obtain();
                var reply = Parcel.Obtain();
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteString(address);
                    this.remote.Transact(IPinpadInterfaceStub.TransactionActivateTerminal, data, reply, 0);
                    reply.ReadException();
                }
                finally
                {
                    data.Recycle();
                }
            }

            public IPinpadResult? Purchase(string amount)
            {
                var data = Parcel.Obtain();
                var reply = Parcel.Obtain();
                IPinpadResult? result = default(IPinpadResult);
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteString(amount);
                    this.remote.Transact(IPinpadInterfaceStub.TransactionPurchase, data, reply, 0);
                    reply.ReadException();
                    // A result from the same process is used as is; a remote one becomes a result
                    // proxy whose getters each make their own transaction.
                    result = IPinpadResultStub.AsInterface(reply.ReadStrongBinder());
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            public IPinpadResult PaymentReversal(string transId, string amount)
            {
                var data = Parcel.Obtain();
                var reply = Parcel.Obtain();
                IPinpadResult? result = default(IPinpadResult);
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteString(transId);
                    data.WriteString(amount);
                    this.remote.Transact(IPinpadInterfaceStub.TransactionPaymentReversal, data, reply, 0);
                    reply.ReadException();
                    result = IPinpadResultStub.AsInterface(reply.ReadStrongBinder());
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result!;
            }

            /// <summary>
            /// Explicit IJavaPeerable members forward to the Java.Lang.Object base implementation.
            /// </summary>
            int IJavaPeerable.JniIdentityHashCode => base.JniIdentityHashCode;

            JniObjectReference IJavaPeerable.PeerReference => base.PeerReference;

            void IJavaPeerable.UnregisterFromRuntime()
            {
                base.UnregisterFromRuntime();
            }
        }
    }
}
