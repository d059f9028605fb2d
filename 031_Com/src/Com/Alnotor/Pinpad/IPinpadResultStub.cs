/*
 * Exposes a payment outcome through Android Binder so it can be read from another process. The
 * abstract stub maps each transaction code to one getter and writes that getter's value into the
 * reply. The nested Proxy sends one transaction per getter call and reads the value back. Requests
 * carry only the interface token, and the proxy keeps no copies of values, so every getter call is
 * its own round trip. AsInterface chooses the local object or a new Proxy for a received binder.
 */
using System;
using Android.OS;
using Java.Interop;

namespace Com.Alnotor.Pinpad
{

    public abstract class IPinpadResultStub : Binder, global::Android.OS.IInterface, global::Java.Interop.IJavaPeerable, global::System.IDisposable, IPinpadResult
    {
        /// <summary>
        /// This token starts every proxy request, and each stub case checks it; it is also the
        /// reply to the platform's interface query.
        /// </summary>
        const string descriptor = "com.alnotor.Pinpad.IPinpadResult";

        /// <summary>
        /// Codes 1 to 12 pair each proxy getter with one OnTransact case; changing a number on one
        /// side only would return another field's value.
        /// </summary>
        internal const int TransactionGetIsSuccess = 1;
        internal const int TransactionGetErrorMessage = 2;
        internal const int TransactionGetAmount = 3;
        internal const int TransactionGetTransId = 4;
        internal const int TransactionGetTerminalId = 5;
        internal const int TransactionGetAid = 6;
        internal const int TransactionGetApplicationName = 7;

        internal const int TransactionGetCardHolder = 8;
        internal const int TransactionGetCard = 9;

        internal const int TransactionGetActionName = 10;

        internal const int TransactionGetDate = 11;
        internal const int TransactionGetReceiptNumber = 12;


        /// <summary>
        /// Implementations supply these getters; OnTransact calls them, on a binder thread when the
        /// caller is in another process.
        /// </summary>
        public abstract bool GetIsSuccess();

        public abstract string? GetErrorMessage();

        public abstract string? GetAmount();

        public abstract string? GetTransId();

        public abstract string? GetTerminalId();

        public abstract string? GetAid();
        public abstract string? GetApplicationName();
        public abstract string? GetCardHolder();

        public abstract string? GetCard();

        public abstract string? GetActionName();

        public abstract string? GetDate();

        public abstract string? GetReceiptNumber();
        /// <summary>
        /// Attaching under the descriptor lets QueryLocalInterface return this object when the
        /// caller and the result share a process.
        /// </summary>
        public IPinpadResultStub()
        {
            this.AttachInterface(this, descriptor);
        }

        /// <summary>
        /// Null stays null, and a local IPinpadResult is returned directly with no parceling. Any
        /// other binder gets a new Proxy, and nothing is cached between calls.
        /// </summary>
        public static IPinpadResult? AsInterface(IBinder? obj)
        {
            if ((obj == null))
            {
                return null;
            }
            var iin = obj.QueryLocalInterface(descriptor);
            if (((iin != null) && (iin is IPinpadResult)))
            {
                return ((IPinpadResult)(iin));
            }
            return new IPinpadResultStub.Proxy(obj);
        }

        /// <summary>
        /// AsBinder returns the stub itself, which is what WriteStrongBinder puts into a purchase
        /// or reversal reply.
        /// </summary>
        public IBinder AsBinder() => this;

        protected override bool OnTransact(int code, Parcel data, Parcel? reply, TransactionFlags flags)
        {
            switch (code)
            {
                default:
                    // Answers the platform's interface query with the descriptor; other unknown
                    // codes fall through to base.OnTransact.
                    if ((code == Binder.InterfaceTransaction))
                    {
                        
                        reply?.WriteString(descriptor);
                        return true;

                    }
                    break;
                case TransactionGetIsSuccess:
                    
                    // Requests carry nothing after the token, so each case checks it and calls its
                    // getter right away.
                    data.EnforceInterface(descriptor);
                    var isSuccess = this.GetIsSuccess();
                    reply?.WriteNoException();
                    // The flag is sent as an int, 1 for true and 0 for false; the proxy treats any
                    // nonzero value as true.
                    reply?.WriteInt((isSuccess)?1:0);
                    return true;
                
                case TransactionGetErrorMessage:
                    
                    
                    data.EnforceInterface(descriptor);
                    // WriteString encodes null distinctly, so a missing message reaches the proxy
                    // as null rather than as an empty string.
                    var errorMessage = this.GetErrorMessage();
                    reply?.WriteNoException();
                    reply?.WriteString(errorMessage);
                    return true;
                
                
                case TransactionGetAmount:
                    
                    data.EnforceInterface(descriptor);
                    var amount = this.GetAmount();
                    reply?.WriteNoException();
                    // The amount is passed through as the implementation's string; neither side
                    // parses or formats it.
                    reply?.WriteString(amount);
                    return true;
                
                case TransactionGetTransId:
                    
                    data.EnforceInterface(descriptor);
                    var transId = this.GetTransId();
                    // Every string case writes the exception header before the value, the same
                    // order in which the proxy reads them.
                    reply?.WriteNoException();
                    reply?.WriteString(transId);
                    return true;
                
                case TransactionGetTerminalId:
                    
                    data.EnforceInterface(descriptor);
                    var terminalId = this.GetTerminalId();
                    reply?.WriteNoException();
                    // Code 5 answers with the terminal id, null included, exactly as the
                    // implementation returns it.
                    reply?.WriteString(terminalId);
                    return true;
                
                case TransactionGetAid:
                    
                    data.EnforceInterface(descriptor);
                    var terminalType = this.GetAid();
                    reply?.WriteNoException();
                    reply?.WriteString(terminalType);
                    return true;
                
                case TransactionGetApplicationName:
                    
                    data.EnforceInterface(descriptor);
                    var applicationName = this.GetApplicationName();
                    reply?.WriteNoException();
                    reply?.WriteString(applicationName);
                    return true;
                
                case TransactionGetCardHolder:
                    
                    data.EnforceInterface(descriptor);
                    var cardHolder = this.GetCardHolder();
                    reply?.WriteNoException();
                    reply?.WriteString(cardHolder);
                    return true;
                
                case TransactionGetCard:
                    
                    data.EnforceInterface(descriptor);
                    // The card string is written unchanged, so whatever GetCard returns is what
                    // the calling process receives.
                    var card = this.GetCard();
                    reply?.WriteNoException();
                    reply?.WriteString(card);
                    return true;
                
                case TransactionGetActionName:
                    
                    data.EnforceInterface(descriptor);
                    var actionName = this.GetActionName();
                    reply?.WriteNoException();
                    reply?.WriteString(actionName);
                    return true;
                
                case TransactionGetDate:
                    
                    data.EnforceInterface(descriptor);
                    // The date travels as a string in the implementation's own format; no
                    // conversion happens on either side.
                    var date = this.GetDate();
                    reply?.WriteNoException();
                    reply?.WriteString(date);
                    return true;
                
                case TransactionGetReceiptNumber:
                    
                    data.EnforceInterface(descriptor);
                    var receiptNumber = this.GetReceiptNumber();
                    reply?.WriteNoException();
                    reply?.WriteString(receiptNumber);
                    return true;
                

            }
            // Reached only from the default label's break, for codes that match no case.
            return base.OnTransact(code, data, reply, flags);
        }

        /// <summary>
        /// Client side of the result. It holds only the remote binder and fetches each field on
        /// demand, so reading a value twice costs two transactions. A dead remote shows up only
        /// when a getter runs.
        /// </summary>
        public class Proxy : global::Java.Lang.Object, IPinpadResult
        {
            IBinder remote;
            public Proxy(IBinder remote)
            {
                this.remote = remote;
            }
            /// <summary>
            /// Returning the remote binder lets this proxy be passed on in another transaction as
            /// the same remote object.
            /// </summary>
            public IBinder AsBinder() => this.remote;

            public string GetInterfaceDescriptor() => descriptor;

            public bool GetIsSuccess()
            {
                var data = Parcel.Obtain();
                var reply = Parcel.Obtain();
                bool _result = default(bool);
                // Both parcels are recycled in finally, which returns them to the pool even if
                // Transact or ReadException throws.
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // Flags 0 make the call synchronous, so the reply is filled in when Transact
                    // returns.
                    this.remote.Transact(IPinpadResultStub.TransactionGetIsSuccess, data, reply, 0);
                    // The exception header has to be read first; it rethrows an error reported by
                    // the stub side before any value is read.
                    reply.ReadException();
                    // Decodes the stub's 1/0 int; any nonzero value counts as success.
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }

            public string? GetErrorMessage()
            {
                var dataParcel = Parcel.Obtain();
                var replyParcel = Parcel.Obtain();
                string? result = default(string);
                try
                {
                    dataParcel.WriteInterfaceToken(descriptor);
                    // Code 2 selects the error-message case; the reply holds the header and then
                    // the string.
                    this.remote.Transact(IPinpadResultStub.TransactionGetErrorMessage, dataParcel, replyParcel, 0);
                    replyParcel.ReadException();
                    // ReadString returns null when the stub wrote null, so callers must handle a
                    // missing message.
                    result = replyParcel.ReadString();
                }
                finally
                {
                    replyParcel.Recycle();
                    dataParcel.Recycle();
                }
                return result;
            }

            public string? GetAmount()
            {
                var data = Parcel.Obtain();
                var reply = Parcel.Obtain();
                string? result = default(string);
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // Code 3 pairs with the amount case in OnTransact.
                    this.remote.Transact(IPinpadResultStub.TransactionGetAmount, data, reply, 0);
                    reply.ReadException();
                    // The amount arrives as an unparsed string; any numeric conversion is up to
                    // the caller.
                    result = reply.ReadString();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            public string? GetTransId()
            {
                var data = Parcel.Obtain();
                var reply = Parcel.Obtain();
                string? result = default(string);
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    this.remote.Transact(IPinpadResultStub.TransactionGetTransId, data, reply, 0);
                    reply.ReadException();
                    // This may be null, since the stub writes the getter's nullable value
                    // unchanged.
                    result = reply.ReadString();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            public string? GetTerminalId()
            {
                var data = Parcel.Obtain();
                var reply = Parcel.Obtain();
                string? result = default(string);
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // Code 5 pairs with the terminal id case.
                    this.remote.Transact(IPinpadResultStub.TransactionGetTerminalId, data, reply, 0);
                    reply.ReadException();
                    result = reply.ReadString();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }
            public string? GetAid()
            {
                var data = Parcel.Obtain();
                var reply = Parcel.Obtain();
                string? result = default(string);
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // Code 6 pairs with the case that calls GetAid on the stub side.
                    this.remote.Transact(IPinpadResultStub.TransactionGetAid, data, reply, 0);
                    reply.ReadException();
                    result = reply.ReadString();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }
            public string? GetApplicationName()
            {
                var data = Parcel.Obtain();
                var reply = Parcel.Obtain();
                string? result = default(string);
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // Code 7 pairs with the application name case.
                    this.remote.Transact(IPinpadResultStub.TransactionGetApplicationName, data, reply, 0);
                    reply.ReadException();
                    result = reply.ReadString();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }
            public string? GetCardHolder()
            {
                var data = Parcel.Obtain();
                var reply = Parcel.Obtain();
                string? result = default(string);
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // Code 8 pairs with the card holder case; a null holder comes back as null.
                    this.remote.Transact(IPinpadResultStub.TransactionGetCardHolder, data, reply, 0);
                    reply.ReadException();
                    result = reply.ReadString();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            public string? GetCard()
            {
                var data = Parcel.Obtain();
                var reply = Parcel.Obtain();
                string? result = default(string);
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // Code 9 reads the card string exactly as the stub's GetCard returned it.
                    this.remote.Transact(IPinpadResultStub.TransactionGetCard, data, reply, 0);
                    reply.ReadException();
                    result = reply.ReadString();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            public string? GetActionName()
            {
                var data = Parcel.Obtain();
                var reply = Parcel.Obtain();
                string? result = default(string);
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // Code 10 pairs with the action name case.
                    this.remote.Transact(IPinpadResultStub.TransactionGetActionName, data, reply, 0);
                    reply.ReadException();
                    result = reply.ReadString();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            public string? GetDate()
            {
                var data = Parcel.Obtain();
                var reply = Parcel.Obtain();
                string? result = default(string);
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    this.remote.Transact(IPinpadResultStub.TransactionGetDate, data, reply, 0);
                    reply.ReadException();
                    // The date comes back as a plain string; parsing it is left to the caller.
                    result = reply.ReadString();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }
            public string? GetReceiptNumber()
            {
                var data = Parcel.Obtain();
                var reply = Parcel.Obtain();
                string? result = default(string);
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // Code 12, the highest in use, pairs with the receipt number case.
                    this.remote.Transact(IPinpadResultStub.TransactionGetReceiptNumber, data, reply, 0);
                    reply.ReadException();
                    result = reply.ReadString();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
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
