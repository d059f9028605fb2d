/*
 * Wraps a handheld terminal's built-in barcode reader behind the MobileComputer and BarcodeScanner
 * abstractions. The scanner constructor sets label formatting, disables both triggers, then posts
 * one read request that sends WM_USER to a hidden message window. That window calls GetScan, which
 * reads the decoded string and raises OnScan. TurnOn and TurnOff switch trigger input, and Dispose
 * turns the scanner off, cancels the request and releases the window.
 */
using System;
using Alnotor.Barcoding;
using Microsoft.WindowsCE.Forms;
using Terminal.API;

namespace Alnotor.Warehouse.Compact
{
	public class FalconMobileComputer : MobileComputer
	{
		private InternalScanner _scanner;

		public FalconMobileComputer()
		{
			_scanner = new FalconMobileComputer.InternalScanner();			
		}

        /// <summary>
        /// Adds a "PSC-" prefix before CleanupDeviceId. An empty serial is forced into the catch
        /// path, which logs it and returns a localized error text instead of an id.
        /// </summary>
        public override string GetDeviceId()
        {
            try
            {
                string id = UnitAPI.UnitGetSerialNumber();
                if(string.IsNullOrEmpty(id)) throw new Exception();
                id = "PSC-" + id;
                return CleanupDeviceId(id);
            }          
            catch (Exception e)
            {
                Log.Write("Falcon GetDeviceId", e);
                return LR.Get("Couldn't get the Falcon serial number");
            }            
        }

		public override BarcodeScanner Scanner
		{
			get { return _scanner; }
		}

		private class InternalScanner : BarcodeScanner
		{
			private const int WM_USER = 1024;

			private DcdHandle _device;
			private ScannerAccepterWindow _window;
			private int _nRequest;
			private bool _fTurnedOn;

			public InternalScanner()
			{
				_device = new DcdHandle(DcdDeviceCap.SCANNER);
				_window = new ScannerAccepterWindow(this);

				Param.SetLabelPrefix(0);
				Param.SetLabelSuffix(0);
				Param.SetEAN8SendCheck(1);
				Param.SetEAN13SendCheck(1);
				Param.SetEAN13SendSys(1);
				Param.SetUPCASendCheck(1);
				Param.SetUPCASendSys(1);
				Param.SetUPCAToEAN13(1);
				Param.SetUPCESendCheck(1);
				Param.SetUPCESendSys(1);

				bool fOk = DcdAPI.SetTriggerType(DcdTriggerId.DCD_TRIGGER_PISTOL, DcdInputType.None);
				if (!fOk)
					Log.Write("SetTriggerType Pistol to None failed");

				fOk = DcdAPI.SetTriggerType(DcdTriggerId.DCD_TRIGGER_SCAN, DcdInputType.None);
				if (!fOk)
					Log.Write("SetTriggerType Scan to None failed");

				// The request handle kept in _nRequest is reused by every ReadString call and by
				// CancelRequest in Dispose. A result of -1 is only logged, not raised.
				_nRequest = _device.PostRequestMsg(DcdRequestType.DONE, _window, WM_USER);
				if (_nRequest == -1)
					Log.Write("PostRequestMsg failed");
			}

			public override bool IsTurnedOn
			{
				get { return _fTurnedOn; }
			}
		
			public override void TurnOn()
			{
				// The flag guard skips repeat calls. The flag is set even if a SetTriggerType call
				// fails, so IsTurnedOn shows what was requested, not what was confirmed.
				if (_fTurnedOn)
					return;
				bool fOk = DcdAPI.SetTriggerType(DcdTriggerId.DCD_TRIGGER_PISTOL, DcdInputType.DCD_INPUT_BARCODE);
				if (!fOk)
					Log.Write("SetTriggerType Pistol to Barcode failed");

				fOk = DcdAPI.SetTriggerType(DcdTriggerId.DCD_TRIGGER_SCAN, DcdInputType.DCD_INPUT_BARCODE);
				if (!fOk)
					Log.Write("SetTriggerType Scan to Barcode failed");

				_fTurnedOn = true;
			}

			public override void TurnOff()
			{
				if (!_fTurnedOn)
					return;
				bool fOk = DcdAPI.SetTriggerType(DcdTriggerId.DCD_TRIGGER_PISTOL, DcdInputType.None);
				if (!fOk)
					Log.Write("SetTriggerType Pistol to None failed");

				fOk = DcdAPI.SetTriggerType(DcdTriggerId.DCD_TRIGGER_SCAN, DcdInputType.None);
				if (!fOk)
					Log.Write("SetTriggerType Scan to None failed");
				_fTurnedOn = false;
			}

			public void GetScan()
			{
				CodeId nType = CodeId.NONE;
				string data = _device.ReadString(_nRequest, ref nType);
				BarcodeType type = BarcodeType.Unknown;
				// Only UPC-A is mapped; every other code type reaches OnScan as Unknown.
				if (nType == CodeId.UPC_A)
					type = BarcodeType.UPCA;

				OnScan(data, type);
			}

			public override void Dispose()
			{
				// Disables both triggers before the pending request is cancelled and the message
				// window is disposed.
				TurnOff();

				if (!_device.CancelRequest(_nRequest))
					Log.Write("CancelRequest failed");

				if (_window != null)
				{
					_window.Dispose();
					_window = null;
				}
				base.Dispose();
			}

			private class ScannerAccepterWindow : Microsoft.WindowsCE.Forms.MessageWindow
			{
				private InternalScanner _scanner;

				public ScannerAccepterWindow(InternalScanner scanner)
				{
					_scanner = scanner;
				}

				protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
				{
					int msgType = msg.Msg;
					switch (msgType)
					{
						// Matches the message id given to PostRequestMsg; all messages, handled or
						// not, still go on to the base handler.
						case WM_USER:
							{
								_scanner.GetScan();
								break;
							}
					}

					base.WndProc(ref msg);
				}
			}
		}
	}
}
