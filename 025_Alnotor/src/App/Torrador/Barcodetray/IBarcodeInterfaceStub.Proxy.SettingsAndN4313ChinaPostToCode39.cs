/*
 * Client side of a Binder interface for a barcode scanner service: each method packs its arguments
 * into a pooled Parcel, sends them to the remote object under a numbered transaction code, and
 * reads the reply. Every method follows the same order: write the interface token from descriptor,
 * write any arguments, call remote.Transact synchronously, call ReadException, then read at most
 * one int. Both parcels are recycled in a finally block whether or not the call throws. Setters
 * and the bool getters turn the reply int into a bool (nonzero is true), int getters return it
 * raw, and the two void calls read only the exception header.
 */
using Android.OS;

namespace App.Torrador.Barcodetray
{
    public abstract partial class IBarcodeInterfaceStub : Binder, IInterface,  IBarcodeInterface
    {
        public partial class Proxy :Java.Lang.Object, IBarcodeInterface
        {
            #region SE4750
            /// <summary>
            /// Forwards nLevel as one int with no range check in the proxy, and returns true when
            /// the remote reply int is nonzero; for example 1 gives true, 0 gives false, and -1
            /// also gives true.
            /// </summary>
            public bool SE4750_SetSecurityLevel(int nLevel)
            {
                // Parcel.Obtain draws from Android's parcel pool. The finally block returns both
                // parcels to it, and neither may be used after Recycle.
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    // The token must come before the arguments. Parcels are read back sequentially
                    // in the order they were written, so reordering these writes would misalign
                    // every later read on the receiving side.
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nLevel);
                    // Flags 0 makes this a blocking two-way transaction: the calling thread waits
                    // until the remote side has filled _reply. Calling it from the UI thread
                    // therefore holds the UI for the whole round trip.
                    remote.Transact(TransactionSE4750_SetSecurityLevel, _data, _reply, 0);
                    // ReadException consumes the reply header and rethrows any exception the
                    // remote side reported. In that case the ReadInt below never runs, and the
                    // caller receives the exception rather than false.
                    _reply.ReadException();
                    // The result int sits right after the exception header, so it can only be read
                    // once ReadException has moved past that header.
                    _result = (0 != _reply.ReadInt());
                }
                finally
                {
                    // This runs on success, after a rethrown remote exception and after a failed
                    // Transact alike, so the pooled parcels are returned in every case.
                    _reply.Recycle();
                    _data.Recycle();
                }
                // Callers never get the false set before the try as a failure signal: either
                // ReadInt assigns _result, or an exception leaves the method before this return.
                return _result;
            }

            /// <summary>
            /// Same request layout as SE4750_SetSecurityLevel; only the transaction constant
            /// differs. That constant is the one thing in the request that tells the remote side
            /// which setting nGapSize is for.
            /// </summary>
            public bool SE4750_SetIntercharacterGapSize(int nGapSize)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nGapSize);
                    remote.Transact(TransactionSE4750_SetIntercharacterGapSize, _data, _reply, 0);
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
            /// nLimit is sent as a signed 32-bit int, so a negative or very large value crosses
            /// unchanged. Any limit on it is left to the receiver.
            /// </summary>
            public bool SE4750_SetIlluminationCurrentLimit(int nLimit)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nLimit);
                    remote.Transact(TransactionSE4750_SetIlluminationCurrentLimit, _data, _reply, 0);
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
            /// Getter shape: the request carries only the interface token. The single int after the
            /// reply's exception header is returned as is, with no mapping to a bool and no range
            /// check.
            /// </summary>
            public int SE4750_GetRedundancyLevel()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetRedundancyLevel, _data, _reply, 0);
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
            /// Asks the remote side on every call because the proxy caches nothing. Two calls can
            /// return different values if the setting changes in between, for example through
            /// SE4750_SetSecurityLevel.
            /// </summary>
            public int SE4750_GetSecurityLevel()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetSecurityLevel, _data, _reply, 0);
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
            /// Pairs with SE4750_SetIntercharacterGapSize. The setter reports only acceptance as a
            /// bool, and this getter is the way to read the gap size back from the remote side.
            /// </summary>
            public int SE4750_GetIntercharacterGapSize()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetIntercharacterGapSize, _data, _reply, 0);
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
            /// Like the other SE4750 getters, this writes no argument. A caller that needs several
            /// values makes one transaction per getter, since nothing here fetches settings in
            /// bulk.
            /// </summary>
            public int SE4750_GetIlluminationCurrentLimit()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetIlluminationCurrentLimit, _data, _reply, 0);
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
            #endregion
            #region ETC
            /// <summary>
            /// Passes strTargetPath through unchanged; the proxy neither checks the path nor
            /// touches the file system. The bool result is the remote side's nonzero-or-zero
            /// answer.
            /// </summary>
            public bool ExportSetting(string strTargetPath)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    // The path is the only argument, so the request layout is the token followed
                    // by one string.
                    _data.WriteString(strTargetPath);
                    remote.Transact(TransactionExportSetting, _data, _reply, 0);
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
            /// Same layout as ExportSetting (token, then path string) under its own transaction
            /// code. If the remote side reports an exception, ReadException rethrows it here
            /// instead of returning false.
            /// </summary>
            public bool ImportSetting(string strTargetPath)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteString(strTargetPath);
                    remote.Transact(TransactionImportSetting, _data, _reply, 0);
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
            /// Carries no argument beyond the token but still reads a result int, so its true or
            /// false comes entirely from the remote side's reply.
            /// </summary>
            public bool DefaultSetting()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionDefaultSetting, _data, _reply, 0);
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
            /// Void call: after the exception header the reply carries nothing, so ReadException is
            /// the only read. It is still needed, because without it a remote failure would go
            /// unnoticed and the method would return normally.
            /// </summary>
            public void N4313_ResumeModule()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    // Still synchronous with flags 0, so the method returns only after the remote
                    // side has handled the request, even though no value comes back.
                    remote.Transact(TransactionN4313_ResumeModule, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }

            /// <summary>
            /// Mirrors N4313_ResumeModule under a different transaction code. The proxy keeps no
            /// paused flag, so two calls in a row send two identical requests.
            /// </summary>
            public void N4313_PauseModule()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_PauseModule, _data, _reply, 0);
                    _reply.ReadException();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
            }

            /// <summary>
            /// nRange is forwarded untouched and the proxy keeps no copy of it.
            /// N4313_GetChinaPostRedundancy is the way to read the value back from the remote side.
            /// </summary>
            public bool N4313_SetChinaPostRedundancy(int nRange)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nRange);
                    remote.Transact(TransactionN4313_SetChinaPostRedundancy, _data, _reply, 0);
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
            /// Min and max go in separate transactions and nothing here compares them. For example,
            /// a min of 10 is sent as is even when the max last set was 5.
            /// </summary>
            public bool N4313_SetChinaPostMinLength(int nMin)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nMin);
                    remote.Transact(TransactionN4313_SetChinaPostMinLength, _data, _reply, 0);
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
            /// Setting both bounds takes two round trips. If this call throws after
            /// N4313_SetChinaPostMinLength returned true, the proxy does not undo the earlier
            /// change, because there is no batching across calls.
            /// </summary>
            public bool N4313_SetChinaPostMaxLength(int nMax)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nMax);
                    remote.Transact(TransactionN4313_SetChinaPostMaxLength, _data, _reply, 0);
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
            /// Returns the int exactly as the remote side wrote it, using the same plain int
            /// encoding as the nRange argument of N4313_SetChinaPostRedundancy.
            /// </summary>
            public int N4313_GetChinaPostRedundancy()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetChinaPostRedundancy, _data, _reply, 0);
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
            /// The return value alone cannot show a failure, because failures arrive as exceptions
            /// from Transact or ReadException. Callers that need to react to a failure should catch
            /// those exceptions.
            /// </summary>
            public int N4313_GetChinaPostMinLength()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetChinaPostMinLength, _data, _reply, 0);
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
            /// No clamping against the min length happens here. For example, a reply carrying 32 is
            /// returned as 32 whatever N4313_GetChinaPostMinLength reports.
            /// </summary>
            public int N4313_GetChinaPostMaxLength()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetChinaPostMaxLength, _data, _reply, 0);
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
            /// The bool crosses as an int, 1 for true and 0 for false, so the receiver must read an
            /// int for it. The result uses the reverse rule, with nonzero meaning true.
            /// </summary>
            public bool N4313_SetCodabarTransmitStartStopChar(bool bUse)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt((bUse == true ? 1 : 0));
                    remote.Transact(TransactionN4313_SetCodabarTransmitStartStopChar, _data, _reply, 0);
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
            /// nCheckChar is an int, not a char, and is written unchanged. Which values are valid
            /// is decided only on the remote side.
            /// </summary>
            public bool N4313_SetCodabarCheckChar(int nCheckChar)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nCheckChar);
                    remote.Transact(TransactionN4313_SetCodabarCheckChar, _data, _reply, 0);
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
            /// An independent transaction like the other Codabar setters. The proxy holds no state
            /// between them, so the order in which Codabar settings are sent makes no difference to
            /// the proxy itself.
            /// </summary>
            public bool N4313_SetCodabarConcatenation(int nConcatenation)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nConcatenation);
                    remote.Transact(TransactionN4313_SetCodabarConcatenation, _data, _reply, 0);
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
            /// Returns true only for a nonzero reply int. A remote exception never turns into
            /// false; it propagates to the caller after both parcels are recycled.
            /// </summary>
            public bool N4313_SetCodabarRedundancy(int nRedundancy)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nRedundancy);
                    remote.Transact(TransactionN4313_SetCodabarRedundancy, _data, _reply, 0);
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
            /// Sends nMinLength as is, without filtering zero or negative values. The remote side
            /// alone decides whether to accept them and reports that through the bool.
            /// </summary>
            public bool N4313_SetCodabarMinLength(int nMinLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nMinLength);
                    remote.Transact(TransactionN4313_SetCodabarMinLength, _data, _reply, 0);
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
            /// Paired with N4313_GetCodabarMaxLength, which reads the value back through a separate
            /// transaction. The proxy itself remembers nothing of nMaxLength once this method
            /// returns.
            /// </summary>
            public bool N4313_SetCodabarMaxLength(int nMaxLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nMaxLength);
                    remote.Transact(TransactionN4313_SetCodabarMaxLength, _data, _reply, 0);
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
            /// Unlike the int getters, this turns the reply into a bool with the same nonzero test
            /// the setters use. A stored 1 reads as true, and any other nonzero value does too.
            /// </summary>
            public bool N4313_GetCodabarTransmitStartStopChar()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetCodabarTransmitStartStopChar, _data, _reply, 0);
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
            /// Returned as a plain int, matching the int sent by N4313_SetCodabarCheckChar rather
            /// than a bool.
            /// </summary>
            public int N4313_GetCodabarCheckChar()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetCodabarCheckChar, _data, _reply, 0);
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
            /// Returns the concatenation mode as a raw int read after the exception header. The
            /// proxy gives no meaning to particular values.
            /// </summary>
            public int N4313_GetCodabarConcatenation()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetCodabarConcatenation, _data, _reply, 0);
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
            /// Codabar redundancy as the remote side reports it. Like every int getter here, the
            /// request is the token alone.
            /// </summary>
            public int N4313_GetCodabarRedundancy()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetCodabarRedundancy, _data, _reply, 0);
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
            /// Codabar minimum length. The proxy never compares it with the maximum, so a caller
            /// that wants consistent bounds must read both and compare them itself.
            /// </summary>
            public int N4313_GetCodabarMinLength()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetCodabarMinLength, _data, _reply, 0);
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
            /// Codabar maximum length, returned unchanged. For example, if the reply carries 0 the
            /// method returns 0, the same value _result starts with, but that 0 was read from the
            /// reply rather than left as a default.
            /// </summary>
            public int N4313_GetCodabarMaxLength()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetCodabarMaxLength, _data, _reply, 0);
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
            /// Takes an int, unlike the bool-taking start/stop setters, so any int value, not just
            /// 0 or 1, is forwarded to the remote side.
            /// </summary>
            public bool N4313_SetCode11CheckDigitRequired(int nRequired)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nRequired);
                    remote.Transact(TransactionN4313_SetCode11CheckDigitRequired, _data, _reply, 0);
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
            /// nRedundancy is sent untouched. The bool result reflects only the remote side's reply
            /// int, and the proxy does not retry when it is false.
            /// </summary>
            public bool N4313_SetCode11Redundancy(int nRedundancy)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nRedundancy);
                    remote.Transact(TransactionN4313_SetCode11Redundancy, _data, _reply, 0);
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
            /// Like N4313_SetCodabarMinLength but under the Code11 transaction constant. The two
            /// minimum lengths are separate values, so setting one never changes the other through
            /// this proxy.
            /// </summary>
            public bool N4313_SetCode11MinLength(int nMinLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nMinLength);
                    remote.Transact(TransactionN4313_SetCode11MinLength, _data, _reply, 0);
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
            /// Sets the Code11 upper bound in its own round trip. As with the ChinaPost and Codabar
            /// pairs, it is not compared with the minimum before sending.
            /// </summary>
            public bool N4313_SetCode11MaxLength(int nMaxLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nMaxLength);
                    remote.Transact(TransactionN4313_SetCode11MaxLength, _data, _reply, 0);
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
            /// Reads back the int set by N4313_SetCode11CheckDigitRequired. The reply is not
            /// converted to a bool, so a value such as 2 is returned as 2.
            /// </summary>
            public int N4313_GetCode11SetCode11CheckDigitRequired()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetCode11SetCode11CheckDigitRequired, _data, _reply, 0);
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
            /// Returns the Code11 redundancy read from the reply with no default substituted; the 0
            /// that _result starts with is overwritten on every normal return.
            /// </summary>
            public int N4313_GetCode11Redundancy()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetCode11Redundancy, _data, _reply, 0);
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
            /// Reads the Code11 minimum length. The reply header is consumed first, so a remote
            /// exception stops the call before any length is read.
            /// </summary>
            public int N4313_GetCode11MinLength()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetCode11MinLength, _data, _reply, 0);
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
            /// Code11 maximum length, read fresh from the remote side. ReadInt takes the next four
            /// bytes of the reply, which for this call come directly after the exception header.
            /// </summary>
            public int N4313_GetCode11MaxLength()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetCode11MaxLength, _data, _reply, 0);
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
            /// Encodes bUse as 1 or 0 exactly like N4313_SetCodabarTransmitStartStopChar, but under
            /// the Code39 transaction constant. The two symbologies are therefore configured
            /// independently.
            /// </summary>
            public bool N4313_SetCode39TransmitStartStopChar(bool bUse)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt((bUse == true ? 1 : 0));
                    remote.Transact(TransactionN4313_SetCode39TransmitStartStopChar, _data, _reply, 0);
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
            /// The Code39 nCheckChar is an int written as is. It is independent of the Codabar
            /// value sent by N4313_SetCodabarCheckChar.
            /// </summary>
            public bool N4313_SetCode39CheckChar(int nCheckChar)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nCheckChar);
                    remote.Transact(TransactionN4313_SetCode39CheckChar, _data, _reply, 0);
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
            /// Forwards the Code39 redundancy value unchanged; a nonzero reply int turns into true.
            /// </summary>
            public bool N4313_SetCode39Redundancy(int nRedundancy)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nRedundancy);
                    remote.Transact(TransactionN4313_SetCode39Redundancy, _data, _reply, 0);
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
            /// Code39 lower length bound, sent alone in its own transaction. For example, calling
            /// it with 4 writes the token and then the int 4, and nothing else.
            /// </summary>
            public bool N4313_SetCode39MinLength(int nMinLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nMinLength);
                    remote.Transact(TransactionN4313_SetCode39MinLength, _data, _reply, 0);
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
            /// Code39 upper length bound. Because every setter here is synchronous, the remote side
            /// has already produced its reply by the time this returns.
            /// </summary>
            public bool N4313_SetCode39MaxLength(int nMaxLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nMaxLength);
                    remote.Transact(TransactionN4313_SetCode39MaxLength, _data, _reply, 0);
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
            /// bOn is written as 1 or 0 like the other bool parameters. The proxy reads later
            /// replies the same way regardless of this setting.
            /// </summary>
            public bool N4313_SetCode39FullASCII(bool bOn)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt((bOn == true ? 1 : 0));
                    remote.Transact(TransactionN4313_SetCode39FullASCII, _data, _reply, 0);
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
            /// Bool getter: returns true for any nonzero reply, for example 1 or 5, and false only
            /// for 0.
            /// </summary>
            public bool N4313_GetCode39TransmitStartStopChar()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetCode39TransmitStartStopChar, _data, _reply, 0);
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
            /// Returns the Code39 check-character value as the raw int, matching the int passed to
            /// N4313_SetCode39CheckChar.
            /// </summary>
            public int N4313_GetCode39CheckChar()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetCode39CheckChar, _data, _reply, 0);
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
            /// Returns the Code39 redundancy as one raw int. The request contains only the
            /// interface token, so the transaction constant alone selects which value comes back.
            /// </summary>
            public int N4313_GetCode39Redundancy()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetCode39Redundancy, _data, _reply, 0);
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
            /// Code39 minimum length as reported by the remote side. Together with
            /// N4313_GetCode39MaxLength, a caller can confirm the bounds after setting them, since
            /// the setters return only a bool.
            /// </summary>
            public int N4313_GetCode39MinLength()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetCode39MinLength, _data, _reply, 0);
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
            /// Code39 maximum length. For example, a reply with no exception followed by 20 returns
            /// 20, and both parcels are recycled before the value reaches the caller.
            /// </summary>
            public int N4313_GetCode39MaxLength()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionN4313_GetCode39MaxLength, _data, _reply, 0);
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
            #endregion
        }
    }
}
