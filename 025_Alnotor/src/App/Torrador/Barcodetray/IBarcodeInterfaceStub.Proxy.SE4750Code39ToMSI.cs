using Alnotor.Compact.Common;

namespace App.Torrador.Barcodetray
{
    public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, IBarcodeInterface
    {
        public partial class Proxy : Java.Lang.Object, IBarcodeInterface
        {
            public bool SE4750_SetCode39TransmitCheckDigit(bool bTransmit)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(bTransmit ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode39TransmitCheckDigit, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetCode39FullASCIIConversion(bool bFullASCII)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(bFullASCII ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode39FullASCIIConversion, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_GetCode39ConvertCode39ToCode32()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode39ConvertCode39ToCode32, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_GetCode39ConvertCode32Prefix()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode39ConvertCode32Prefix, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public int SE4750_GetCode39Length1()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode39Length1, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public int SE4750_GetCode39Length2()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode39Length2, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_GetCode39CheckDigitVerification()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode39CheckDigitVerification, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_GetCode39TransmitCheckDigit()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode39TransmitCheckDigit, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_GetCode39FullASCIIConversion()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode39FullASCIIConversion, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetCode93Length1(int nLength)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode93Length1, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetCode93Length2(int nLength)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode93Length2, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public int SE4750_GetCode93Length1()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode93Length1, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public int SE4750_GetCode93Length2()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode93Length2, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetCode11Length1(int nLength)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode11Length1, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetCode11Length2(int nLength)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode11Length2, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetCode11CheckDigitVerification(int nCheckDigit)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(nCheckDigit);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode11CheckDigitVerification, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetCode11TransmitCheckDigits(bool bSet)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(bSet ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCode11TransmitCheckDigits, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public int SE4750_GetCode11Length1()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode11Length1, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public int SE4750_GetCode11Length2()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode11Length2, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public int SE4750_GetCode11CheckDigitVerification()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode11CheckDigitVerification, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_GetCode11TransmitCheckDigits()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCode11TransmitCheckDigits, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetInterleaved2of5Length1(int nLength)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetInterleaved2of5Length1, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetInterleaved2of5Length2(int nLength)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetInterleaved2of5Length2, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetInterleaved2of5CheckDigitVerification(int nCheckDigit)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(nCheckDigit);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetInterleaved2of5CheckDigitVerification, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetInterleaved2of5TransmitCheckDigits(bool bSet)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(bSet ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetInterleaved2of5TransmitCheckDigits, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetInterleaved2of5ConvertI25ToEAN13(bool bConvert)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(bConvert ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetInterleaved2of5ConvertI25ToEAN13, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetInterleaved2of5SecurityLevel(int nSecurityLevel)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(nSecurityLevel);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetInterleaved2of5SecurityLevel, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public int SE4750_GetInterleaved2of5Length1()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5Length1, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public int SE4750_GetInterleaved2of5Length2()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5Length2, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public int SE4750_GetInterleaved2of5CheckDigitVerification()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5CheckDigitVerification, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_GetInterleaved2of5TransmitCheckDigits()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5TransmitCheckDigits, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_GetInterleaved2of5ConvertI25ToEAN13()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5ConvertI25ToEAN13, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public int SE4750_GetInterleaved2of5SecurityLevel()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5SecurityLevel, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetDiscreteLength1(int nLength)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetDiscreteLength1, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetDiscreteLength2(int nLength)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetDiscreteLength2, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public int SE4750_GetDiscreteLength1()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetDiscreteLength1, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public int SE4750_GetDiscreteLength2()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetDiscreteLength2, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetCodabarLength1(int nLength)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCodabarLength1, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetCodabarLength2(int nLength)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCodabarLength2, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetCodabarCLSIEditing(bool bEditing)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(bEditing ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCodabarCLSIEditing, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetCodabarNOTISEditing(bool bEditing)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(bEditing ? 1 : 0);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetCodabarNOTISEditing, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public int SE4750_GetCodabarLength1()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCodabarLength1, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public int SE4750_GetCodabarLength2()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCodabarLength2, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_GetCodabarCLSIEditing()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCodabarCLSIEditing, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_GetCodabarNOTISEditing()
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_GetCodabarNOTISEditing, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetMSILength1(int nLength)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetMSILength1, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
            public bool SE4750_SetMSILength2(int nLength)
            {
                Android.OS.Parcel data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    data.WriteInt(nLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionSE4750_SetMSILength2, data, reply, Android.OS.TransactionFlags.None);
                    reply.ReadException();
                    _result = (reply.ReadInt() != 0);
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return _result;
            }
        }
    }
}
