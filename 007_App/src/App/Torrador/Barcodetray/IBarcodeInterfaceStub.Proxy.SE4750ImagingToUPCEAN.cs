/*
 * Sends barcode-reader settings calls across an Android Binder connection. Each method of the
 * nested proxy packs its arguments into a Parcel, runs one synchronous transaction on the remote
 * binder, and unpacks the reply. Each call obtains two parcels, writes the stub's descriptor token
 * and then its arguments, calls Transact with that method's transaction code, and checks for a
 * remote exception. Value-returning calls then read one int from the reply. Booleans travel as
 * ints 1 or 0, and boolean replies treat any nonzero int as true. The methods share only the
 * remote binder and the stub's descriptor and code constants, and keep no state between calls.
 */
using Android.OS;
namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, IBarcodeInterface

	{
		public partial class Proxy : Java.Lang.Object, IBarcodeInterface
		{
            /// <summary>
            /// Reads the transmit code ID character setting. The reply int is returned without any
            /// conversion, so what the number means is decided on the remote side, not here.
            /// </summary>
            public int SE4750_GetTransmitCodeIDCharacter()
			{
				// Parcels come from Android's shared pool and must be handed back with Recycle.
				// The finally block below does this even when a step in the try throws.
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				// The initial 0 is only there for definite assignment. If any step in the try
				// throws, the finally block recycles both parcels and the exception propagates, so
				// 0 is never returned as a failure value.
				int result = 0;
				try
				{
					// The descriptor token must come first in the request. It lets the receiving
					// side check that the caller targets the same interface before it reads any
					// arguments.
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Flags 0 makes this a blocking two-way call. Transact returns only after the
					// remote side has run and filled reply, which is why reply can be read right
					// after.
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetTransmitCodeIDCharacter, data, reply, ((Android.OS.TransactionFlags)0));
					// If the remote method threw, its exception sits at the start of reply and
					// ReadException rethrows it here. The int after it is therefore read only on
					// success.
					reply.ReadException() ;
					// This must be read before the finally block recycles reply, because a
					// recycled parcel can no longer be read.
					result = reply.ReadInt() ;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Turns the transmit-no-read-message option on or off and returns the boolean the
			/// remote side replies with.
			/// </summary>
			public bool SE4750_SetTransmitNoReadMessage(bool bTrasmit)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The flag is sent as an int, 1 for true and 0 for false. The remote reader
					// has to decode it the same way for the setting to land correctly.
					data.WriteInt(bTrasmit?1:0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetTransmitNoReadMessage, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					// Any nonzero reply counts as true: a reply of 1 or 2 both give true, and only
					// 0 gives false.
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Reads the transmit-no-read-message option back. There are no arguments, so the
			/// request holds only the descriptor token.
			/// </summary>
			public bool SE4750_GetTransmitNoReadMessage()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetTransmitNoReadMessage, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Switches fuzzy 1D processing and returns the remote result. It uses the same 1/0
			/// encoding for the flag and the same nonzero test on the reply.
			/// </summary>
			public bool SE4750_SetFuzzy1DProcessing(bool bProcessing)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bProcessing?1:0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetFuzzy1DProcessing, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Reads the fuzzy 1D processing flag. A reply int of 0 gives false and anything else
			/// gives true.
			/// </summary>
			public bool SE4750_GetFuzzy1DProcessing()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetFuzzy1DProcessing, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sets the mobile phone display mode flag and returns whether the remote side reported
			/// success.
			/// </summary>
			public bool SE4750_SetMobilePhoneDisplayMode(bool bEnable)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bEnable?1:0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetMobilePhoneDisplayMode, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Reads the mobile phone display mode flag back as a boolean decoded from the reply
			/// int.
			/// </summary>
			public bool SE4750_GetMobilePhoneDisplayMode()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetMobilePhoneDisplayMode, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Switches image cropping on or off. The four crop address setters below carry the
			/// pixel bounds as separate calls, each its own transaction.
			/// </summary>
			public bool SE4750_SetImageCropping(bool bEnable)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bEnable?1:0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetImageCropping, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Reads the image cropping flag as a boolean from the reply int.
			/// </summary>
			public bool SE4750_GetImageCropping()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetImageCropping, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sends the top crop pixel address. The int goes across unchanged and no range check
			/// is done here, so nTop 10 is written as 10. The boolean result is whatever the remote
			/// side replies.
			/// </summary>
			public bool SE4750_SetCropToPixelTopAddresses(int nTop)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nTop);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCropToPixelTopAddresses, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Returns the top crop address exactly as the reply int holds it, with no decoding on
			/// this side.
			/// </summary>
			public int SE4750_GetCropToPixelTopAddresses()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				int result = 0;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCropToPixelTopAddresses, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt() ;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sends the bottom crop pixel address unchanged as one int after the token. No check
			/// against the top address is made here.
			/// </summary>
			public bool SE4750_SetCropToPixelBottomAddresses(int nBottom)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nBottom);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCropToPixelBottomAddresses, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Reads the bottom crop address as a raw int. The method name is kept exactly as the
			/// interface declares it.
			/// </summary>
			public int SE4750_GetCropToPixelnBottomAddresses()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				int result = 0;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCropToPixelnBottomAddresses, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt() ;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sends the left crop pixel address as a single int. Like the other crop setters, it
			/// passes any int value through as is.
			/// </summary>
			public bool SE4750_SetCropToPixelLeftAddresses(int nLeft)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nLeft);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCropToPixelLeftAddresses, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Returns the left crop address straight from the reply int.
			/// </summary>
			public int SE4750_GetCropToPixelnLeftAddresses()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				int result = 0;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCropToPixelnLeftAddresses, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt() ;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sends the right crop pixel address unchanged. No check against the left address is
			/// made on this side.
			/// </summary>
			public bool SE4750_SetCropToPixelRightAddresses(int nRight)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nRight);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetCropToPixelRightAddresses, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Returns the right crop address straight from the reply int.
			/// </summary>
			public int SE4750_GetCropToPixelnRightAddresses()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				int result = 0;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetCropToPixelnRightAddresses, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt() ;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Enables all through a call with no arguments and no return value. The remote side
			/// can still report failure, which ReadException turns into a thrown exception here.
			/// </summary>
			public void SE4750_SetAllEnable()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetAllEnable, data, reply, ((Android.OS.TransactionFlags)0));
					// Nothing follows the exception marker in this reply, so no value is read.
					reply.ReadException() ;
				}
				finally
				{
					data.Recycle() ;
				}
			}
			/// <summary>
			/// Disables all with the same no-argument shape as the enable-all call. A remote
			/// failure surfaces only as an exception from ReadException.
			/// </summary>
			public void SE4750_SetAllDisable()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetAllDisable, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
				}
				finally
				{
					data.Recycle() ;
				}
			}
			/// <summary>
			/// Enables or disables one symbology chosen by nIdent and returns the remote result.
			/// The identifier is passed as is, with no check on this side.
			/// </summary>
			public bool SE4750_SetSymbologyEnable(int nIdent, bool bEnable)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The two ints must be written in this order, identifier then flag, because
					// the receiver reads the parcel sequentially. For example, nIdent 5 with
					// bEnable true sends 5 then 1.
					data.WriteInt(nIdent);
					data.WriteInt(bEnable?1:0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetSymbologyEnable, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sends the supplementals setting as a plain int with no mapping on this side. The
			/// matching getter further down reads it back.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_Supplementals(int nSupplement)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nSupplement);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_Supplementals, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sends the supplementals redundancy value unchanged and returns the remote success
			/// flag.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_SupplementalsRedundancy(int nSupplementalsRedundancy)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nSupplementalsRedundancy);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_SupplementalsRedundancy, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sends the supplemental AIM ID format value as a raw int and returns whether the
			/// remote side accepted it.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_Supplemental_AIM_ID_Format(int nAIMIDFormat)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nAIMIDFormat);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_Supplemental_AIM_ID_Format, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sets whether the UPC-A check digit is transmitted. The flag goes as 1 or 0, and any
			/// nonzero reply means true.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_TransmitUPCACheckDigit(bool bTransmitUPCACheckDigit)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bTransmitUPCACheckDigit?1:0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_TransmitUPCACheckDigit, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sets whether the UPC-E check digit is transmitted, using the same flag encoding as
			/// the UPC-A call above.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_TransmitUPCECheckDigit(bool bTransmitUPCECheckDigit)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bTransmitUPCECheckDigit?1:0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_TransmitUPCECheckDigit, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sets whether the UPC-E1 check digit is transmitted. Only the transaction code
			/// differs from the two calls above.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_TransmitUPCE1CheckDigit(bool bTransmitUPCE1CheckDigit)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bTransmitUPCE1CheckDigit?1:0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_TransmitUPCE1CheckDigit, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sends the UPC-A preamble option as a raw int. Which values are valid is not checked
			/// in this proxy.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_UPCA_Preamble(int nUPCAPreamble)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nUPCAPreamble);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_UPCA_Preamble, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sends the UPC-E preamble option as a raw int and returns the remote result.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_UPCE_Preamble(int nUPCEPreamble)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nUPCEPreamble);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_UPCE_Preamble, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sends the UPC-E1 preamble option as a raw int and returns the remote result.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_UPCE1_Preamble(int nUPCE1Preamble)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nUPCE1Preamble);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_UPCE1_Preamble, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sets the UPC-E to UPC-A conversion flag, sent as 1 or 0.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_ConvertUPCEToA(bool bConvertUPCEToA)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bConvertUPCEToA?1:0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_ConvertUPCEToA, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sets the UPC-E1 to UPC-A conversion flag with the same 1/0 encoding.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_ConvertUPCE1ToA(bool bConvertUPCE1ToA)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bConvertUPCE1ToA?1:0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_ConvertUPCE1ToA, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sets the EAN-8/JAN-8 extend flag and returns the decoded boolean reply.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_EAN8_JAN8_Extend(bool bExtend)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bExtend?1:0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_EAN8_JAN8_Extend, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sends the Bookland ISBN format selector unchanged as an int and returns the remote
			/// success flag.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_BooklandISBNFormat(int nFormat)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nFormat);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_BooklandISBNFormat, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sets the UCC coupon extended code flag, sent as 1 or 0.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_UCC_Coupon_Extended_Code(bool bUCCCouponExtendedCode)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bUCCCouponExtendedCode?1:0);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_UCC_Coupon_Extended_Code, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Sends the UCC coupon report option as a raw int and returns the remote result.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_UCC_Coupon_Report(int nCouponReport)
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nCouponReport);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_UCC_Coupon_Report, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			
			/// <summary>
			/// Reads back the value sent by the supplementals setter. It is returned as the reply
			/// int, not as a boolean.
			/// </summary>
			public int SE4750_GetUPC_EAN_JAN_Supplementals()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				int result = 0;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_Supplementals, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt() ;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Reads the supplementals redundancy value as a raw int from the reply.
			/// </summary>
			public int SE4750_GetUPC_EAN_JAN_SupplementalsRedundancy()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				int result = 0;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_SupplementalsRedundancy, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt() ;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Reads the supplemental AIM ID format value as a raw int from the reply.
			/// </summary>
			public int SE4750_GetUPC_EAN_JAN_Supplemental_AIM_ID_Format()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				int result = 0;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_Supplemental_AIM_ID_Format, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt() ;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Reads the UPC-A check digit flag. A reply of 0 gives false and any other int gives
			/// true.
			/// </summary>
			public bool SE4750_GetUPC_EAN_JAN_TransmitUPCACheckDigit()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_TransmitUPCACheckDigit, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Reads the UPC-E check digit flag with the same nonzero test.
			/// </summary>
			public bool SE4750_GetUPC_EAN_JAN_TransmitUPCECheckDigit()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_TransmitUPCECheckDigit, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Reads the UPC-E1 check digit flag with the same nonzero test.
			/// </summary>
			public bool SE4750_GetUPC_EAN_JAN_TransmitUPCE1CheckDigit()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				bool result = false;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_TransmitUPCE1CheckDigit, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt()!=0;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Reads the UPC-A preamble option as the raw reply int, matching the int sent by its
			/// setter.
			/// </summary>
			public int SE4750_GetUPC_EAN_JAN_UPCA_Preamble()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				int result = 0;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_UPCA_Preamble, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt() ;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Reads the UPC-E preamble option as the raw reply int.
			/// </summary>
			public int SE4750_GetUPC_EAN_JAN_UPCE_Preamble()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				int result = 0;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_UPCE_Preamble, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt() ;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
			/// <summary>
			/// Reads the UPC-E1 preamble option as the raw reply int. Like every getter here, it
			/// runs a full synchronous transaction per call.
			/// </summary>
			public int SE4750_GetUPC_EAN_JAN_UPCE1_Preamble()
			{
				Android.OS.Parcel data = Android.OS.Parcel.Obtain() ;
				Android.OS.Parcel reply = Android.OS.Parcel.Obtain() ;
				int result = 0;
				try
				{
					data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetUPC_EAN_JAN_UPCE1_Preamble, data, reply, ((Android.OS.TransactionFlags)0));
					reply.ReadException() ;
					result = reply.ReadInt() ;
				}
				finally
				{
					reply.Recycle() ;
					data.Recycle() ;
				}
				return result;
			}
		}
	}
}
