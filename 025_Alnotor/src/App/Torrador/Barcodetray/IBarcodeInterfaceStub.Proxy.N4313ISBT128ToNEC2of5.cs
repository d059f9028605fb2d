#pragma warning disable 1591

namespace App.Torrador.Barcodetray {
	public abstract partial class IBarcodeInterfaceStub : global::Android.OS.Binder, global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable, IBarcodeInterface
	{
		public partial class Proxy : global::Java.Lang.Object, IBarcodeInterface, global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
		{
			public int N4313_GetInterleaved2of5MaxLength()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetInterleaved2of5MaxLength, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetISBT128PredefinedConcatenatioSequences(int nIDS)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nIDS);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetISBT128PredefinedConcatenatioSequences, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetISBT128PredefinedConcatenationSequencesOnOff(int nOnOff)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nOnOff);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetISBT128PredefinedConcatenationSequencesOnOff, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetISBT128UserDefinedConcatenationSequences1stLeftIdent(int ASCIICode)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(ASCIICode);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetISBT128UserDefinedConcatenationSequences1stLeftIdent, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetISBT128UserDefinedConcatenationSequences2ndLeftIdent(int ASCIICode)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(ASCIICode);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetISBT128UserDefinedConcatenationSequences2ndLeftIdent, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			public bool N4313_SetISBT128UserDefinedConcatenationSequences1stRightIdent(int ASCIICode)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(ASCIICode);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetISBT128UserDefinedConcatenationSequences1stRightIdent, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetISBT128UserDefinedConcatenationSequences2ndRightIdent(int ASCIICode)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(ASCIICode);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetISBT128UserDefinedConcatenationSequences2ndRightIdent, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetISBT128UserDefinedConcatenationSequencesOnOff(int nOnOff)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nOnOff);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetISBT128UserDefinedConcatenationSequencesOnOff, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetISBT128ContentVerification(bool bUse)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(((bool)bUse) ? (1) : (0));
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetISBT128ContentVerification, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetISBT128TransmitIdentifiers(bool bUse)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(((bool)bUse) ? (1) : (0));
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetISBT128TransmitIdentifiers, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetISBT128FlagConversion(bool bUse)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(((bool)bUse) ? (1) : (0));
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetISBT128FlagConversion, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetISBT128PredefinedConcatenatioSequences()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetISBT128PredefinedConcatenatioSequences, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetISBT128PredefinedConcatenationSequencesOnOff()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetISBT128PredefinedConcatenationSequencesOnOff, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetISBT128UserDefinedConcatenationSequences1stLeftIdent()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetISBT128UserDefinedConcatenationSequences1stLeftIdent, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetISBT128UserDefinedConcatenationSequences2ndLeftIdent()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetISBT128UserDefinedConcatenationSequences2ndLeftIdent, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetISBT128UserDefinedConcatenationSequences1stRightIdent()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetISBT128UserDefinedConcatenationSequences1stRightIdent, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetISBT128UserDefinedConcatenationSequences2ndRightIdent()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetISBT128UserDefinedConcatenationSequences2ndRightIdent, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetISBT128UserDefinedConcatenationSequencesOnOff()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetISBT128UserDefinedConcatenationSequencesOnOff, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_GetISBT128ContentVerification()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetISBT128ContentVerification, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_GetISBT128TransmitIdentifiers()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetISBT128TransmitIdentifiers, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_GetISBT128FlagConversion()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetISBT128FlagConversion, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetMatrix2of5Redundancy(int nRedundancy)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nRedundancy);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetMatrix2of5Redundancy, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetMatrix2of5MinLength(int nMinLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nMinLength);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetMatrix2of5MinLength, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetMatrix2of5MaxLength(int nMaxLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nMaxLength);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetMatrix2of5MaxLength, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetMatrix2of5CheckChar(int CheckChar)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(CheckChar);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetMatrix2of5CheckChar, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetMatrix2of5Redundancy()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetMatrix2of5Redundancy, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetMatrix2of5MinLength()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetMatrix2of5MinLength, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetMatrix2of5MaxLength()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetMatrix2of5MaxLength, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetMatrix2of5CheckChar()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetMatrix2of5CheckChar, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetMSIRedundancy(int nRedundancy)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nRedundancy);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetMSIRedundancy, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetMSIMinLength(int nMinLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nMinLength);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetMSIMinLength, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetMSIMaxLength(int nMaxLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nMaxLength);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetMSIMaxLength, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetMSICheckChar(int CheckChar)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(CheckChar);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetMSICheckChar, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetMSIRedundancy()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetMSIRedundancy, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetMSIMinLength()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetMSIMinLength, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetMSIMaxLength()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetMSIMaxLength, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetMSICheckChar()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetMSICheckChar, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetNEC2of5Redundancy(int nRedundancy)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nRedundancy);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetNEC2of5Redundancy, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetNEC2of5MinLength(int nMinLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nMinLength);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetNEC2of5MinLength, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetNEC2of5MaxLength(int nMaxLength)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nMaxLength);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetNEC2of5MaxLength, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetNEC2of5CheckDigit(int nDigit)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nDigit);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetNEC2of5CheckDigit, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetNEC2of5Redundancy()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetNEC2of5Redundancy, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetNEC2of5MinLength()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetNEC2of5MinLength, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetNEC2of5MaxLength()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetNEC2of5MaxLength, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public int N4313_GetNEC2of5CheckDigit()
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_GetNEC2of5CheckDigit, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = _reply.ReadInt();
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			public bool N4313_SetPlessyRedundancy(int nRedundancy)
			{
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {
					_data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nRedundancy);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionN4313_SetPlessyRedundancy, _data, _reply, (global::Android.OS.TransactionFlags)0);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				} finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
		}
	}
}
#pragma warning restore 1591
