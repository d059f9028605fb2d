/*
 * Forwards scanner configuration calls to a remote service over Android Binder, one method per
 * transaction code. The calls cover Matrix 2 of 5 and MSI length and check-digit options, 1D
 * inversion, linear security level, module reset, code ID transmission, scan mode settings,
 * multiple-barcode options, and aiming and center-decoding settings. Every method runs the same
 * sequence: obtain request and reply parcels, write the interface descriptor token, write at most
 * one argument as an int, and call Transact synchronously on the remote binder. It then rethrows
 * any exception the service wrote, reads at most one int result, and recycles both parcels in a
 * finally block. Setters encode booleans as 1 or 0, and bool getters treat any nonzero reply as
 * true. The methods touch no state besides the remote binder and the descriptor, so they need no
 * particular call order among themselves.
 */
using System;
using Android.OS;
using Java.Lang;

namespace App.Torrador.Barcodetray
{
    public abstract partial class IBarcodeInterfaceStub : Binder, IInterface, IDisposable, IBarcodeInterface
    {
        public partial class Proxy : Java.Lang.Object, IBarcodeInterface
        {
            /// <summary>
            /// Reads an int setting from the service and takes no argument. The raw int from the
            /// reply is returned unchanged, so any range check is left to the caller.
            /// </summary>
            public int SE965_GetISBT128ConcatenationRedundancy()
            {
                // Parcel.Obtain takes a parcel from Android's shared pool instead of allocating
                // one. Each obtained parcel must be recycled exactly once, and the finally block
                // below does that even when Transact or ReadException throws.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                // This initial 0 is never handed back on a failure path, because any exception
                // inside the try skips the return statement once the finally block has run. On
                // success it is always overwritten by the reply value.
                int _result = 0;
                try
                {
                    // The descriptor token has to come first in the request, because the receiving
                    // side of this Binder pattern checks it before reading any arguments. A
                    // request without the matching descriptor is not accepted as this interface.
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // Flags of zero make this a two-way, blocking call rather than a one-way one.
                    // The calling thread waits here until the service has filled the reply parcel,
                    // so a slow service stalls the caller for that long.
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetISBT128ConcatenationRedundancy, _data, _reply, (TransactionFlags)0);
                    // The reply starts with an exception header. ReadException consumes it and
                    // rethrows if the service reported a failure. It must run before ReadInt, or
                    // the header would be misread as the result.
                    _reply.ReadException();
                    // The value is copied into a local before the finally block, because once the
                    // reply parcel is recycled its contents belong to the pool and may be reused.
                    _result = _reply.ReadInt();
                }
                finally
                {
                    // Both parcels return to the pool here, and neither may be read or written
                    // afterwards, including by code added below this block.
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Sends one int length and returns the service's answer as a bool. No range check
            /// happens on this side, so an nLength of 10 travels as the int 10 and a negative value
            /// passes through as well.
            /// </summary>
            public bool SE965_SetMatrix2of5Length1(int nLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // Arguments follow the token in exactly the order the service reads them. With
                    // a single argument the layout is the token, then this int.
                    _data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetMatrix2of5Length1, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    // Any nonzero reply counts as success. A service answer of 1 or -1 both give
                    // true, and only 0 gives false.
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Same request layout as SE965_SetMatrix2of5Length1. On the wire, only the transaction
            /// constant tells the two calls apart.
            /// </summary>
            public bool SE965_SetMatrix2of5Length2(int nLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetMatrix2of5Length2, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// The flag is not written as a Parcel boolean but as an int, so the request holds the
            /// token followed by one int.
            /// </summary>
            public bool SE965_SetMatrix2of5Redundancy(bool bRedundancy)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // True becomes 1 and false becomes 0, and these are the only two values this
                    // proxy ever sends for the flag.
                    _data.WriteInt((bRedundancy ? 1 : 0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetMatrix2of5Redundancy, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Request is the token followed by 1 or 0 for bCheckDigit. The reply is the exception
            /// header followed by an int that is read as success when nonzero.
            /// </summary>
            public bool SE965_SetMatrix2of5CheckDigit(bool bCheckDigit)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt((bCheckDigit ? 1 : 0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetMatrix2of5CheckDigit, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// bTransmit is encoded the same way as the other flags, so passing true reaches the
            /// service as the int 1.
            /// </summary>
            public bool SE965_SetMatrix2of5TransmitCheckDigit(bool bTransmit)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt((bTransmit ? 1 : 0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetMatrix2of5TransmitCheckDigit, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Getter with no argument, so the request carries only the descriptor token. The reply
            /// int is returned as is, and a reply of 0 is a genuine value, since failures arrive as
            /// exceptions from ReadException instead.
            /// </summary>
            public int SE965_GetMatrix2of5ILength1()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetMatrix2of5ILength1, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    // No conversion is applied, so negative values from the service come back
                    // unchanged.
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
            /// Each call makes a fresh round trip. Nothing set through SE965_SetMatrix2of5Length2
            /// is cached on this side, so the value reflects whatever the service holds at call
            /// time.
            /// </summary>
            public int SE965_GetMatrix2of5Length2()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetMatrix2of5Length2, _data, _reply, (TransactionFlags)0);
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
            /// Bool getter. Unlike the int getters, it collapses the reply int to true or false, so
            /// the exact value the service sent is lost.
            /// </summary>
            public bool SE965_GetMatrix2of5Redundancy()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetMatrix2of5Redundancy, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Each call obtains its own pair of parcels, so concurrent calls from several threads
            /// never share request or reply buffers inside this proxy.
            /// </summary>
            public bool SE965_GetMatrix2of5CheckDigit()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetMatrix2of5CheckDigit, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads back the transmit-check-digit flag. A reply of 1 returns true and 0 returns
            /// false.
            /// </summary>
            public bool SE965_GetMatrix2of5TransmitCheckDigit()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetMatrix2of5TransmitCheckDigit, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Same layout as the Matrix 2 of 5 length setters but a separate transaction code.
            /// nLength is written unchanged, so 4 goes over as 4.
            /// </summary>
            public bool SE965_SetMSILength1(int nLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetMSILength1, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Like SE965_SetMSILength1, differing only in the transaction constant sent to the
            /// remote binder.
            /// </summary>
            public bool SE965_SetMSILength2(int nLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetMSILength2, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// The bChecked flag travels as 1 or 0, like every other bool argument in this proxy.
            /// </summary>
            public bool SE965_SetMSICheckDigit(bool bChecked)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt((bChecked ? 1 : 0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetMSICheckDigit, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// bTranslate is the flag sent by this call, encoded as 1 for true and 0 for false
            /// before Transact.
            /// </summary>
            public bool SE965_SetMSITransmitCheckDigit(bool bTranslate)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt((bTranslate ? 1 : 0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetMSITransmitCheckDigit, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// nAlgorithm is sent as a raw int. This proxy gives it no meaning and does not limit
            /// it to any set of values, so validation, if any, happens in the service.
            /// </summary>
            public bool SE965_SetMSICheckDigitAlgorithm(int nAlgorithm)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nAlgorithm);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetMSICheckDigitAlgorithm, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Returns the int from the reply directly. The proxy adds no default, clamping or
            /// mapping of its own.
            /// </summary>
            public int SE965_GetMSILength1()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetMSILength1, _data, _reply, (TransactionFlags)0);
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

            public int SE965_GetMSILength2()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetMSILength2, _data, _reply, (TransactionFlags)0);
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
            /// The nonzero test here means a service answer of 2 would also come back as true.
            /// </summary>
            public bool SE965_GetMSICheckDigit()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetMSICheckDigit, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Bool getter with the same shape as SE965_GetMSICheckDigit, using a different
            /// transaction constant.
            /// </summary>
            public bool SE965_GetMSITransmitCheckDigit()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetMSITransmitCheckDigit, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// The algorithm comes back in the same raw int form in which
            /// SE965_SetMSICheckDigitAlgorithm sends it. No mapping is applied in either direction.
            /// </summary>
            public int SE965_GetMSICheckDigitAlgorithm()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetMSICheckDigitAlgorithm, _data, _reply, (TransactionFlags)0);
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
            /// bInverse is written as 1 or 0. The bool result reports the service's answer, not the
            /// value that was sent.
            /// </summary>
            public bool SE965_SetInverse1D(bool bInverse)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt((bInverse ? 1 : 0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetInverse1D, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads back the inverse flag. As with the other bool getters, the exact int from the
            /// service is reduced to true or false.
            /// </summary>
            public bool SE965_GetInverse1D()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetInverse1D, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// nLevel is passed through as a raw int. The proxy does not check it against any
            /// minimum or maximum.
            /// </summary>
            public bool SE965_SetLinearSecurityLevel(int nLevel)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nLevel);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetLinearSecurityLevel, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Returns the level exactly as the service reports it, with no translation.
            /// </summary>
            public int SE965_GetLinearSecurityLevel()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetLinearSecurityLevel, _data, _reply, (TransactionFlags)0);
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
            /// The only method in this set with no result. It still waits for the reply and calls
            /// ReadException, so a failure reported by the service surfaces as an exception instead
            /// of being dropped. No int is read, because this call has no result to read.
            /// </summary>
            public void SE965_ResetModule()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_ResetModule, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }

            /// <summary>
            /// id is passed through unchanged, and the proxy attaches no meaning to its value.
            /// </summary>
            public bool SE965_SetTransmitCodeID(int id)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(id);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetTransmitCodeID, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Returns the int last reported by the service for this setting, read fresh on every
            /// call.
            /// </summary>
            public int SE965_GetTransmitCodeID()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetTransmitCodeID, _data, _reply, (TransactionFlags)0);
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
            /// status is sent as an int and is not derived from a bool, so values other than 0 and
            /// 1 pass through untouched.
            /// </summary>
            public bool SE965_SetAdaptiveScanning(int status)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(status);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetAdaptiveScanning, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Returns the int form of the status rather than a bool, matching the int argument of
            /// SE965_SetAdaptiveScanning.
            /// </summary>
            public int SE965_GetAdaptiveScanning()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetAdaptiveScanning, _data, _reply, (TransactionFlags)0);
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
            /// angle is written as a plain int. No unit or range conversion happens here.
            /// </summary>
            public bool SE965_SetScanAngle(int angle)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(angle);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetScanAngle, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Returns the angle as the raw int from the reply.
            /// </summary>
            public int SE965_GetScanAngle()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetScanAngle, _data, _reply, (TransactionFlags)0);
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
            /// Like SE965_SetAdaptiveScanning, this takes an int status rather than a bool, so the
            /// full int value reaches the service.
            /// </summary>
            public bool SE965_SetContinuousScan(int status)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(status);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_SetContinuousScan, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Returns the int status unchanged. Callers comparing it against a flag must handle
            /// any value the service may send.
            /// </summary>
            public int SE965_GetContinuousScan()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE965_GetContinuousScan, _data, _reply, (TransactionFlags)0);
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
            /// The SE4500 methods use the same remote binder and descriptor as the SE965 ones. Only
            /// their transaction constants set them apart.
            /// </summary>
            public bool SE4500_GetMultipleBarcodeScan()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4500_GetMultipleBarcodeScan, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// bEnable becomes 1 or 0 in the request, and the reply int becomes the bool result by
            /// the nonzero test.
            /// </summary>
            public bool SE4500_SetMultipleBarcodeScan(bool bEnable)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt((bEnable ? 1 : 0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4500_SetMultipleBarcodeScan, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Returns the range as a raw int with no conversion.
            /// </summary>
            public int SE4500_GetMultipleBarcodeScanRange()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4500_GetMultipleBarcodeScanRange, _data, _reply, (TransactionFlags)0);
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
            /// range is written unchanged, so the value the caller passes is exactly what the
            /// service receives.
            /// </summary>
            public bool SE4500_SetMultipleBarcodeScanRange(int range)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(range);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4500_SetMultipleBarcodeScanRange, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Bool getter. The service's int reply is reduced to true when nonzero.
            /// </summary>
            public bool SE4500_GetMultipleBarcodeSortingUse()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4500_GetMultipleBarcodeSortingUse, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// use is encoded as 1 or 0 like the other flag arguments.
            /// </summary>
            public bool SE4500_SetMultipleBarcodeSortingUse(bool use)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt((use ? 1 : 0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4500_SetMultipleBarcodeSortingUse, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// type is sent as a raw int, and the proxy gives it no meaning.
            /// </summary>
            public bool EX25_SetAimingBeam(int type)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(type);
                    remote.Transact(IBarcodeInterfaceStub.TransactionEX25_SetAimingBeam, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// duration is written unchanged. No unit conversion is done here, so the caller's
            /// number reaches the service exactly.
            /// </summary>
            public bool EX25_SetAimingBeamDuration(int duration)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(duration);
                    remote.Transact(IBarcodeInterfaceStub.TransactionEX25_SetAimingBeamDuration, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// enable becomes 1 or 0 in the request, and a nonzero reply becomes true.
            /// </summary>
            public bool EX25_SetCenterDecoding(bool enable)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt((enable ? 1 : 0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionEX25_SetCenterDecoding, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// tolerance is passed through as a raw int. Like every call here, it blocks until the
            /// service replies and rethrows any exception the service reports.
            /// </summary>
            public bool EX25_SetCenterDecodingTolerance(int tolerance)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(tolerance);
                    remote.Transact(IBarcodeInterfaceStub.TransactionEX25_SetCenterDecodingTolerance, _data, _reply, (TransactionFlags)0);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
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
