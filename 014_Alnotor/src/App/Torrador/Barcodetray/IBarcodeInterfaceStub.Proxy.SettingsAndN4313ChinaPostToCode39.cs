#if INTERMEC || INTERMEC_SCANNER || ALL_DEVICE_SUPPORT

using System;
using Java.Lang;
using Android.OS;
using Android.Util;

namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, IDisposable, Java.Interop.IJavaPeerable, IBarcodeInterface
	{
		public partial class Proxy : Java.Lang.Object, IBarcodeInterface, Android.OS.IInterface, Android.Runtime.IJavaObject, IDisposable, Java.Interop.IJavaPeerable
		{
			public bool SE4750_SetSecurityLevel(int nLevel)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nLevel);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetSecurityLevel, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool SE4750_SetIntercharacterGapSize(int nGapSize)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nGapSize);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetIntercharacterGapSize, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool SE4750_SetIlluminationCurrentLimit(int nLimit)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nLimit);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetIlluminationCurrentLimit, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int SE4750_GetRedundancyLevel()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetRedundancyLevel, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int SE4750_GetSecurityLevel()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetSecurityLevel, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int SE4750_GetIntercharacterGapSize()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetIntercharacterGapSize, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int SE4750_GetIlluminationCurrentLimit()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetIlluminationCurrentLimit, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool ExportSetting(string strTargetPath)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteString(strTargetPath);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionExportSetting, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool ImportSetting(string strTargetPath)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteString(strTargetPath);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionImportSetting, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool DefaultSetting()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionDefaultSetting, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public void N4313_ResumeModule()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_ResumeModule, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
				}
				finally
				{
					parcel.Recycle();
				}
			}

			public void N4313_PauseModule()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_PauseModule, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
				}
				finally
				{
					parcel.Recycle();
				}
			}

			public bool N4313_SetChinaPostRedundancy(int nRange)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nRange);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetChinaPostRedundancy, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetChinaPostMinLength(int nMin)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nMin);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetChinaPostMinLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetChinaPostMaxLength(int nMax)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nMax);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetChinaPostMaxLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetChinaPostRedundancy()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetChinaPostRedundancy, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetChinaPostMinLength()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetChinaPostMinLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetChinaPostMaxLength()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetChinaPostMaxLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCodabarTransmitStartStopChar(bool bUse)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(bUse ? 1 : 0);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCodabarTransmitStartStopChar, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCodabarCheckChar(int nCheckChar)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nCheckChar);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCodabarCheckChar, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCodabarConcatenation(int nConcatenation)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nConcatenation);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCodabarConcatenation, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCodabarRedundancy(int nRedundancy)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nRedundancy);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCodabarRedundancy, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCodabarMinLength(int nMinLength)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nMinLength);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCodabarMinLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCodabarMaxLength(int nMaxLength)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nMaxLength);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCodabarMaxLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_GetCodabarTransmitStartStopChar()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCodabarTransmitStartStopChar, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetCodabarCheckChar()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCodabarCheckChar, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetCodabarConcatenation()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCodabarConcatenation, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetCodabarRedundancy()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCodabarRedundancy, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetCodabarMinLength()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCodabarMinLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetCodabarMaxLength()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCodabarMaxLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCode11CheckDigitRequired(int nRequired)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nRequired);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode11CheckDigitRequired, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCode11Redundancy(int nRedundancy)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nRedundancy);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode11Redundancy, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCode11MinLength(int nMinLength)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nMinLength);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode11MinLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCode11MaxLength(int nMaxLength)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nMaxLength);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode11MaxLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetCode11SetCode11CheckDigitRequired()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode11SetCode11CheckDigitRequired, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetCode11Redundancy()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode11Redundancy, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetCode11MinLength()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode11MinLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetCode11MaxLength()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode11MaxLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCode39TransmitStartStopChar(bool bUse)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(bUse ? 1 : 0);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode39TransmitStartStopChar, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCode39CheckChar(int nCheckChar)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nCheckChar);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode39CheckChar, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCode39Redundancy(int nRedundancy)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nRedundancy);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode39Redundancy, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCode39MinLength(int nMinLength)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nMinLength);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode39MinLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCode39MaxLength(int nMaxLength)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(nMaxLength);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode39MaxLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_SetCode39FullASCII(bool bOn)
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt(bOn ? 1 : 0);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode39FullASCII, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public bool N4313_GetCode39TransmitStartStopChar()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				bool flag = false;
				bool result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode39TransmitStartStopChar, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					flag = (parcel2.ReadInt() != 0);
					result = flag;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetCode39CheckChar()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode39CheckChar, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetCode39Redundancy()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode39Redundancy, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetCode39MinLength()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode39MinLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
				return result;
			}

			public int N4313_GetCode39MaxLength()
			{
				Parcel parcel = Parcel.Obtain();
				Parcel parcel2 = Parcel.Obtain();
				int num = 0;
				int result;
				try
				{
					parcel.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode39MaxLength, parcel, parcel2, TransactionFlags.None);
					parcel2.ReadException();
					num = parcel2.ReadInt();
					result = num;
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
#endif
