/*
 * Client-side binder proxy methods for the N4313 settings interface, each turning one call into a
 * synchronous Binder transaction on the remote field. Every method obtains a request Parcel and a
 * reply Parcel, writes the interface descriptor token and any argument, and calls Transact with
 * its own transaction code. It then lets ReadException rethrow a failure reported by the service,
 * reads one int from the reply, and recycles both parcels in a finally block. Setters and on/off
 * getters turn that int into a bool by comparing it with zero. Counts, lengths, redundancy, check
 * digit and the range-prefixed addenda getters return it unchanged. Transaction codes and argument
 * order have to match what the receiving stub reads.
 */
using System;
using Android.OS;

namespace App.Torrador.Barcodetray
{
    public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, IDisposable, Java.Interop.IJavaPeerable, IBarcodeInterface
    {
        public partial class Proxy : Java.Lang.Object, IBarcodeInterface, Android.OS.IInterface, Android.Runtime.IJavaObject, IDisposable, Java.Interop.IJavaPeerable
        {
            /// <summary>
            /// Binder of the service process that every method transacts on. Nothing checks it for
            /// null, so if it is null each method throws NullReferenceException inside its try, and
            /// the finally still recycles both parcels.
            /// </summary>
            Android.OS.IBinder remote;

            /// <summary>
            /// Pattern shared by every method below. Parcel.Obtain takes parcels from Android's
            /// pool, so each must be recycled exactly once and never touched afterwards; the
            /// finally does this whether Transact or ReadException throws. Flags 0 makes the call
            /// two-way and blocks the calling thread until the service replies. The boolean that
            /// Transact returns is not examined.
            /// </summary>
            public bool N4313_GetEAN13CheckDigit()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    // The descriptor token goes first so the receiving stub can check that the
                    // call is meant for this interface before it reads anything else.
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13CheckDigit, _data, _reply, 0);
                    // Throws if the service wrote an exception header into the reply, before any
                    // result is read; otherwise the next int is the result.
                    _reply.ReadException();
                    // Any nonzero reply counts as true, so 1 and -1 both give true and only 0
                    // gives false.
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
            /// Second of the twenty reads in the EAN case of getSymbologyBooleanInternal, where a
            /// later read overwrites its value.
            /// </summary>
            public bool N4313_GetEAN13_2CheckAddenda()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13_2CheckAddenda, _data, _reply, 0);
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
            /// Same bool transaction as the _2CheckAddenda read, under its own transaction code.
            /// The EAN boolean setter in Recognizer2DN4313 sets both addenda checks to one shared
            /// value.
            /// </summary>
            public bool N4313_GetEAN13_5CheckAddenda()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13_5CheckAddenda, _data, _reply, 0);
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
            /// Read first by getSymbologyEanAddendaModeInternal: true here decodes as REQUIRED
            /// without the prefix flags being consulted. setSymbologyEanAddendaMode sets it only
            /// for REQUIRED.
            /// </summary>
            public bool N4313_GetEAN13AddendaRequired()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13AddendaRequired, _data, _reply, 0);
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
            /// Prefix-specific addenda flag that every setSymbologyEanAddendaMode branch clears and
            /// that mode decoding never reads.
            /// </summary>
            public bool N4313_GetEAN13BeginningWith2AddendaRequired()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith2AddendaRequired, _data, _reply, 0);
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
            /// Same role as the prefix-2 flag: always cleared by setSymbologyEanAddendaMode and
            /// ignored when the mode is decoded, so its value alone cannot change the mode
            /// reported.
            /// </summary>
            public bool N4313_GetEAN13BeginningWith290AddendaRequired()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith290AddendaRequired, _data, _reply, 0);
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
            /// Unlike the neighbouring addenda getters, this one returns the reply int raw, with no
            /// zero test, so a caller gets whatever integer the service wrote.
            /// </summary>
            public int N4313_GetEAN13BeginningWith378_379AddendaRequired()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith378_379AddendaRequired, _data, _reply, 0);
                    _reply.ReadException();
                    // No bool conversion here: a reply of 2 is returned as 2, not as true.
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
            /// Raw-int addenda getter like the 378_379 one, under its own transaction code for the
            /// 414_419 range.
            /// </summary>
            public int N4313_GetEAN13BeginningWith414_419AddendaRequired()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith414_419AddendaRequired, _data, _reply, 0);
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
            /// Third raw-int addenda getter, for the 434_439 range, with the same unconverted
            /// result.
            /// </summary>
            public int N4313_GetEAN13BeginningWith434_439AddendaRequired()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith434_439AddendaRequired, _data, _reply, 0);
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
            /// Bool prefix flag that setSymbologyEanAddendaMode clears in all three modes and that
            /// getSymbologyEanAddendaModeInternal does not consult.
            /// </summary>
            public bool N4313_GetEAN13BeginningWith977AddendaRequired()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith977AddendaRequired, _data, _reply, 0);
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
            /// Same treatment as the 977 flag: cleared by every mode setter branch and skipped when
            /// the mode is decoded.
            /// </summary>
            public bool N4313_GetEAN13BeginningWith978AddendaRequired()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith978AddendaRequired, _data, _reply, 0);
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
            /// The only prefix flag that getSymbologyEanAddendaModeInternal reads: when the general
            /// flag is false, true here decodes as NOT_BEGINNING_WITH_290.
            /// </summary>
            public bool N4313_GetEAN13BeginningWith979AddendaRequired()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith979AddendaRequired, _data, _reply, 0);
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
            /// Bool read of the addenda separator option. The EAN boolean setter writes it together
            /// with all the other EAN13 and EAN8 options.
            /// </summary>
            public bool N4313_GetEAN13AddendaSeparator()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13AddendaSeparator, _data, _reply, 0);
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
            /// Redundancy comes back as a raw int. getSymbologyNumberInternal has no EAN13 case, so
            /// the numeric settings code in Recognizer2DN4313 does not read it.
            /// </summary>
            public int N4313_GetEAN13Redundancy()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13Redundancy, _data, _reply, 0);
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
            /// One of the ISBN and ISSN reads in the EAN boolean getter; each costs a round trip
            /// even though later reads replace its value there.
            /// </summary>
            public bool N4313_GetEAN13ISBNTranslate()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13ISBNTranslate, _data, _reply, 0);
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
            /// Bool read of the ISBN 13-digit conversion option, sent with no arguments after the
            /// token.
            /// </summary>
            public bool N4313_GetEAN13ISBNConvertTo13Digit()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13ISBNConvertTo13Digit, _data, _reply, 0);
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
            /// Bool read of the ISSN translate option, under its own transaction code.
            /// </summary>
            public bool N4313_GetEAN13ISSNTranslate()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13ISSNTranslate, _data, _reply, 0);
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
            /// Last of the ISBN and ISSN reads; same bool transaction shape.
            /// </summary>
            public bool N4313_GetEAN13ISSNReformat()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13ISSNReformat, _data, _reply, 0);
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
            /// First setter shown: the argument is written after the token, and the parsing mode
            /// int is sent without a range check. The reply int becomes the success flag.
            /// </summary>
            public bool N4313_SetGS1_128ApplicationIdentifierParsing(int nParsing)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    // The order of writes is the wire format: token first, then the single int the
                    // receiving side reads.
                    _data.WriteInt(nParsing);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1_128ApplicationIdentifierParsing, _data, _reply, 0);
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
            /// Redundancy is sent as a plain int; an out-of-range value can only be rejected on the
            /// service side, which shows up as false or as an exception from ReadException.
            /// </summary>
            public bool N4313_SetGS1_128Redundancy(int nRedundancy)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nRedundancy);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1_128Redundancy, _data, _reply, 0);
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
            /// Minimum and maximum lengths travel in separate transactions, so nothing here checks
            /// min &lt;= max, and a failure between the two calls leaves only one of them changed.
            /// </summary>
            public bool N4313_SetGS1_128MinLength(int nMinLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nMinLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1_128MinLength, _data, _reply, 0);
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
            /// Maximum length counterpart of N4313_SetGS1_128MinLength, returning the service's
            /// success flag.
            /// </summary>
            public bool N4313_SetGS1_128MaxLength(int nMaxLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nMaxLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1_128MaxLength, _data, _reply, 0);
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
            /// Returns the parsing mode as the raw reply int, the form in which
            /// N4313_SetGS1_128ApplicationIdentifierParsing sends it.
            /// </summary>
            public int N4313_GetGS1_128ApplicationIdentifierParsing()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_128ApplicationIdentifierParsing, _data, _reply, 0);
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
            /// Raw int read of the GS1-128 redundancy, mirroring its setter.
            /// </summary>
            public int N4313_GetGS1_128Redundancy()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_128Redundancy, _data, _reply, 0);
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
            /// Raw int read of the minimum length; pair it with N4313_GetGS1_128MaxLength to get
            /// the full range.
            /// </summary>
            public int N4313_GetGS1_128MinLength()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_128MinLength, _data, _reply, 0);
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
            /// Raw int read of the maximum length, one transaction per value.
            /// </summary>
            public int N4313_GetGS1_128MaxLength()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_128MaxLength, _data, _reply, 0);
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
            /// Setter names here mix GS1Databar and GS1_Databar, while every getter uses
            /// GS1_Databar, so callers must use each name exactly as declared.
            /// </summary>
            public bool N4313_SetGS1DatabarExpandedRedundancy(int nRedundancy)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nRedundancy);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1DatabarExpandedRedundancy, _data, _reply, 0);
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
            /// Minimum length for GS1 DataBar Expanded, sent as an int; like the GS1-128 pair it is
            /// independent of the maximum.
            /// </summary>
            public bool N4313_SetGS1_DatabarExpandedMinLength(int nMinLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nMinLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1_DatabarExpandedMinLength, _data, _reply, 0);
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
            /// Maximum length for GS1 DataBar Expanded, returning the service's success flag.
            /// </summary>
            public bool N4313_SetGS1_DatabarExpandedMaxLength(int nMaxLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nMaxLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1_DatabarExpandedMaxLength, _data, _reply, 0);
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
            /// Raw int read of the Expanded redundancy set by
            /// N4313_SetGS1DatabarExpandedRedundancy.
            /// </summary>
            public int N4313_GetGS1_DatabarExpandedRedundancy()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_DatabarExpandedRedundancy, _data, _reply, 0);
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
            /// Raw int read of the Expanded minimum length.
            /// </summary>
            public int N4313_GetGS1_DatabarExpandedMinLength()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_DatabarExpandedMinLength, _data, _reply, 0);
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
            /// Raw int read of the Expanded maximum length.
            /// </summary>
            public int N4313_GetGS1_DatabarExpandedMaxLength()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_DatabarExpandedMaxLength, _data, _reply, 0);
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
            /// GS1 DataBar Limited has only a redundancy setting here; the int is sent unchecked.
            /// </summary>
            public bool N4313_SetGS1DatabarLimitedRedundancy(int nRedundancy)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nRedundancy);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1DatabarLimitedRedundancy, _data, _reply, 0);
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
            /// Raw int read of the Limited redundancy, spelled with GS1_ unlike its setter.
            /// </summary>
            public int N4313_GetGS1_DatabarLimitedRedundancy()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_DatabarLimitedRedundancy, _data, _reply, 0);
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
            /// Omnidirectional redundancy setter, the last GS1 DataBar variant, with the same
            /// int-in, bool-out shape.
            /// </summary>
            public bool N4313_SetGS1DatabarOmnidirectionalRedundancy(int nRedundancy)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nRedundancy);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1DatabarOmnidirectionalRedundancy, _data, _reply, 0);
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
            /// Raw int read of the Omnidirectional redundancy.
            /// </summary>
            public int N4313_GetGS1_DatabarOmnidirectionalRedundancy()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_DatabarOmnidirectionalRedundancy, _data, _reply, 0);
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
            /// A bool argument travels as an int, true as 1 and false as 0. This is the name that
            /// setSymbologyBoolean2Internal and the Interleaved2of5 case of
            /// setSymbologyBooleanInternal call.
            /// </summary>
            public bool N4313_SetInterleaved2of5FollettFormatting(bool bUse)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    // The service decodes the int, so the 1/0 encoding here and the nonzero test
                    // in the matching getter have to agree.
                    _data.WriteInt((bUse) ? (1) : (0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetInterleaved2of5FollettFormatting, _data, _reply, 0);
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
            /// Same 1/0 encoding for the NULL characters option, which the Interleaved2of5 boolean
            /// group writes last.
            /// </summary>
            public bool N4313_SetInterleaved2of5NULLCharacters(bool bUse)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt((bUse) ? (1) : (0));
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetInterleaved2of5NULLCharacters, _data, _reply, 0);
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
            /// The check digit setting is sent as an int, not a bool; it is the fourth element of
            /// the Interleaved2of5 array in setSymbologyNumberInternal.
            /// </summary>
            public bool N4313_SetInterleaved2of5CheckDigit(int nCheckDigit)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nCheckDigit);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetInterleaved2of5CheckDigit, _data, _reply, 0);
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
            /// Redundancy for Interleaved 2 of 5 takes the first array element in
            /// setSymbologyNumberInternal, unlike the other symbologies there.
            /// </summary>
            public bool N4313_SetInterleaved2of5Redundancy(int nRedundancy)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nRedundancy);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetInterleaved2of5Redundancy, _data, _reply, 0);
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
            /// Minimum length, the second Interleaved2of5 array element; sent in its own
            /// transaction with no comparison against the maximum.
            /// </summary>
            public bool N4313_SetInterleaved2of5MinLength(int nMinLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nMinLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetInterleaved2of5MinLength, _data, _reply, 0);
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
            /// Maximum length, the third array element, with the service's success flag returned.
            /// </summary>
            public bool N4313_SetInterleaved2of5MaxLength(int nMaxLength)
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    _data.WriteInt(nMaxLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetInterleaved2of5MaxLength, _data, _reply, 0);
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
            /// Read by both getSymbologyBoolean2Internal and the Interleaved2of5 case of
            /// getSymbologyBooleanInternal; in the latter, a later read overwrites it.
            /// </summary>
            public bool N4313_GetInterleaved2of5FollettFormatting()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetInterleaved2of5FollettFormatting, _data, _reply, 0);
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
            /// The Interleaved2of5 boolean getter keeps this value, since it is the last of that
            /// group's three reads.
            /// </summary>
            public bool N4313_GetInterleaved2of5NULLCharacters()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                bool _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetInterleaved2of5NULLCharacters, _data, _reply, 0);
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
            /// Returns the check digit setting as a raw int; getSymbologyNumberInternal stores it
            /// at index 3.
            /// </summary>
            public int N4313_GetInterleaved2of5CheckDigit()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetInterleaved2of5CheckDigit, _data, _reply, 0);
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
            /// Raw int redundancy, stored at index 0 of the Interleaved2of5 array so the layout
            /// matches the setter's.
            /// </summary>
            public int N4313_GetInterleaved2of5Redundancy()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetInterleaved2of5Redundancy, _data, _reply, 0);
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
            /// Raw int minimum length, stored at index 1 of that array.
            /// </summary>
            public int N4313_GetInterleaved2of5MinLength()
            {
                Parcel _data = Parcel.Obtain();
                Parcel _reply = Parcel.Obtain();
                int _result;
                try
                {
                    _data.WriteInterfaceToken(descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetInterleaved2of5MinLength, _data, _reply, 0);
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
        }
    }
}
