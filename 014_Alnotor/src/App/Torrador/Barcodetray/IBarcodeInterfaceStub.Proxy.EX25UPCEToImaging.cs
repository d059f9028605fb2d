namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : global::Android.OS.Binder, global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable, global::App.Torrador.Barcodetray.IBarcodeInterface
	{
		public partial class Proxy : global::Java.Lang.Object, global::App.Torrador.Barcodetray.IBarcodeInterface, global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
		{
			// This returns true if the setting of the check digit transmission was successful.
			// This returns false if the setting of the check digit transmission failed.
			public bool EX25_SetUPCE_CheckDigitTransmission(bool use)
			{
				// Each call takes two parcels from the shared pool. parcel carries the request and
				// parcel2 receives the reply; both belong to this call alone and are handed back
				// in the finally block.
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				// The caller never sees this false. If Transact or ReadException throws, the
				// exception propagates out of the method, and a normal reply always overwrites the
				// value.
				bool result = false;
				try
				{
					// The interface token has to be the first thing in the request. The receiving
					// stub checks it before it reads any argument, so putting an argument ahead of
					// it, or using another descriptor, makes the call fail on the service side.
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The flag crosses as a 32-bit int, 1 for true and 0 for false, because the
					// service reads an int here. Writing it as a byte or in another form would
					// shift every later read on the other side.
					parcel.WriteInt((!use) ? 0 : 1);
					// The transaction code picks the method on the service side and must match the
					// stub's code for this same method. TransactionFlags.None makes this a
					// blocking two-way call: the thread waits until the service answers, which is
					// why parcel2 holds a reply to read. With a one-way flag, parcel2 would stay
					// empty and the reads below would fail.
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPCE_CheckDigitTransmission, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					// The reply begins with an exception header, and ReadException consumes it and
					// rethrows any exception the service raised. If this call were skipped, the
					// next ReadInt would read the header instead of the result. With no exception
					// that header is 0, so every call would report false.
					parcel2.ReadException();
					// Any nonzero reply counts as success. For example, a reply of 1 or of 2 both
					// give true, and only 0 gives false.
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					// Recycling runs in finally so the parcels return to the pool even when
					// Transact or ReadException throws. A parcel must not be used after Recycle,
					// so the result is read before this point.
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the number system transmission was successful.
			// This returns false if the setting of the number system transmission failed.
			public bool EX25_SetUPCE_NumberSystemTransmission(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Same 1/0 int encoding as the check digit setter above; the service reads an
					// int for this flag.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPCE_NumberSystemTransmission, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the UPC-E to UPC-A transmission was successful.
			// This returns false if the setting of the UPC-E to UPC-A transmission failed.
			public bool EX25_SetUPCE_TransmittedToUPCA(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use becomes 1 or 0 as a 32-bit int; a different width would break the
					// service's read.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPCE_TransmittedToUPCA, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the check digit transmission was successful.
			// This returns false if the setting of the check digit transmission failed.
			public bool EX25_SetEAN13CheckDigitTransmission(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The flag crosses as an int, 1 for true and 0 for false.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetEAN13CheckDigitTransmission, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the ISBN conversion was successful.
			// This returns false if the setting of the ISBN conversion failed.
			public bool EX25_SetEAN13ISBNConversion(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Encoded as an int, 1 or 0, like every bool setter in this proxy.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetEAN13ISBNConversion, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the ISMN conversion was successful.
			// This returns false if the setting of the ISMN conversion failed.
			public bool EX25_SetEAN13ISMNConversion(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use goes out as an int, 1 or 0.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetEAN13ISMNConversion, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the ISSN conversion was successful.
			// This returns false if the setting of the ISSN conversion failed.
			public bool EX25_SetEAN13ISSNConversion(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use goes out as an int, 1 or 0.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetEAN13ISSNConversion, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the Check Digit Transmission was successful.
			// This returns false if the setting of the Check Digit Transmission failed.
			public bool EX25_SetEAN8CheckDigitTransmission(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The flag crosses as an int, 1 for true and 0 for false.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetEAN8CheckDigitTransmission, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the EAN-8 to EAN-13 transmission was successful.
			//
			// This returns false if the setting of the EAN-8 to EAN-13 transmission failed.
			public bool EX25_SetEAN8TransmittedToEAN13(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use becomes 1 or 0 as a 32-bit int.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetEAN8TransmittedToEAN13, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the running UPC/EAN/GTIN was successful.
			// This returns false if the setting of the running UPC/EAN/GTIN failed.
			public bool EX25_SetUPC_EAN_GTIN_Processing(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use becomes 1 or 0 as a 32-bit int.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPC_EAN_GTIN_Processing, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the Add-on digits was successful.
			// This returns false if the setting of the Add-on digits failed.
			public bool EX25_SetUPC_EAN_AddOnDigits(int addon_digits)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// addon_digits is written as given, with no range check in this proxy. Whether
					// a value is accepted shows only in the int the service sends back.
					parcel.WriteInt(addon_digits);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPC_EAN_AddOnDigits, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the Add-on-2 was successful.
			// This returns false if the setting of the Add-on-2 failed.
			public bool EX25_SetUPC_EAN_AddOn2(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Add-on-2 is a plain on/off flag sent as 1 or 0, separate from the int add-on
					// digits setting.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPC_EAN_AddOn2, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the Add-on-5 was successful.
			// This returns false if the setting of the Add-on-5 failed.
			public bool EX25_SetUPC_EAN_AddOn5(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Add-on-5 is a plain on/off flag sent as 1 or 0, separate from the int add-on
					// digits setting.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPC_EAN_AddOn5, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the add-on digit security was successful.
			// This returns false if the setting of the add-on digit security failed.
			public bool EX25_SetUPC_EAN_AddOnDigitSecurity(sbyte addon_digit_security)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Unlike the flag setters, this value goes out with WriteByte rather than
					// WriteInt, so the service must read a single byte at this position. The whole
					// sbyte range, -128 to 127, is sent as given, negatives included.
					parcel.WriteByte(addon_digit_security);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPC_EAN_AddOnDigitSecurity, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the UPC/EAN reading range was successful. This
			// returns false if the setting of the UPC/EAN reading range failed.
			public bool EX25_SetUPC_EAN_ReadingRange(int reading_range)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// reading_range crosses as a raw int and is not checked here. Whatever the
					// service does with an unexpected value, this method only reports the reply it
					// receives.
					parcel.WriteInt(reading_range);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetUPC_EAN_ReadingRange, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the UCC/GS 1-128 emulation of GS 1 composite
			// was successful.
			//
			// This returns false if the setting of the UCC/GS 1-128 emulation of GS 1 composite
			// failed.
			public bool EX25_SetGS1_Composite_UCC_GS1_128_Emulation(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use goes out as an int, 1 or 0.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetGS1_Composite_UCC_GS1_128_Emulation, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the selection of the linear only transmission mode was successful.
			//
			// This returns false if the selection of the linear only transmission mode failed.
			public bool EX25_SetGS1_Composite_LinearOnlyTransmissionMode(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use goes out as an int, 1 or 0.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetGS1_Composite_LinearOnlyTransmissionMode, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the interleaved 2 of 5 reading tolerance was
			// successful.
			//
			// This returns false if the setting of the interleaved 2 of 5 reading tolerance
			// failed.
			public bool EX25_SetInterleaved2of5ReadingTolerance(int reading_tolerance)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The tolerance is passed through unchanged as a 32-bit int; no bounds are
					// enforced on this side.
					parcel.WriteInt(reading_tolerance);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetInterleaved2of5ReadingTolerance, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the interleaved 2 of 5 check digit verification
			// was successful.
			//
			// This returns false if the setting of the interleaved 2 of 5 check digit verification
			// failed.
			public bool EX25_SetInterleaved2of5CheckDigitVerification(int checkdigit_verification)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Check digit verification takes an int mode, while the matching transmission
					// setter takes a bool. The value is sent as given, with no range check in this
					// proxy.
					parcel.WriteInt(checkdigit_verification);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetInterleaved2of5CheckDigitVerification, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the interleaved 2 of 5 check digit transmission
			// was successful.
			//
			// This returns false if the setting of the interleaved 2 of 5 check digit transmission
			// failed.
			public bool EX25_SetInterleaved2of5CheckDigitTransmission(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Transmission is an on/off flag sent as 1 or 0, while the matching
					// verification setting is an int mode.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetInterleaved2of5CheckDigitTransmission, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the Matrix 2 of 5 start/stop transmission was
			// successful.
			//
			// This returns false if the setting of the Matrix 2 of 5 start/stop transmission
			// failed.
			public bool EX25_SetMatrix2of5StartStopTransmission(int start_stop_transmission)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Start/stop transmission here takes an int, not the bool the other
					// transmission setters use, so more than two states can be sent. The value is
					// not checked here.
					parcel.WriteInt(start_stop_transmission);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetMatrix2of5StartStopTransmission, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the MSI code check digit transmission was successful.
			//
			// This returns false if the setting of the MSI code check digit transmission failed.
			public bool EX25_SetMSICodeCheckDigitTransmission(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use becomes 1 or 0 as a 32-bit int.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetMSICodeCheckDigitTransmission, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the Irregular PDF 417 was successful.
			// This returns false if the setting of the Irregular PDF 417 failed.
			public bool EX25_SetPDF417IrregularPDF(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use becomes 1 or 0 as a 32-bit int.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetPDF417IrregularPDF, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the structured append was successful.
			// This returns false if the setting of the structured append failed.
			public bool EX25_SetPDF417StructuredAppend(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use becomes 1 or 0 as a 32-bit int.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetPDF417StructuredAppend, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the structured append header transmission was successful.
			// This returns false if the structured append header transmission failed.
			public bool EX25_SetPDF417StructuredAppendHeaderTransmission(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use goes out as an int, 1 or 0.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetPDF417StructuredAppendHeaderTransmission, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the Code 128 emulation of MicroPDF was successful.
			// This returns false if the setting of the Code 128 emulation of MicroPDF failed.
			public bool EX25_SetMICROPDFCode128Emulation(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use goes out as an int, 1 or 0.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetMICROPDFCode128Emulation, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the Planet Code check digit transmission was successful.
			//
			// This returns false if the setting of the Planet Code check digit transmission failed.
			public bool EX25_SetPlanetCheckDigitTransmission(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use goes out as an int, 1 or 0.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetPlanetCheckDigitTransmission, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the Plessey check digit transmission was successful.
			//
			// This returns false if the setting of the Plessey check digit transmission failed.
			public bool EX25_SetPlesseyCheckDigitTransmission(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use becomes 1 or 0 as a 32-bit int.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetPlesseyCheckDigitTransmission, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the Plessy unconventional stop was successful.
			//
			// This returns false if the setting of the Plessy unconventional stop failed.
			public bool EX25_SetPlesseyUnconventionalStop(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use becomes 1 or 0 as a 32-bit int.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetPlesseyUnconventionalStop, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the Postnet check digit transmission was successful.
			//
			// This returns false if the setting of the Postnet check digit transmission failed.
			public bool EX25_SetPostnetChekDigitTransmission(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use goes out as an int, 1 or 0.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetPostnetChekDigitTransmission, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the structured append was successful.
			// This returns false if the setting of the structured append failed.
			public bool EX25_SetQRCodeStructuredAppend(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use goes out as an int, 1 or 0.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetQRCodeStructuredAppend, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the structured append header transmission was
			// successful.
			//
			// This returns false if the setting of the structured append header transmission failed.
			public bool EX25_SetQRCodeStructuredAppendHeaderTransmission(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use becomes 1 or 0 as a 32-bit int.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetQRCodeStructuredAppendHeaderTransmission, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the standard 2 of 5 format was successful.
			//
			// This returns false if the setting of the standard 2 of 5 format failed.
			public bool EX25_SetStandard2of5Format(int format)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// format is a raw int with no validation here; only the service's reply tells
					// whether it took effect.
					parcel.WriteInt(format);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetStandard2of5Format, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the standard 2 of 5 check digit verification
			// was successful.
			//
			// This returns false if the setting of the standard 2 of 5 check digit verification
			// failed.
			public bool EX25_SetStandard2of5CheckDigitVerification(int checkdigit_verification)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// As with the interleaved 2 of 5 verification, this is an int mode rather than
					// an on/off flag. It is passed through unchecked.
					parcel.WriteInt(checkdigit_verification);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetStandard2of5CheckDigitVerification, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the standard 2 of 5 check digit transmission
			// was successful.
			//
			// This returns false if the setting of the standard 2 of 5 check digit transmission
			// failed.
			public bool EX25_SetStandard2of5CheckDigitTransmission(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Transmission is an on/off flag sent as 1 or 0, while the matching
					// verification setting is an int mode.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetStandard2of5CheckDigitTransmission, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the Telepen format was successful.
			// This returns false if the setting of the Telepen format failed.
			public bool EX25_SetTelepenFormat(int format)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// format is written unchanged as an int; the proxy does not restrict it to any
					// set of values.
					parcel.WriteInt(format);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetTelepenFormat, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the selection of the linear only transmission mode was successful.
			//
			// This returns false if the selection of the linear only transmission mode failed.
			public bool EX25_SetTLC39LinearOnlyTransmissionMode(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// use goes out as an int, 1 or 0.
					parcel.WriteInt((!use) ? 0 : 1);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetTLC39LinearOnlyTransmissionMode, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the TLC39 ECI security was successful.
			// This returns false if the setting of the TLC39 ECI security failed.
			public bool EX25_SetTLC39ECI_Security(sbyte ECI_security)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// ECI_security is written as one byte, like the add-on digit security, so the
					// service reads a byte here, not an int. Any sbyte value, negatives included,
					// is passed unchanged.
					parcel.WriteByte(ECI_security);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetTLC39ECI_Security, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the decoding security level was successful.
			// This returns false if the setting of the decoding security level failed.
			public bool EX25_SetDecodingSecurity(int decoding_security)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// decoding_security is sent as a plain int; no level range is checked before
					// the call.
					parcel.WriteInt(decoding_security);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetDecodingSecurity, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the cell phone reading was successful.
			// This returns false if the setting of the cell phone reading failed.
			public bool EX25_SetCellPhoneReading(int cell_phone_reading)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// cell_phone_reading is an int mode rather than a flag and is passed on as
					// given.
					parcel.WriteInt(cell_phone_reading);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetCellPhoneReading, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the damaged 1D codes reading was successful.
			// This returns false if the setting of the damaged 1D codes reading failed.
			public bool EX25_SetDamaged1DCodes(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt((!use) ? 0 : 1);
					// use becomes 1 or 0 as a 32-bit int.
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetDamaged1DCodes, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of the Extensive Barcode Search was successful.
			// This returns false if the setting of the Extensive Barcode Search failed.
			public bool EX25_SetExtensiveBarcodeSearch(bool use)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					parcel.WriteInt((!use) ? 0 : 1);
					// use becomes 1 or 0 as a 32-bit int.
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetExtensiveBarcodeSearch, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of illumination level  was successful.
			// This returns false if the setting of illumination level  failed.
			public bool EX25_SetIlluminationLevel(int illumination_level)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// illumination_level is written as a raw int; nothing here clamps it to a
					// range.
					parcel.WriteInt(illumination_level);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetIlluminationLevel, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}

			// This returns true if the setting of image rotation was successful.
			// This returns false if the setting of image rotation failed.
			public bool EX25_SetImageRotation(int rotation)
			{
				global::Android.OS.Parcel parcel = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel parcel2 = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					parcel.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// rotation is sent as a raw int; nothing here limits it to particular angles
					// or steps.
					parcel.WriteInt(rotation);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetImageRotation, parcel, parcel2, global::Android.OS.TransactionFlags.None);
					parcel2.ReadException();
					result = parcel2.ReadInt() != 0;
					return result;
				}
				finally
				{
					parcel2.Recycle();
					parcel.Recycle();
				}
			}
		}
	}
}
