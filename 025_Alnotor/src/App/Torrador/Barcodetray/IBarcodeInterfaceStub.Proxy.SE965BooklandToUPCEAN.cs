using System;
using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace App.Torrador.Barcodetray {
	public abstract partial class IBarcodeInterfaceStub : global::Android.OS.Binder, global::Android.OS.IInterface, IBarcodeInterface {
		public partial class Proxy : global::Java.Lang.Object, IBarcodeInterface {

			/// <summary>
			/// Each method builds a fresh request parcel, sends one transaction and unpacks the
			/// reply. Nothing is cached, so every getter reports the service's current value, and a
			/// setter's effect is visible only through the service.
			/// </summary>
			public int SE965_GetBooklandISBNFormat ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				// This default is never returned. Any failure inside try throws out of the method,
				// so the value only holds the place until the reply is read.
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Flags of 0 make this a two-way call. Transact blocks the calling thread
					// until the service has written the reply, so every getter and setter here
					// costs one full round trip to the service process.
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetBooklandISBNFormat, _data, _reply, 0);
					// ReadException has to run before any ReadInt, because the service writes its
					// exception status ahead of the result. If that status reports an error, this
					// call throws and the method returns nothing. Reading the int first would hand
					// the status word back as the ISBN format.
					_reply.ReadException ();
					__result = (int) _reply.ReadInt ();
				} finally {
					// Both parcels come from a shared pool, so they are returned in finally even
					// when Transact or ReadException throws. Neither may be touched after this
					// point, because the pool can hand them to another caller.
					_reply.Recycle ();
					_data.Recycle ();
				}
				// The returned int is the service's reply, read only after ReadException
				// succeeded.
				return __result;
			}

			public bool SE965_SetCodabarLength1 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Arguments must be written after the interface token, in the order the
					// service reads them. The length goes across unchanged, with no range check on
					// this side. Any limit is enforced only by the service and comes back through
					// the returned bool.
					_data.WriteInt (nLength);
					// The transaction code alone decides which service method runs. Each proxy
					// method must keep its own constant. A code copied from a neighbouring method
					// would quietly read or change a different setting, and the reply would still
					// parse as an int.
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCodabarLength1, _data, _reply, 0);
					_reply.ReadException ();
					// The reply carries the result as an int, and any nonzero value counts as
					// true. A reply of 1 or of 2 both give true; only 0 gives false.
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			/// <summary>
			/// Setting both lengths takes two separate round trips. The service receives them one
			/// at a time, so between the calls only the first value has changed. The returned bool
			/// covers this value alone.
			/// </summary>
			public bool SE965_SetCodabarLength2 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCodabarLength2, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCodabarCLSIEditing (bool bUse)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// The bool goes across as an int, 1 for true and 0 for false. This matches the
					// way replies are decoded below, so the service sees an int, not a bool.
					_data.WriteInt (bUse ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCodabarCLSIEditing, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCodabarNOTISEditing (bool bUse)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bUse ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCodabarNOTISEditing, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCodabarUpperOrLowerCaseStartStopCharactersDetection (int nCase)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// nCase is passed through as a raw int. Which values are accepted is decided
					// by the service and reported only through the returned bool.
					_data.WriteInt (nCase);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCodabarUpperOrLowerCaseStartStopCharactersDetection, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public int SE965_GetCodabarLength1 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCodabarLength1, _data, _reply, 0);
					_reply.ReadException ();
					// The length comes back exactly as the service wrote it. No conversion or
					// range check is applied here.
					__result = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public int SE965_GetCodabarLength2 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCodabarLength2, _data, _reply, 0);
					_reply.ReadException ();
					__result = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_GetCodabarCLSIEditing ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCodabarCLSIEditing, _data, _reply, 0);
					_reply.ReadException ();
					// This is the read side of the flag set through SE965_SetCodabarCLSIEditing.
					// It decodes the same way, with nonzero meaning true.
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_GetCodabarNOTISEditing ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCodabarNOTISEditing, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public int SE965_GetCodabarUpperOrLowerCaseStartStopCharactersDetection ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCodabarUpperOrLowerCaseStartStopCharactersDetection, _data, _reply, 0);
					_reply.ReadException ();
					// The value is returned as the raw int the service holds, in the same form
					// that SE965_SetCodabarUpperOrLowerCaseStartStopCharactersDetection sends.
					__result = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCode11Length1 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode11Length1, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCode11Length2 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode11Length2, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCode11CheckDigitVerification (int nVerification)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// nVerification is a raw int rather than a bool, so any value reaches the
					// service. Whether it is accepted shows only in the returned bool.
					_data.WriteInt (nVerification);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode11CheckDigitVerification, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCode11TransmitCheckDigit (bool bTranslate)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// bTranslate is encoded as 1 or 0 like every other flag in this proxy.
					_data.WriteInt (bTranslate ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode11TransmitCheckDigit, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public int SE965_GetCode11Length1 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode11Length1, _data, _reply, 0);
					_reply.ReadException ();
					__result = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public int SE965_GetCode11Length2 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode11Length2, _data, _reply, 0);
					_reply.ReadException ();
					__result = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public int SE965_GetCode11CheckDigitVerification ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode11CheckDigitVerification, _data, _reply, 0);
					_reply.ReadException ();
					// The check-digit setting comes back as the int sent by
					// SE965_SetCode11CheckDigitVerification, not as a bool.
					__result = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_GetCode11TransmitCheckDigit ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode11TransmitCheckDigit, _data, _reply, 0);
					_reply.ReadException ();
					// Transmit-check-digit is a separate transaction from verification, so reading
					// one says nothing about the other.
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCode128Length1 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode128Length1, _data, _reply, 0);
					_reply.ReadException ();
					// The Code 128 lengths follow the same two-call pattern as the other length
					// pairs. Each value is sent and confirmed on its own.
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCode128Length2 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode128Length2, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public int SE965_GetCode128Length1 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode128Length1, _data, _reply, 0);
					_reply.ReadException ();
					__result = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public int SE965_GetCode128Length2 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode128Length2, _data, _reply, 0);
					_reply.ReadException ();
					__result = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCode39Length1 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode39Length1, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCode39Length2 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode39Length2, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCode39CheckDigitVerification (int nVerification)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// This value is sent as an int, while the transmit flag below is a bool. The
					// two settings travel in separate transactions and are confirmed separately.
					_data.WriteInt (nVerification);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode39CheckDigitVerification, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCode39TransmitCheckDigit (bool bTranslate)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bTranslate ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode39TransmitCheckDigit, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCode39FullAsciiConversion (bool bFullAsciiConversion)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// The conversion flag is encoded as 1 or 0. The service's answer is returned
					// as it stands.
					_data.WriteInt (bFullAsciiConversion ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode39FullAsciiConversion, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public int SE965_GetCode39Length1 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode39Length1, _data, _reply, 0);
					_reply.ReadException ();
					__result = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public int SE965_GetCode39Length2 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode39Length2, _data, _reply, 0);
					_reply.ReadException ();
					__result = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public int SE965_GetCode39CheckDigitVerification ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode39CheckDigitVerification, _data, _reply, 0);
					_reply.ReadException ();
					// The verification mode is returned as the raw int the service holds.
					__result = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_GetCode39TransmitCheckDigit ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode39TransmitCheckDigit, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_GetCode39FullAsciiConversion ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode39FullAsciiConversion, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCode32ConvertCode39ToCode32 (bool bConvert)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Only this one flag is sent. The Code 32 prefix setting travels in its own
					// transaction and is not touched by this call.
					_data.WriteInt (bConvert ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode32ConvertCode39ToCode32, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCode32Prefix (bool bPrefix)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// The prefix flag is encoded as 1 or 0. It is independent on this side of the
					// Code 39 to Code 32 conversion flag.
					_data.WriteInt (bPrefix ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode32Prefix, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_GetCode32ConvertCode39ToCode32 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode32ConvertCode39ToCode32, _data, _reply, 0);
					_reply.ReadException ();
					// Decoded with nonzero meaning true, matching how
					// SE965_SetCode32ConvertCode39ToCode32 encodes it.
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_GetCode32Prefix ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode32Prefix, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCode93Length1 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Code 93 lengths use the same raw int argument with no range check on this
					// side.
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode93Length1, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetCode93Length2 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode93Length2, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public int SE965_GetCode93Length1 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode93Length1, _data, _reply, 0);
					_reply.ReadException ();
					__result = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public int SE965_GetCode93Length2 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode93Length2, _data, _reply, 0);
					_reply.ReadException ();
					__result = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetDiscrete2of5Length1 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Discrete 2 of 5 lengths are sent unchanged; only the service decides whether
					// a value is valid.
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetDiscrete2of5Length1, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetDiscrete2of5Length2 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetDiscrete2of5Length2, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public int SE965_GetDiscrete2of5Length1 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetDiscrete2of5Length1, _data, _reply, 0);
					_reply.ReadException ();
					// The length is returned as the service wrote it. If the service reports an
					// error, ReadException throws and no value is returned.
					__result = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public int SE965_GetDiscrete2of5Length2 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __result = (int) 0;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetDiscrete2of5Length2, _data, _reply, 0);
					_reply.ReadException ();
					__result = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetUPCEANDecodeSupplementals (int nSupplemental)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// nSupplemental is a raw int whose accepted values are defined by the service.
					// This side does not validate it.
					_data.WriteInt (nSupplemental);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANDecodeSupplementals, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetUPCEANDecodeSupplementalsRedundancy (int nRedundancy)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// nRedundancy is passed through unchanged. A value the service rejects shows
					// up only as a false result or as an exception from ReadException.
					_data.WriteInt (nRedundancy);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANDecodeSupplementalsRedundancy, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}

			public bool SE965_SetUPCEANSupplementalAIMIDformat (int nFormat)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __result = (bool) false;
				try {
					// Note: Interface token must be written to inform BCR Service about Barcode Reader.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// nFormat goes across as a plain int with no check. The meaning of each value
					// lies with the service.
					_data.WriteInt (nFormat);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANSupplementalAIMIDformat, _data, _reply, 0);
					_reply.ReadException ();
					__result = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __result;
			}
		}
	}
}
