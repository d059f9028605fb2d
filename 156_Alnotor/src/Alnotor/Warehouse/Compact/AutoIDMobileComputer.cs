/*
 * Adapts a handheld terminal that has \Windows\ssi2.dll to the MobileComputer base class.
 * Construction fails on any other device, and otherwise kills a running barcode.exe. GetDeviceId
 * builds and caches an ID from registry model keys, the reported device model and the device UUID.
 * As a side effect it decides whether the 2D scanner library's own beep is switched off. The
 * Scanner property lazily chooses one of two nested BarcodeScanner implementations from registry
 * settings, calling GetDeviceId first so that decision is already made. Both implementations hand
 * reads to the base OnScan.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

using SCAN.Scanner2D;
using Scanner;

namespace Alnotor.Warehouse.Compact
{
	public class AutoIDMobileComputer : MobileComputer
	{
		/// <summary>
		/// Set to true only by GetDeviceId for the D310V4.0 and D312 models, and read when the 2D
		/// scanner is created, so the ID must be computed before Scanner builds one.
		/// </summary>
		private bool _disableDefSound;
		/// <summary>
		/// Cache for GetDeviceId; stays empty until a computation succeeds.
		/// </summary>
		private string _strDeviceId;
		private BluetoothInterface _bluetooth;
		private BarcodeScanner _scanner;
		/// <summary>
		/// Set by Dispose so the Bluetooth getter stops creating new interfaces.
		/// </summary>
		private bool disposing;

		#region Construction

		/// <summary>
		/// The device check throws before any process lookup, so nothing is killed on other
		/// hardware.
		/// </summary>
		public AutoIDMobileComputer()
		{
			if (!IsCurrentDeviceAutoID())
				throw new InvalidOperationException(LR.Get("The terminal is not a Seuic (AutoID) device."));

			// Ограничение на процессы
			var barcodeProcess = ToolHelp.GetProcess("barcode.exe");
			if (barcodeProcess != null)
				barcodeProcess.Kill();
		}

		#endregion

		#region Device-specific operations

		public static bool IsCurrentDeviceAutoID()
		{
			// SSI2.dll is the native library every ScannerMsg import binds to; its presence is the
			// only test for this device family.
			return (File.Exists(@"\Windows\ssi2.dll"));
		}

		public override string GetDeviceId()
		{
			try
			{
				// A failed computation never fills the cache, so a later call tries again.
				if (!string.IsNullOrEmpty(_strDeviceId))
					return _strDeviceId;

				// The three keys are checked in this order and each hit overwrites the previous
				// prefix. With both the A6EN and A8EN keys present the prefix is AutoID8-, and
				// with none it stays AutoID-.
				var sDevice = "AutoID-";
				var registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Apps\SEUIC A6EN");
				if (registryKey != null)
				{
					sDevice = "AutoID6-";
					registryKey.Close();
				} 
				registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Apps\SEUIC A7P");
				if (registryKey != null)
				{
					sDevice = "AutoID7-";
					registryKey.Close();
				}
				registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Apps\SEUIC A8EN");
				if (registryKey != null)
				{
					sDevice = "AutoID8-";
					registryKey.Close();
				}
					
				var GUID = new byte[64];
				// Unicode.GetString over the 64-byte buffer yields 32 UTF-16 characters, whatever
				// padding the native call leaves in them.
				D300.System.D300SysUI.GetUUID(GUID, 64);

				string sUUId = "";
				sUUId = System.Text.Encoding.Unicode.GetString(GUID, 0, GUID.Length);

				var CEOSVERSIONINFO = new D300.System.D300SysUI.OSVERSION();
				var DeviceMajorVersion = new byte[64];
				D300.System.D300SysUI.GetDeviceConfigInfo(ref CEOSVERSIONINFO);
				DeviceMajorVersion = CEOSVERSIONINFO.DeviceMajorVersion;
				// A missing model buffer becomes an exception so the catch below logs it and
				// returns the error text.
				if (DeviceMajorVersion == null)
					throw new Exception(LR.Get("Couldn't get the device model"));

				string modelString = "";
				modelString = System.Text.Encoding.Unicode.GetString(DeviceMajorVersion, 0, DeviceMajorVersion.Length);
				modelString = CleanupDeviceId(modelString);

				// Example: model D312 on a device with the A7P key gives AutoID7-7P- followed by
				// the UUID, and also turns off the library beep. Any unlisted model keeps its own
				// text plus a hyphen.
				if (modelString == "D330T")
					modelString = "A6L-";
				else if (modelString == "D310V4.0" || modelString == "D312")
				{
					_disableDefSound = true;
					modelString = "7P-";
				}
				else
					modelString += "-";

			    sDevice += modelString;

				_strDeviceId = sDevice + sUUId;
			    _strDeviceId = CleanupDeviceId(_strDeviceId);

				return _strDeviceId;
			}
			catch (Exception ex)
			{
				Log.Write(LR.Get("Error when getting the device ID"), ex);
				// Callers receive the localized error message as the ID rather than null or an
				// exception.
				return LR.Get("Error when getting the device ID");
			}
		}

		#endregion

		#region Bluetooth

		public override BluetoothInterface Bluetooth
		{
		    get
			{
				// Created on first use; once Dispose has run it returns whatever was created
				// before, or null.
				if (_bluetooth == null && !disposing)
                    _bluetooth = new Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface();

				return _bluetooth;
			}
		}

		#endregion

		#region Scanner

	    /// <summary>
	    /// Returns false (2D) when the 2dscan ModuleName is 4500 or 5600. Otherwise returns true
	    /// only when the built-in SCANNER driver Dll is omap_scanner.dll or zylonite_SCANNER.dll,
	    /// and false when neither key matches.
	    /// </summary>
	    private bool Is1DScaner()
	    {
	        var regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\seuic\2dscan");
            if (regKey != null)
            {
                var moduleName = regKey.GetValue("ModuleName") as string;
                regKey.Close();

                if (!string.IsNullOrEmpty(moduleName))
                    if (moduleName == "4500" || moduleName == "5600")
                        return false;
            }

	        regKey = Registry.LocalMachine.OpenSubKey(@"Drivers\BuiltIn\SCANNER");
	        if (regKey != null)
	        {
	            var dll = regKey.GetValue("Dll") as string;
	            regKey.Close();

	            if (dll != null && (dll == "omap_scanner.dll" || dll == "zylonite_SCANNER.dll"))
	                return true;

	            return false;
	        }

	        return false;
	    }

        public override BarcodeScanner Scanner
		{
			get
			{
			    if (_scanner == null)
			    {
			        // Called for its side effect: it sets _disableDefSound, which the 2D
			        // constructor reads.
			        GetDeviceId();
			        if (Is1DScaner())
                        _scanner = new InternalScanner1D();
			        else
			        {
			            _scanner = new InternalScanner(_disableDefSound);
			        }
                }

				return _scanner;
			}
		}

		#endregion

		#region IDisposable pattern

		public override void Dispose()
		{
			// Set first so no new Bluetooth interface is created while disposal runs.
			disposing = true;

			if (_scanner != null)
				_scanner.Dispose();

			base.Dispose();
		}

		#endregion

		/// <summary>
		/// Wraps the 2D library singleton; reads arrive through its OnScanedEvent and go to OnScan
		/// with a mapped barcode type.
		/// </summary>
		private class InternalScanner : BarcodeScanner
		{
		    public override bool IsTurnedOn
		    {
		        get { return _fTurnedOn; }
		    }

		    private ScannerAccepterWindow _window;
			private SCAN.Scanner2D.Scanner _scanner;
		    private bool _disableDefSound;
            private bool _fTurnedOn;

            public InternalScanner(bool disableDefSound)
			{
			    // Failures are logged and not rethrown, so the Scanner property still returns an
			    // object.
			    try
			    {
			        _scanner = SCAN.Scanner2D.Scanner.Instance();
			        if (_scanner == null)
			            throw new System.Exception(LR.Get("Empty scanner object"));

			        _disableDefSound = disableDefSound;
			        // IsSound is static and affects the whole library; when it is off, the event
			        // handler plays barcode.wav itself instead.
			        SCAN.Scanner2D.Scanner.IsSound = !disableDefSound;
			        _scanner.OnScanedEvent += _scanner_OnScanedEvent;

			        _fTurnedOn = false;
			        // Starts disabled, so callers must call TurnOn before any scan arrives.
			        TurnOff();
			    }
			    catch (System.Exception ex)
			    {
			        Log.Write(LR.Get("Couldn't initialize the AutoID 2D scanner"), ex);
			    }
			}

            protected virtual void PlayBarcodeSound()
            {
                AudioPlayer.Play("barcode.wav", true);
            }

            private void _scanner_OnScanedEvent(SCAN.Scanner2D.Scanner.CodeInfo obj)
            {
                if (_disableDefSound)
                    PlayBarcodeSound();

                var type = Alnotor.Barcoding.BarcodeType.Unknown;
                // Only GS1-128 is recognized; every other code type reaches OnScan as Unknown.
                if (obj.codetype == "GS1-128")
                    type = Alnotor.Barcoding.BarcodeType.EAN128;

                OnScan(obj.barcode, type);
            }

            public override void TurnOn()
			{
			    SCAN.Scanner2D.Scanner.Enable();
                _fTurnedOn = true;
            }

			public override void TurnOff()
			{
			    SCAN.Scanner2D.Scanner.Disable();
                _fTurnedOn = false;
            }

			public override void Dispose()
			{
				base.Dispose();
				TurnOff();
				_scanner = null;
			}

		    /// <summary>
		    /// Registers its own window handle for message 1024, equal to WM_READMSG in ScannerMsg,
		    /// and attaches ScanReader only when that registration succeeds.
		    /// </summary>
		    private class ScannerAccepterWindow : ScannerMsg
		    {
                private AutoIDMobileComputer.InternalScanner _internalScanner;

                /// <summary>
                /// Passes null as the form, since ScannerMsg only needs its own window handle.
                /// </summary>
                public ScannerAccepterWindow(InternalScanner internalScanner)
                : base(null)
            {
                _internalScanner = internalScanner;

                if (SSI_Register(this.Hwnd, 1024))
                {
                    OnScannerReader += new ScannerReader(ScanReader);
                }
            }

            public void ScanReader(object sender, EventArgs e)
            {
                BARCODE strbarcode = new BARCODE();
                // Drains every pending read. Each record is acknowledged with SSI_ReadOK(1), which
                // is SoundRemind in ScannerOK, then cleared before the next SSI_GetData call.
                while (SSI_GetData(ref strbarcode))
                {
                    SSI_ReadOK(1);
                    SSI_ResetData();
                    string strBarcode = strbarcode.code;
                    // This path passes only the code text, without a barcode type.
                    _internalScanner.OnScan(strBarcode);
                }
            }
        

		    }
        }

		/// <summary>
		/// Used for 1D modules. Reads come in as window messages through the nested
		/// ScannerAccepterWindow, and TurnOn and TurnOff enable or disable scanning in SSI2.dll.
		/// </summary>
		private class InternalScanner1D : BarcodeScanner
		{
		    public override bool IsTurnedOn
		    {
		        get { return _fTurnedOn; }
		    }

			private ScannerAccepterWindow _window;
		    private bool _fTurnedOn;

            public InternalScanner1D()
			{
                // The window is created and registered at construction, before any TurnOn call.
                _window = new ScannerAccepterWindow(this);
			    // The flag starts false without a call to SSI_DisableScan.
			    _fTurnedOn = false;
			}

			public override void TurnOn()
			{
				ScannerMsg.SSI_EnableScan();
                _fTurnedOn = true;
			}

			public override void TurnOff()
			{
                ScannerMsg.SSI_DisableScan();
                _fTurnedOn = false;
            }

			public override void Dispose()
			{
				base.Dispose();
				TurnOff();
			}

            private class ScannerAccepterWindow : ScannerMsg
		    {
                private AutoIDMobileComputer.InternalScanner1D _internalScanner;
                public ScannerAccepterWindow(InternalScanner1D internalScanner)
                : base(null)
            {
                _internalScanner = internalScanner;

                // Without a successful registration no handler is attached, so WndProc raises
                // nothing for this window.
                if (SSI_Register(this.Hwnd, 1024))
                {
                    OnScannerReader += new ScannerReader(ScanReader);
                }
            }

            public void ScanReader(object sender, EventArgs e)
            {
                BARCODE strbarcode = new BARCODE();
                // Same drain-acknowledge-clear loop as the 2D window, forwarding each code to this
                // scanner's OnScan.
                while (SSI_GetData(ref strbarcode))
                {
                    SSI_ReadOK(1);
                    SSI_ResetData();
                    string strBarcode = strbarcode.code;
                    _internalScanner.OnScan(strBarcode);
                }
            }
        
		    }
        }
    }
}
