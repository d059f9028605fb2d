/*
 * Forwards calls of the barcode interface to a remote object across an Android Binder connection,
 * one transaction per call. Each method follows the same sequence: obtain a request parcel and a
 * reply parcel, write the stub's interface token and at most one int argument, call
 * remote.Transact with that method's own transaction code, let ReadException rethrow any failure
 * the other side reported, read a single int from the reply, and recycle both parcels in finally.
 * Setters send one int, with bools packed as 1 or 0, and turn the reply int into a bool by
 * comparing it with zero. Getters send no argument and return the reply int either unchanged or
 * through the same zero comparison. The only shared state is the remote binder plus the stub's
 * descriptor and transaction constants, so each call's wire layout must stay in step with the code
 * that unpacks it on the receiving side.
 */
using System;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using System.Runtime.CompilerServices;

namespace App.Torrador.Barcodetray
{
    public abstract partial class IBarcodeInterfaceStub : Binder, IInterface, IJavaObject, IDisposable, IJavaPeerable, IBarcodeInterface
    {
        public partial class Proxy : Java.Lang.Object, IBarcodeInterface, IInterface, IJavaObject, IDisposable, IJavaPeerable
        {
            /// <summary>
            /// Sends nDigits unchanged as the only argument and reports the reply int as a bool. A
            /// reply of 0 gives false and any other value gives true. For example, a reply of 1 or
            /// 5 both give true.
            /// </summary>
            public bool SE4750_SetMSICheckDigit(int nDigits)
            {
                // d carries the request: the interface token first, then the argument, in exactly
                // the order the receiving side reads them.
                Parcel d = Parcel.Obtain();
                // e receives the reply written by the remote side. It comes from the same pool as
                // d and has to be handed back the same way.
                Parcel e = Parcel.Obtain();
                // The initial value is there only so the variable is definitely assigned at the
                // return. If anything in the try block throws, the exception leaves the method
                // after finally runs, so this false is never returned on a failed call.
                bool i = false;
                try
                {
                    // The token must be written before any argument. The receiving side normally
                    // checks it against its own descriptor before reading further, so a mismatched
                    // descriptor makes the call fail rather than misread the arguments.
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // Written as a plain 32-bit int with no range check on this side. Any
                    // validation of the digit count happens, if at all, on the remote side.
                    d.WriteInt(nDigits);
                    // TransactionFlags.None makes this a blocking two-way call, so e is filled
                    // before Transact returns. A one-way flag would leave the reply empty and the
                    // reads below would not get the remote result. The transaction code selects
                    // the remote handler and must match the one the stub dispatches on.
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetMSICheckDigit, d, e, TransactionFlags.None);
                    // The reply starts with an exception header. ReadException throws when that
                    // header reports an error, so it must be read before the result int; skipping
                    // it would make ReadInt pick up the header instead of the value.
                    e.ReadException();
                    // The result is carried as an int because the parcel protocol here has no
                    // separate bool slot. Comparing with zero maps it back, so 0 becomes false and
                    // 1 becomes true.
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    // Recycling returns both parcels to the pool even when Transact or
                    // ReadException throws. Neither parcel may be touched after this point, which
                    // is why the result was copied into i inside the try block.
                    e.Recycle();
                    d.Recycle();
                }
                // Reached only when the whole transaction succeeded, so i always holds the value
                // read from the reply.
                return i;
            }

            /// <summary>
            /// Same round trip as the other setters, but the bool argument is packed into an int
            /// before sending.
            /// </summary>
            public bool SE4750_SetMSITransmitCheckDigit(bool bTransmit)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // A bool is sent as an int, so true goes out as 1 and false as 0. The
                    // receiving side has to treat nonzero as true to read it back correctly.
                    d.WriteInt(bTransmit ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetMSITransmitCheckDigit, d, e, TransactionFlags.None);
                    e.ReadException();
                    // Whether the remote side accepted the setting comes back as an int status
                    // turned into a bool.
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// The parameter is named nDigits but is sent under the algorithm transaction code. The
            /// int passes through unchanged, so whatever value the remote side expects for the
            /// algorithm must be supplied here.
            /// </summary>
            public bool SE4750_SetMSICheckDigitAlgorithm(int nDigits)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // No mapping or bounds check is applied; the caller's int reaches the remote
                    // side as is.
                    d.WriteInt(nDigits);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetMSICheckDigitAlgorithm, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Getters write only the interface token and send no argument. The reply int is
            /// returned as is, so the caller gets exactly what the remote side wrote, including any
            /// negative or sentinel value.
            /// </summary>
            public int SE4750_GetMSILength1()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                int i = 0;
                try
                {
                    // Even with no arguments the token is still required, because the receiving
                    // side reads it before dispatching.
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetMSILength1, d, e, TransactionFlags.None);
                    e.ReadException();
                    // No conversion is applied here, unlike the bool getters. A reply of 0 comes
                    // back as 0, not as false.
                    i = e.ReadInt();
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// The counterpart of SE4750_GetMSILength1 under its own transaction code. The two
            /// transaction codes must stay distinct or one call would be answered by the other's
            /// handler.
            /// </summary>
            public int SE4750_GetMSILength2()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                int i = 0;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetMSILength2, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt();
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Returns the remote check-digit setting as a raw int. This pairs with
            /// SE4750_SetMSICheckDigit, which sends an int but gets back only a bool status.
            /// </summary>
            public int SE4750_GetMSICheckDigit()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                int i = 0;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetMSICheckDigit, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt();
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Reads back the value written by SE4750_SetMSITransmitCheckDigit as a bool. Any
            /// nonzero reply counts as true, so a remote value of 2 also reports true.
            /// </summary>
            public bool SE4750_GetMSITransmitCheckDigit()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetMSITransmitCheckDigit, d, e, TransactionFlags.None);
                    e.ReadException();
                    // This reads the stored setting, not a success flag. Only the shape of the
                    // reply matches the setters.
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Returns the algorithm value as a raw int, mirroring the int sent by
            /// SE4750_SetMSICheckDigitAlgorithm.
            /// </summary>
            public int SE4750_GetMSICheckDigitAlgorithm()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                int i = 0;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetMSICheckDigitAlgorithm, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt();
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Sends the length as a raw int and returns the remote status as a bool.
            /// </summary>
            public bool SE4750_SetMatrix2of5Length1(int nLength)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // The caller's length value goes out unchanged; nothing here relates it to the
                    // second length.
                    d.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetMatrix2of5Length1, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// The same pattern as SE4750_SetMatrix2of5Length1 under a separate transaction code,
            /// so the two lengths are set by independent remote calls.
            /// </summary>
            public bool SE4750_SetMatrix2of5Length2(int nLength)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetMatrix2of5Length2, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Sends a bool flag packed as 1 or 0 and returns a bool status.
            /// </summary>
            public bool SE4750_SetMatrix2of5Redundancy(bool bRedundancy)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // Packs the flag the same way as the other bool setters: true becomes 1, false
                    // becomes 0.
                    d.WriteInt(bRedundancy ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetMatrix2of5Redundancy, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Sends the check-digit flag as 1 or 0. The return value reports the remote status,
            /// not the new setting.
            /// </summary>
            public bool SE4750_SetMatrix2of5CheckDigit(bool bCheckDigit)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(bCheckDigit ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetMatrix2of5CheckDigit, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Another bool-in, bool-out setter with its own transaction code. The reply int is
            /// reduced to true when nonzero.
            /// </summary>
            public bool SE4750_SetMatrix2of5TransmitCheckDigit(bool bTransmit)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(bTransmit ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetMatrix2of5TransmitCheckDigit, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            public int SE4750_GetMatrix2of5ILength1()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                int i = 0;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetMatrix2of5ILength1, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt();
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Returns the second length exactly as the remote side reported it.
            /// </summary>
            public int SE4750_GetMatrix2of5Length2()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                int i = 0;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetMatrix2of5Length2, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt();
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Reads the redundancy flag back as a bool. A reply of 0 means false and any other
            /// value means true.
            /// </summary>
            public bool SE4750_GetMatrix2of5Redundancy()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetMatrix2of5Redundancy, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Returns the check-digit flag through the same nonzero test used by every bool getter
            /// here.
            /// </summary>
            public bool SE4750_GetMatrix2of5CheckDigit()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetMatrix2of5CheckDigit, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Reads back the transmit flag. A reply of 1 becomes true.
            /// </summary>
            public bool SE4750_GetMatrix2of5TransmitCheckDigit()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetMatrix2of5TransmitCheckDigit, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Takes an int rather than a bool, so more than two values can be sent. The reply is
            /// still reduced to a bool status.
            /// </summary>
            public bool SE4750_SetInverse1D(int nInverse)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // Sent as is; this side does not restrict the range of nInverse.
                    d.WriteInt(nInverse);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetInverse1D, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Returns the inverse setting as a raw int so that values other than 0 and 1 are kept
            /// intact.
            /// </summary>
            public int SE4750_GetInverse1D()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                int i = 0;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetInverse1D, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt();
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Sends the flag as 1 or 0 under the setter's own transaction code and returns whether
            /// the remote side reported success.
            /// </summary>
            public bool SE4750_SetUSPostalTransmitCheckDigit(bool bCheckDigit)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // The parameter is called bCheckDigit but travels under the
                    // transmit-check-digit transaction code. Only the transaction code decides
                    // which remote setting is changed.
                    d.WriteInt(bCheckDigit ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUSPostalTransmitCheckDigit, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Returns the stored flag as a bool. Both 0 and 1 round-trip exactly, while any other
            /// nonzero value collapses to true.
            /// </summary>
            public bool SE4750_GetUSPostalTransmitCheckDigit()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUSPostalTransmitCheckDigit, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// The same packing as the other postal setter, but it is a separate transaction, so
            /// each setting is updated independently.
            /// </summary>
            public bool SE4750_SetUKPostalTransmitCheckDigit(bool bCheckDigit)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(bCheckDigit ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUKPostalTransmitCheckDigit, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Reads the flag back through the nonzero test. A reply of 0 gives false.
            /// </summary>
            public bool SE4750_GetUKPostalTransmitCheckDigit()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUKPostalTransmitCheckDigit, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Sends the format as a raw int. The bool result reflects only the remote reply int
            /// being nonzero.
            /// </summary>
            public bool SE4750_SetAustraliaPostFormat(int nFormat)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(nFormat);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetAustraliaPostFormat, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Returns the format int exactly as sent back, so it can be compared directly with
            /// values previously passed to SE4750_SetAustraliaPostFormat.
            /// </summary>
            public int SE4750_GetAustraliaPostFormat()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                int i = 0;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetAustraliaPostFormat, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt();
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Sends the level as an int with no local bounds check and reports the remote status
            /// as a bool.
            /// </summary>
            public bool SE4750_SetGS1DatabarLimitedSecurityLevel(int nLevel)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(nLevel);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetGS1DatabarLimitedSecurityLevel, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Packs the convert flag as 1 or 0. For example, false goes out as 0, and a reply of 1
            /// still reports true because the reply is a status, not the flag.
            /// </summary>
            public bool SE4750_SetGS1DatabarConvertToUPC_EAN(bool bConvert)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(bConvert ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetGS1DatabarConvertToUPC_EAN, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Returns the security level as an int, keeping any value the remote side chose.
            /// </summary>
            public int SE4750_GetGS1DatabarLimitedSecurityLevel()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                int i = 0;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetGS1DatabarLimitedSecurityLevel, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt();
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Reduces the reply int to a bool. A reply of 0 is the only value that gives false.
            /// </summary>
            public bool SE4750_GetGS1DatabarConvertToUPC_EAN()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetGS1DatabarConvertToUPC_EAN, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Sends the mode as a raw int. Because it is an int, modes beyond two choices can pass
            /// through.
            /// </summary>
            public bool SE4750_SetUPCCompositeMode(int nMode)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(nMode);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPCCompositeMode, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Bool argument packed as 1 or 0, bool status back, under its own transaction code.
            /// </summary>
            public bool SE4750_SetGS1128EmulationModeForUCC_EANCompositeCodes(bool bEmulation)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(bEmulation ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetGS1128EmulationModeForUCC_EANCompositeCodes, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Returns the mode int as reported, suitable for matching values sent by
            /// SE4750_SetUPCCompositeMode.
            /// </summary>
            public int SE4750_GetUPCCompositeMode()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                int i = 0;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPCCompositeMode, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt();
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Reads the emulation flag back as a bool through the nonzero test.
            /// </summary>
            public bool SE4750_GetGS1128EmulationModeForUCC_EANCompositeCodes()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetGS1128EmulationModeForUCC_EANCompositeCodes, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Sends the emulation flag as 1 or 0 and returns the remote status. The status reads
            /// false only when the reply int is 0.
            /// </summary>
            public bool SE4750_SetMicroPDFCode128Emulation(bool bEmulation)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(bEmulation ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetMicroPDFCode128Emulation, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Returns the stored emulation flag. A reply of 1 gives true and 0 gives false.
            /// </summary>
            public bool SE4750_GetMicroPDFCode128Emulation()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetMicroPDFCode128Emulation, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// The inverse value is an int here too, so it can carry more than on and off. The
            /// result reports only a zero or nonzero status.
            /// </summary>
            public bool SE4750_SetDataMatrixInverse(int nInverse)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(nInverse);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetDataMatrixInverse, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// The parameter nDecode is an int, not a bool, so the remote side may accept more than
            /// two values. It is passed through unchanged.
            /// </summary>
            public bool SE4750_SetDataMatrixDecodeMirrorImage(int nDecode)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(nDecode);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetDataMatrixDecodeMirrorImage, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Returns the inverse setting as a raw int, matching what SE4750_SetDataMatrixInverse
            /// sent.
            /// </summary>
            public int SE4750_GetDataMatrixInverse()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                int i = 0;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetDataMatrixInverse, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt();
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Returns the mirror-image setting as a raw int with no mapping applied.
            /// </summary>
            public int SE4750_GetDataMatrixDecodeMirrorImage()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                int i = 0;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetDataMatrixDecodeMirrorImage, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt();
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Same int-in, bool-out shape as the other inverse setters, but with a separate
            /// transaction code.
            /// </summary>
            public bool SE4750_SetQRInverse(int nInverse)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(nInverse);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetQRInverse, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// The reply int is returned unchanged, so 0, 1 and any other value the remote side
            /// uses are all kept.
            /// </summary>
            public int SE4750_GetQRInverse()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                int i = 0;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetQRInverse, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt();
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Sends nInverse as is and returns true whenever the reply int is nonzero.
            /// </summary>
            public bool SE4750_SetAztecInverse(int nInverse)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(nInverse);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetAztecInverse, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Raw int getter; nothing is converted between the reply and the caller.
            /// </summary>
            public int SE4750_GetAztecInverse()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                int i = 0;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetAztecInverse, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt();
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Sends the inverse value under its own transaction code. The reply is reduced to a
            /// bool in the same way as the setters above.
            /// </summary>
            public bool SE4750_SetHanXinInverse(int nInverse)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(nInverse);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetHanXinInverse, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Returns the inverse setting as reported. For example, a reply of 2 is returned as 2,
            /// not as true.
            /// </summary>
            public int SE4750_GetHanXinInverse()
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                int i = 0;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetHanXinInverse, d, e, TransactionFlags.None);
                    e.ReadException();
                    i = e.ReadInt();
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }

            /// <summary>
            /// Sends the level as a raw int with no bounds check on this side and returns the
            /// remote status as a bool.
            /// </summary>
            public bool SE4750_SetRedundancyLevel(int nLevel)
            {
                Parcel d = Parcel.Obtain();
                Parcel e = Parcel.Obtain();
                bool i = false;
                try
                {
                    d.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    d.WriteInt(nLevel);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetRedundancyLevel, d, e, TransactionFlags.None);
                    e.ReadException();
                    // A reply of 0 gives false and any nonzero value gives true. The result is
                    // only the remote status and does not echo the level that was sent.
                    i = e.ReadInt() != 0;
                }
                finally
                {
                    e.Recycle();
                    d.Recycle();
                }
                return i;
            }
        }
    }
}
