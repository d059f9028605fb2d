/*
 * Forwards barcode scanner settings for Code 39, Code 32, Code 93, Discrete 2 of 5 and UPC/EAN
 * across an Android binder, as the client-side Proxy nested in IBarcodeInterfaceStub. Every method
 * makes the same synchronous round trip: it obtains a request parcel and a reply parcel, writes
 * the interface token from IBarcodeInterfaceStub.descriptor, writes at most one int argument, and
 * calls Transact on remote with that method's own transaction code. It then rethrows any exception
 * the remote side reported and reads one int back. Setters return that int as a bool, and getters
 * return it as an int or a bool. The descriptor and transaction codes are shared with the stub, so
 * the request layout here must match the order in which the receiving side reads its parcel.
 */
using System;

using Android.OS;
using Android.Runtime;
using Android.Views;
using Java.Interop;

namespace App.Torrador.Barcodetray {

	public abstract partial class IBarcodeInterfaceStub : global::Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, IDisposable, Java.Interop.IJavaPeerable, global::App.Torrador.Barcodetray.IBarcodeInterface
	{
		public partial class Proxy : Java.Lang.Object, global::App.Torrador.Barcodetray.IBarcodeInterface, Android.OS.IInterface, Android.Runtime.IJavaObject, IDisposable, Java.Interop.IJavaPeerable
		{
			/// <summary>
			/// Sends the first Code 39 length to the remote side and returns the reply as a bool.
			/// The int is passed through unchanged, so any range check can happen only on the
			/// receiving side. A value such as -1 or 0 crosses the binder exactly as given.
			/// </summary>
			public bool SE655_SetCode39Length1 (int nLength)
			{
				// Parcels come from a shared pool. Each one obtained here must be handed back with
				// Recycle, which the finally block does even when the call throws.
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				// A separate reply parcel is needed because Transact fills it with the remote
				// side's exception header followed by the return value.
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				// The default false is only a definite-assignment placeholder. If any step in the
				// try throws, the exception propagates and this value is never returned.
				bool _result = false;
				try {
					// The interface token goes first, so the request reads as token then
					// arguments. Parcels are read in sequence, so the receiving side must consume
					// them in this same order.
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The length is the only argument, so the request holds exactly the token
					// followed by one int.
					_data.WriteInt (nLength);
					// A flags value of 0 makes this a synchronous call. Transact blocks the
					// calling thread until the remote side has written its reply, so the caller
					// waits for the remote process.
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetCode39Length1, _data, _reply, 0);
					// ReadException must run before the result is read, because the reply begins
					// with an exception header. If the remote side reported an exception, it is
					// rethrown here and no result is read.
					_reply.ReadException ();
					// Any nonzero reply int maps to true and only 0 maps to false. For example, a
					// reply of 1 or 2 gives true, and a reply of 0 gives false.
					_result = (_reply.ReadInt () != 0);
				} finally {
					// Both parcels are recycled whether the call succeeds or fails. Neither may be
					// used afterwards, which is why the result was copied out inside the try.
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the second Code 39 length as its own transaction. Setting both lengths takes
			/// two separate round trips, and nothing here ties the two calls together. Each bool
			/// reply speaks only for the value sent in that call.
			/// </summary>
			public bool SE655_SetCode39Length2 (int nLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetCode39Length2, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Passes the Code 39 check digit verification mode as a raw int rather than a bool.
			/// Values other than 0 and 1 reach the remote side unchanged, and the reply int becomes
			/// true for any nonzero value.
			/// </summary>
			public bool SE655_SetCode39CheckDigitVerification (int nVerification)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nVerification);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetCode39CheckDigitVerification, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the Code 39 transmit check digit flag. The request has no separate bool form,
			/// so the flag travels as an int.
			/// </summary>
			public bool SE655_SetCode39TransmitCheckDigit (bool bTranslate)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Passing true writes 1 after the interface token, and passing false writes 0.
					// The receiving side must read this value as an int.
					_data.WriteInt (bTranslate ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetCode39TransmitCheckDigit, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sets Code 39 full ASCII conversion with the same bool-as-int encoding. The request
			/// is the token plus one int of 0 or 1, and the result is the nonzero test on the reply
			/// int.
			/// </summary>
			public bool SE655_SetCode39FullAsciiConversion (bool bFullAsciiConversion)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bFullAsciiConversion ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetCode39FullAsciiConversion, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the first Code 39 length back. A getter writes only the interface token, so
			/// its request carries no arguments.
			/// </summary>
			public int SE655_GetCode39Length1 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetCode39Length1, _data, _reply, 0);
					_reply.ReadException ();
					// Unlike the setters, this getter does not turn the reply int into a bool.
					// Whatever int the remote side wrote, including a negative one, is returned as
					// is.
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the second Code 39 length. It has its own transaction code, so Length1 and
			/// Length2 are separate requests on the wire even though the method bodies match.
			/// </summary>
			public int SE655_GetCode39Length2 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetCode39Length2, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the Code 39 check digit verification setting as an int, the same type its
			/// setter sends. The int is not collapsed to a bool, so callers can tell one nonzero
			/// mode from another.
			/// </summary>
			public int SE655_GetCode39CheckDigitVerification ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetCode39CheckDigitVerification, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the Code 39 transmit check digit flag. The reply int is collapsed to a bool,
			/// so 0 gives false and any other value gives true.
			/// </summary>
			public bool SE655_GetCode39TransmitCheckDigit ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetCode39TransmitCheckDigit, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads Code 39 full ASCII conversion as a bool. If Transact or ReadException throws,
			/// the exception reaches the caller, and the false default is never returned.
			/// </summary>
			public bool SE655_GetCode39FullAsciiConversion ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetCode39FullAsciiConversion, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Turns conversion of Code 39 to Code 32 on or off with the bool-as-int request
			/// encoding. This setting and the Code 32 prefix are separate transactions, so each
			/// needs its own call.
			/// </summary>
			public bool SE655_SetCode32ConvertCode39ToCode32 (bool bConvert)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bConvert ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetCode32ConvertCode39ToCode32, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the Code 32 prefix flag. As with every setter here, a remote exception leaves
			/// no partial result, and both parcels are still recycled.
			/// </summary>
			public bool SE655_SetCode32Prefix (bool bPrefix)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bPrefix ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetCode32Prefix, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the Code 39 to Code 32 conversion flag. Only the interface token precedes the
			/// transaction, and one int is expected back.
			/// </summary>
			public bool SE655_GetCode32ConvertCode39ToCode32 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetCode32ConvertCode39ToCode32, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the Code 32 prefix flag as a bool built from the reply int with the nonzero
			/// test.
			/// </summary>
			public bool SE655_GetCode32Prefix ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetCode32Prefix, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the first Code 93 length. The request and reply layout matches the Code 39
			/// length setters, and only the transaction code selects the setting that the remote
			/// side changes.
			/// </summary>
			public bool SE655_SetCode93Length1 (int nLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetCode93Length1, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the second Code 93 length in its own round trip. A false reply for one length
			/// says nothing about the other.
			/// </summary>
			public bool SE655_SetCode93Length2 (int nLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetCode93Length2, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the first Code 93 length. The reply int is returned without conversion, and no
			/// copy of it is kept in the proxy.
			/// </summary>
			public int SE655_GetCode93Length1 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetCode93Length1, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the second Code 93 length. These methods keep no local copy of any setting, so
			/// every read is a fresh round trip to the remote side.
			/// </summary>
			public int SE655_GetCode93Length2 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetCode93Length2, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the first Discrete 2 of 5 length. The setting lives only on the remote side,
			/// so this call changes nothing locally, and a later getter returns whatever the remote
			/// side reports.
			/// </summary>
			public bool SE655_SetDiscrete2of5Length1 (int nLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetDiscrete2of5Length1, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the second Discrete 2 of 5 length with the same request as the other length
			/// setters: the token, then one int.
			/// </summary>
			public bool SE655_SetDiscrete2of5Length2 (int nLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetDiscrete2of5Length2, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the first Discrete 2 of 5 length as a raw int. A remote exception is thrown to
			/// the caller instead of yielding the default 0.
			/// </summary>
			public int SE655_GetDiscrete2of5Length1 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetDiscrete2of5Length1, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the second Discrete 2 of 5 length through its own transaction code. The reply
			/// carries an exception header, then the int returned here.
			/// </summary>
			public int SE655_GetDiscrete2of5Length2 ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetDiscrete2of5Length2, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the UPC/EAN supplemental decode mode as an int. The proxy does not limit it to
			/// any set of values, so the caller must pass a value the remote side accepts.
			/// </summary>
			public bool SE655_SetUPCEANDecodeSupplementals (int nSupplemental)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nSupplemental);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANDecodeSupplementals, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the supplemental decode redundancy as an int. Like the other int setters, it
			/// returns true only when the remote side replies with a nonzero int.
			/// </summary>
			public bool SE655_SetUPCEANDecodeSupplementalsRedundancy (int nRedundancy)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nRedundancy);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANDecodeSupplementalsRedundancy, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the supplemental AIM ID format as an int, written straight after the interface
			/// token.
			/// </summary>
			public bool SE655_SetUPCEANSupplementalAIMIDformat (int nFormat)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nFormat);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANSupplementalAIMIDformat, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sets whether the UPC-A check digit is transmitted. UPC-A, UPC-E and UPC-E1 each have
			/// their own transaction, and this one carries only the UPC-A flag as 1 or 0.
			/// </summary>
			public bool SE655_SetUPCEANTransmitUPCACheckDigit (bool bTranslate)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bTranslate ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANTransmitUPCACheckDigit, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sets UPC-E check digit transmission. The request matches the UPC-A version except
			/// for the transaction code, so a wrong code would change a different setting.
			/// </summary>
			public bool SE655_SetUPCEANTransmitUPCECheckDigit (bool bTranslate)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bTranslate ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANTransmitUPCECheckDigit, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sets UPC-E1 check digit transmission as a 1 or 0 int. The bool result comes from the
			/// reply int being nonzero.
			/// </summary>
			public bool SE655_SetUPCEANTransmitUPCE1CheckDigit (bool bTranslate)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bTranslate ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANTransmitUPCE1CheckDigit, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the UPC-A preamble as a raw int. The proxy does no mapping, so the value must
			/// already be in the form the remote side expects.
			/// </summary>
			public bool SE655_SetUPCEANUPCAPreamble (int nPreamble)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nPreamble);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANUPCAPreamble, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the UPC-E preamble as a raw int. This is the same round trip as the UPC-A
			/// preamble, through a different transaction code.
			/// </summary>
			public bool SE655_SetUPCEANUPCEPreamble (int nPreamble)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nPreamble);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANUPCEPreamble, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the UPC-E1 preamble as a raw int, in the third of the three parallel preamble
			/// transactions.
			/// </summary>
			public bool SE655_SetUPCEANUPCE1Preamble (int nPreamble)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nPreamble);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANUPCE1Preamble, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Turns conversion of UPC-E to UPC-A on or off, sent as the int 1 or 0 after the
			/// token.
			/// </summary>
			public bool SE655_SetUPCEANConvertUPCEToA (bool bConvert)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bConvert ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANConvertUPCEToA, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Turns conversion of UPC-E1 to UPC-A on or off. It is independent of the UPC-E
			/// conversion call, so enabling both takes two calls.
			/// </summary>
			public bool SE655_SetUPCEANConvertUPCE1ToA (bool bConvert)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bConvert ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANConvertUPCE1ToA, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sets EAN-8 zero extension with the bool-as-int encoding. For example, false writes
			/// 0, and a reply of 0 then returns false.
			/// </summary>
			public bool SE655_SetUPCEANEAN8ZeroExtend (bool bExtend)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bExtend ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANEAN8ZeroExtend, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the UPC/EAN security level as an int. The proxy passes any value through
			/// unchanged, and range rules exist only on the receiving side.
			/// </summary>
			public bool SE655_SetUPCEANSecurityLevel (int nSecurityLevel)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nSecurityLevel);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANSecurityLevel, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Turns the UCC coupon extended code on or off as a 1 or 0 int. The bool reply is read
			/// only after ReadException has checked for a remote exception.
			/// </summary>
			public bool SE655_SetUPCEANUCCCouponExtendedCode (bool bEnable)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bEnable ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANUCCCouponExtendedCode, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the coupon report mode as an int. This mode is an int rather than a bool, so
			/// more than two choices can be passed.
			/// </summary>
			public bool SE655_SetUPCEANCouponReport (int nReport)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nReport);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANCouponReport, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Turns ISSN EAN on or off. This is the last UPC/EAN setter here and follows the same
			/// token, int, Transact and reply sequence.
			/// </summary>
			public bool SE655_SetUPCEANISSNEAN (bool bEnable)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bEnable ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_SetUPCEANISSNEAN, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the supplemental decode mode as a raw int, the same type its setter sends.
			/// </summary>
			public int SE655_GetUPCEANDecodeSupplementals ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetUPCEANDecodeSupplementals, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the supplemental decode redundancy. The request holds only the token, and the
			/// reply int is returned unchanged.
			/// </summary>
			public int SE655_GetUPCEANDecodeSupplementalsRedundancy ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetUPCEANDecodeSupplementalsRedundancy, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the supplemental AIM ID format as a raw int from the reply.
			/// </summary>
			public int SE655_GetUPCEANSupplementalAIMIDformat ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetUPCEANSupplementalAIMIDformat, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the UPC-A check digit transmission flag. A reply of 0 gives false, and any
			/// other int gives true.
			/// </summary>
			public bool SE655_GetUPCEANTransmitUPCACheckDigit ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetUPCEANTransmitUPCACheckDigit, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the UPC-E check digit transmission flag through its own transaction code, with
			/// the same nonzero mapping as the UPC-A getter.
			/// </summary>
			public bool SE655_GetUPCEANTransmitUPCECheckDigit ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetUPCEANTransmitUPCECheckDigit, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the UPC-E1 check digit transmission flag as a bool from the reply int.
			/// </summary>
			public bool SE655_GetUPCEANTransmitUPCE1CheckDigit ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetUPCEANTransmitUPCE1CheckDigit, _data, _reply, 0);
					_reply.ReadException ();
					_result = (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the UPC-A preamble as a raw int. Because it is not collapsed to a bool, every
			/// distinct preamble value the remote side returns stays distinct.
			/// </summary>
			public int SE655_GetUPCEANUPCAPreamble ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetUPCEANUPCAPreamble, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the UPC-E preamble. As with every getter here, the reply parcel is recycled
			/// only after its int has been copied into the result.
			/// </summary>
			public int SE655_GetUPCEANUPCEPreamble ()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE655_GetUPCEANUPCEPreamble, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}
		}
	}
}
