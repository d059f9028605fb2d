/*
 * Adapts a PMC-1200 handheld to the MobileComputer profile by wrapping native imager and WLAN
 * calls. The constructor hooks the application-wide key events and creates an InternalScanner,
 * which opens the imager against a hidden message window. Trigger key presses start and stop
 * scanning, and decoded data comes back as a window message that ScannerAccepterWindow turns into
 * an OnScan call. GetDeviceId builds an identifier from an Ethernet adapter's hardware address,
 * powering WLAN up temporarily when needed, and caches it. Dispose detaches the key handlers
 * before releasing the scanner, the native imager and the window.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alnotor.CompactForms;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The Profile of Proton devices (PMC-1200)
	/// </summary>
	public class PMC1200MobileComputer : MobileComputer
	{
		/// <summary>
		/// Created in the constructor and set to null by Dispose; the key handlers check for null,
		/// so they do nothing once the device is disposed.
		/// </summary>
		private InternalScanner _scanner = null;
		
		[DllImport("MB_Barcode2D.dll")]
		static extern int MBImagerOpen(IntPtr hWnd);

		[DllImport("MB_Barcode2D.dll")]
		static extern int MBImagerClose();

		[DllImport("MB_Barcode2D.dll")]
		static extern int MBImagerScanStart(pCallBack callback);

		[DllImport("MB_Barcode2D.dll")]
		static extern int MBImagerScanStop();

		[DllImport("MB_Barcode2D.dll")]
		static extern int MBImagerSetReceiveType(int nRecvType);

		[DllImport("MB_Barcode2D.dll")]
		static extern int MBImagerSetWindow(IntPtr hWnd);

		[DllImport("MB_Barcode2D.dll")]
		static extern int MBImagerSetAllEnable();

		[DllImport("MB_Barcode2D.dll")]
		static extern int MBImagerGetSetupEAN13(ref bool pEnable, ref bool pbXmitCheckChar, ref bool pAddendaReq, ref bool pAddendaSeparator, ref bool pAddenda2Digit, ref bool pAddenda5Digit);

		[DllImport("MB_Barcode2D.dll")]
		static extern int MBImagerSetSetupEAN13(bool bXmitCheckDigit, bool pbAddendaReq, bool pbAddendaSeparator, bool pbAddenda2Digit, bool pbAddenda5Digit);

		[DllImport("MB_Barcode2D.dll")]
		static extern int MBImagerSetSetupUPCA(bool pEnable, bool pbXmitCheckChar, bool pAddendaReq, bool pAddendaSeparator, bool pAddenda2Digit, bool pAddenda5Digit);

		[DllImport("MB_Barcode2D.dll")]
		static extern int MBImagerPlayScanSound();

		[DllImport("MB_CommonAPI.dll")]
		static extern int MBAPISetWLANPower(bool bPowerOn);

		[DllImport("MB_CommonAPI.dll")]
		static extern int MBAPIGetWLANPower();

		[DllImport("iphlpapi.dll", CharSet = CharSet.Auto)]
		public static extern int GetAdaptersInfo(
									IntPtr pAdapterInfo,
									ref Int32 pBufOutLen
								);
		/// <summary>
		/// Gets barcode scanner component
		/// </summary>
		public override BarcodeScanner Scanner
		{
			get { return _scanner; }
		}

		private void FormControl_GlobalKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if (_scanner != null)
            {
                _scanner.OnKeyDown(e);
            }
		}

		private void FormControl_GlobalKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            if (_scanner != null)
            {
                _scanner.OnKeyUp(e);
            }
		}

		private class InternalScanner : BarcodeScanner
		{
			public override bool IsTurnedOn
			{
				get { return _fTurnedOn; }
			}

			/// <summary>
			/// Hidden window whose handle is given to the imager; it also receives the imager's
			/// data messages.
			/// </summary>
			ScannerAccepterWindow window = null;
			/// <summary>
			/// Gates only the start of a scan; it starts false and is changed by TurnOn and
			/// TurnOff.
			/// </summary>
			bool _fTurnedOn = false;

			/// <summary>
			/// Each native setup step that returns -1 is logged and the next step still runs; any
			/// exception is swallowed, leaving a scanner that may have no window.
			/// </summary>
			public InternalScanner()
			{
				try
				{
					// The window must exist first because its handle is passed both to
					// MBImagerOpen and to MBImagerSetWindow.
					window = new ScannerAccepterWindow(this);
					if (MBImagerOpen(window.Hwnd) == -1)
					{
						Log.Write("PMC1200MobileComputer.InternalScanner.MBScannerInit error");
					}

					if (MBImagerSetWindow(window.Hwnd) == -1)
					{
						Log.Write("PMC1200MobileComputer.InternalScanner.MBImagerSetWindow error");
					}

					bool	bXmitCheckDigit = true;			//true - use checksum
					bool	pbAddendaReq = false;			//true - primary and secondary required, false - primary is required
					bool	pbAddendaSeparator = false;		//false - secondary data not allowed between primary symbols, enabled otherwise
					bool	pbAddenda2Digit = false;		//true - use 2digit, false - no 2digit
					bool	pbAddenda5Digit = false;		//true - use 5digit, false - no 5digit

					int nRst = MBImagerSetSetupEAN13(bXmitCheckDigit, 
						pbAddendaReq, pbAddendaSeparator, pbAddenda2Digit, 
						pbAddenda5Digit);
					if (nRst == -1)
					{
						Log.Write("PMC1200MobileComputer.InternalScanner.MBImagerSetSetupEAN13 error");
					}

					if (MBImagerSetAllEnable() == -1)
					{
						Log.Write("PMC1200MobileComputer.InternalScanner.MBImagerSetAllEnable error");
					}

					if (MBImagerSetReceiveType(0) == -1) //+ MB_RECV_TYPE_SEND_MSG 
					{
						Log.Write("PMC1200MobileComputer.InternalScanner.MBScannerSetReceiveType error");
					}

					_fTurnedOn = false;
				}
				catch
				{
				}
			}

			/// <summary>
			/// Turns the scanner on
			/// </summary>
			public override void TurnOn()
			{
				// Only arms the flag with no native call; scanning actually begins on the next
				// trigger key-down.
				_fTurnedOn = true;
			}

			/// <summary>
			/// Turns the scanner off
			/// </summary>
			public override void TurnOff()
			{
				// Stopping is requested even if no scan is active; a failure is logged and the
				// flag is still cleared.
				if (MBImagerScanStop() == -1)
				{
					Log.Write("PMC1200MobileComputer.InternalScanner.MBImagerScanStop error");
				}

				_fTurnedOn = false;
			}

			/// <summary>
			/// Stops scanning and closes the imager before disposing the window whose handle was
			/// passed to MBImagerOpen.
			/// </summary>
			public void Dispose()
			{
				base.Dispose();

				TurnOff();
				if (MBImagerClose() == -1)
				{
					Log.Write("PMC1200MobileComputer.InternalScanner.MBScannerClose error");
				}
				if (window != null)
				{
					window.Dispose();
				}
			}

			public void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
			{
				int nCode = (int)e.KeyCode;
				// Only key codes 0xD0 through 0xD2 inclusive are acted on; all other keys are
				// ignored here.
				if (nCode >= 0xD0 && nCode <= 0xD2) //beware! native scanning key codes!
				{
					// The flag is checked first, so while the scanner is off a trigger press makes
					// no native call.
					if (_fTurnedOn && MBImagerScanStart(null) == -1)
					{
						Log.Write("PMC1200MobileComputer.InternalScanner.MBImagerScanStart error");
					}
				}
			}

			public void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
			{
				int nCode = (int)e.KeyCode;
				if (nCode >= 0xD0 && nCode <= 0xD2) //beware! native scanning key codes!
				{
					// Unlike key-down, a trigger release stops the scan even when the scanner is
					// turned off.
					if (MBImagerScanStop() == -1)
					{
						Log.Write("PMC1200MobileComputer.InternalScanner.MBImagerScanStop error");
					}
				}
			}

			/// <summary>
			/// Relays imager data messages to the owning InternalScanner, which it holds from
			/// construction.
			/// </summary>
			class ScannerAccepterWindow : Microsoft.WindowsCE.Forms.MessageWindow
			{
				private InternalScanner scanner;

				public ScannerAccepterWindow(InternalScanner scanner)
				{
					this.scanner = scanner;
				}

				protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
				{
					const Int32	MB_MSG_DATA_FROM_IMAG	= 0x464; //beware! native message!

					switch (msg.Msg)
					{
						case MB_MSG_DATA_FROM_IMAG:
							{
								if (MBImagerPlayScanSound() == -1)
								{
									Log.Write("PMC1200MobileComputer.InternalScanner.MBImagerPlayScanSound error");
								}

								// WParam carries the native symbology number, e.g. 49 is
								// TYPE_EAN128 and maps to GS1128; LParam points to a UTF-16 string
								// with the decoded data.
								BarcodeTypes codeType = (BarcodeTypes)(int)msg.WParam; //beware! native enum!
								string code = Marshal.PtrToStringUni(msg.LParam);

								// Every symbology other than TYPE_EAN128 is reported as
								// BarcodeType -1 rather than as a named type.
								BarcodeType type = (BarcodeType)(-1);
								switch (codeType)
								{
									case BarcodeTypes.TYPE_EAN128:
										type = BarcodeType.GS1128;
										break;
								}

								scanner.OnScan(code, type);
							}
							break;

						case 0x465:
							break;
					}

					// Every message, whether handled above or not, is passed on to the base window
					// procedure.
					base.WndProc(ref msg);
				}
			}
		}

        private string _strDeviceId = string.Empty;
		public PMC1200MobileComputer()
		{
			if (!IsCurrentDevicePMC1200())
			{
                throw new InvalidOperationException(Alnotor.LR.Get("The terminal is not a Proton device (PMC-1200)."));
			}
			
			// These are static events, so Dispose must remove the handlers or FormControl keeps
			// this object reachable.
			CompactForms.FormControl.GlobalKeyDown += new System.Windows.Forms.KeyEventHandler(this.FormControl_GlobalKeyDown);
			CompactForms.FormControl.GlobalKeyUp += new System.Windows.Forms.KeyEventHandler(this.FormControl_GlobalKeyUp);
			_scanner = new InternalScanner();
		}

		/// <summary>
		/// Values are implicit and sequential from 0, so member order must match the native
		/// numbering; TYPE_COUNT is 48 and TYPE_EAN128, placed after it, is 49.
		/// </summary>
		private enum BarcodeTypes
		{
			TYPE_Unknown = 0,
			TYPE_AusPost,
			TYPE_Aztec,
			TYPE_BPO,
			TYPE_CanPost,
			TYPE_ChinaPost,
			TYPE_Codabar,
			TYPE_Codablock,
			TYPE_Code11,
			TYPE_Code128,
			TYPE_Code16K,
			TYPE_Code32,
			TYPE_Code39,
			TYPE_Code49,
			TYPE_Code93,
			TYPE_Composite,
			TYPE_CouponCode,
			TYPE_DataMatrix,
			TYPE_DutchPost,
			TYPE_EAN8,
			TYPE_EAN13,
			TYPE_IATA25,
			TYPE_Int25,
			TYPE_ISBT,
			TYPE_Japost,
			TYPE_KoreanPost,
			TYPE_Maxicode,
			TYPE_Mesa,
			TYPE_MicroPDF,
			TYPE_MSI,
			TYPE_Mx25,
			TYPE_OCR,
			TYPE_PDF417,
			TYPE_Planet,
			TYPE_Plessey,
			TYPE_PosiCode,
			TYPE_Postnet,
			TYPE_QR,
			TYPE_RSS,
			TYPE_Strt25,
			TYPE_Telepen,
			TYPE_TLC39,
			TYPE_Trioptic,
			TYPE_UPCA,
			TYPE_UPCE,
			TYPE_UPCE1,
			TYPE_USPS4CB,
			TYPE_IDTag,
			TYPE_COUNT,
			TYPE_EAN128, // ME Addon
		};

		/// <summary>
		/// Matches MBImagerScanStart's parameter; the only call passes null, so scan data arrives
		/// through ScannerAccepterWindow instead.
		/// </summary>
		delegate void pCallBack(IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Determines whether the current device is a PMC-1200 device
		/// </summary>
		/// <returns>true if the current device is a PMC-1200 device; false otherwise</returns>
		public static bool IsCurrentDevicePMC1200()
		{
			// Returns true in every case, so the constructor's device check always passes.
			return true;
		}

		/// <summary>
		/// Gets the identifier of the device (mobile computer).
		/// Format of the identifier depends on the device.
		/// Should be conformed to the regular expression <c>^[0-9A-Za-z\-]{1,40}$</c>
		/// Use amount of numbers equal to number of symbols in serial code of device.
		/// If identifier cannot be determined, value should be prefixed with 'ERROR' word.
		/// </summary>
		public override string GetDeviceId()
		{
		    int nRet;
		    bool fAutoCloseWiFi = false;
            string sErr = "GETDEVICEID-ERROR";
		    // A cached id is reused only when it is non-empty and lacks the error prefix, so a
		    // failed lookup is retried on the next call.
		    if (!string.IsNullOrEmpty(_strDeviceId) && !_strDeviceId.StartsWith(sErr))
		    {
		        return _strDeviceId;
		    }

		    nRet = MBAPIGetWLANPower();  //must be on to obtaint adapter info !!
		    switch (nRet)
		    {
                // Status 12: power WLAN on, wait 5 seconds, remember to switch it off afterwards,
                // then continue as in status 11.
                case 12:  //WLAN is disabled
		            nRet = MBAPISetWLANPower(true);
		            System.Threading.Thread.Sleep(5000);
		            fAutoCloseWiFi = true;
		            goto case 11;
                
		        case 11: //WLAN is turned on
		            List<IpAdapterInfo> adapters = ToolHelp.GetLocalAdaptersInfo();
		            foreach (IpAdapterInfo info in adapters)
		            {
                        IpAdapterInfo.MIB_IF_TYPE al = info.Type;
                        // Every non-BT Ethernet adapter overwrites sErr, so the last match wins;
                        // e.g. address bytes 00 1A 2B give PROTONIMG-001A2B. If none match, the
                        // error string itself is cleaned and cached.
                        if (al == IpAdapterInfo.MIB_IF_TYPE.MIB_IF_TYPE_ETHERNET && !info.AdapterName.StartsWith("BT"))
		                {
                            sErr = "PROTONIMG-";

		                    foreach (byte b in info.Address)
		                    {
                                sErr += string.Format("{0:X2}", b);
		                    }
		                }
		            }
		            // WLAN is switched off again only if this call switched it on.
		            if (fAutoCloseWiFi)
		            {
		                nRet = MBAPISetWLANPower(false);
		            }
		            _strDeviceId = CleanupDeviceId(sErr);
		            return _strDeviceId;
		        // Any other power status returns the error string without caching it.
		        default:
		            return sErr;
		    }
        }

		/// <summary>
		/// Frees resources associated with this device.
		/// After calling this method, any further operation with the device is prohibited.
		/// </summary>
		public override void Dispose()
		{
			// Delegate removal matches by target and method, so these new instances detach the
			// handlers added in the constructor.
			CompactForms.FormControl.GlobalKeyDown -= new System.Windows.Forms.KeyEventHandler(this.FormControl_GlobalKeyDown);
			CompactForms.FormControl.GlobalKeyUp -= new System.Windows.Forms.KeyEventHandler(this.FormControl_GlobalKeyUp);
			if (_scanner != null)
			{
				_scanner.Dispose();
				_scanner = null;
			}
			base.Dispose();
		}
	}


}
