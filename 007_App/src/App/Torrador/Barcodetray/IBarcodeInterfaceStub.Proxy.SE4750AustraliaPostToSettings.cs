/*
 * Client-side proxy methods that forward barcode scanner settings calls across an Android Binder
 * connection and return the remote answer. Every method follows the same path. It obtains a
 * request and a reply Parcel and writes the interface descriptor token, then at most one argument.
 * It calls Transact on the shared `remote` binder with a per-method transaction code, rethrows any
 * exception the reply reports, and reads one int. Setters and boolean getters turn that int into a
 * bool with != 0, while int getters return it unchanged. Both parcels are recycled in a finally
 * block, and the only state shared between methods is `remote` plus the outer class's descriptor
 * and transaction constants.
 */
using System;

namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, IDisposable, IBarcodeInterface
	{
		public partial class Proxy : Java.Lang.Object, IBarcodeInterface, Android.OS.IInterface, Android.Runtime.IJavaObject, IDisposable
		{
			/// <summary>
			/// Sends one int setting and reports whether the remote side answered with a nonzero
			/// int; the local code does not check the range of nFormat.
			/// </summary>
			public bool SE4750_SetAustraliaPostFormat(int nFormat)
			{
				// Parcels come from the platform pool rather than being constructed, which is why
				// they must be handed back with Recycle once the call is done.
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				// This default is overwritten on every normal path; if Transact or ReadException
				// throws, the exception leaves the method and this value is never returned.
				bool _result = false;

				try
				{
					// The token goes ahead of the argument, so a receiver reading in order meets
					// the descriptor first; changing the write order here changes what the other
					// side reads.
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// Any int, including zero or a negative number, is written unchanged and left
					// to the remote side to accept or reject.
					_data.WriteInt(nFormat);
					// Flags 0 makes this a synchronous call that blocks until the reply parcel has
					// been filled, so the reads below see the remote result.
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetAustraliaPostFormat, _data, _reply, 0);
					// The reply starts with an exception header, so it must be consumed before
					// ReadInt; a remote failure is rethrown here as a local exception.
					_reply.ReadException();
					// Any nonzero reply counts as success: 1 or -1 gives true, only 0 gives false.
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					// Running in finally returns both parcels to the pool even when the
					// transaction throws; neither parcel may be touched after this point.
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// A getter writes only the token, so the request carries no argument and the
			/// transaction code alone selects the value to fetch.
			/// </summary>
			public int SE4750_GetAustraliaPostFormat()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				int _result = 0;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetAustraliaPostFormat, _data, _reply, 0);
					_reply.ReadException();
					// The int is passed back raw with no mapping, so its meaning is defined
					// entirely by the remote side.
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
			/// Same request layout as the other int setters, only the transaction code differs, so
			/// mixing up codes would silently change a different setting.
			/// </summary>
			public bool SE4750_SetGS1DatabarLimitedSecurityLevel(int nLevel)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nLevel);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetGS1DatabarLimitedSecurityLevel, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// A bool argument travels as an int because the request is built only from WriteInt
			/// calls here.
			/// </summary>
			public bool SE4750_SetGS1DatabarConvertToUPC_EAN(bool bConvert)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// Encodes true as 1 and false as 0, so a receiver reading this slot as an int
					// sees exactly one of those two values.
					_data.WriteInt(bConvert ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetGS1DatabarConvertToUPC_EAN, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// Reads the stored limited security level back as a plain int.
			/// </summary>
			public int SE4750_GetGS1DatabarLimitedSecurityLevel()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				int _result = 0;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetGS1DatabarLimitedSecurityLevel, _data, _reply, 0);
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
			/// The reply int is folded to a bool the same way as a setter's status, so any nonzero
			/// value reads as enabled.
			/// </summary>
			public bool SE4750_GetGS1DatabarConvertToUPC_EAN()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetGS1DatabarConvertToUPC_EAN, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// The mode is sent as an int with no local mapping or validation.
			/// </summary>
			public bool SE4750_SetUPCCompositeMode(int nMode)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nMode);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetUPCCompositeMode, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// Flag setter: the bool becomes 1 or 0 on the wire and the reply is read as a success
			/// flag.
			/// </summary>
			public bool SE4750_SetGS1128EmulationModeForUCC_EANCompositeCodes(bool bEmulation)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(bEmulation ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetGS1128EmulationModeForUCC_EANCompositeCodes, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// Returns whatever int the remote side writes for the composite mode; 0 is also what a
			/// zero reply looks like, so it cannot be told apart from a stored 0.
			/// </summary>
			public int SE4750_GetUPCCompositeMode()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				int _result = 0;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetUPCCompositeMode, _data, _reply, 0);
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
			/// Boolean getter with the same != 0 folding, so a reply of 2 would still read as true.
			/// </summary>
			public bool SE4750_GetGS1128EmulationModeForUCC_EANCompositeCodes()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetGS1128EmulationModeForUCC_EANCompositeCodes, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// Same encode-as-1-or-0 pattern as the other flag setters, with its own transaction
			/// code.
			/// </summary>
			public bool SE4750_SetMicroPDFCode128Emulation(bool bEmulation)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(bEmulation ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetMicroPDFCode128Emulation, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// Reads the emulation flag back and collapses the reply int to true or false.
			/// </summary>
			public bool SE4750_GetMicroPDFCode128Emulation()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetMicroPDFCode128Emulation, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// Unlike the flag setters, the inverse option is sent as an int, so values other than
			/// 0 and 1 reach the remote side unchanged.
			/// </summary>
			public bool SE4750_SetDataMatrixInverse(int nInverse)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nInverse);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetDataMatrixInverse, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// The mirror image option is also an int rather than a bool, so its full value range
			/// is whatever the remote side accepts.
			/// </summary>
			public bool SE4750_SetDataMatrixDecodeMirrorImage(int nDecode)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nDecode);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetDataMatrixDecodeMirrorImage, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// Returns the int form of the inverse setting, matching the int argument its setter
			/// takes.
			/// </summary>
			public int SE4750_GetDataMatrixInverse()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				int _result = 0;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetDataMatrixInverse, _data, _reply, 0);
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
			/// Returns the mirror image option as an int, with no local conversion.
			/// </summary>
			public int SE4750_GetDataMatrixDecodeMirrorImage()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				int _result = 0;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetDataMatrixDecodeMirrorImage, _data, _reply, 0);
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
			/// Int setter for the QR inverse option; the reply int again becomes the success flag.
			/// </summary>
			public bool SE4750_SetQRInverse(int nInverse)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nInverse);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetQRInverse, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// Int getter for the QR inverse option, passing the reply value through unchanged.
			/// </summary>
			public int SE4750_GetQRInverse()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				int _result = 0;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetQRInverse, _data, _reply, 0);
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
			/// Same int setter layout as the other inverse options, distinguished only by the
			/// transaction code.
			/// </summary>
			public bool SE4750_SetAztecInverse(int nInverse)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nInverse);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetAztecInverse, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// Reads the Aztec inverse option as a raw int.
			/// </summary>
			public int SE4750_GetAztecInverse()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				int _result = 0;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetAztecInverse, _data, _reply, 0);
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
			/// Int setter for the HanXin inverse option; the argument is written after the token,
			/// as in every setter here.
			/// </summary>
			public bool SE4750_SetHanXinInverse(int nInverse)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nInverse);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetHanXinInverse, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// Returns the HanXin inverse option as sent back by the remote side.
			/// </summary>
			public int SE4750_GetHanXinInverse()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				int _result = 0;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetHanXinInverse, _data, _reply, 0);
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
			/// Sends the redundancy level as an int; what counts as a valid level is decided
			/// remotely.
			/// </summary>
			public bool SE4750_SetRedundancyLevel(int nLevel)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nLevel);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetRedundancyLevel, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// Sends the general security level, which uses a transaction code separate from the
			/// limited security level setter above.
			/// </summary>
			public bool SE4750_SetSecurityLevel(int nLevel)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nLevel);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetSecurityLevel, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// The gap size is forwarded as an int with no unit conversion on this side.
			/// </summary>
			public bool SE4750_SetIntercharacterGapSize(int nGapSize)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nGapSize);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetIntercharacterGapSize, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// The current limit is forwarded unchanged; the local code applies no bound to it.
			/// </summary>
			public bool SE4750_SetIlluminationCurrentLimit(int nLimit)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nLimit);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetIlluminationCurrentLimit, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// Reads back the redundancy level as a raw int.
			/// </summary>
			public int SE4750_GetRedundancyLevel()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				int _result = 0;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetRedundancyLevel, _data, _reply, 0);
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
			/// Reads back the general security level, separate from the limited security level
			/// getter.
			/// </summary>
			public int SE4750_GetSecurityLevel()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				int _result = 0;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetSecurityLevel, _data, _reply, 0);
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
			/// Returns the gap size as the remote side reports it, in whatever units it uses.
			/// </summary>
			public int SE4750_GetIntercharacterGapSize()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				int _result = 0;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetIntercharacterGapSize, _data, _reply, 0);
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
			/// Returns the illumination current limit as a raw int.
			/// </summary>
			public int SE4750_GetIlluminationCurrentLimit()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				int _result = 0;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetIlluminationCurrentLimit, _data, _reply, 0);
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
			/// Sends a path string and returns true on a nonzero reply; the path is only carried as
			/// text, with no local check that it exists or is writable.
			/// </summary>
			public bool ExportSetting(string strTargetPath)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// WriteString accepts null, so a null path is still sent and left to the
					// remote side to handle.
					_data.WriteString(strTargetPath);
					remote.Transact(IBarcodeInterfaceStub.TransactionExportSetting, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// Mirrors ExportSetting in layout, differing only in transaction code, so the same
			/// path rules apply.
			/// </summary>
			public bool ImportSetting(string strTargetPath)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// The path is written after the token, in the same slot the export call uses.
					_data.WriteString(strTargetPath);
					remote.Transact(IBarcodeInterfaceStub.TransactionImportSetting, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadInt() != 0;
				}
				finally
				{
					_reply.Recycle();
					_data.Recycle();
				}

				return _result;
			}

			/// <summary>
			/// Sends only the token, so the request carries no argument; the reply int is the only
			/// sign of whether the reset succeeded.
			/// </summary>
			public bool DefaultSetting()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();

				bool _result = false;

				try
				{
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionDefaultSetting, _data, _reply, 0);
					_reply.ReadException();
					// A reply of 0 yields false; any other value, such as 1, yields true.
					_result = _reply.ReadInt() != 0;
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
