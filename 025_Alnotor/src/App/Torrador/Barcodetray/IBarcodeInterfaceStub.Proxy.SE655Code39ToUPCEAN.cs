/*
 * Client-side proxy methods that forward scanner symbology settings (Code 39, Code 32, Code 93,
 * Discrete 2 of 5 and UPC/EAN) across an Android Binder connection. Each method obtains a request
 * and a reply parcel, writes the interface token and at most one int argument, and runs a
 * synchronous transaction on the shared remote object using that method's own transaction code. It
 * then rethrows any exception reported by the remote side, decodes the single int in the reply,
 * and recycles both parcels. Setters and boolean getters turn the reply into a bool by testing it
 * against zero, while int getters return it unchanged. The methods share only the descriptor and
 * remote fields, so this proxy imposes no call order of its own.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : Binder, IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable, global::App.Torrador.Barcodetray.IBarcodeInterface
	{
		public partial class Proxy : Java.Lang.Object, IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable, global::App.Torrador.Barcodetray.IBarcodeInterface
		{
			/// <summary>
			/// Sends nLength to the remote service and reports its answer. The steps are obtain
			/// parcels, write the token and argument, transact, check for an exception, read the
			/// result, and recycle; every method below repeats them with a different transaction
			/// code and argument.
			/// </summary>
			public bool SE655_SetCode39Length1 (int nLength)
			{
				// Parcel.Obtain hands out pooled instances, so each parcel obtained here must go
				// back through Recycle in the finally block below.
				Parcel d = Parcel.Obtain();
				// The reply parcel stays empty until Transact returns; the remote side writes an
				// exception header and then the result into it.
				Parcel e = Parcel.Obtain();
				// This initial value only satisfies definite assignment. If Transact or a read
				// throws, the exception propagates after the finally block and this value is never
				// returned.
				bool i = false;
				try
				{
					// The token must be the first thing written. The receiving side checks it
					// before reading any argument, so a descriptor that does not match makes the
					// call fail there.
					d.WriteInterfaceToken(descriptor);
					// Arguments are read back strictly in the order they are written, after the
					// token. The value is passed through unchecked, so zero or negative lengths
					// reach the remote side as is.
					d.WriteInt(nLength);
					// Flag 0 makes this a blocking two-way call: the calling thread waits until
					// the remote method has finished and filled the reply. The bool that Transact
					// returns is not inspected here.
					remote.Transact(TransactionSE655_SetCode39Length1, d, e, 0);
					// This has to come before ReadInt because the reply begins with the exception
					// header; if the remote method failed, the exception is rethrown here and the
					// result is never read.
					e.ReadException();
					// Any nonzero reply counts as success: 1 gives true, 0 gives false, and -1
					// would also give true.
					i = 0 != e.ReadInt();
				}
				finally
				{
					// Both parcels are recycled on every path, including when Transact or
					// ReadException throws, so the pool gets them back. Neither may be used after
					// this.
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Mirrors SetCode39Length1 byte for byte on the wire. Only the transaction code
			/// differs, so the remote side tells the two length settings apart by that code alone.
			/// </summary>
			public bool SE655_SetCode39Length2 (int nLength)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(nLength);
					remote.Transact(TransactionSE655_SetCode39Length2, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// The verification setting travels as a raw int rather than a bool, so values other
			/// than 0 and 1 are forwarded without any mapping.
			/// </summary>
			public bool SE655_SetCode39CheckDigitVerification (int nVerification)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(nVerification);
					remote.Transact(TransactionSE655_SetCode39CheckDigitVerification, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// The bool argument is sent as an int because the protocol only carries ints here:
			/// true becomes 1 and false becomes 0.
			/// </summary>
			public bool SE655_SetCode39TransmitCheckDigit (bool bTranslate)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					// For example, bTranslate = false writes 0, and a reply of 1 then makes the
					// method return true, meaning the remote side accepted the call, not that the
					// flag is on.
					d.WriteInt(bTranslate ? 1 : 0);
					remote.Transact(TransactionSE655_SetCode39TransmitCheckDigit, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Same bool-to-int encoding as SetCode39TransmitCheckDigit, sent under its own
			/// transaction code.
			/// </summary>
			public bool SE655_SetCode39FullAsciiConversion (bool bFullAsciiConversion)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(bFullAsciiConversion ? 1 : 0);
					remote.Transact(TransactionSE655_SetCode39FullAsciiConversion, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Getters write only the token; nothing follows it because the remote side reads no
			/// argument for this code.
			/// </summary>
			public int SE655_GetCode39Length1 ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				int i = 0;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetCode39Length1, d, e, 0);
					e.ReadException();
					// The int is returned unchanged with no range check, so a reply of 20 yields
					// 20. The value means whatever the remote side stored through
					// SE655_SetCode39Length1.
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
			/// Reads the second Code 39 length that SE655_SetCode39Length2 writes, using the same
			/// token-only request.
			/// </summary>
			public int SE655_GetCode39Length2 ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				int i = 0;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetCode39Length2, d, e, 0);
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
			/// Returns the raw int, so callers see the same numeric scale that
			/// SE655_SetCode39CheckDigitVerification sends.
			/// </summary>
			public int SE655_GetCode39CheckDigitVerification ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				int i = 0;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetCode39CheckDigitVerification, d, e, 0);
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
			/// A boolean getter decodes the reply with the same nonzero test the setters use, so
			/// any nonzero value reads as true.
			/// </summary>
			public bool SE655_GetCode39TransmitCheckDigit ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetCode39TransmitCheckDigit, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Token-only request; a reply of 0 gives false and anything else gives true.
			/// </summary>
			public bool SE655_GetCode39FullAsciiConversion ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetCode39FullAsciiConversion, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Sends bConvert as 1 or 0. The returned bool reflects the remote result code, not the
			/// new setting.
			/// </summary>
			public bool SE655_SetCode32ConvertCode39ToCode32 (bool bConvert)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(bConvert ? 1 : 0);
					remote.Transact(TransactionSE655_SetCode32ConvertCode39ToCode32, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Same shape as SE655_SetCode32ConvertCode39ToCode32 but uses its own transaction
			/// code, so the two Code 32 flags are stored separately by the remote side.
			/// </summary>
			public bool SE655_SetCode32Prefix (bool bPrefix)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(bPrefix ? 1 : 0);
					remote.Transact(TransactionSE655_SetCode32Prefix, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Reads back the flag written by SE655_SetCode32ConvertCode39ToCode32; no argument
			/// follows the token.
			/// </summary>
			public bool SE655_GetCode32ConvertCode39ToCode32 ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetCode32ConvertCode39ToCode32, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Reads back the prefix flag as a bool using the nonzero test.
			/// </summary>
			public bool SE655_GetCode32Prefix ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetCode32Prefix, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// The Code 93 length setters use the same int argument pattern as the Code 39 ones,
			/// each under its own transaction code.
			/// </summary>
			public bool SE655_SetCode93Length1 (int nLength)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(nLength);
					remote.Transact(TransactionSE655_SetCode93Length1, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Second Code 93 length. The value is forwarded unchecked, exactly like
			/// SE655_SetCode93Length1.
			/// </summary>
			public bool SE655_SetCode93Length2 (int nLength)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(nLength);
					remote.Transact(TransactionSE655_SetCode93Length2, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Returns the stored Code 93 length as a plain int with no decoding.
			/// </summary>
			public int SE655_GetCode93Length1 ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				int i = 0;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetCode93Length1, d, e, 0);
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
			/// Counterpart of SE655_SetCode93Length2; the reply int is returned as is.
			/// </summary>
			public int SE655_GetCode93Length2 ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				int i = 0;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetCode93Length2, d, e, 0);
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
			/// Discrete 2 of 5 length. Any int, including 0, is written after the token and left to
			/// the remote side to interpret.
			/// </summary>
			public bool SE655_SetDiscrete2of5Length1 (int nLength)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(nLength);
					remote.Transact(TransactionSE655_SetDiscrete2of5Length1, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Same request layout as SE655_SetDiscrete2of5Length1; only the transaction code
			/// selects the second length.
			/// </summary>
			public bool SE655_SetDiscrete2of5Length2 (int nLength)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(nLength);
					remote.Transact(TransactionSE655_SetDiscrete2of5Length2, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Token-only request that returns the reply int directly.
			/// </summary>
			public int SE655_GetDiscrete2of5Length1 ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				int i = 0;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetDiscrete2of5Length1, d, e, 0);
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
			/// Returns the second Discrete 2 of 5 length exactly as the remote side reports it.
			/// </summary>
			public int SE655_GetDiscrete2of5Length2 ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				int i = 0;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetDiscrete2of5Length2, d, e, 0);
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
			/// The supplemental mode is an int code, not a flag, so it is written unchanged rather
			/// than mapped to 1 or 0.
			/// </summary>
			public bool SE655_SetUPCEANDecodeSupplementals (int nSupplemental)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(nSupplemental);
					remote.Transact(TransactionSE655_SetUPCEANDecodeSupplementals, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Redundancy is sent as a plain int; the proxy imposes no minimum or maximum.
			/// </summary>
			public bool SE655_SetUPCEANDecodeSupplementalsRedundancy (int nRedundancy)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(nRedundancy);
					remote.Transact(TransactionSE655_SetUPCEANDecodeSupplementalsRedundancy, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// The format code goes over as an int, and the bool result only signals whether the
			/// remote side returned nonzero.
			/// </summary>
			public bool SE655_SetUPCEANSupplementalAIMIDformat (int nFormat)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(nFormat);
					remote.Transact(TransactionSE655_SetUPCEANSupplementalAIMIDformat, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// true is sent as 1 and false as 0. The UPC-A, UPC-E and UPC-E1 check digit setters
			/// differ only in their transaction codes.
			/// </summary>
			public bool SE655_SetUPCEANTransmitUPCACheckDigit (bool bTranslate)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(bTranslate ? 1 : 0);
					remote.Transact(TransactionSE655_SetUPCEANTransmitUPCACheckDigit, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Same encoding as SE655_SetUPCEANTransmitUPCACheckDigit, applied to UPC-E.
			/// </summary>
			public bool SE655_SetUPCEANTransmitUPCECheckDigit (bool bTranslate)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(bTranslate ? 1 : 0);
					remote.Transact(TransactionSE655_SetUPCEANTransmitUPCECheckDigit, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Same encoding again, for UPC-E1.
			/// </summary>
			public bool SE655_SetUPCEANTransmitUPCE1CheckDigit (bool bTranslate)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(bTranslate ? 1 : 0);
					remote.Transact(TransactionSE655_SetUPCEANTransmitUPCE1CheckDigit, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// The preamble is an int code forwarded unchanged. The three preamble setters share
			/// this layout and differ only by transaction code.
			/// </summary>
			public bool SE655_SetUPCEANUPCAPreamble (int nPreamble)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(nPreamble);
					remote.Transact(TransactionSE655_SetUPCEANUPCAPreamble, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// UPC-E preamble code, sent without validation.
			/// </summary>
			public bool SE655_SetUPCEANUPCEPreamble (int nPreamble)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(nPreamble);
					remote.Transact(TransactionSE655_SetUPCEANUPCEPreamble, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// UPC-E1 preamble code, sent without validation.
			/// </summary>
			public bool SE655_SetUPCEANUPCE1Preamble (int nPreamble)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(nPreamble);
					remote.Transact(TransactionSE655_SetUPCEANUPCE1Preamble, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Conversion flag encoded as 1 or 0 before the call.
			/// </summary>
			public bool SE655_SetUPCEANConvertUPCEToA (bool bConvert)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(bConvert ? 1 : 0);
					remote.Transact(TransactionSE655_SetUPCEANConvertUPCEToA, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Same as SE655_SetUPCEANConvertUPCEToA but under the UPC-E1 transaction code.
			/// </summary>
			public bool SE655_SetUPCEANConvertUPCE1ToA (bool bConvert)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(bConvert ? 1 : 0);
					remote.Transact(TransactionSE655_SetUPCEANConvertUPCE1ToA, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// bExtend travels as 1 or 0; the reply reports the outcome of the call.
			/// </summary>
			public bool SE655_SetUPCEANEAN8ZeroExtend (bool bExtend)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(bExtend ? 1 : 0);
					remote.Transact(TransactionSE655_SetUPCEANEAN8ZeroExtend, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// The security level is an int passed through as is. Its accepted range is decided on
			/// the remote side, which can report rejection with a zero reply or an exception.
			/// </summary>
			public bool SE655_SetUPCEANSecurityLevel (int nSecurityLevel)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(nSecurityLevel);
					remote.Transact(TransactionSE655_SetUPCEANSecurityLevel, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Enable flag encoded as 1 or 0.
			/// </summary>
			public bool SE655_SetUPCEANUCCCouponExtendedCode (bool bEnable)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(bEnable ? 1 : 0);
					remote.Transact(TransactionSE655_SetUPCEANUCCCouponExtendedCode, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// The report mode is an int code, so it is written directly and not reduced to 1 or 0.
			/// </summary>
			public bool SE655_SetUPCEANCouponReport (int nReport)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(nReport);
					remote.Transact(TransactionSE655_SetUPCEANCouponReport, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Enable flag encoded as 1 or 0, like the other boolean UPC/EAN setters.
			/// </summary>
			public bool SE655_SetUPCEANISSNEAN (bool bEnable)
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					d.WriteInt(bEnable ? 1 : 0);
					remote.Transact(TransactionSE655_SetUPCEANISSNEAN, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Returns the supplemental mode int that SE655_SetUPCEANDecodeSupplementals sends.
			/// </summary>
			public int SE655_GetUPCEANDecodeSupplementals ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				int i = 0;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetUPCEANDecodeSupplementals, d, e, 0);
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
			/// Returns the redundancy count unchanged.
			/// </summary>
			public int SE655_GetUPCEANDecodeSupplementalsRedundancy ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				int i = 0;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetUPCEANDecodeSupplementalsRedundancy, d, e, 0);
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
			/// Returns the format code unchanged.
			/// </summary>
			public int SE655_GetUPCEANSupplementalAIMIDformat ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				int i = 0;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetUPCEANSupplementalAIMIDformat, d, e, 0);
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
			/// Reads the UPC-A check digit flag; a reply of 0 gives false and any other value gives
			/// true.
			/// </summary>
			public bool SE655_GetUPCEANTransmitUPCACheckDigit ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetUPCEANTransmitUPCACheckDigit, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// UPC-E variant of the check digit getter, with the same decoding.
			/// </summary>
			public bool SE655_GetUPCEANTransmitUPCECheckDigit ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetUPCEANTransmitUPCECheckDigit, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// UPC-E1 variant of the check digit getter, with the same decoding.
			/// </summary>
			public bool SE655_GetUPCEANTransmitUPCE1CheckDigit ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				bool i = false;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetUPCEANTransmitUPCE1CheckDigit, d, e, 0);
					e.ReadException();
					i = 0 != e.ReadInt();
				}
				finally
				{
					e.Recycle();
					d.Recycle();
				}

				return i;
			}

			/// <summary>
			/// Returns the raw preamble code that SE655_SetUPCEANUPCAPreamble sends, so callers
			/// compare it against the same numeric values.
			/// </summary>
			public int SE655_GetUPCEANUPCAPreamble ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				int i = 0;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetUPCEANUPCAPreamble, d, e, 0);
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
			/// Last getter here. Like every method above, it must recycle both parcels, so a new
			/// method should keep the try and finally shape.
			/// </summary>
			public int SE655_GetUPCEANUPCEPreamble ()
			{
				Parcel d = Parcel.Obtain();
				Parcel e = Parcel.Obtain();
				int i = 0;
				try
				{
					d.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE655_GetUPCEANUPCEPreamble, d, e, 0);
					e.ReadException();
					// Read only after ReadException succeeds, so a remote failure never surfaces
					// as a stray int.
					i = e.ReadInt();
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
