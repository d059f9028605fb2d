/*
 * Adapts a CipherLab handheld to the MobileComputer abstraction. The constructor uses GetSysInfo
 * to require a device description starting with "CP50", configures the 1D engine when one is
 * fitted, and enlarges the UI on wide screens. Scans go from the reader engine through a
 * registered window message to ScannerAccepterWindow, which pulls the decoded text and raises
 * OnScan on InternalScanner. InternalAudio brackets error playback with vibrator on/off calls, and
 * the device id is built from system info and cached. InternalBluetooth drives discovery, pairing
 * and an SPP link exposed as a serial-port file stream, with one static slot holding the connected
 * device.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Microsoft.WindowsCE.Forms;
using Microsoft.WindowsMobile.SharedSource.Bluetooth;

using Alnotor;
using Alnotor.CompactForms;

using MessageBox = Alnotor.CompactForms.MessageBox;

namespace Alnotor.Warehouse.Compact
{
	public class CP30MobileComputer : MobileComputer
	{
		/// <summary>
		/// Sequential layout with fixed-size inline byte arrays mirrors the native structure
		/// GetSysInfo fills; each field arrives as NUL-padded ASCII and is trimmed with
		/// getsubstring.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		public struct SYSINFO
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=16)] public byte[] DevDesc;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=16)] public byte[] DevCFG;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=16)] public byte[] SerialNum;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=16)] public byte[] SerialNumReadOnly;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=16)] public byte[] SerialNumPCBA;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=32)] public byte[] Manufactory;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=16)] public byte[] ManuDate;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=32)] public byte[] OsVer;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=32)] public byte[] BootloaderVer;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=32)] public byte[] MicroPVer;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=32)] public byte[] BTAddress;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=32)] public byte[] WiFiAddress;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=32)] public byte[] IMEI;
		}
		[DllImport("SystemMobile.dll", EntryPoint = "GetSysInfo", CharSet = CharSet.Auto)]
		public extern static int	GetSysInfo (ref SYSINFO psysinfo);

		private BluetoothInterface bluetooth;

		public CP30MobileComputer()
		{
			cached = "";
			// The scanner is created before the device check below, so its reader initialization
			// runs even when the constructor then throws.
			internalScanner = new InternalScanner();
			audio = new CP30MobileComputer.InternalAudio();

			if (!IsCurrentDeviceCP50())
				throw new InvalidOperationException("Терминал не является устройством CipherLab CP50.");

			int Enable = 1;
			int Length1 = 1;
			int Length2 = 1;
			int CheckDigit = 2;
			int Buffer = 7;
			int CodeID = 1;
			int RedLedCtl = 0;
			int SoundCtl = 1;
			int ExtCommand = 0;
			int Return = 0;

			// The SE955 setup call only runs when the engine reports the 1D module; on other
			// engines the codes below stay at their defaults.
			var readerType = (ReaderType)Reader.ReaderEngineAPI.GetReaderType();
			if (readerType == ReaderType.ID_MOD_1D_955)
			{
				Reader.engine1D_SE955.Upc_1D_SE955(119, ref Enable, ref Length1, ref Length2, ref CheckDigit, ref Buffer,
				                                   ref CodeID, ref CodeID, ref CodeID, ref RedLedCtl, ref RedLedCtl,
				                                   ref RedLedCtl, ref SoundCtl, ref SoundCtl, ref ExtCommand, ref Return);
			}

			// Screens wider than 240 pixels get doubled form scaling and larger menu buttons and
			// font; a 480-pixel-wide screen takes this branch, a 240-pixel one does not.
			if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width > 240)
			{
				FormOptions.Scale = 2;
				FormStyle.CurrentStyle.AppropriateMenuButtonHeight = 44;
				FormStyle.CurrentStyle.LargeFont = new Font("Tahoma", 22, FontStyle.Bold);
			}
		}

		/// <summary>
		/// Static, so one failure to drive the vibrator turns vibration off for every InternalAudio
		/// for the rest of the process.
		/// </summary>
		static bool useVibrator = true;

		/// <summary>
		/// Starts empty so GetDeviceId treats the id as not yet built.
		/// </summary>
		string cached;

		InternalScanner internalScanner;
		private InternalAudio audio;

		/// <summary>
		/// Cuts a marshalled string at its first NUL: "CP50" followed by zero bytes becomes "CP50",
		/// and a field whose first byte is zero becomes an empty string.
		/// </summary>
		private static string getsubstring(string gstr)
		{
			int index;

			index = gstr.IndexOf('\0');

			if (index < 0)
			{
				return gstr;
			}
			else
			{
				return gstr.Substring(0, index);
			}
		}

		public static bool IsCurrentDeviceCP50()
		{
			SYSINFO s = new SYSINFO();

			int	return_value = GetSysInfo(ref s);

			// A non-zero status means the structure was not filled, so the method throws rather
			// than returning false.
			if (return_value != 0)
				throw new InvalidOperationException("Невозможно получить системные данные устройства CipherLab.");

			string DevDesc = getsubstring(System.Text.Encoding.ASCII.GetString(s.DevDesc, 0, s.DevDesc.Length));

			return DevDesc.StartsWith("CP50");
		}	
		
		public override string GetDeviceId()
		{
			try
			{
				// Only a successfully built id is cached; the error path below does not set
				// cached, so the next call retries.
				if (!String.IsNullOrEmpty(cached))
					return cached;

				SYSINFO s = new SYSINFO();

				int	return_value = GetSysInfo (ref s);

				if (return_value != 0)
					throw new InvalidOperationException("Невозможно получить системные данные устройства CipherLab.");

				// Trailing '0' characters are stripped, so "ABC1200" becomes "ABC12".
				string devId = OpenNETCF.Win32.Core.GetDeviceID().TrimEnd('0');

				string SerialNum2 = getsubstring(System.Text.Encoding.ASCII.GetString(s.SerialNumReadOnly, 0, s.SerialNumReadOnly.Length));
				string SerialNum;
				// The read-only serial number is preferred, and the writable one is used only when
				// the read-only field is empty.
				if (String.IsNullOrEmpty(SerialNum2))
				{
					SerialNum = getsubstring(System.Text.Encoding.ASCII.GetString(s.SerialNum, 0, s.SerialNum.Length));
				}
				else
				{
					SerialNum = SerialNum2;
				}

				string DevDesc = getsubstring(System.Text.Encoding.ASCII.GetString(s.DevDesc, 0, s.DevDesc.Length));

				// The id has the form description-deviceId-serial, joined with hyphens.
				cached = DevDesc + "-" + devId + "-" + SerialNum;
				return cached;
			}
			catch (Exception ex)
			{
				Log.Write(ex);
				// The tick count makes every failure string different, so two failing devices or
				// calls do not produce the same id.
				return "Невозможно получить серийный номер устройства CipherLab!!![" + DateTime.Now.Ticks.ToString() + "]";
			}
		}

        public override BarcodeScanner Scanner
        {
            get { return internalScanner; }
        }

		public override AudioPlayer AudioPlayer
		{
			get { return audio; }
		}

		public override BluetoothInterface Bluetooth
		{
			get {
				// Created on first access and reused afterwards.
				if (bluetooth == null)
				{
					bluetooth = new Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface();
				}
				return bluetooth;
			}
		}

		/// <summary>
		/// Only the scanner is released here; audio and Bluetooth objects are not touched.
		/// </summary>
		public override void Dispose()
		{
			internalScanner.Dispose();
		}

		private class InternalScanner : BarcodeScanner
		{
			private bool turnedOn;
			private ScannerAccepterWindow window;
			private bool TurnOn_messageBoxWereShown = false;

			public InternalScanner()
			{
				// The window must exist before scanning is enabled so decode messages have a
				// receiver.
				window = new ScannerAccepterWindow(this);
				// A failing InitReader is ignored, and the scanner still starts with no active
				// device and turnedOn false.
				try
				{
					Reader.ReaderEngineAPI.InitReader();
				}
				catch
				{ }

				int result = Reader.ReaderEngineAPI.SetActiveDevice((int)ACTIVE_DEVICE.NO_ACTIVE_DEVICE);
				turnedOn = false;
			}

			public override bool IsTurnedOn
			{
				get { return turnedOn; }
			}

			public override void TurnOn()
			{
				try
				{
					if (!IsTurnedOn)
					{
						int result = Reader.ReaderEngineAPI.SetActiveDevice((int)ACTIVE_DEVICE.DC_READER_BC);
						turnedOn = true;
					}
				}
				catch(Exception ex)
				{
					// Only the first failure shows a message box and logs; later failures of
					// TurnOn are silent and turnedOn stays false.
					if (!TurnOn_messageBoxWereShown)
					{
						TurnOn_messageBoxWereShown = true;
						MessageBox.Show("Не удалось включить сканер Chipher Lab");
						Log.Write("CipherLabMobileComputer.InternalScanner.TurnOn", ex);
					}
				}
			}

			public override void TurnOff()
			{
				try
				{
					// If SetActiveDevice throws, the exception is swallowed and turnedOn stays
					// true, so a later TurnOff will try again.
					if (IsTurnedOn)
					{
						// при отключении активного устройства сканирования возникает ошибка[1, 8]
						// поэтому нужно ввести задержку
						System.Threading.Thread.Sleep(100);
						int result = Reader.ReaderEngineAPI.SetActiveDevice((int)ACTIVE_DEVICE.NO_ACTIVE_DEVICE);
						turnedOn = false;
					}
				}
				catch (Exception)
				{
				}
			}      

			class ScannerAccepterWindow : MessageWindow
			{
				private InternalScanner scanner;
				public uint msgId = 0;
				public ScannerAccepterWindow(InternalScanner scanner)
				{
					this.scanner = scanner;
					// The message id is obtained by name at run time, so it matches the id the
					// reader engine registers for the same name.
					msgId = NativeMethods.RegisterWindowMessage("WM_DECODEDATA");
				}

				protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
				{
					if (msg.Msg == msgId)
					{
						// Only messages whose WParam names the area-imaging device are treated as
						// scans; all messages, matched or not, still reach base.WndProc.
						if ((int)msg.WParam == (int)ACTIVE_DEVICE.DC_READER_BC)
						{
							string barcode = null;
							// The decoded text is pulled synchronously here and handed to
							// AcceptScan, which raises OnScan on the window's thread.
							int numChars = Reader.ReaderEngineAPI.GetDecodeData(ref barcode, 5000);

							scanner.AcceptScan(barcode);
						}
					}
					base.WndProc(ref msg);
				} 
			}

			internal void AcceptScan(string barcode)
			{
				OnScan(barcode);
			}

			public override void Dispose()
			{
				// The window goes first so no decode message arrives while the device is being
				// switched off.
				if (window != null)
					window.Dispose();

				TurnOff();
			}
		}
        
		// Keys for cipherlab 8000 series
		enum Keys
		{
			KEY_GENERAL		=	1,
			KEY_ALPHA		=	2,
			KEY_FN			=	4,
			KEY_SCAN		=	32,    
			KEY_POWER		=	64,  
			KEY_LSTRIGGER	=	128,   
			KEY_RSTRIGGER	=	256,  
			KEY_SHIFT		=	512,  
			KEY_ALL			=	999,
		}

		enum LockState
		{
			Unlocked = 0,
			Locked = 1
		};

		enum ACTIVE_DEVICE
		{
			NO_ACTIVE_DEVICE = 0,
			DC_READER_BC = 7            // 7 = Area Imaging (2D decoding device)
		}

		private enum ReaderType
		{
			ID_MOD_2D_44507 = 0x0040,   // 0100 0000 : (CP60)
			ID_MOD_1D_955 = 0x0080      // 1000 0000 : (CP30XP)
		}
        
		private class InternalAudio : AudioPlayer
		{
			public override void PlayError(string fileName)
			{
				if (useVibrator)
				{
					try
					{
						// Vibration is switched on before base.PlayError and off after it, so it
						// covers the span of that call.
						Cipherlab.SystemAPI.Member.SetVibratorPower(1);   //set vibrator
					}
					catch
					{
						// The first exception disables vibration, which also skips the stop call
						// below.
						useVibrator = false;
					}
				}
				base.PlayError(fileName);
				if (useVibrator)
				{
					try
					{
						Cipherlab.SystemAPI.Member.SetVibratorPower(0);  //stop vibrator
					}
					catch
					{}
				}
			}
		}

		class InternalBluetooth : BluetoothInterface, IDisposable
		{
			private bool enabled = false;

			/// <summary>
			/// Service code passed to FindService and SetBTConnStatus when opening the SPP link.
			/// </summary>
			private const int BT_SPP_SERVICE = 0x03;

			/// <summary>
			/// Static, so a single device across all instances is treated as connected; Connect
			/// disposes it before linking another.
			/// </summary>
			private static InternalBluetoothDevice connectedDevice;

			public InternalBluetooth() : base() {}

			public override bool Enabled
			{
				get
				{
					return this.enabled;
				}
				set
				{
					// Enabling stores whether StartBluetooth returned 1; disabling calls
					// StopBluetooth only when enabled, and clears enabled only when that call
					// returns 1.
					if (value)
						this.enabled = (1 == Cipherlab.SystemAPI.Member.StartBluetooth());
					else if (enabled)
						this.enabled = !(1 == Cipherlab.SystemAPI.Member.StopBluetooth());
				}
			}
			
			public override BluetoothDevice GetDevice(string url)
			{
				throw new NotSupportedException();
			}

			protected override List<BluetoothDevice> DiscoverDevices(int maxDevices, bool authenticated, bool remembered,
			                                                         bool unknown, BluetoothDiscoveryCallback onDeviceFound,
			                                                         WaitHandle stopEvent)
			{
				this.Enabled = true;
				List<BluetoothDevice> deviceInfo = new List<BluetoothDevice>();
				// If the radio could not be started the result is an empty list rather than an
				// exception.
				if (!enabled)
					return deviceInfo;

				if (1 != Cipherlab.SystemAPI.Member.StartFindingDevice()) 
					throw new Exception("Не удается выполнить поиск устройств Bluetooth.");

				int info = 0;
				while (1 == Cipherlab.SystemAPI.Member.FindNextBTDevice(ref info))
				{
					// The stop event is polled with a zero timeout per device, so stopping returns
					// the devices found so far.
					if (stopEvent.WaitOne(0, false))
						return deviceInfo;

					try
					{
						// try to get information of the device
						ulong address = 0;
						// Devices whose address or name cannot be read are skipped without being
						// reported.
						if (1 != Cipherlab.SystemAPI.Member.GetDeviceAddress(info, ref address))
							continue;

						string name = null;
						if (1 != Cipherlab.SystemAPI.Member.GetDeviceName(info, ref name))
							continue;
						
						InternalBluetoothDevice device = new InternalBluetoothDevice(info, name, address);
						if (onDeviceFound != null)
							onDeviceFound(device);

						deviceInfo.Add(device);
					}
					catch (Exception ex)
					{
						Log.Write("CipherLabMobileComputer.InternalBluetooth.DiscoverDevices", ex);
					}
				}

				return deviceInfo;
			}

			public void Dispose() {}

			private class InternalBluetoothDevice : BluetoothDevice, IDisposable
			{
				/// <summary>
				/// The 64-bit address is passed to the base as the eight bytes BitConverter
				/// produces in machine byte order.
				/// </summary>
				public InternalBluetoothDevice(int deviceInfo, string name, ulong address)
					: base(name, BitConverter.GetBytes(address))
				{
					this.deviceInfo = deviceInfo;
				}

				private int deviceInfo;

				InternalFileStream stream;

				public override System.IO.Stream Connect()
				{
					// Locking on the device keeps two callers from pairing and opening the port at
					// once.
					lock (this)
					{
						// A still-open stream is reused; one closed through Dispose is replaced by
						// a new connection.
						if (stream != null && !stream.IsDisposed)
						{
							return stream;
						}

						// Disposing the previous device closes its stream and unpairs it; this may
						// be this same device when its stream was closed earlier.
						if (connectedDevice != null)
							connectedDevice.Dispose();

						int result;
						int connHandle = 0;
						if (1 != Cipherlab.SystemAPI.Member.FindService(BT_SPP_SERVICE, deviceInfo, ref connHandle))
						{
							result = Cipherlab.SystemAPI.Member.GetErrorCode();
							throw new Exception("Не удалось выполнить подключение к bluetooth-устройству: " + this.Name + ". Ошибка: " + result.ToString());
						}

						// A stored PIN is used first; the user is asked only when none exists, and
						// the PIN is stored only after pairing succeeds.
						string pin = this.GetPin();
						if (String.IsNullOrEmpty(pin))
							pin = this.AskPin();

						if (1 != Cipherlab.SystemAPI.Member.StartPairing(deviceInfo, pin))
						{
							result = Cipherlab.SystemAPI.Member.GetErrorCode();
							throw new Exception("Не удалось выполнить подключение к bluetooth-устройству: " + this.Name + ". Ошибка: " + result.ToString());
						}

						this.SetPin(pin);

						int connStatus = 0;
						if (1 != Cipherlab.SystemAPI.Member.GetBTConnStatus(connHandle, ref connStatus))
						{
							result = Cipherlab.SystemAPI.Member.GetErrorCode();
							throw new Exception("Не удалось выполнить подключение к bluetooth-устройству: " + this.Name + ". Ошибка: " + result.ToString());
						}

						// The link is switched on only when the status reads 0; if that fails the
						// device is unpaired before throwing so it is not left paired.
						if (0 == connStatus)
						{
							if (1 != Cipherlab.SystemAPI.Member.SetBTConnStatus(BT_SPP_SERVICE, 1, deviceInfo, connHandle))
							{
								result = Cipherlab.SystemAPI.Member.GetErrorCode();
								Cipherlab.SystemAPI.Member.StartUnpairing(deviceInfo);
								throw new Exception("Не удалось выполнить подключение к bluetooth-устройству: " + this.Name + ". Ошибка: " + result.ToString());
							}
						}

						connectedDevice = this;
						// Data goes through the COM6: serial port rather than a socket.
						stream = new InternalFileStream("COM6:", System.IO.FileMode.OpenOrCreate);
						return stream;
					}
				}

				public override int GetDeviceMajorClass()
				{
					return 0;
				}

				public override int GetDeviceMinorClass()
				{
					return 0;
				}

				public void Dispose()
				{
					if (stream != null)
					{
						stream.Close();
						stream = null;
					}
					Cipherlab.SystemAPI.Member.StartUnpairing(this.deviceInfo);
				}

				private class InternalFileStream : System.IO.FileStream
				{
					public InternalFileStream(string file, System.IO.FileMode mode) : base(file, mode) {}

					/// <summary>
					/// Set by the Dispose override so Connect can tell a closed stream from a live
					/// one.
					/// </summary>
					public bool IsDisposed
					{
						get;
						private set;
					}

					protected override void Dispose(bool disposing)
					{
						IsDisposed = true;
						base.Dispose(disposing);
					}

					/// <summary>
					/// Seeking is refused and CanSeek reports false, since the stream is a serial
					/// link.
					/// </summary>
					public override long Seek(long offset, System.IO.SeekOrigin origin)
					{
						throw new NotSupportedException();
					}

					public override bool CanSeek
					{
						get
						{
							return false;
						}
					}
				}
			}
		}
	}
}
