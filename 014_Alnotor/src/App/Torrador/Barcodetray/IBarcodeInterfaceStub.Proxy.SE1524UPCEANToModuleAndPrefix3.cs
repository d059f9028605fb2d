/*
 * Client-side Binder proxy calls for the IBarcodeInterface contract, covering the SE1524 UPC/EAN,
 * Interleaved 2 of 5, MSI, security-level, code-ID and module-control settings, the
 * Prefix3/Suffix3 strings, and one SE965 setter. Each method obtains a request and a reply Parcel.
 * It writes the interface token from IBarcodeInterfaceStub.descriptor and then any argument, and
 * sends them through the remote field with the method's own transaction constant. It then reads
 * the exception header and finally the result from the reply. Booleans travel as ints, 1 for true
 * and 0 for false, and any nonzero reply int reads back as true. The methods share no state apart
 * from remote and the stub's constants, so they can be called in any order.
 */
using System;

namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub
	{
		public partial class Proxy : Java.Lang.Object, App.Torrador.Barcodetray.IBarcodeInterface
		{
			/// <summary>
			/// The setter writes the flag as one int after the token, and it reads the service's
			/// answer as a bool from the reply. For example, bEnable true is sent as 1, and a reply
			/// int of 0 returns false. A reply of 1, or of any other nonzero value, returns true.
			/// </summary>
			public bool SE1524_SetUPCEANUCCCouponExtendedCode(global::System.Boolean bEnable)
			{
				// The request parcel comes from the Parcel pool rather than being constructed. It
				// must therefore go back through Recycle once the call is finished, which the
				// finally block does on success and on a thrown exception alike.
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				// This default only satisfies definite assignment. If the transaction or
				// ReadException throws, the method exits by exception and never returns this
				// false.
				global::System.Boolean result = false;
				try
				{
					// The token must be the first thing in the request, because the receiving stub
					// checks it before it reads any argument. Writing the argument first would
					// shift every read on the service side.
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// A bool has no direct Parcel write here, so it is packed as an int. The
					// service must read it back as an int and compare it with zero.
					parcel.WriteInt(bEnable ? 1 : 0);
					// Flags of 0 make this a synchronous two-way call, so the thread blocks until
					// the service has filled parcel2. The constant names which method the stub
					// dispatches, and it must match the code the stub switches on.
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANUCCCouponExtendedCode, parcel, parcel2, 0);
					// ReadException consumes the reply's leading status header and rethrows on
					// this side any exception the service reported. It has to run before ReadInt,
					// or the header would be misread as the result.
					parcel2.ReadException();
					// Comparing with zero rather than with 1 means any nonzero value the service
					// writes counts as true.
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					// The reply is recycled before the request, and both calls sit in finally so
					// that the pooled parcels are returned even when Transact or ReadException
					// throws.
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Getters send only the token, because there is no argument. The reply carries the
			/// status header followed by one int.
			/// </summary>
			public int SE1524_GetUPCEANDecodeSupplementals()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetUPCEANDecodeSupplementals, parcel, parcel2, 0);
					parcel2.ReadException();
					// The int is returned exactly as the service wrote it, with no range check or
					// mapping here. The caller must know the service's meaning for each value.
					result = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This getter is laid out like SE1524_GetUPCEANDecodeSupplementals and differs only in
			/// the transaction constant. A copy-paste edit that keeps the wrong constant would
			/// silently query the other setting.
			/// </summary>
			public int SE1524_GetUPCEANDecodeSupplementalsRedundancy()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetUPCEANDecodeSupplementalsRedundancy, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The boolean getters send just the token and turn the reply int into a bool by
			/// testing it against zero.
			/// </summary>
			public global::System.Boolean SE1524_GetUPCEANTransmitUPCACheckDigit()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetUPCEANTransmitUPCACheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					// A reply of 0 gives false, and any other value, such as 1, gives true.
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The request layout is the same as for the UPC-A getter. Only the transaction
			/// constant decides which setting the service reports.
			/// </summary>
			public global::System.Boolean SE1524_GetUPCEANTransmitUPCECheckDigit()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetUPCEANTransmitUPCECheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The UPC-E1 variant of the check-digit query shares the same token-only request and
			/// the int-to-bool reply decoding.
			/// </summary>
			public global::System.Boolean SE1524_GetUPCEANTransmitUPCE1CheckDigit()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetUPCEANTransmitUPCE1CheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The preamble is returned as a raw int. Which numbers are valid is left entirely to
			/// the service.
			/// </summary>
			public int SE1524_GetUPCEANUPCAPreamble()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetUPCEANUPCAPreamble, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This getter mirrors the UPC-A preamble getter and is distinguished only by its
			/// transaction constant.
			/// </summary>
			public int SE1524_GetUPCEANUPCEPreamble()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetUPCEANUPCEPreamble, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The UPC-E1 preamble query is token-only, and its raw int reply is returned
			/// unchanged.
			/// </summary>
			public int SE1524_GetUPCEANUPCE1Preamble()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetUPCEANUPCE1Preamble, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This is a boolean getter. The reply int is read after the exception header and
			/// mapped to true when it is nonzero.
			/// </summary>
			public global::System.Boolean SE1524_GetUPCEANConvertUPCEToA()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetUPCEANConvertUPCEToA, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The request carries only the token. The result is true for any nonzero reply int.
			/// </summary>
			public global::System.Boolean SE1524_GetUPCEANConvertUPCE1ToA()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetUPCEANConvertUPCE1ToA, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This boolean query follows the same path: token, synchronous Transact,
			/// ReadException, then one int compared with zero.
			/// </summary>
			public global::System.Boolean SE1524_GetUPCEANEAN8ZeroExtend()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetUPCEANEAN8ZeroExtend, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The security level comes back as a plain int with no validation on this side. A
			/// value of 0 is returned as 0, which does not show that an error occurred.
			/// </summary>
			public int SE1524_GetUPCEANSecurityLevel()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetUPCEANSecurityLevel, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This getter reads back the flag written by SE1524_SetUPCEANUCCCouponExtendedCode and
			/// decodes it with the same nonzero-means-true rule.
			/// </summary>
			public global::System.Boolean SE1524_GetUPCEANUCCCouponExtendedCode()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetUPCEANUCCCouponExtendedCode, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The length is forwarded unchanged, including zero or negative values. Any limit is
			/// enforced by the service, which reports acceptance through the returned bool.
			/// </summary>
			public global::System.Boolean SE1524_SetInterleaved2of5Length1(int nLength)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The argument goes immediately after the token, in the single position the
					// stub reads for this transaction.
					parcel.WriteInt(nLength);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_SetInterleaved2of5Length1, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This is the second length setter. It has the same layout as
			/// SE1524_SetInterleaved2of5Length1, and only the transaction constant differs.
			/// </summary>
			public global::System.Boolean SE1524_SetInterleaved2of5Length2(int nLength)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nLength);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_SetInterleaved2of5Length2, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The verification mode travels as an int that is not checked on this side. The
			/// returned bool is the service's verdict, decoded as nonzero-is-true.
			/// </summary>
			public global::System.Boolean SE1524_SetInterleaved2of5CheckDigitVerification(int nVerification)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nVerification);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_SetInterleaved2of5CheckDigitVerification, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The flag is encoded as 1 or 0 before sending. For example, bTranslate false is
			/// written as 0.
			/// </summary>
			public global::System.Boolean SE1524_SetInterleaved2of5TransmitCheckDigit(global::System.Boolean bTranslate)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(bTranslate ? 1 : 0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_SetInterleaved2of5TransmitCheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The conversion flag is packed as 1 or 0, and the reply int gives the service's
			/// success flag.
			/// </summary>
			public global::System.Boolean SE1524_SetInterleaved2of5ConvertI2of5ToEAN13(global::System.Boolean bConvert)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(bConvert ? 1 : 0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_SetInterleaved2of5ConvertI2of5ToEAN13, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This returns the raw int the service holds for the first length setting. It does not
			/// echo back the value passed to the setter.
			/// </summary>
			public int SE1524_GetInterleaved2of5Length1()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetInterleaved2of5Length1, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The second-length getter uses a token-only request and returns the reply int
			/// unchanged.
			/// </summary>
			public int SE1524_GetInterleaved2of5Length2()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetInterleaved2of5Length2, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The verification mode is returned as the same kind of raw int that
			/// SE1524_SetInterleaved2of5CheckDigitVerification sends.
			/// </summary>
			public int SE1524_GetInterleaved2of5CheckDigitVerification()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetInterleaved2of5CheckDigitVerification, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The transmit flag is read back as an int, and any nonzero value yields true.
			/// </summary>
			public global::System.Boolean SE1524_GetInterleaved2of5TransmitCheckDigit()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetInterleaved2of5TransmitCheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This reads the conversion flag as an int and compares it with zero to give the bool.
			/// </summary>
			public global::System.Boolean SE1524_GetInterleaved2of5ConvertI2of5ToEAN13()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetInterleaved2of5ConvertI2of5ToEAN13, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The MSI length is forwarded without any range check, and the bool reply tells
			/// whether the service accepted it.
			/// </summary>
			public global::System.Boolean SE1524_SetMSILength1(int nLength)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nLength);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_SetMSILength1, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This is the second MSI length setter. It has the same single-int request layout as
			/// SE1524_SetMSILength1 under its own transaction constant.
			/// </summary>
			public global::System.Boolean SE1524_SetMSILength2(int nLength)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nLength);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_SetMSILength2, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// bChecked is sent as 1 or 0, and the service's answer comes back as an int mapped to
			/// bool.
			/// </summary>
			public global::System.Boolean SE1524_SetMSICheckDigit(global::System.Boolean bChecked)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(bChecked ? 1 : 0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_SetMSICheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The transmit flag uses the same 1/0 packing as the other boolean setters.
			/// </summary>
			public global::System.Boolean SE1524_SetMSITransmitCheckDigit(global::System.Boolean bTranslate)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(bTranslate ? 1 : 0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_SetMSITransmitCheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The algorithm selector is an int passed through unchanged. Which numbers mean
			/// anything is decided by the service, not by this proxy.
			/// </summary>
			public global::System.Boolean SE1524_SetMSICheckDigitAlgorithm(int nAlgorithm)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nAlgorithm);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_SetMSICheckDigitAlgorithm, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This returns the first MSI length exactly as the reply int holds it.
			/// </summary>
			public int SE1524_GetMSILength1()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetMSILength1, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This returns the second MSI length as a raw int. It differs from
			/// SE1524_GetMSILength1 only in the transaction constant.
			/// </summary>
			public int SE1524_GetMSILength2()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetMSILength2, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The flag is decoded from the reply int, where nonzero means true.
			/// </summary>
			public global::System.Boolean SE1524_GetMSICheckDigit()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetMSICheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The MSI transmit flag is read back under the same int-to-bool rule.
			/// </summary>
			public global::System.Boolean SE1524_GetMSITransmitCheckDigit()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetMSITransmitCheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The algorithm selector is returned as a raw int, matching what
			/// SE1524_SetMSICheckDigitAlgorithm sends.
			/// </summary>
			public int SE1524_GetMSICheckDigitAlgorithm()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetMSICheckDigitAlgorithm, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The level int is written after the token. The result is whatever success flag the
			/// service returns, decoded as nonzero-is-true.
			/// </summary>
			public global::System.Boolean SE1524_SetLinearSecurityLevel(int nLevel)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nLevel);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_SetLinearSecurityLevel, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This returns the linear security level as the service reports it, with no mapping.
			/// </summary>
			public int SE1524_GetLinearSecurityLevel()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetLinearSecurityLevel, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The parameter use is packed as 1 or 0, so true is sent as 1.
			/// </summary>
			public global::System.Boolean SE1524_SetBiDirectionalRedundancy(global::System.Boolean use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(use ? 1 : 0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_SetBiDirectionalRedundancy, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The redundancy flag is read as an int and turned into a bool by comparing it with
			/// zero.
			/// </summary>
			public global::System.Boolean SE1524_GetBiDirectionalRedundancy()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetBiDirectionalRedundancy, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The code ID is sent as an int with no check here. For example, 0 goes on the wire as
			/// 0, and its meaning is defined by the service.
			/// </summary>
			public global::System.Boolean SE1524_SetTransmitCodeID(int id)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(id);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_SetTransmitCodeID, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This returns the code ID int that the service currently reports.
			/// </summary>
			public int SE1524_GetTransmitCodeID()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_GetTransmitCodeID, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The control calls send only the token and return nothing. They still make a
			/// synchronous call and run ReadException, so a failure raised by the service surfaces
			/// here as a thrown exception.
			/// </summary>
			public void SE1524_ResetModule()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_ResetModule, parcel, parcel2, 0);
					// The reply has no payload after the status header, so nothing is read beyond
					// ReadException.
					parcel2.ReadException();
				}
				finally
				{
					// Here the finally block calls Recycle only on the request parcel.
					parcel.Recycle();
				}
			}

			/// <summary>
			/// This follows the same token-only, no-result path as SE1524_ResetModule,
			/// distinguished only by its transaction constant.
			/// </summary>
			public void SE1524_ResumeModule()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_ResumeModule, parcel, parcel2, 0);
					parcel2.ReadException();
				}
				finally
				{
					parcel.Recycle();
				}
			}

			/// <summary>
			/// This has the same void shape as the other two module-control calls. The exception
			/// header is still checked so that failures propagate to the caller.
			/// </summary>
			public void SE1524_PauseModule()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE1524_PauseModule, parcel, parcel2, 0);
					parcel2.ReadException();
				}
				finally
				{
					parcel.Recycle();
				}
			}

			/// <summary>
			/// The string goes into the request with WriteString right after the token. The reply
			/// int is the service's success flag, decoded as nonzero-is-true.
			/// </summary>
			public global::System.Boolean SetPrefix3(global::System.String strPrefix3)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The string is written as a single Parcel string, so the service must read it
					// back with a matching string read at this position.
					parcel.WriteString(strPrefix3);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetPrefix3, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The reply carries a single string after the status header, and it is returned as
			/// read.
			/// </summary>
			public global::System.String GetPrefix3()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				// null is only the definite-assignment default. On an exception the method never
				// returns it.
				global::System.String result = null;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetPrefix3, parcel, parcel2, 0);
					parcel2.ReadException();
					// ReadString returns exactly what the service wrote, so a null written by the
					// service comes back as null.
					result = parcel2.ReadString();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This mirrors SetPrefix3 with its own transaction constant. It sends one string and
			/// decodes a bool reply.
			/// </summary>
			public global::System.Boolean SetSuffix3(global::System.String strSuffix3)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteString(strSuffix3);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetSuffix3, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This mirrors GetPrefix3 and returns the reply string unchanged, which may be null if
			/// the service wrote null.
			/// </summary>
			public global::System.String GetSuffix3()
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.String result = null;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetSuffix3, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadString();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			/// <summary>
			/// This is the only SE965 call here. It uses the same single-int setter layout, with
			/// the format forwarded unchecked and a bool success reply decoded as nonzero-is-true.
			/// </summary>
			public global::System.Boolean SE965_SetBooklandISBNFormat(int format)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				global::System.Boolean result = false;
				try
				{
					parcel.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(format);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetBooklandISBNFormat, parcel, parcel2, 0);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}
		}
	}
}
