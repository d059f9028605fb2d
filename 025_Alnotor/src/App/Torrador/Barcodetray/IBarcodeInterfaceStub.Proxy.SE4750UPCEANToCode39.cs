/*
 * Client side of a Binder interface for barcode scanner settings: each method of the nested Proxy
 * turns one C# call into one synchronous transaction on `remote` and converts the reply back into
 * a C# value. Every method follows the same fixed order: obtain request and reply parcels, write
 * the `descriptor` interface token, write at most one int argument, call Transact with a
 * transaction code from IBarcodeInterfaceStub, call ReadException, read one int, and recycle both
 * parcels in a finally block. Booleans travel as the ints 1 and 0, and any nonzero reply int is
 * read back as true. The methods share only the `remote` and `descriptor` members, and the proxy
 * itself imposes no order between calls.
 */
using System;
using Android.OS;
using Java.Interop;
using Android.Runtime;

namespace App.Torrador.Barcodetray
{
    public abstract partial class IBarcodeInterfaceStub : Binder, global::Android.OS.IInterface, IBarcodeInterface
    {
        public partial class Proxy : Java.Lang.Object, IBarcodeInterface
        {
            /// <summary>
            /// Encodes the flag as 1 for true and 0 for false under the UPC-E1 check-digit
            /// transaction code; the returned bool is the remote side's reply int tested against
            /// zero, so a reply of 1 or 7 gives true and 0 gives false.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_TransmitUPCE1CheckDigit(bool bTransmitUPCE1CheckDigit)
            {
                // The request and reply parcels are taken from Parcel's shared pool rather than
                // constructed, which is why each one must be handed back through Recycle exactly
                // once when the call is over.
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                // Placeholder only: the return is reached only after the try has assigned the
                // reply value, because any exception inside the try leaves the method before the
                // return.
                bool __rval = default(bool);
                try {
                    // The token has to be written first, since the receiving side checks it before
                    // reading any argument; parcel contents are read back in the order written, so
                    // the layout here is token then one int.
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(bTransmitUPCE1CheckDigit ? 1 : 0);
                    // Flags 0 makes this a blocking two-way call: Transact returns only after the
                    // remote side has filled _reply, so reading the reply straight afterwards is
                    // valid.
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_TransmitUPCE1CheckDigit, _data, _reply, 0);
                    // ReadException consumes the status header at the start of the reply and
                    // rethrows an exception the remote side reported; it must precede ReadInt, or
                    // the header would be taken as the result.
                    _reply.ReadException();
                    // Copies the result out before the finally runs, because a recycled parcel
                    // must not be read again.
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    // The reply is recycled before the request; both calls run whether Transact
                    // and the reads succeed or throw, so the pool gets both parcels back on every
                    // path.
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// The preamble value is written unchanged as a single int with no range check on this
            /// side, so passing 2 puts exactly 2 after the token; whether the value is accepted is
            /// decided remotely and reported through the bool result.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_UPCA_Preamble(int nUPCAPreamble)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nUPCAPreamble);
                    // Each setting has its own transaction code constant on the stub, which is
                    // what lets the receiving side dispatch the call; a setter and its matching
                    // getter use different codes.
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_UPCA_Preamble, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Same request layout as the UPC-A preamble setter, differing only in the transaction
            /// code; a negative argument such as -1 is sent as is.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_UPCE_Preamble(int nUPCEPreamble)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nUPCEPreamble);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_UPCE_Preamble, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Writes the UPC-E1 preamble as a raw int under its own code; the bool that comes back
            /// is nonzero-means-true, like every setter in this class.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_UPCE1_Preamble(int nUPCE1Preamble)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nUPCE1Preamble);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_UPCE1_Preamble, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// The conversion switch is sent as 1 or 0; since only the low int is written, passing
            /// false and true in two successive calls sends 0 then 1, with no caching on this side.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_ConvertUPCEToA(bool bConvertUPCEToA)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(bConvertUPCEToA ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_ConvertUPCEToA, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Mirrors the UPC-E conversion setter with the UPC-E1 code; no state is kept in the
            /// proxy, so each call reaches the remote side even when the value is unchanged.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_ConvertUPCE1ToA(bool bConvertUPCE1ToA)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(bConvertUPCE1ToA ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_ConvertUPCE1ToA, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Sends the extend flag for EAN-8/JAN-8 as 1 or 0; the result is whatever bool the
            /// remote side writes back after its exception header.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_EAN8_JAN8_Extend(bool bExtend)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(bExtend ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_EAN8_JAN8_Extend, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// The format is passed through as an int without mapping, so the caller is responsible
            /// for using a value the remote side understands.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_BooklandISBNFormat(int nFormat)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nFormat);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_BooklandISBNFormat, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Boolean setter for the coupon extended-code option: true becomes 1 in the request,
            /// and a reply int of 0 becomes false.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_UCC_Coupon_Extended_Code(bool bUCCCouponExtendedCode)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(bUCCCouponExtendedCode ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_UCC_Coupon_Extended_Code, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// The coupon report mode travels as a plain int, written right after the interface
            /// token and read back remotely in that same order.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_UCC_Coupon_Report(int nCouponReport)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nCouponReport);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_UCC_Coupon_Report, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// The parameter is named enable; true writes 1, false writes 0, and the transaction
            /// code selects the 8-digit check-digit setting.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_8_CheckDigit(bool enable)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(enable ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_8_CheckDigit, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Same encoding as the 8-digit check-digit setter; only the transaction code differs,
            /// so swapping the constant would silently change a different setting.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_13_CheckDigit(bool enable)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(enable ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_13_CheckDigit, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Getters write only the token, so the request carries no arguments; the reply after
            /// its exception header holds one int that is returned unchanged, e.g. a reply of 3
            /// returns 3.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_Supplementals()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                int __rval = default(int);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    // Nothing follows the token in the request, so the receiving side must not
                    // read an argument for this code.
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_Supplementals, _data, _reply, 0);
                    _reply.ReadException();
                    // No conversion or validation is applied to the int that comes back.
                    __rval = _reply.ReadInt();

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Int getter for supplemental redundancy; returns the reply int as is, with no default
            /// substituted if the remote value is zero.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_SupplementalsRedundancy()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                int __rval = default(int);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_SupplementalsRedundancy, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = _reply.ReadInt();

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Returns the AIM ID format setting as the raw reply int; interpreting the number is
            /// left to the caller.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_Supplemental_AIM_ID_Format()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                int __rval = default(int);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_Supplemental_AIM_ID_Format, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = _reply.ReadInt();

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Boolean getter: the reply int is compared with zero, so 0 gives false and 1 or any
            /// other nonzero value gives true.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_TransmitUPCACheckDigit()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_TransmitUPCACheckDigit, _data, _reply, 0);
                    _reply.ReadException();
                    // Reading an int rather than a byte matches how the setters encode flags,
                    // keeping both directions on one 4-byte slot.
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Reads the UPC-E check-digit transmit flag; a remote exception surfaces from
            /// ReadException instead of returning false.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_TransmitUPCECheckDigit()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_TransmitUPCECheckDigit, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Reads back what the UPC-E1 check-digit setter at the top of this class sends, using
            /// its own getter code.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_TransmitUPCE1CheckDigit()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_TransmitUPCE1CheckDigit, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Returns the UPC-A preamble as the int the remote side holds, the counterpart of the
            /// int written by the matching setter.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_UPCA_Preamble()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                int __rval = default(int);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_UPCA_Preamble, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = _reply.ReadInt();

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Getter for the UPC-E preamble; because the proxy keeps nothing, each call costs a
            /// full round trip to the remote side.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_UPCE_Preamble()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                int __rval = default(int);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_UPCE_Preamble, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = _reply.ReadInt();

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Getter for the UPC-E1 preamble, returning the reply int unchanged.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_UPCE1_Preamble()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                int __rval = default(int);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_UPCE1_Preamble, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = _reply.ReadInt();

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Reads the UPC-E to UPC-A conversion flag as nonzero-means-true.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_ConvertUPCEToA()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_ConvertUPCEToA, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Reads the UPC-E1 conversion flag; same request and reply shape as the UPC-E one,
            /// separated only by the code.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_ConvertUPCE1ToA()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_ConvertUPCE1ToA, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Returns the EAN-8/JAN-8 extend flag; a reply int of 1 gives true.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_EAN8_JAN8_Extend()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_EAN8_JAN8_Extend, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Returns the Bookland ISBN format as a raw int, matching the int accepted by the
            /// setter with the same name.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_BooklandISBNFormat()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                int __rval = default(int);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_BooklandISBNFormat, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = _reply.ReadInt();

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Boolean getter for the coupon extended-code option.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_UCC_Coupon_Extended_Code()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_UCC_Coupon_Extended_Code, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Int getter for the coupon report mode; the value is not mapped to any enum here.
            /// </summary>
            public int SE4750_GetUPC_EAN_JAN_UCC_Coupon_Report()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                int __rval = default(int);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_UCC_Coupon_Report, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = _reply.ReadInt();

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Reads the 8-digit check-digit flag set by the enable-style setter above.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_8_CheckDigit()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_8_CheckDigit, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Reads the 13-digit check-digit flag; 0 from the remote side gives false.
            /// </summary>
            public bool SE4750_GetUPC_EAN_JAN_13_CheckDigit()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_13_CheckDigit, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Sends the first Code 128 length as one int; no relation between the first and second
            /// lengths is enforced here, since each call sends its own value alone.
            /// </summary>
            public bool SE4750_SetCode128Length1(int nLength)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode128Length1, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Sends the second Code 128 length under its own code; setting the two lengths needs
            /// two separate round trips.
            /// </summary>
            public bool SE4750_SetCode128Length2(int nLength)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode128Length2, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// The concatenation mode is written as an int under the code with the same spelling as
            /// the method name; the method and constant names must stay in step.
            /// </summary>
            public bool SE4750_SetISBTConcatencation(int nConcatenation)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nConcatenation);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetISBTConcatencation, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// The table-check flag is sent as 1 or 0, and the bool returned is the remote reply
            /// tested against zero.
            /// </summary>
            public bool SE4750_SetCheckISBTTable(bool bCheck)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(bCheck ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCheckISBTTable, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Writes the redundancy count as a raw int; a value like 0 or a negative number is
            /// forwarded without checks.
            /// </summary>
            public bool SE4750_SetISBTConcatenationRedundancy(int nRedundancy)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nRedundancy);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetISBTConcatenationRedundancy, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Returns the first Code 128 length as the reply int, the counterpart of the
            /// first-length setter.
            /// </summary>
            public int SE4750_GetCode128Length1()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                int __rval = default(int);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode128Length1, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = _reply.ReadInt();

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Returns the second Code 128 length; reading both lengths takes two independent
            /// transactions.
            /// </summary>
            public int SE4750_GetCode128Length2()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                int __rval = default(int);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode128Length2, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = _reply.ReadInt();

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Int getter for the concatenation mode, spelled like its setter.
            /// </summary>
            public int SE4750_GetISBTConcatencation()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                int __rval = default(int);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetISBTConcatencation, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = _reply.ReadInt();

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Reads the table-check flag as nonzero-means-true.
            /// </summary>
            public bool SE4750_GetCheckISBTTable()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCheckISBTTable, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Returns the concatenation redundancy count exactly as the remote side replies.
            /// </summary>
            public int SE4750_GetISBTConcatenationRedundancy()
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                int __rval = default(int);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetISBTConcatenationRedundancy, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = _reply.ReadInt();

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Sends the Code 39 to Code 32 conversion switch as 1 or 0.
            /// </summary>
            public bool SE4750_SetCode39ConvertCode39ToCode32(bool bSet)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(bSet ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode39ConvertCode39ToCode32, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Sends the Code 32 prefix flag; as with every setter here, the proxy does not check
            /// whether the conversion switch is on first.
            /// </summary>
            public bool SE4750_SetCode39ConvertCode32Prefix(bool bSet)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(bSet ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode39ConvertCode32Prefix, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// First Code 39 length, written as a raw int after the token.
            /// </summary>
            public bool SE4750_SetCode39Length1(int nLength)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode39Length1, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Second Code 39 length under its own transaction code.
            /// </summary>
            public bool SE4750_SetCode39Length2(int nLength)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode39Length2, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }

            /// <summary>
            /// Sends the Code 39 check-digit verification flag as 1 or 0 and returns the remote
            /// reply as a bool; like every method here it recycles both parcels even when Transact
            /// or ReadException throws.
            /// </summary>
            public bool SE4750_SetCode39CheckDigitVerification(bool bCheckDigit)
            {
                var _data = Parcel.Obtain();
                var _reply = Parcel.Obtain();
                bool __rval = default(bool);
                try {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(bCheckDigit ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode39CheckDigitVerification, _data, _reply, 0);
                    _reply.ReadException();
                    __rval = (_reply.ReadInt() != 0);

                } finally {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return __rval;
            }
        }
    }
}
