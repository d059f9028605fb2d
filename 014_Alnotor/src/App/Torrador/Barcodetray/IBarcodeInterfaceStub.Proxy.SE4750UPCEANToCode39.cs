/*
 * Client-side Binder marshalling for the barcode interface: each method of the nested Proxy turns
 * one call into a single synchronous transaction on the shared remote binder and turns the reply
 * back into a C# value. Every method follows the same order: it obtains a request and a reply
 * Parcel, writes the interface token from IBarcodeInterfaceStub.descriptor, writes at most one int
 * argument, calls remote.Transact with that method's own transaction constant, calls
 * ReadException, then reads one int. Booleans travel as ints both ways: true is sent as 1, and any
 * nonzero reply reads as true. Both parcels are recycled in a finally block, so a remote exception
 * still returns them to the pool before it propagates.
 */
namespace App.Torrador.Barcodetray
{
    using Android.OS;

    public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable, IBarcodeInterface
    {
        public partial class Proxy : Java.Lang.Object, IBarcodeInterface, Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable
        {


            /// <summary>
            /// Sends bTransmitUPCE1CheckDigit to the remote side and returns its answer, with true
            /// meaning the reply int was nonzero. The matching getter,
            /// SE4750_GetUPC_EAN_JAN_TransmitUPCE1CheckDigit, uses a separate transaction constant,
            /// so this call's return value only reports the remote's answer and is not read back
            /// from the getter.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_TransmitUPCE1CheckDigit(bool bTransmitUPCE1CheckDigit)
            {
                // Parcel.Obtain hands out pooled parcels. Each one must go back through Recycle
                // exactly once, which is why both are released in the finally block rather than
                // after the return value is computed.
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                // This false is never returned on failure. If Transact or ReadException throws,
                // the finally block runs and the exception leaves the method, so the initializer
                // only satisfies C# definite assignment.
                bool _result = false;
                try
                {
                    // The interface token is written first, in the Binder convention, so the
                    // receiving side can check that the request is meant for this descriptor
                    // before it reads the argument that follows.
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // Parcels have no bool write here, so the flag is encoded as an int: true
                    // becomes 1 and false becomes 0, which gives a request body of the token
                    // followed by one int.
                    _data.WriteInt(bTransmitUPCE1CheckDigit ? (1) : (0));
                    // A flags value of 0 makes this a two-way synchronous call: Transact blocks
                    // the calling thread until the remote has filled _reply. Calling it on the UI
                    // thread therefore waits for the remote side.
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_TransmitUPCE1CheckDigit, _data, _reply, (Android.OS.TransactionFlags)0);
                    // The reply begins with a status header written by the remote side, and
                    // ReadException rethrows a remote failure as a local exception. It must come
                    // before ReadInt. On success that header is the int 0, so if this line were
                    // skipped, ReadInt would read the header and every call would return false.
                    _reply.ReadException();
                    // Any nonzero int counts as success. A reply of 1 gives true, a reply of 5
                    // also gives true, and only 0 gives false.
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    // By this point _result already holds a plain bool, so nothing is read from
                    // either parcel after they are recycled. Recycling the reply and then the
                    // request leaves neither parcel in use past this block.
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// nUPCAPreamble is forwarded unchanged as one int, with no range check on this side.
            /// Whether a value such as 0, 2 or -1 is accepted is decided remotely and comes back
            /// only as the bool result.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_UPCA_Preamble(int nUPCAPreamble)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nUPCAPreamble);
                    // The transaction constant is the only thing that tells this request apart
                    // from the UPCE and UPCE1 preamble setters. All three send the same body of
                    // token plus one int, so pairing a method with the wrong constant would change
                    // a different setting without any error.
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_UPCA_Preamble, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Uses the same marshalling as the UPCA preamble setter, but with its own constant. A
            /// caller that sets all three preambles makes three separate blocking round trips, each
            /// of which can return false or throw independently.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_UPCE_Preamble(int nUPCEPreamble)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nUPCEPreamble);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_UPCE_Preamble, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    // False here means the remote replied 0 after a normal status header. A remote
                    // exception never reaches this line, because ReadException has already thrown.
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// nUPCE1Preamble travels as a raw int, just like the other two preamble setters. A
            /// successful return only says the remote side answered nonzero; it does not echo back
            /// the value that was sent.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_UPCE1_Preamble(int nUPCE1Preamble)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nUPCE1Preamble);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_UPCE1_Preamble, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// bConvertUPCEToA is encoded as 1 or 0. For example, passing false writes 0, and the
            /// method still returns true if the remote side acknowledges with any nonzero int.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_ConvertUPCEToA(bool bConvertUPCEToA)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(bConvertUPCEToA ? (1) : (0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_ConvertUPCEToA, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    // The bool returned here is the remote's acknowledgement, not the new state of
                    // the setting. Reading the state back requires
                    // SE4750_GetUPC_EAN_JAN_ConvertUPCEToA, which is a second transaction.
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Follows the same bool-to-int encoding as SE4750_SetUPC_EAN_JAN_ConvertUPCEToA, with
            /// a distinct transaction constant. Setting both conversions means two calls, and this
            /// code applies no order between them.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_ConvertUPCE1ToA(bool bConvertUPCE1ToA)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(bConvertUPCE1ToA ? (1) : (0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_ConvertUPCE1ToA, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// bExtend is sent as 1 or 0. If the remote process has died, the failure comes out of
            /// Transact or ReadException rather than as a false return, because _result is only
            /// assigned after both succeed.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_EAN8_JAN8_Extend(bool bExtend)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(bExtend ? (1) : (0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_EAN8_JAN8_Extend, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// nFormat is passed through as an int without validation. Its meaning and its accepted
            /// values are defined entirely on the remote side, and a rejected value shows up only
            /// as a false return or a remote exception.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_BooklandISBNFormat(int nFormat)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nFormat);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_BooklandISBNFormat, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Same shape as the other bool setters: one int flag in, one int acknowledgement out,
            /// and the acknowledgement collapsed to true whenever it is nonzero.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_UCC_Coupon_Extended_Code(bool bUCCCouponExtendedCode)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(bUCCCouponExtendedCode ? (1) : (0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_UCC_Coupon_Extended_Code, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// nCouponReport is an int, while SE4750_SetUPC_EAN_JAN_UCC_Coupon_Extended_Code just
            /// above takes a bool. A maintainer changing either signature must keep the int written
            /// here and the int the remote side reads in step.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_UCC_Coupon_Report(int nCouponReport)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nCouponReport);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_UCC_Coupon_Report, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// The parameter named enable is encoded as 1 or 0. This method and
            /// SE4750_SetUPC_EAN_JAN_13_CheckDigit send identical bodies and differ only in their
            /// transaction constant.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_8_CheckDigit(bool enable)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(enable ? (1) : (0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_8_CheckDigit, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Twin of SE4750_SetUPC_EAN_JAN_8_CheckDigit with its own constant. For example,
            /// enable = true writes 1, and a reply of 0 makes the method return false even though
            /// no exception was raised.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_13_CheckDigit(bool enable)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(enable ? (1) : (0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_13_CheckDigit, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Getters write no argument, so the request parcel carries only the interface token.
            /// The int the remote side writes after the status header is returned as is, with no
            /// mapping or range check.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_Supplementals()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                // The 0 initializer is not a fallback value: on any failure the exception
                // propagates out of the method and this value is never returned.
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_Supplementals, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    // The remote's int is returned unchanged. A reply of 3 returns 3 and a reply
                    // of -1 returns -1; any interpretation is left to the caller.
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Same token-only request as SE4750_GetUPC_EAN_JAN_Supplementals, distinguished only
            /// by its transaction constant, and it returns the raw reply int.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_SupplementalsRedundancy()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_SupplementalsRedundancy, _data, _reply, (Android.OS.TransactionFlags)0);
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

            /// <summary>
            /// Returns the raw int from the reply. No enumeration is applied, so a value outside
            /// whatever range the caller expects passes through untouched.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_Supplemental_AIM_ID_Format()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_Supplemental_AIM_ID_Format, _data, _reply, (Android.OS.TransactionFlags)0);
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

            /// <summary>
            /// A bool getter: it sends only the token and converts the single reply int with a
            /// nonzero test, so a reply of 2 reads as true just as a reply of 1 does.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_TransmitUPCACheckDigit()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_TransmitUPCACheckDigit, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Identical to the UPCA check-digit getter apart from its transaction constant, so the
            /// two can only be told apart by that constant.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_TransmitUPCECheckDigit()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_TransmitUPCECheckDigit, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads the state that SE4750_SetUPC_EAN_JAN_TransmitUPCE1CheckDigit sends. The two
            /// calls are independent transactions, so another caller of the same remote can change
            /// the value between a set and a get.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_TransmitUPCE1CheckDigit()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_TransmitUPCE1CheckDigit, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Preamble getters return the int exactly as written by the remote side. Unlike the
            /// preamble setters, whose result is a bool acknowledgement, this value is the setting
            /// itself.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_UPCA_Preamble()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_UPCA_Preamble, _data, _reply, (Android.OS.TransactionFlags)0);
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

            /// <summary>
            /// Same pattern as the UPCA preamble getter, with the UPCE constant and the raw int
            /// returned.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_UPCE_Preamble()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_UPCE_Preamble, _data, _reply, (Android.OS.TransactionFlags)0);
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

            /// <summary>
            /// Same pattern for UPCE1. If the remote side writes no int after the status header,
            /// ReadInt returns whatever the parcel yields at that point rather than throwing a
            /// specific error here.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_UPCE1_Preamble()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_UPCE1_Preamble, _data, _reply, (Android.OS.TransactionFlags)0);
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

            /// <summary>
            /// Reads the conversion flag as a nonzero test on the reply. It pairs with
            /// SE4750_SetUPC_EAN_JAN_ConvertUPCEToA, which sends the same flag as 1 or 0.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_ConvertUPCEToA()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_ConvertUPCEToA, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Same conversion as the UPCE getter above, with its own constant.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_ConvertUPCE1ToA()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_ConvertUPCE1ToA, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Returns true for any nonzero reply, matching the 1/0 encoding
            /// SE4750_SetUPC_EAN_JAN_EAN8_JAN8_Extend uses when sending bExtend.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_EAN8_JAN8_Extend()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_EAN8_JAN8_Extend, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Returns the format as an int, the same type SE4750_SetUPC_EAN_JAN_BooklandISBNFormat
            /// sends as nFormat. No mapping between the two is done on this side.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_BooklandISBNFormat()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_BooklandISBNFormat, _data, _reply, (Android.OS.TransactionFlags)0);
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

            /// <summary>
            /// A bool getter built from a token-only request and a nonzero test on the reply int.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_UCC_Coupon_Extended_Code()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_UCC_Coupon_Extended_Code, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads the coupon report setting, the value its setter takes.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_UCC_Coupon_Report()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_UCC_Coupon_Report, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    // The reply int is returned without conversion, unlike the bool getters around
                    // it, because the coupon report setting is carried as an int in both
                    // directions.
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Sends only the token and returns true for any nonzero reply. Its constant is the one
            /// thing that separates it from SE4750_GetUPC_EAN_JAN_13_CheckDigit.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_8_CheckDigit()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_8_CheckDigit, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Twin of SE4750_GetUPC_EAN_JAN_8_CheckDigit, reading the 13 variant through its own
            /// transaction constant.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_13_CheckDigit()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_13_CheckDigit, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// nLength is sent as one int. Length1 and Length2 are set by separate transactions, so
            /// setting both takes two blocking round trips, and true from the first says nothing
            /// about the second.
            /// </summary>
            public bool SE4750_SetCode128Length1(int nLength)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode128Length1, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    // A false result means the remote side answered 0 for this length. This side
                    // performs no check of its own, so a negative nLength is still sent as
                    // written.
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Second half of the Code128 length pair, with the same int-in, bool-out shape as
            /// SE4750_SetCode128Length1. This code enforces no ordering or relation between the two
            /// lengths.
            /// </summary>
            public bool SE4750_SetCode128Length2(int nLength)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode128Length2, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// nConcatenation is sent unchanged as an int. The method name and its transaction
            /// constant keep the spelling Concatencation, so both must be used as they stand.
            /// </summary>
            public bool SE4750_SetISBTConcatencation(int nConcatenation)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nConcatenation);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetISBTConcatencation, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// bCheck is encoded as 1 or 0. The return value is the remote's acknowledgement, not a
            /// read-back of the table-check state.
            /// </summary>
            public bool SE4750_SetCheckISBTTable(bool bCheck)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(bCheck ? (1) : (0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCheckISBTTable, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// nRedundancy travels as a raw int. It is a different setting from
            /// SE4750_SetISBTConcatencation, so the two are sent and acknowledged separately.
            /// </summary>
            public bool SE4750_SetISBTConcatenationRedundancy(int nRedundancy)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nRedundancy);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetISBTConcatenationRedundancy, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Returns the first Code128 length exactly as the remote writes it. With
            /// SE4750_GetCode128Length2 it takes two transactions to read both lengths, and the
            /// pair is not read atomically.
            /// </summary>
            public int SE4750_GetCode128Length1()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode128Length1, _data, _reply, (Android.OS.TransactionFlags)0);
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

            /// <summary>
            /// Reads the second Code128 length as a raw int through its own constant.
            /// </summary>
            public int SE4750_GetCode128Length2()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode128Length2, _data, _reply, (Android.OS.TransactionFlags)0);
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

            /// <summary>
            /// Returns the int sent back for the ISBT concatenation setting, using the same
            /// Concatencation spelling as its setter.
            /// </summary>
            public int SE4750_GetISBTConcatencation()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetISBTConcatencation, _data, _reply, (Android.OS.TransactionFlags)0);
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

            /// <summary>
            /// A bool getter: the reply int is tested against 0, mirroring the 1/0 encoding used by
            /// SE4750_SetCheckISBTTable.
            /// </summary>
            public bool SE4750_GetCheckISBTTable()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCheckISBTTable, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Returns the redundancy value as a raw int, matching the int
            /// SE4750_SetISBTConcatenationRedundancy sends.
            /// </summary>
            public int SE4750_GetISBTConcatenationRedundancy()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetISBTConcatenationRedundancy, _data, _reply, (Android.OS.TransactionFlags)0);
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

            /// <summary>
            /// bSet is encoded as 1 or 0. This conversion and the prefix setting below are separate
            /// transactions, and this code places no order between them.
            /// </summary>
            public bool SE4750_SetCode39ConvertCode39ToCode32(bool bSet)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(bSet ? (1) : (0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode39ConvertCode39ToCode32, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Sends its own bSet flag under a different constant from
            /// SE4750_SetCode39ConvertCode39ToCode32. Enabling the prefix through this call does
            /// not by itself send any request for the conversion.
            /// </summary>
            public bool SE4750_SetCode39ConvertCode32Prefix(bool bSet)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(bSet ? (1) : (0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode39ConvertCode32Prefix, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// nLength is sent as one int with no validation. Its pair, SE4750_SetCode39Length2, is
            /// a separate round trip that can succeed or fail on its own.
            /// </summary>
            public bool SE4750_SetCode39Length1(int nLength)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode39Length1, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Same int-in, bool-out shape as SE4750_SetCode39Length1. For example, if the remote
            /// replies 0, the method returns false with no exception, so callers must check the
            /// result.
            /// </summary>
            public bool SE4750_SetCode39Length2(int nLength)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode39Length2, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Sends bCheckDigit as 1 or 0 under its own constant and returns true for any nonzero
            /// acknowledgement. As with every method here, a remote exception is rethrown after
            /// both parcels have been recycled.
            /// </summary>
            public bool SE4750_SetCode39CheckDigitVerification(bool bCheckDigit)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(bCheckDigit ? (1) : (0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode39CheckDigitVerification, _data, _reply, (Android.OS.TransactionFlags)0);
                    _reply.ReadException();
                    _result = (0 != _reply.ReadInt());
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
