using System;
using Android.OS;
using Android.Runtime;

namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : global::Android.OS.Binder, global::Android.OS.IInterface, global::App.Torrador.Barcodetray.IBarcodeInterface
	{
		public partial class Proxy : global::Java.Lang.Object, global::App.Torrador.Barcodetray.IBarcodeInterface {
			/// <param name="bTransmit">
			///           <description>
			///Whether the transfer the check digit. If the value is true, check digit will transferred. If the value is false,
			///check digit will not transferred. (Default: true)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetCode39TransmitCheckDigit (bool bTransmit)
			{
				// Both parcels come from the platform pool, so each must be handed back with
				// Recycle exactly once; the finally block below does that for both.
				var _data = global::Android.OS.Parcel.Obtain ();
				// The reply parcel is filled by the remote side during Transact and is read only
				// after that call returns.
				var _reply = global::Android.OS.Parcel.Obtain ();
				// This default is never returned to the caller: if Transact or ReadException
				// throws, the exception leaves the method and the return below is skipped.
				bool __rets = default (bool);
				try {
					// The interface token must be the first thing written. The receiving stub
					// checks it against the same descriptor before reading any argument and
					// rejects a call whose token does not match.
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// A bool travels as an int, 1 for true and 0 for false. The receiving side
					// reads the same field as an int and treats nonzero as true, so the two sides
					// must keep this encoding.
					_data.WriteInt (bTransmit ? 1 : 0);
					// Flags 0 make this a two-way call: the thread blocks until the service has
					// written the reply. The transaction code selects the remote method, so it
					// must pair with the same constant on the stub side.
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCode39TransmitCheckDigit,
						_data, _reply, 0);
					// The reply starts with a status header. It must be read before the result
					// because it rethrows any exception raised in the service; reading the int
					// first would consume the header as the result.
					_reply.ReadException ();
					// Any nonzero int counts as success, not only 1.
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					// Recycling in finally returns the parcels even when the remote call fails.
					// Neither parcel may be touched after this point.
					_reply.Recycle ();
					_data.Recycle ();
				}
				// The value is the service's success flag only. Whether the setting changed has to
				// be confirmed with the matching getter.
				return __rets;
			}

			/// <param name="bFullASCII">
			///           <description>
			///Whether the transfer the code39 as a full ascii. If the value is true, code 39 will transferred as full ascii without
			///sharp 5, version number and check digit. If the value is false, version number will transferred as prefix, check digit
			///will transferred if setting allows the transfer of check digit. (Default: true)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetCode39FullASCIIConversion (bool bFullASCII)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					// The token goes first here as well; every call in this class uses the same
					// descriptor.
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// True is sent as 1 and false as 0. Per the parameter description, the
					// full-ASCII setting also decides whether the version prefix and check digit
					// are sent.
					_data.WriteInt (bFullASCII ? 1 : 0);
					// A synchronous call: flags 0 wait for the service's answer before returning.
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCode39FullASCIIConversion,
						_data, _reply, 0);
					// A failure inside the service arrives as an exception here, before any value
					// is read.
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Return true if the code39 is transferred as a code32. False, otherwise.</para>
			/// </returns>
			public unsafe bool SE4750_GetCode39ConvertCode39ToCode32 ()
			{
				// Getters send no arguments, only the interface token, so the request parcel holds
				// nothing else.
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					// Without the token the stub refuses the call, even though no argument
					// follows.
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCode39ConvertCode39ToCode32,
						_data, _reply, 0);
					// The status header is consumed before the boolean; skipping this line would
					// shift the read by one field.
					_reply.ReadException ();
					// A reply of 0 means the conversion is off; any other value means it is on.
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					// This runs whether the call succeeded or threw, so pooled parcels are never
					// lost.
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Return true if the code32 prefix is transferred. False, otherwise.</para>
			/// </returns>
			public unsafe bool SE4750_GetCode39ConvertCode32Prefix ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCode39ConvertCode32Prefix,
						_data, _reply, 0);
					_reply.ReadException ();
					// The prefix flag is returned as an int and narrowed to bool here, with zero
					// as false.
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Returns the first length of the code39 (6 to 48. If the value is zero, only length 2 is valid).</para>
			/// </returns>
			public unsafe int SE4750_GetCode39Length1 ()
			{
				// Length getters follow the same pattern but return the raw int instead of a bool.
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __rets = default (int);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCode39Length1,
						_data, _reply, 0);
					_reply.ReadException ();
					// The int is passed through unchecked. Per the documentation, zero is a
					// special value meaning only length 2 is accepted, so callers should not treat
					// 0 as unset.
					__rets = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Returns the second length of the code39 (6 to 48. If the value is zero, only length 2 is valid).</para>
			/// </returns>
			public unsafe int SE4750_GetCode39Length2 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __rets = default (int);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCode39Length2,
						_data, _reply, 0);
					_reply.ReadException ();
					// The second length is read on its own; this proxy does not relate it to the
					// first.
					__rets = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Return true if the check digit verification is used. False, otherwise.</para>
			/// </returns>
			public unsafe bool SE4750_GetCode39CheckDigitVerification ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCode39CheckDigitVerification,
						_data, _reply, 0);
					_reply.ReadException ();
					// Nonzero means check digit verification is on for this symbology.
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Return true if the check digit is transferred. False, otherwise.</para>
			/// </returns>
			public unsafe bool SE4750_GetCode39TransmitCheckDigit ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCode39TransmitCheckDigit,
						_data, _reply, 0);
					_reply.ReadException ();
					// Whether the check digit is sent is a separate setting from whether it is
					// verified; each has its own transaction code.
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Return true if the code39 is transferred as a full ascii. False, otherwise.</para>
			/// </returns>
			public unsafe bool SE4750_GetCode39FullASCIIConversion ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCode39FullASCIIConversion,
						_data, _reply, 0);
					_reply.ReadException ();
					// Nonzero means full ASCII conversion is on.
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="nLength">
			///           <description>1 to 48 (If the value is zero, only length 2 is valid)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetCode93Length1 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The length is written exactly as given, with no range check on this side.
					// Any rejection has to come from the service, through the returned flag or an
					// exception.
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCode93Length1, _data,
						_reply, 0);
					_reply.ReadException ();
					// False here means the service did not accept the value, for example a length
					// outside the documented 1 to 48.
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="nLength">
			///           <description>1 to 48 (If the value is zero, only length 2 is valid)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetCode93Length2 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Length 2 is a separate call. Setting both lengths takes two round trips, and
					// a failure in the second leaves the first already applied.
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCode93Length2, _data,
						_reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Returns the first length of the code93 (6 to 48. If the value is zero, only length 2 is valid).</para>
			/// </returns>
			public unsafe int SE4750_GetCode93Length1 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __rets = default (int);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCode93Length1, _data,
						_reply, 0);
					_reply.ReadException ();
					// Zero is returned unchanged and follows the documented special meaning rather
					// than a literal length of zero.
					__rets = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Returns the second length of the code93 (6 to 48. If the value is zero, only length 2 is valid).</para>
			/// </returns>
			public unsafe int SE4750_GetCode93Length2 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __rets = default (int);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCode93Length2, _data,
						_reply, 0);
					_reply.ReadException ();
					__rets = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="nLength">
			///           <description>1 to 48 (If the value is zero, only length 2 is valid)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetCode11Length1 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Code 11 lengths use the same wire shape as Code 93: one int after the token.
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCode11Length1, _data,
						_reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="nLength">
			///           <description>1 to 48 (If the value is zero, only length 1 is valid)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetCode11Length2 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Per its description, zero for this second length selects length 1 only,
					// unlike the first length where zero selects length 2.
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCode11Length2, _data,
						_reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="nCheckDigit">
			///           <description>
			///0: NO CHECK DIGIT VERIFICATION.
			///       The unit checks Disable the code 11 check digit.
			///1: 1 CHECK DIGIT VERIFICATION.
			///       The unit checks 1 check-digit for all code 11 barcodes.
			///2: 2 CHECK DIGIT VERIFICATION.
			///       The unit checks 2 check digits when the barcode length is equal to or greater than 10 .
			///(default: 0)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetCode11CheckDigitVerification (int nCheckDigit)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The mode is sent as a plain int: 0 none, 1 one digit, 2 two digits. Other
					// values are forwarded unchanged.
					_data.WriteInt (nCheckDigit);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCode11CheckDigitVerification,
						_data, _reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="bSet">
			///           <description>
			///i) False : Check digit is not transferred when read code 11. (default)
			///ii) True : Check digit is transferred when read code 11.</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetCode11TransmitCheckDigits (bool bSet)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The flag is encoded as 1 or 0; false is documented as the default.
					_data.WriteInt (bSet ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCode11TransmitCheckDigits,
						_data, _reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Returns the first length of the code11 (6 to 48. If the value is zero, only length 2 is valid).</para>
			/// </returns>
			public unsafe int SE4750_GetCode11Length1 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __rets = default (int);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCode11Length1, _data,
						_reply, 0);
					_reply.ReadException ();
					// The first Code 11 length is returned raw, including the zero special value.
					__rets = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Returns the second length of the code11 (6 to 48. If the value is zero, only length 2 is valid).</para>
			/// </returns>
			public unsafe int SE4750_GetCode11Length2 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __rets = default (int);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCode11Length2, _data,
						_reply, 0);
					_reply.ReadException ();
					// The second Code 11 length, also returned raw.
					__rets = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Return 0 if the check digit is not used, 1 if the 1 check digit is used, 2 if the 2 check digit are used.
			///Otherwise, return -1.</para>
			/// </returns>
			public unsafe int SE4750_GetCode11CheckDigitVerification ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __rets = default (int);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCode11CheckDigitVerification,
						_data, _reply, 0);
					_reply.ReadException ();
					// Per the documentation, this int can be 0, 1, 2, or -1 for any other state,
					// so callers must handle -1 and not treat it as a bool.
					__rets = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Return true if the check digit is transferred whiling reading Code 11.
			///False, otherwise.</para>
			/// </returns>
			public unsafe bool SE4750_GetCode11TransmitCheckDigits ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCode11TransmitCheckDigits,
						_data, _reply, 0);
					_reply.ReadException ();
					// Nonzero means Code 11 check digits are sent.
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="nLength">
			///           <description>2 to 48 (If the value is zero, only length 2 is valid)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetInterleaved2of5Length1 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Interleaved 2 of 5 lengths start at 2 per the documentation, with zero again
					// meaning length 2 only.
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetInterleaved2of5Length1,
						_data, _reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="nLength">
			///           <description>2 to 48 (If the value is zero, only length 1 and even length is valid)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetInterleaved2of5Length2 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Per the documentation, zero here means length 1 and even lengths are
					// accepted, a different rule from the first length.
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetInterleaved2of5Length2,
						_data, _reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="nCheckDigit">
			///           <description>
			///0: NO CHECK DIGIT VERIFICATION.
			///1: MOD10.
			///(default: 0)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetInterleaved2of5CheckDigitVerification (int nCheckDigit)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Only 0 (none) and 1 (MOD10) are documented; the value is forwarded without
					// checking.
					_data.WriteInt (nCheckDigit);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetInterleaved2of5CheckDigitVerification,
						_data, _reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="bSet">
			///           <description>
			///i) False : Check digit is not transferred when read interleaved 2 of 5. (default)
			///ii) True : Check digit is transferred when read interleaved 2 of 5.</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetInterleaved2of5TransmitCheckDigits (bool bSet)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Transmission of the check digit is set separately from its verification
					// mode.
					_data.WriteInt (bSet ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetInterleaved2of5TransmitCheckDigits,
						_data, _reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="bConvert">
			///           <description>
			///false: Disable convert Interleaved 2 of 5 to EAN13.
			///true : Enable convert Interleaved 2 of 5 to EAN13.</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetInterleaved2of5ConvertI25ToEAN13 (bool bConvert)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The flag is encoded as 1 or 0; per the return description, conversion
					// applies only where it is possible.
					_data.WriteInt (bConvert ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetInterleaved2of5ConvertI25ToEAN13,
						_data, _reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="nSecurityLevel">
			///           <description>
			///0: DISABLE SECURITY LEVEL.
			///1: VERY LOW SECURITY LEVEL.
			///2: LOW SECURITY LEVEL.
			///3: NORMAL SECURITY LEVEL.
			///4: HIGH SECURITY LEVEL.
			///(default: 0)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetInterleaved2of5SecurityLevel (int nSecurityLevel)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Levels 0 to 4 are documented, 0 being the default. Nothing here limits the
					// range.
					_data.WriteInt (nSecurityLevel);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetInterleaved2of5SecurityLevel,
						_data, _reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Returns the first length of the Interleaved 2 of 5 (4 to 48. If the value is zero, only length 2 is valid).</para>
			/// </returns>
			public unsafe int SE4750_GetInterleaved2of5Length1 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __rets = default (int);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5Length1,
						_data, _reply, 0);
					_reply.ReadException ();
					// The returned length may be zero, which carries the documented length 2
					// meaning.
					__rets = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Returns the second length of the Interleaved 2 of 5 (4 to 48. If the value is zero, only length 2 is valid).</para>
			/// </returns>
			public unsafe int SE4750_GetInterleaved2of5Length2 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __rets = default (int);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5Length2,
						_data, _reply, 0);
					_reply.ReadException ();
					// The second length is returned raw, like the first.
					__rets = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Return 0 if the check digit is not used, Otherwise, return 1.</para>
			/// </returns>
			public unsafe int SE4750_GetInterleaved2of5CheckDigitVerification ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __rets = default (int);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5CheckDigitVerification,
						_data, _reply, 0);
					_reply.ReadException ();
					// Per the documentation this is 0 when verification is off and 1 otherwise, so
					// compare against 0 rather than 1.
					__rets = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Return true if the check digit is transferred whiling reading Interleaved 2 of 5.
			///False, otherwise.</para>
			/// </returns>
			public unsafe bool SE4750_GetInterleaved2of5TransmitCheckDigits ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5TransmitCheckDigits,
						_data, _reply, 0);
					_reply.ReadException ();
					// Nonzero means the check digit is sent.
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Return true if converting Interleaved 2 of 5 to EAN13 if possible.
			///False, otherwise.</para>
			/// </returns>
			public unsafe bool SE4750_GetInterleaved2of5ConvertI25ToEAN13 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5ConvertI25ToEAN13,
						_data, _reply, 0);
					_reply.ReadException ();
					// True means conversion to EAN13 is enabled, not that a given barcode was
					// converted.
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Returns the security level of the Interleaved 2 og 5 (0: disable (default), 1: VeryLow, 2: Low, 3: normal High).</para>
			/// </returns>
			public unsafe int SE4750_GetInterleaved2of5SecurityLevel ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __rets = default (int);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5SecurityLevel,
						_data, _reply, 0);
					_reply.ReadException ();
					// The level comes back as the raw int the service stores, in the same 0-based
					// scale used by the setter.
					__rets = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="nLength">
			///           <description>4 to 48 (If the value is zero, only length 2 is valid)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetDiscreteLength1 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Discrete 2 of 5 lengths are documented as 4 to 48, plus zero for length 2
					// only.
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetDiscreteLength1, _data,
						_reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="nLength">
			///           <description>4 to 48 (If the value is zero, only length 2 is valid)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetDiscreteLength2 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The second discrete length is sent independently of the first.
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetDiscreteLength2, _data,
						_reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Returns the first length of the discrete code (4 to 48. If the value is zero, only length 2 is valid).</para>
			/// </returns>
			public unsafe int SE4750_GetDiscreteLength1 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __rets = default (int);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetDiscreteLength1, _data,
						_reply, 0);
					_reply.ReadException ();
					// The raw stored value is returned, zero included.
					__rets = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Returns the second length of the discrete code (4 to 48. If the value is zero, only length 2 is valid).</para>
			/// </returns>
			public unsafe int SE4750_GetDiscreteLength2 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __rets = default (int);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetDiscreteLength2, _data,
						_reply, 0);
					_reply.ReadException ();
					// Same raw return for the second length.
					__rets = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="nLength">
			///           <description>2 to 60 (If the value is zero, only length 2 is valid)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetCodabarLength1 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Codabar allows up to 60 per the documentation, longer than the 48 limit of
					// the other symbologies.
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCodabarLength1, _data,
						_reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="nLength">
			///           <description>2 to 60 (If the value is zero, only length 2 is valid)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetCodabarLength2 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Same 2 to 60 range for the second length.
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCodabarLength2, _data,
						_reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="bEditing">
			///           <description>
			///false: Disable editing CLSI.
			///true: Enable editing CLSI.</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetCodabarCLSIEditing (bool bEditing)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The CLSI editing flag is sent as 1 or 0.
					_data.WriteInt (bEditing ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCodabarCLSIEditing,
						_data, _reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="bEditing">
			///           <description>
			///false: Disable editing NOTIS.
			///true: Enable editing NOTIS.</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetCodabarNOTISEditing (bool bEditing)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// NOTIS editing has its own transaction code and flag, separate from CLSI.
					_data.WriteInt (bEditing ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCodabarNOTISEditing,
						_data, _reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Returns the first length of the codabar (2 to 60. If the value is zero, only length 2 is valid).</para>
			/// </returns>
			public unsafe int SE4750_GetCodabarLength1 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __rets = default (int);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCodabarLength1, _data,
						_reply, 0);
					_reply.ReadException ();
					// The first Codabar length is returned raw, zero included.
					__rets = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Returns the second length of the codabar (2 to 60. If the value is zero, only length 2 is valid).</para>
			/// </returns>
			public unsafe int SE4750_GetCodabarLength2 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int __rets = default (int);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCodabarLength2, _data,
						_reply, 0);
					_reply.ReadException ();
					// Same raw return for the second length.
					__rets = (int) _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Returns true if the editing CLSI is enable. Otherwise returns false.</para>
			/// </returns>
			public unsafe bool SE4750_GetCodabarCLSIEditing ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCodabarCLSIEditing,
						_data, _reply, 0);
					_reply.ReadException ();
					// Nonzero means CLSI editing is enabled.
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <returns>
			///       <para>Returns true if the editing NOTIS is enable. Otherwise returns false.</para>
			/// </returns>
			public unsafe bool SE4750_GetCodabarNOTISEditing ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCodabarNOTISEditing,
						_data, _reply, 0);
					_reply.ReadException ();
					// Nonzero means NOTIS editing is enabled.
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="nLength">
			///           <description>4 to 48 (If the value is zero, only length 2 ~ 48 is valid)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetMSILength1 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// For MSI, zero is documented as allowing any length from 2 to 48 rather than
					// a single length.
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetMSILength1, _data,
						_reply, 0);
					_reply.ReadException ();
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}

			/// <param name="nLength">
			///           <description>4 to 48 (If the value is zero, only length 2 ~ 48 is valid)</description>
			/// </param>
			/// <returns>
			///       <para>Return true if succeeded.</para>
			/// </returns>
			public unsafe bool SE4750_SetMSILength2 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool __rets = default (bool);
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The second MSI length follows the same wire shape and zero meaning.
					_data.WriteInt (nLength);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetMSILength2, _data,
						_reply, 0);
					_reply.ReadException ();
					// False signals that the service refused the value; the method does not retry
					// or clamp it.
					__rets = (bool) (_reply.ReadInt () != 0);
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return __rets;
			}
		}
	}
}
