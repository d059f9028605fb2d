/*
 * Forwards each call across a Binder connection to a remote service and hands back that service's
 * reply, covering the SE1524 getters and setters, prefix and suffix strings, and one SE965 setter.
 * Every method follows one pattern. It obtains a request Parcel and a reply Parcel, writes the
 * interface token from descriptor, and writes at most one argument. It then calls Transact on
 * remote with that method's own transaction code and flags 0, so the caller waits for the reply,
 * and calls ReadException before reading any result. Both parcels are recycled in finally, and the
 * remote side must write its reply in the same order this code reads it.
 */
using System;
using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, IDisposable, IJavaPeerable, IBarcodeInterface
	{
		public partial class Proxy : Java.Lang.Object, IBarcodeInterface, Android.OS.IInterface, Android.Runtime.IJavaObject, IDisposable, IJavaPeerable
		{
			/// <summary>
			/// Sends one bool to the remote side and returns the remote side's int reply read as a
			/// bool. This method is the template that every other method in this class repeats.
			/// </summary>
			public bool SE1524_SetUPCEANUCCCouponExtendedCode(Boolean bEnable)
			{
				// The request parcel: it holds what is sent, starting with the interface token and
				// then the argument.
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				// The reply parcel: Transact fills it, and it is read only after ReadException has
				// checked its header.
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				// Placeholder only: if Transact or ReadException throws, the exception leaves the
				// method before this value is returned, so false never stands in for a failed
				// call.
				bool ret = false;
				try
				{
					// The interface token must be written first, because the receiving stub checks
					// it against its own descriptor before it reads any argument. Without it, or
					// with a different descriptor string, the call is rejected.
					parcel.WriteInterfaceToken(descriptor);
					// A bool is written as an int, 1 for true and 0 for false, because that is the
					// form the receiving side reads back. For example, bEnable = true puts 1 after
					// the token.
					parcel.WriteInt(((bool)(bEnable)) ? (1) : (0));
					// The transaction code picks which remote method runs, so it must match the
					// code the stub dispatches on. Flags 0 makes this a two-way call that blocks
					// until parcel2 holds the reply.
					remote.Transact(TransactionSE1524_SetUPCEANUCCCouponExtendedCode, parcel, parcel2, 0);
					// Reads the exception header that the remote side writes before its result and
					// rethrows any exception it recorded. It must come before ReadInt, or the
					// header would be read as the result.
					parcel2.ReadException();
					// Any nonzero int means true, so a reply of 1 or 2 both give true and only 0
					// gives false.
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					// The reply is recycled first, then the request. Both happen after the result
					// has been copied into ret, so neither parcel is touched once it is back in
					// the pool.
					parcel2.Recycle();
					parcel.Recycle();
				}
				// Returned outside try/finally, so it is reached only when every step above
				// succeeded.
				return ret;
			}
			/// <summary>
			/// Getter with no argument: only the token is sent, and the raw int reply is returned
			/// without any range check, so the meaning of each value rests with the remote side.
			/// </summary>
			public int SE1524_GetUPCEANDecodeSupplementals()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				int ret = 0;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetUPCEANDecodeSupplementals, parcel, parcel2, 0);
					parcel2.ReadException();
					// Reads the int result directly, without the 0/non-0 conversion the bool
					// getters use, so values such as -1 or 3 pass through unchanged.
					ret = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Same shape as SE1524_GetUPCEANDecodeSupplementals, with a different transaction
			/// code, so the two calls reach different remote handlers.
			/// </summary>
			public int SE1524_GetUPCEANDecodeSupplementalsRedundancy()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				int ret = 0;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetUPCEANDecodeSupplementalsRedundancy, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Bool getter: no argument is written, and the reply int becomes true when it is
			/// nonzero.
			/// </summary>
			public bool SE1524_GetUPCEANTransmitUPCACheckDigit()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetUPCEANTransmitUPCACheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					// A reply of 0 gives false and any other value gives true, the same rule as
					// every bool result in this class.
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			public bool SE1524_GetUPCEANTransmitUPCECheckDigit()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetUPCEANTransmitUPCECheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			public bool SE1524_GetUPCEANTransmitUPCE1CheckDigit()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetUPCEANTransmitUPCE1CheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Int getter with the token as its only payload. UPCE and UPCE1 use the same shape,
			/// told apart only by transaction code.
			/// </summary>
			public int SE1524_GetUPCEANUPCAPreamble()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				int ret = 0;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetUPCEANUPCAPreamble, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			public int SE1524_GetUPCEANUPCEPreamble()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				int ret = 0;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetUPCEANUPCEPreamble, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			public int SE1524_GetUPCEANUPCE1Preamble()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				int ret = 0;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetUPCEANUPCE1Preamble, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Bool getter. Its twin for UPCE1 follows and differs only in the transaction code.
			/// </summary>
			public bool SE1524_GetUPCEANConvertUPCEToA()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetUPCEANConvertUPCEToA, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			public bool SE1524_GetUPCEANConvertUPCE1ToA()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetUPCEANConvertUPCE1ToA, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			public bool SE1524_GetUPCEANEAN8ZeroExtend()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetUPCEANEAN8ZeroExtend, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Returns the remote int unchanged, with no check that it lies in any particular
			/// range.
			/// </summary>
			public int SE1524_GetUPCEANSecurityLevel()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				int ret = 0;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetUPCEANSecurityLevel, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Read-back counterpart of SE1524_SetUPCEANUCCCouponExtendedCode: it sends no argument
			/// and decodes the reply int as a bool.
			/// </summary>
			public bool SE1524_GetUPCEANUCCCouponExtendedCode()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetUPCEANUCCCouponExtendedCode, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Setter with an int argument. nLength is written as-is, with no range check on this
			/// side, so any value, including negative ones, reaches the remote side, which decides
			/// whether to accept it.
			/// </summary>
			public bool SE1524_SetInterleaved2of5Length1(int nLength)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					// The only argument follows the token. The remote side must read exactly one
					// int here, in this position.
					parcel.WriteInt(nLength);
					remote.Transact(TransactionSE1524_SetInterleaved2of5Length1, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			public bool SE1524_SetInterleaved2of5Length2(int nLength)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					parcel.WriteInt(nLength);
					remote.Transact(TransactionSE1524_SetInterleaved2of5Length2, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Sends nVerification as a plain int and returns the reply int read as a bool. The
			/// meaning of each int value is defined by the remote side.
			/// </summary>
			public bool SE1524_SetInterleaved2of5CheckDigitVerification(int nVerification)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					parcel.WriteInt(nVerification);
					remote.Transact(TransactionSE1524_SetInterleaved2of5CheckDigitVerification, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// bTranslate is written as 1 or 0, like every bool argument in this class.
			/// </summary>
			public bool SE1524_SetInterleaved2of5TransmitCheckDigit(bool bTranslate)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					parcel.WriteInt(((bool)(bTranslate)) ? (1) : (0));
					remote.Transact(TransactionSE1524_SetInterleaved2of5TransmitCheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Same bool-argument pattern as the other setters, with its own transaction code.
			/// </summary>
			public bool SE1524_SetInterleaved2of5ConvertI2of5ToEAN13(bool bConvert)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					parcel.WriteInt(((bool)(bConvert)) ? (1) : (0));
					remote.Transact(TransactionSE1524_SetInterleaved2of5ConvertI2of5ToEAN13, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Returns the stored length as a raw int. Length2 follows with the same body and a
			/// different transaction code.
			/// </summary>
			public int SE1524_GetInterleaved2of5Length1()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				int ret = 0;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetInterleaved2of5Length1, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			public int SE1524_GetInterleaved2of5Length2()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				int ret = 0;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetInterleaved2of5Length2, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Int getter that pairs with SE1524_SetInterleaved2of5CheckDigitVerification,
			/// returning whatever int the remote side replies with.
			/// </summary>
			public int SE1524_GetInterleaved2of5CheckDigitVerification()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				int ret = 0;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetInterleaved2of5CheckDigitVerification, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			public bool SE1524_GetInterleaved2of5TransmitCheckDigit()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetInterleaved2of5TransmitCheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			public bool SE1524_GetInterleaved2of5ConvertI2of5ToEAN13()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetInterleaved2of5ConvertI2of5ToEAN13, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Int-argument setter, the same shape as the Interleaved2of5 length setters. Only the
			/// transaction code sends it to a different handler.
			/// </summary>
			public bool SE1524_SetMSILength1(int nLength)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					parcel.WriteInt(nLength);
					remote.Transact(TransactionSE1524_SetMSILength1, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}

			/// <summary>
			/// Same body as SE1524_SetMSILength1, with a different transaction code.
			/// </summary>
			public bool SE1524_SetMSILength2(int nLength)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					parcel.WriteInt(nLength);
					remote.Transact(TransactionSE1524_SetMSILength2, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Sends bChecked as 1 or 0 and returns the reply int read as a bool.
			/// </summary>
			public bool SE1524_SetMSICheckDigit(bool bChecked)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					parcel.WriteInt(((bool)(bChecked)) ? (1) : (0));
					remote.Transact(TransactionSE1524_SetMSICheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			public bool SE1524_SetMSITransmitCheckDigit(bool bTranslate)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					parcel.WriteInt(((bool)(bTranslate)) ? (1) : (0));
					remote.Transact(TransactionSE1524_SetMSITransmitCheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// nAlgorithm is passed through unchecked, so which values are valid is decided
			/// entirely by the remote side.
			/// </summary>
			public bool SE1524_SetMSICheckDigitAlgorithm(int nAlgorithm)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					parcel.WriteInt(nAlgorithm);
					remote.Transact(TransactionSE1524_SetMSICheckDigitAlgorithm, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Int getter. Its result is the raw reply int.
			/// </summary>
			public int SE1524_GetMSILength1()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				int ret = 0;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetMSILength1, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			public int SE1524_GetMSILength2()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				int ret = 0;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetMSILength2, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Bool getter. A reply of 0 gives false and anything else gives true.
			/// </summary>
			public bool SE1524_GetMSICheckDigit()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetMSICheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			public bool SE1524_GetMSITransmitCheckDigit()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetMSITransmitCheckDigit, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Read-back counterpart of SE1524_SetMSICheckDigitAlgorithm, returning the raw int.
			/// </summary>
			public int SE1524_GetMSICheckDigitAlgorithm()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				int ret = 0;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetMSICheckDigitAlgorithm, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Writes nLevel unchanged after the token and returns the reply int read as a bool.
			/// </summary>
			public bool SE1524_SetLinearSecurityLevel(int nLevel)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					parcel.WriteInt(nLevel);
					remote.Transact(TransactionSE1524_SetLinearSecurityLevel, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Int getter for the value that SE1524_SetLinearSecurityLevel sends.
			/// </summary>
			public int SE1524_GetLinearSecurityLevel()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				int ret = 0;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetLinearSecurityLevel, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// The use flag is written as 1 or 0. The result follows the same nonzero-is-true rule.
			/// </summary>
			public bool SE1524_SetBiDirectionalRedundancy(bool use)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					parcel.WriteInt(((bool)(use)) ? (1) : (0));
					remote.Transact(TransactionSE1524_SetBiDirectionalRedundancy, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Bool getter that pairs with SE1524_SetBiDirectionalRedundancy.
			/// </summary>
			public bool SE1524_GetBiDirectionalRedundancy()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetBiDirectionalRedundancy, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Sends id as a plain int and returns the reply int read as a bool.
			/// </summary>
			public bool SE1524_SetTransmitCodeID(int id)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					parcel.WriteInt(id);
					remote.Transact(TransactionSE1524_SetTransmitCodeID, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Returns the remote int unchanged.
			/// </summary>
			public int SE1524_GetTransmitCodeID()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				int ret = 0;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_GetTransmitCodeID, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = parcel2.ReadInt();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Void call: only the token is sent and no result is read. Errors still reach the
			/// caller through ReadException.
			/// </summary>
			public void SE1524_ResetModule()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_ResetModule, parcel, parcel2, 0);
					// Still needed with no result, because this is the only point where an
					// exception recorded by the remote side is rethrown to the caller.
					parcel2.ReadException();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}
			/// <summary>
			/// Same void shape as SE1524_ResetModule. Only the transaction code differs.
			/// </summary>
			public void SE1524_ResumeModule()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_ResumeModule, parcel, parcel2, 0);
					parcel2.ReadException();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}
			/// <summary>
			/// Void call with no argument, like SE1524_ResumeModule, sent with its own transaction
			/// code.
			/// </summary>
			public void SE1524_PauseModule()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionSE1524_PauseModule, parcel, parcel2, 0);
					parcel2.ReadException();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}
			/// <summary>
			/// Sends a string argument instead of an int, and returns the reply int read as a bool.
			/// </summary>
			public bool SetPrefix3(string strPrefix3)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					// The string goes into the parcel right after the token, and the receiving
					// side must read a string at this position.
					parcel.WriteString(strPrefix3);
					remote.Transact(TransactionSetPrefix3, parcel, parcel2, 0);
					parcel2.ReadException();
					// The reply is an int even though the argument was a string, so it is decoded
					// with the same nonzero-is-true rule.
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Sends only the token and returns the string that the remote side writes into the
			/// reply.
			/// </summary>
			public string GetPrefix3()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				// Starts as null but, as with the other placeholders, is returned only after a
				// successful ReadString has replaced it.
				string ret = null;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionGetPrefix3, parcel, parcel2, 0);
					parcel2.ReadException();
					// Reads a string where the other getters read an int. The remote side must
					// have written a string, not an int, after the exception header.
					ret = parcel2.ReadString();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Same shape as SetPrefix3, with its own transaction code, so the two strings are
			/// stored by separate remote handlers.
			/// </summary>
			public bool SetSuffix3(string strSuffix3)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					parcel.WriteString(strSuffix3);
					remote.Transact(TransactionSetSuffix3, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// String getter, the counterpart of SetSuffix3, following the same read order as
			/// GetPrefix3.
			/// </summary>
			public string GetSuffix3()
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				string ret = null;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					remote.Transact(TransactionGetSuffix3, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = parcel2.ReadString();
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
			/// <summary>
			/// Int-argument setter for SE965 that goes through this same proxy and remote object as
			/// the SE1524 calls.
			/// </summary>
			public bool SE965_SetBooklandISBNFormat(int format)
			{
				Android.OS.Parcel parcel = Android.OS.Parcel.Obtain();
				Android.OS.Parcel parcel2 = Android.OS.Parcel.Obtain();
				bool ret = false;
				try
				{
					parcel.WriteInterfaceToken(descriptor);
					// format is written unchanged after the token. The reply int decides the bool
					// result, with nonzero meaning true.
					parcel.WriteInt(format);
					remote.Transact(TransactionSE965_SetBooklandISBNFormat, parcel, parcel2, 0);
					parcel2.ReadException();
					ret = (0 != parcel2.ReadInt());
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return ret;
			}
		}
	}
}
