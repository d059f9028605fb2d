/*
 * Forwards every call of the IBarcodeInterface contract to a remote Binder object, turning a local
 * method call into a synchronous Android IPC transaction. The nested Proxy keeps only the IBinder
 * given to its constructor. Each method obtains a request and a reply Parcel, writes the interface
 * token and any argument, calls Transact with a method-specific code, rethrows any exception
 * recorded by the remote side, reads the typed result, and recycles both parcels in a finally
 * block. The codes, and the order of written and read values, form a wire contract with the
 * receiving stub, so both sides must change together. The proxy enforces no call order and no
 * argument range itself.
 */
using System;

using Android.OS;

namespace App.Torrador.Barcodetray
{
    public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable, IBarcodeInterface
    {
        public partial class Proxy : Java.Lang.Object, IBarcodeInterface
        {
            /// <summary>
            /// The remote end of every transaction. The constructor sets it once and nothing
            /// reassigns it, so a Proxy stays bound to one binder for its lifetime and shares it
            /// across all calls.
            /// </summary>
            private IBinder remote;
            /// <summary>
            /// Stores the binder without a null check. A null binder fails only later, at the first
            /// Transact made by any interface method, not here.
            /// </summary>
            public Proxy(IBinder remote)
            {
                this.remote = remote;
            }

            /// <summary>
            /// Hands out the wrapped binder itself, so a caller that needs the raw IPC object gets
            /// the same instance that all transactions go through.
            /// </summary>
            public IBinder AsBinder()
            {
                return remote;
            }

            /// <summary>
            /// Returns the enclosing stub's descriptor, the same value that every method writes as
            /// its interface token, so the two cannot drift apart within this class.
            /// </summary>
            public string GetInterfaceDescriptor()
            {
                return IBarcodeInterfaceStub.descriptor;
            }

            /**
             * device initialize
             */
            public int Open()
            {
                // Request and reply parcels come from the platform pool and must be returned with
                // Recycle. The finally block below does this even when Transact or ReadException
                // throws, and neither parcel is read after that point.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                // The zero start value only satisfies definite assignment. If any step in the try
                // throws, the exception propagates and this value is never returned.
                int _result = 0;
                try
                {
                    // The token must come first in the request, because the receiving side checks
                    // it against its own descriptor before reading any argument. A different
                    // string makes the service refuse the call.
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // Code 1 picks the operation in the stub's dispatch. Flag 0 means a
                    // synchronous call, so this line blocks until the service has filled the
                    // reply.
                    remote.Transact(1, _data, _reply, 0);
                    // The reply begins with an exception header. Reading it first rethrows any
                    // error the service recorded and moves the read position to the result;
                    // skipping it would make ReadInt return the header instead of the status.
                    _reply.ReadException();
                    // The service's int status is returned unchanged; this proxy attaches no
                    // meaning to its values.
                    _result = _reply.ReadInt();
                }
                finally
                {
                    // Both parcels return to the pool here whatever happened in the try block.
                    // Because the result was already copied into a local, recycling before the
                    // return is correct.
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * device close
             */
            public int Close()
            {
                // Same round trip as Open, differing only in the transaction code. Nothing here
                // checks whether Open was called earlier, so calling Close first is passed to the
                // service as is.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // Code 2 must match the stub's entry for this method. Since neither Open nor
                    // Close sends an argument, swapping their codes would not fail to parse; it
                    // would silently run the other operation.
                    remote.Transact(2, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * device state check
             * return : true (open)/false (not open)
             */
            public bool IsBarcodeOpened()
            {
                // Reads the open state back as an int and converts it, because booleans travel
                // over this wire as ints rather than as a separate type.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                // Keeps the raw wire value apart from the converted bool, so the conversion rule
                // stays in one visible line.
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(3, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    // Any nonzero value counts as true. A reply of 1 or of 2 both give true; only
                    // 0 gives false.
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * barcode recognition start
             */
            public int ScanStart()
            {
                // Sends no argument and passes the int status straight through. The proxy does not
                // consult IsBarcodeOpened or IsScanEnable first, so any precondition on device
                // state lies with the service.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // Code 4 is synchronous like the others; the call returns once the service has
                    // written its reply for the start request.
                    remote.Transact(4, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * barcode recognition stop
             */
            public int ScanStop()
            {
                // Mirror of ScanStart with code 5. The int status in the reply is returned
                // unchanged, and no local state records whether a scan is running.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(5, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * check barcode recognition ability
             */
            public bool IsScanEnable()
            {
                // Returns the service's current enable flag, decoded from an int reply by the same
                // nonzero rule as the other boolean getters.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(6, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    // With a reply of 0 this yields false, with 1 true; values other than 0 and 1
                    // are not rejected.
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set barcode recognition ability 
             */
            public void SetScanEnable(bool bEnable)
            {
                // Returns nothing, yet it still waits for the reply and reads its exception
                // header. A failure on the service side therefore surfaces here as an exception
                // instead of being lost.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // The bool is sent as 1 or 0 right after the token. For example,
                    // SetScanEnable(false) sends the token followed by the int 0, and the
                    // receiving side must read an int at that position.
                    _data.WriteInt(bEnable ? 1 : 0);
                    remote.Transact(7, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }


            /**
             * get a version of service(.apk) and device driver
             */
            public string GetVersionInfo()
            {
                // Returns whatever string the service writes. The null start value only satisfies
                // definite assignment; a null written by the service also comes back as null.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                string _result = null;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(8, _data, _reply, 0);
                    _reply.ReadException();
                    // The whole answer is one string, and any structure inside it is left to the
                    // caller to parse.
                    _result = _reply.ReadString();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set scan Timeout
             * nTimeout - Timeout range (sec) : 0.5 ~ 60
             */
            public bool SetScanTimeout(float nTimeout)
            {
                // The timeout crosses the wire as a 32-bit float with no range check here. A value
                // such as 0.2 or 120 reaches the service unchanged, and the returned bool is the
                // only result the caller gets back.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // The float directly follows the token. The service must read a float at this
                    // position, so changing the parameter type on only one side would misread the
                    // value.
                    _data.WriteFloat(nTimeout);
                    // Code 9 is the last literal code. The methods that follow use named constants
                    // from the enclosing stub, and those constants must keep the values the stub's
                    // dispatch expects.
                    remote.Transact(9, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * get scan Timeout
             */
            public float GetScanTimeout()
            {
                // Reads the timeout back in the same float form that SetScanTimeout sends, with no
                // conversion or rounding in between.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                float _result = 0.0f;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetScanTimeout, _data, _reply, 0);
                    _reply.ReadException();
                    // ReadFloat must match a float written by the service. An int in that slot
                    // would have its bits reinterpreted as a float rather than converted.
                    _result = _reply.ReadFloat();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }


            /**
             * get a barcode data receiving type(intent or IME)
             */
            public int GetRecvType()
            {
                // Returns the receiving-type code as a raw int. Nothing here maps it to named
                // values, so callers compare it against whatever codes the service uses.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetRecvType, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set a barcode data receiving type(intent or IME)
             */
            public void SetRecvType(int nRecvType)
            {
                // Sends the code with no validation and returns nothing. An out-of-range value is
                // not caught in this proxy; only an exception rethrown by ReadException would
                // report a rejection.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nRecvType);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetRecvType, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }

            /**
             * set received barcode's AIM ID insert/remove
             */
            public bool SetAIMIDUse(bool bAIMIDUse)
            {
                // Unlike SetScanEnable, this setter returns the service's answer. The flag goes
                // out as 1 or 0, and the int reply becomes a bool, so SetAIMIDUse(true) answered
                // with 0 yields false.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(bAIMIDUse ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetAIMIDUse, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * check the state of AIM ID used
             */
            public bool GetAIMIDUse()
            {
                // Read counterpart with no argument. The result follows the nonzero rule and
                // reflects whatever the service holds after earlier SetAIMIDUse calls.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetAIMIDUse, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * Prefix Control
             */
            public bool SetPrefix1(string strPrefix1)
            {
                // The prefix is written as a Parcel string after the token. The Parcel also
                // accepts null, which arrives on the other side as null.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteString(strPrefix1);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetPrefix1, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    // Nonzero gives true and 0 gives false, the same decoding used by every
                    // boolean reply in this class.
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * Prefix1 Control
             */
            public string GetPrefix1()
            {
                // Starts from an empty string only for definite assignment. The result is whatever
                // ReadString returns, so a null written by the service comes back as null, not as
                // the start value.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                string _result = "";
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetPrefix1, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadString();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * Prefix2 Control
             */
            public bool SetPrefix2(string strPrefix2)
            {
                // Same layout as SetPrefix1 but with its own constant. This proxy keeps the two
                // prefixes apart only by the transaction code it sends.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteString(strPrefix2);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetPrefix2, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * Prefix2 Control
             */
            public string GetPrefix2()
            {
                // Reads the second prefix. As with GetPrefix1, a null reply string is returned as
                // null despite the empty start value.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                string _result = "";
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetPrefix2, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadString();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * Suffix Control
             */
            public bool SetSuffix1(string strSuffix1)
            {
                // Suffix setters follow the prefix pattern: a string argument after the token, and
                // a bool decoded from the int reply.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteString(strSuffix1);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetSuffix1, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * Suffix1 Control
             */
            public string GetSuffix1()
            {
                // Returns the first suffix string exactly as read from the reply, including null
                // if the service wrote null.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                string _result = "";
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetSuffix1, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadString();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * Suffix2 Control
             */
            public bool SetSuffix2(string strPrefix2)
            {
                // Second suffix setter. The string follows the token, and TransactionSetSuffix2
                // selects which setting the service changes.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteString(strPrefix2);

                    remote.Transact(IBarcodeInterfaceStub.TransactionSetSuffix2, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * Suffix2 Control
             */
            public string GetSuffix2()
            {
                // Reads the second suffix. The start value is overwritten by ReadString whenever
                // the call completes without an exception.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                string _result = "";
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetSuffix2, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadString();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * enable/disable keyup event forced stop
             */
            public bool GetEnableKeyupStop()
            {
                // Reads the flag as an int decoded by the nonzero rule. It pairs with
                // SetEnableKeyupStop below, which sends the flag but returns no answer.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetEnableKeyupStop, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * enable/disable keyup event forced stop
             */
            public void SetEnableKeyupStop(bool bSetEnableKeyupStop)
            {
                // The setter still blocks for the reply, so that an exception recorded by the
                // service is rethrown here even though no value comes back.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // true is sent as 1 and false as 0, the form the service side must read for
                    // this code.
                    _data.WriteInt(bSetEnableKeyupStop ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetEnableKeyupStop, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }

            /**
             * get multi-scan ability enable/disable
             */
            public bool GetMultiScan()
            {
                // Returns the multi-scan flag, decoded from the int reply; a reply of 0 gives
                // false, and any other value gives true.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetMultiScan, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set multi-scan ability enable/disable 
             */
            public void SetMultiScan(bool bEnable)
            {
                // Sends the flag as 1 or 0 and waits for the reply only to surface errors. The new
                // state can be confirmed afterwards with GetMultiScan.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(bEnable ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetMultiScan, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }

            /**
             * get a notification of scan success 
             */
            public int GetScanSuccessNoti()
            {
                // Returns the notification setting as a raw int without splitting it into separate
                // types. Interpreting the value is left to the caller.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetScanSuccessNoti, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set a notification of scan success 
             * nNoti: Notification all types 
             */
            public void SetScanSuccessNoti(int nNoti)
            {
                // The int passes through unchanged; no combining or validation of notification
                // types happens in this proxy.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nNoti);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetScanSuccessNoti, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }

            /**
             * get a notification of scan fail 
             */
            public int GetScanFailNoti()
            {
                // Same shape as GetScanSuccessNoti but with the fail constant, so the success and
                // fail settings are read independently.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetScanFailNoti, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set a notification of scan fail 
             * nNoti: Notification all types 
             */
            public void SetScanFailNoti(int nNoti)
            {
                // Sends the fail-notification value as is. A value accepted here says nothing
                // about whether the service applies it.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nNoti);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetScanFailNoti, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }

            /**
             * get Sound Volume
             */
            public int GetSoundVolume()
            {
                // Returns the volume as stored by the service, with no scaling between the wire
                // value and the returned int.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetSoundVolume, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set Sound Volume 
             * nVol: sound volume (Range : 0 ~ 15) 
             */
            public void SetSoundVolume(int volume)
            {
                // No clamping happens here. A volume of 20 or of -1 is written as given, and only
                // the service decides what to do with it.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // The volume is the only argument and directly follows the token, matching the
                    // single int the service must read.
                    _data.WriteInt(volume);

                    remote.Transact(IBarcodeInterfaceStub.TransactionSetSoundVolume, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }

            /**
             * get a barcode data transmission delay function type
             */
            public int GetDelayMode()
            {
                // Returns the delay mode code as a raw int read from the reply.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetDelayMode, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set a barcode data transmission delay function type
             */
            public void SetDelayMode(int nMode)
            {
                // Writes the mode code unchanged. How the mode relates to the custom and reported
                // delay times is handled by the service, not by this proxy.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nMode);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetDelayMode, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }

            /**
             * get custom delay time
             */
            public int GetCustomDelayTime()
            {
                // Reads back the custom delay time as an int, in whatever unit the service uses;
                // nothing is converted here.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetCustomDelayTime, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set custom delay time
             */
            public void SetCustomDelayTime(int nDelayTime)
            {
                // Sends the custom delay time without a range check. A negative or very large int
                // reaches the service unchanged.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nDelayTime);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetCustomDelayTime, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }

            /**
             * get delay time
             */
            public int GetDelayTime()
            {
                // Only read here: of the three delay calls, the mode and the custom time are the
                // ones this proxy can write, and this value is taken from the service as is.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetDelayTime, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * get intent name
             * */
            public string GetIntentName()
            {
                // Returns the intent name string from the reply. A null written by the service
                // stays null, so callers should check before using it.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                string _result = null;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetIntentName, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadString();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set inetnt name
             */
            public void SetIntentName(string IntentName)
            {
                // Writes the name string after the token and returns nothing. Whether null or an
                // unusual name is accepted shows only as an exception from ReadException.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteString(IntentName);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetIntentName, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }

            /**
             * get barcode data
             * */
            public string GetIntentBarcodeData()
            {
                // Fetches the barcode data string held by the service. Each call is a fresh
                // synchronous transaction; nothing is cached in the proxy.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                string _result = null;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetIntentBarcodeData, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadString();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set barcode data
             */
            public void SetIntentBarcodeData(string BarcodeData)
            {
                // Pushes a data string to the service. Together with the getter above, the service
                // is the single store both directions go through.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteString(BarcodeData);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetIntentBarcodeData, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }

            /**
             * get symbol data
             * */
            public string GetIntentSymData()
            {
                // Returns the symbol data as the service wrote it into the reply, as a string with
                // no conversion.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                string _result = null;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetIntentSymData, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadString();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set symbol data
             * */
            public void SetIntentSymData(string SymData)
            {
                // Writes the symbol data string and waits for the reply only to surface errors.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteString(SymData);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetIntentSymData, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }

            /**
             * get symbol data by string type
             * */
            public string GetIntentSymDataByString()
            {
                // String-form variant of the symbol data getter, reached through its own
                // transaction constant rather than by converting GetIntentSymData here.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                string _result = null;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetIntentSymDataByString, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadString();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set symbol data by string type
             * */
            public void SetIntentSymDataByString(string SymData)
            {
                // Sends the string-form symbol data with its own constant, so it reaches a
                // different entry in the service's dispatch from SetIntentSymData.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteString(SymData);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetIntentSymDataByString, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }

            /**
             * get a barcode decoding character set
             * return value : [ 0:7-bit(euc-kr, utf-8)  1:8 bit(euc-kr)  2:8 bit(utf-8)  3:ERROR]
             */
            public string GetDecodingCharset()
            {
                // Reads the charset setting as a string from the reply. No parsing or mapping to
                // numbers happens here, so the caller receives the text exactly as sent.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                string _result = null;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetDecodingCharset, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadString();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set a barcode decoding character set
             * [ "7-bit"  "8-bit euc-kr"  "8-bit utf-8" ]
             */
            public bool SetDecodingCharset(string strCharset)
            {
                // The charset name is passed through unchanged. Matching its spelling against the
                // names the service knows happens on the service side, and the int reply becomes
                // the returned bool.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteString(strCharset);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetDecodingCharset, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set to convert a letter case
             */
            public bool SetLetterCase(int letter_case)
            {
                // Sends the case setting as an int and decodes the int reply by the nonzero rule,
                // so a reply of 0 yields false.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(letter_case);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetLetterCase, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * get a letter case setting
             * UPPER - Case convert
             * LOWER - Case convert                
             * BY_BARCODE - Auto Detection
             * NONE - Off
             */
            public int GetLetterCase()
            {
                // Returns the stored case setting as a raw int. Callers compare it with the same
                // codes they pass to SetLetterCase.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetLetterCase, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set receiving direction control of URL barcode
             *
             */
            public bool SetURLDirection(bool bEnable)
            {
                // The flag goes out as 1 or 0, and the service's int reply becomes the returned
                // bool.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(bEnable ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetURLDirection, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * get receiving direction control setting of URL barcode
             *
             */
            public bool GetURLDirection()
            {
                // Reads the URL direction flag back. Any nonzero reply is reported as true.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetURLDirection, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set a floating scan button enable
             */
            public bool SetFloatingScanButtonEnable(bool bEnable)
            {
                // Sends the floating-button flag as 1 or 0 and returns the decoded reply, so the
                // caller learns the service's answer in the same call.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(bEnable ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetFloatingScanButtonEnable, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * get a floating scan button enable
             */
            public bool GetFloatingScanButtonEnable()
            {
                // Returns the current floating-button state decoded from the reply. It needs no
                // prior setter call, because the value comes from the service.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionGetFloatingScanButtonEnable, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /**
             * set modify character enable
             */
            public bool SetModifyCharacterEnable(bool bModifiy)
            {
                // Final setter, with the same shape as the other boolean setters: the flag is
                // written as 1 or 0 after the token, and the reply int is decoded by the nonzero
                // rule before both parcels are recycled.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                int _resultInt = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(bModifiy ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSetModifyCharacterEnable, _data, _reply, 0);
                    _reply.ReadException();
                    _resultInt = _reply.ReadInt();
                    _result = _resultInt != 0 ? true : false;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
        }
    }
}
