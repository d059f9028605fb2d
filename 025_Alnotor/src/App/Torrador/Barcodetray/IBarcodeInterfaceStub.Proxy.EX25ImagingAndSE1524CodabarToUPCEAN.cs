/*
 * Client-side Binder proxy methods that forward barcode-reader configuration calls to a remote
 * object through remote.Transact and decode the reply. Every method follows one sequence: obtain a
 * request and a reply Parcel, write IBarcodeInterfaceStub.descriptor as the interface token, write
 * at most one int argument (bools become 1 or 0), send a blocking transaction named by a
 * per-method constant, rethrow any exception the remote side recorded, then read one int back.
 * Setters and bool getters turn that int into a bool by testing for nonzero, while int getters
 * return it unchanged. Both parcels are recycled in a finally block whether the call succeeds or
 * throws, and the methods here share no state between calls beyond the remote reference.
 */
using System;
using Android.OS;
using Java.Interop;
using Android.Runtime;

namespace App.Torrador.Barcodetray {
	abstract public partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable, IBarcodeInterface {
		// class 'IBarcodeInterfaceStub'

		public partial class Proxy: Java.Lang.Object, IBarcodeInterface, Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable {

			/// <summary>
			/// Sends flip to the remote object and returns whether the reply int was nonzero. No
			/// range check happens on this side, so a value such as -1 is written as -1. A remote
			/// failure does not come back as false: it surfaces as the exception thrown by
			/// ReadException.
			/// </summary>
			public bool EX25_SetImageFlip (int flip)
			{
				// Parcel.Obtain takes parcels from a pool, which is why each one is handed back
				// with Recycle in the finally block instead of being left to the garbage
				// collector.
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				// This starting value is never returned. If Transact or ReadException throws, the
				// exception leaves the method after the finally block runs, so the only value ever
				// returned is the one read from the reply.
				bool _result = false;
				try {
					// Parcel fields are read back in the order they were written, so the token
					// must come before the argument for the receiving side to find each field in
					// place.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (flip);
					// Flags of 0 make this a blocking two-way call, so _reply is filled before
					// Transact returns. With the one-way flag there would be no reply to read
					// below.
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetImageFlip, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					// Reads the status header written ahead of the result and throws any exception
					// recorded there, so the ReadInt below runs only after a successful remote
					// call.
					_reply.ReadException ();
					// Any nonzero int counts as true: a reply of 1 or 5 gives true, and only 0
					// gives false.
					_result = 0 != _reply.ReadInt ();
				} finally {
					// After Recycle neither parcel may be touched again, which is why the result
					// is copied into _result inside the try before this block runs.
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Writes decode_mode as one int and returns the nonzero test of the reply. It has the
			/// same sequence as EX25_SetImageFlip, differing only in the transaction constant, so a
			/// change to that sequence has to be made in every method alike.
			/// </summary>
			public bool EX25_SetImagerDecodeMode (int decode_mode)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (decode_mode);
					// The transaction constant is the only thing that tells the remote side which
					// operation to run. Pairing this method with a different constant would run
					// another operation on the same int argument.
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetImagerDecodeMode, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Passes search_area through unchanged as one int and reports the remote answer as a
			/// bool. Like every setter here, a false return means the remote side replied 0, not
			/// that the call failed to reach it.
			/// </summary>
			public bool EX25_SetInitial1DSearchArea (int search_area)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (search_area);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetInitial1DSearchArea, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends light_goal in a single transaction and returns true for any nonzero reply. The
			/// parcel layout is token followed by the int, and the reply is status followed by the
			/// int.
			/// </summary>
			public bool EX25_SetLightingGoal (int light_goal)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (light_goal);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetLightingGoal, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sets the first Codabar length value on the remote object. Length1 and Length2 travel
			/// in separate transactions, so configuring both takes two round trips, and the first
			/// can succeed while the second throws.
			/// </summary>
			public bool SE1524_SetCodabarLength1 (int nLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCodabarLength1, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Second half of the Codabar length pair, written with its own transaction constant.
			/// Nothing in this proxy checks how nLength relates to the Length1 value; for example,
			/// 4 and 55 are sent as they stand.
			/// </summary>
			public bool SE1524_SetCodabarLength2 (int nLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCodabarLength2, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the bool flag by encoding it as an int, since this proxy writes no bool field
			/// to the parcel.
			/// </summary>
			public bool SE1524_SetCodabarCLSIEditing (bool bUse)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// true is written as 1 and false as 0, which matches the nonzero test that
					// SE1524_GetCodabarCLSIEditing applies when reading the setting back.
					_data.WriteInt (bUse ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCodabarCLSIEditing, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Same encoding as SE1524_SetCodabarCLSIEditing: bUse becomes 1 or 0, and the reply
			/// int becomes the returned bool.
			/// </summary>
			public bool SE1524_SetCodabarNOTISEditing (bool bUse)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bUse ? 1 : 0);
					// Only this constant separates the call from the CLSI setter above. The parcel
					// contents are identical for the same bUse value.
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCodabarNOTISEditing, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the first Codabar length from the remote object. It writes only the interface
			/// token because the call takes no argument.
			/// </summary>
			public int SE1524_GetCodabarLength1 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCodabarLength1, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					// The int is returned exactly as read, with no conversion. If the remote side
					// reports a length such as 0 or -1, the caller gets that value.
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the second Codabar length in its own transaction. Reading both lengths
			/// therefore takes two round trips, and the two values are not guaranteed to come from
			/// the same moment.
			/// </summary>
			public int SE1524_GetCodabarLength2 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCodabarLength2, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the remote CLSI flag. A reply of 1 written by the remote side reads back as
			/// true, mirroring the 1/0 encoding used by the setter.
			/// </summary>
			public bool SE1524_GetCodabarCLSIEditing ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCodabarCLSIEditing, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the NOTIS flag back as a bool by testing the reply int for nonzero. The
			/// request carries only the interface token.
			/// </summary>
			public bool SE1524_GetCodabarNOTISEditing ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCodabarNOTISEditing, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Writes the first Code 39 length as one int and returns the remote answer as a bool.
			/// The value is passed through without any bounds check on this side.
			/// </summary>
			public bool SE1524_SetCode39Length1 (int nLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode39Length1, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Second Code 39 length, sent in a separate transaction from Length1. A caller that
			/// needs both lengths set must check both return values.
			/// </summary>
			public bool SE1524_SetCode39Length2 (int nLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode39Length2, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The verification setting travels as a plain int rather than a bool, so callers can
			/// pass values other than 0 and 1. The method still returns only a bool success flag.
			/// </summary>
			public bool SE1524_SetCode39CheckDigitVerification (int nVerification)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Unlike the bool setters, nVerification is written directly, so a value such
					// as 2 reaches the remote side as 2.
					_data.WriteInt (nVerification);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode39CheckDigitVerification, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Encodes bTranslate as 1 or 0 and returns true if the remote reply is nonzero.
			/// </summary>
			public bool SE1524_SetCode39TransmitCheckDigit (bool bTranslate)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bTranslate ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode39TransmitCheckDigit, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the conversion flag as 1 or 0. The reply int becomes the bool result through
			/// the same nonzero test used by every setter in this class.
			/// </summary>
			public bool SE1524_SetCode39FullAsciiConversion (bool bFullAsciiConversion)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bFullAsciiConversion ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode39FullAsciiConversion, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the remote side's first Code 39 length unchanged.
			/// </summary>
			public int SE1524_GetCode39Length1 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode39Length1, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the second Code 39 length as read from the reply parcel. It uses a separate
			/// transaction from Length1.
			/// </summary>
			public int SE1524_GetCode39Length2 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode39Length2, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns an int, not a bool, matching the int argument of the corresponding setter,
			/// so values other than 0 and 1 come back intact.
			/// </summary>
			public int SE1524_GetCode39CheckDigitVerification ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode39CheckDigitVerification, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					// A raw read with no nonzero test. Compare this with the bool getters, which
					// collapse the value to true or false.
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the transmit-check-digit flag. Any nonzero reply, not just 1, is reported as
			/// true.
			/// </summary>
			public bool SE1524_GetCode39TransmitCheckDigit ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode39TransmitCheckDigit, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the full-ASCII conversion flag by testing the reply int for nonzero.
			/// </summary>
			public bool SE1524_GetCode39FullAsciiConversion ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode39FullAsciiConversion, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends bConvert as 1 or 0 under its own transaction constant and returns the remote
			/// answer as a bool.
			/// </summary>
			public bool SE1524_SetCode32ConvertCode39ToCode32 (bool bConvert)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bConvert ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode32ConvertCode39ToCode32, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Writes bPrefix as an int flag. Each Code 32 setting goes in a separate round trip,
			/// so setting both conversion and prefix takes two calls, each with its own result.
			/// </summary>
			public bool SE1524_SetCode32Prefix (bool bPrefix)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bPrefix ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode32Prefix, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the conversion flag back. A setter call with true followed by this getter
			/// returns true only if the remote side then replies with a nonzero int.
			/// </summary>
			public bool SE1524_GetCode32ConvertCode39ToCode32 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode32ConvertCode39ToCode32, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the Code 32 prefix flag using the nonzero test of the reply int.
			/// </summary>
			public bool SE1524_GetCode32Prefix ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode32Prefix, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Writes the first Code 93 length unchanged and returns whether the reply was nonzero.
			/// </summary>
			public bool SE1524_SetCode93Length1 (int nLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode93Length1, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Second Code 93 length. This proxy does not order or compare it against Length1.
			/// </summary>
			public bool SE1524_SetCode93Length2 (int nLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode93Length2, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the first Code 93 length exactly as the reply parcel holds it.
			/// </summary>
			public int SE1524_GetCode93Length1 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode93Length1, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the second Code 93 length, read in a separate transaction.
			/// </summary>
			public int SE1524_GetCode93Length2 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode93Length2, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the first Discrete 2 of 5 length as one int and returns a bool success flag.
			/// </summary>
			public bool SE1524_SetDiscrete2of5Length1 (int nLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetDiscrete2of5Length1, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Second Discrete 2 of 5 length, sent on its own. A throw from this call leaves any
			/// earlier Length1 change in place.
			/// </summary>
			public bool SE1524_SetDiscrete2of5Length2 (int nLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetDiscrete2of5Length2, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the first Discrete 2 of 5 length with no conversion.
			/// </summary>
			public int SE1524_GetDiscrete2of5Length1 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetDiscrete2of5Length1, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the second Discrete 2 of 5 length with no conversion.
			/// </summary>
			public int SE1524_GetDiscrete2of5Length2 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetDiscrete2of5Length2, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The supplemental setting is passed as an int, so it can carry more than two values.
			/// The reply is reduced to a bool.
			/// </summary>
			public bool SE1524_SetUPCEANDecodeSupplementals (int nSupplemental)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nSupplemental);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANDecodeSupplementals, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends nRedundancy unchanged in one transaction and returns the nonzero test of the
			/// reply.
			/// </summary>
			public bool SE1524_SetUPCEANDecodeSupplementalsRedundancy (int nRedundancy)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nRedundancy);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANDecodeSupplementalsRedundancy, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Encodes bTranslate as 1 or 0 for the UPC-A check-digit setting and returns the
			/// remote answer as a bool.
			/// </summary>
			public bool SE1524_SetUPCEANTransmitUPCACheckDigit (bool bTranslate)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bTranslate ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANTransmitUPCACheckDigit, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Same parcel layout as the UPC-A variant; only the transaction constant selects the
			/// UPC-E setting.
			/// </summary>
			public bool SE1524_SetUPCEANTransmitUPCECheckDigit (bool bTranslate)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bTranslate ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANTransmitUPCECheckDigit, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// UPC-E1 variant of the check-digit setter, again distinguished only by its
			/// transaction constant.
			/// </summary>
			public bool SE1524_SetUPCEANTransmitUPCE1CheckDigit (bool bTranslate)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bTranslate ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANTransmitUPCE1CheckDigit, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Writes the preamble choice as a plain int, so any int value, such as 2, is sent as
			/// it stands.
			/// </summary>
			public bool SE1524_SetUPCEANUPCAPreamble (int nPreamble)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nPreamble);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANUPCAPreamble, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// UPC-E preamble setter. Its request parcel holds the same fields as the UPC-A one and
			/// differs only by constant.
			/// </summary>
			public bool SE1524_SetUPCEANUPCEPreamble (int nPreamble)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nPreamble);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANUPCEPreamble, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// UPC-E1 preamble setter, with the same token-then-int request and a reply read as a
			/// bool.
			/// </summary>
			public bool SE1524_SetUPCEANUPCE1Preamble (int nPreamble)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nPreamble);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANUPCE1Preamble, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends bConvert as 1 or 0 and returns true for any nonzero reply.
			/// </summary>
			public bool SE1524_SetUPCEANConvertUPCEToA (bool bConvert)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bConvert ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANConvertUPCEToA, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// UPC-E1 conversion flag, sent separately from the UPC-E one, so each must be set with
			/// its own call.
			/// </summary>
			public bool SE1524_SetUPCEANConvertUPCE1ToA (bool bConvert)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bConvert ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANConvertUPCE1ToA, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Writes bExtend as an int flag and reports the remote reply as a bool.
			/// </summary>
			public bool SE1524_SetUPCEANEAN8ZeroExtend (bool bExtend)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bExtend ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANEAN8ZeroExtend, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the security level as an unchecked int; for example, 3 is written as 3. Like
			/// every setter here, a remote exception is rethrown by ReadException rather than
			/// returned as false.
			/// </summary>
			public bool SE1524_SetUPCEANSecurityLevel (int nSecurityLevel)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nSecurityLevel);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANSecurityLevel, _data, _reply, (global::Android.OS.TransactionFlags)((int)0));
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}
		}
	}
}
