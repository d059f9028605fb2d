namespace App.Torrador.Barcodetray
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using Java.Interop;
    
    public abstract partial class IBarcodeInterfaceStub : global::Android.OS.Binder, global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable, App.Torrador.Barcodetray.IBarcodeInterface
    {
        public partial class Proxy : global::Java.Lang.Object, App.Torrador.Barcodetray.IBarcodeInterface, global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
        {
            public bool EX25_SetUPCE_CheckDigitTransmission (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPCE_CheckDigitTransmission, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetUPCE_NumberSystemTransmission (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPCE_NumberSystemTransmission, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetUPCE_TransmittedToUPCA (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPCE_TransmittedToUPCA, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetEAN13CheckDigitTransmission (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetEAN13CheckDigitTransmission, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetEAN13ISBNConversion (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetEAN13ISBNConversion, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetEAN13ISMNConversion (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetEAN13ISMNConversion, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetEAN13ISSNConversion (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetEAN13ISSNConversion, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetEAN8CheckDigitTransmission (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetEAN8CheckDigitTransmission, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetEAN8TransmittedToEAN13 (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetEAN8TransmittedToEAN13, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetUPC_EAN_GTIN_Processing (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPC_EAN_GTIN_Processing, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetUPC_EAN_AddOnDigits (int addon_digits)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (addon_digits);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPC_EAN_AddOnDigits, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetUPC_EAN_AddOn2 (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPC_EAN_AddOn2, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetUPC_EAN_AddOn5 (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPC_EAN_AddOn5, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetUPC_EAN_AddOnDigitSecurity (sbyte addon_digit_security)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteByte (addon_digit_security);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPC_EAN_AddOnDigitSecurity, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetUPC_EAN_ReadingRange (int reading_range)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (reading_range);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPC_EAN_ReadingRange, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetGS1_Composite_UCC_GS1_128_Emulation (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetGS1_Composite_UCC_GS1_128_Emulation, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetGS1_Composite_LinearOnlyTransmissionMode (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetGS1_Composite_LinearOnlyTransmissionMode, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetInterleaved2of5ReadingTolerance (int reading_tolerance)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (reading_tolerance);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetInterleaved2of5ReadingTolerance, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetInterleaved2of5CheckDigitVerification (int checkdigit_verification)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (checkdigit_verification);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetInterleaved2of5CheckDigitVerification, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetInterleaved2of5CheckDigitTransmission (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetInterleaved2of5CheckDigitTransmission, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetMatrix2of5StartStopTransmission (int start_stop_transmission)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (start_stop_transmission);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetMatrix2of5StartStopTransmission, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetMSICodeCheckDigitTransmission (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetMSICodeCheckDigitTransmission, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetPDF417IrregularPDF (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetPDF417IrregularPDF, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetPDF417StructuredAppend (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetPDF417StructuredAppend, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetPDF417StructuredAppendHeaderTransmission (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetPDF417StructuredAppendHeaderTransmission, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetMICROPDFCode128Emulation (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetMICROPDFCode128Emulation, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetPlanetCheckDigitTransmission (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetPlanetCheckDigitTransmission, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetPlesseyCheckDigitTransmission (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetPlesseyCheckDigitTransmission, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetPlesseyUnconventionalStop (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetPlesseyUnconventionalStop, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetPostnetChekDigitTransmission (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetPostnetChekDigitTransmission, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetQRCodeStructuredAppend (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetQRCodeStructuredAppend, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetQRCodeStructuredAppendHeaderTransmission (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetQRCodeStructuredAppendHeaderTransmission, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetStandard2of5Format (int format)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (format);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetStandard2of5Format, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetStandard2of5CheckDigitVerification (int checkdigit_verification)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (checkdigit_verification);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetStandard2of5CheckDigitVerification, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetStandard2of5CheckDigitTransmission (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetStandard2of5CheckDigitTransmission, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetTelepenFormat (int format)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (format);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetTelepenFormat, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetTLC39LinearOnlyTransmissionMode (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetTLC39LinearOnlyTransmissionMode, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetTLC39ECI_Security (sbyte ECI_security)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteByte (ECI_security);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetTLC39ECI_Security, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetDecodingSecurity (int decoding_security)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (decoding_security);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetDecodingSecurity, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetCellPhoneReading (int cell_phone_reading)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (cell_phone_reading);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetCellPhoneReading, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetDamaged1DCodes (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetDamaged1DCodes, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetExtensiveBarcodeSearch (bool use)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (use ? 1 : 0);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetExtensiveBarcodeSearch, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetIlluminationLevel (int illumination_level)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (illumination_level);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetIlluminationLevel, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
    		
            public bool EX25_SetImageRotation (int rotation)
            {
                global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
                bool result = false;
                try {
                    data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
                    data.WriteInt (rotation);
                    this.remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetImageRotation, data, reply, (global::Android.OS.TransactionFlags)0);
                    reply.ReadException ();
                    result = reply.ReadInt () != 0;
                }
                finally {
                    reply.Recycle ();
                    data.Recycle ();
                }
                return result;
            }
        }
    }
}
