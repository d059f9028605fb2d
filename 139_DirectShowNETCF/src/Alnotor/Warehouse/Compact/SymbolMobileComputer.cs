/*
 * Adapts a Symbol handheld to the program's MobileComputer base. It builds a device identifier
 * from the terminal's unit ID, serial number and configured terminal number, and exposes a barcode
 * scanner, an audio player and a video player. The constructor checks the OEM string first, then
 * picks an audio device and stores it in static fields that every instance and the nested audio
 * player share. The nested scanner creates its reader lazily on TurnOn and is re-armed from its
 * own read handler after each result. For laser readers, a background thread keeps the soft
 * trigger active.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Alnotor;
using Alnotor.Warehouse.Compact;
using Symbol;
using Symbol.Barcode;
using Symbol.Audio;
using Symbol.Exceptions;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Platform implementation for Symbol terminals
	/// </summary>
	public class SymbolMobileComputer : MobileComputer
	{
		public override bool IsPriceChecker
		{
			get { return true; }
		}

		/// <summary>
		/// Terminal number from the configuration data, where -1 means not known yet. It is static,
		/// so every instance shares it, and GetDeviceId prefixes identifiers with it only when it
		/// is not -1.
		/// </summary>
		static int _TERMINAL_MODEL_ID = -1;

		/// <summary>
		/// Reading UniqueUnitID inside the try means a failing terminal-info query is rethrown as a
		/// wrapped exception before ConfigData is read outside it.
		/// </summary>
		private static void GetTerminalModelId()
		{
			Symbol.ResourceCoordination.TerminalInfo ti = null;
			try
			{
				ti = new Symbol.ResourceCoordination.TerminalInfo();
				byte[] uid = ti.UniqueUnitID;
			}
			catch (Exception e)
			{
				throw new Exception("SymbolDevice.GetDeviceId", e);
			}
			_TERMINAL_MODEL_ID = ti.ConfigData.TERMINAL;
		}

		/// <summary>
		/// Holds the result of GetDeviceId, where empty means not computed yet. Hardware and
		/// resource lookups are therefore repeated until one call returns a value.
		/// </summary>
		string cachedCode = string.Empty;
		/// <summary>
		/// Builds a hex form of the unit ID, prefixed by the terminal number when known. That hex
		/// form is returned when there is no serial or when it appears in the embedded code list;
		/// otherwise the trimmed serial is used. Every failure is rethrown wrapped with a fixed
		/// message.
		/// </summary>
		public override string GetDeviceId()
		{
			if (cachedCode != string.Empty)
				return cachedCode;

			string sn = "";
			Symbol.ResourceCoordination.TerminalInfo ti = null;
			Byte[] uid = null;
			try
			{
				ti = new Symbol.ResourceCoordination.TerminalInfo();
				uid = ti.UniqueUnitID;
				sn = ti.ESN.Trim();
			}
			catch (Exception e)
			{
				throw new Exception("SymbolDevice.GetDeviceId", e);
			}
			if (uid == null)
			{
				throw new Exception(LR.Get("Unique Symbol device ID = null."));
			}
			// Short unit IDs are padded with zero bytes to 16, so the hex form has at least 32
			// digits. For example, a 12-byte ID gains four trailing 00 bytes. IDs of 16 bytes or
			// more are kept whole.
			if (uid.Length < 16)
			{
				Byte[] pad = new Byte[16];
				uid.CopyTo(pad, 0);
				for (int i = uid.Length; i < 16; i++)
					pad[i] = 0;
				uid = pad;
			}
			try
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				// Each byte becomes two uppercase hex digits, and a dash follows the bytes at
				// indices 4, 8 and 12. A 16-byte ID therefore yields groups of 10, 8, 8 and 6
				// digits.
				for (int i = 0; i < uid.Length; i++)
				{
					sb.Append(string.Format("{0:X2}", uid[i]));
					if (i > 0 && i % 4 == 0)
						sb.Append("-");
				}
				string s = sb.ToString();

				// A configured number other than -1 replaces whatever earlier reads left in the
				// shared static.
				if (ti != null)
				{
					int terminalNumber = ti.ConfigData.TERMINAL;
					if (terminalNumber != -1) _TERMINAL_MODEL_ID = terminalNumber;
				}

				// Example: terminal number 7 turns a hex form "0A1B..." into "7-0A1B...".
				if (_TERMINAL_MODEL_ID != -1) s = _TERMINAL_MODEL_ID.ToString() + "-" + s;

				if (string.IsNullOrEmpty(sn))
				{
					cachedCode = s;
					return cachedCode; // nothing to decide
				}

				if (FindOldCode(s))
				{
					cachedCode = s;
					return cachedCode; // device found in the list of old codes, use it to avoid device ID change
				}

				// new device: use serial number
				if (_TERMINAL_MODEL_ID != -1)
				{
					// serial might very similar with another terminal.... adding 'terminal type' to device ID avoids possible
					// conflicts with ESN+any single character left of same terminal type
					cachedCode = _TERMINAL_MODEL_ID.ToString() + "-" + sn;
				}
				else
					cachedCode = sn;
				return cachedCode;
			}
			catch (Exception e)
			{
				throw new Exception("SymbolDevice.GetDeviceId formatting bytes", e);
			}
		}

		/// <summary>
		/// Reads the embedded text resource line by line, trims each line and compares it
		/// case-sensitively with devId; blank lines never match. Any exception, including the one
		/// StreamReader throws for a missing resource stream, is swallowed and reported as not
		/// found.
		/// </summary>
		private bool FindOldCode(string devId)
		{
			try
			{
				using (StreamReader reader = new StreamReader(typeof(SymbolMobileComputer).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Compact.codes.txt")))
				{
					if (reader != null)
					{
						while (!reader.EndOfStream)
						{
							string col = reader.ReadLine();
							if (col != null) col = col.Trim();
							if (!string.IsNullOrEmpty(col) && col == devId)
								return true;
						}
					}
				}
			}
			catch { }
			return false;
		}

		/// <summary>
		/// Wraps the Symbol reader. reader and readerData are created together in InitReader and
		/// released together in TermReader, both under lock(this). TurnOn and TurnOff attach and
		/// detach the read handler.
		/// </summary>
		private class InternalScanner : BarcodeScanner
		{
			internal Symbol.Barcode.Reader reader;
			private Symbol.Barcode.ReaderData readerData;
			private EventHandler scanEventHandler;

			/// <summary>
			/// Set once the user declines a restart after an enable failure. From then on
			/// InitReader never creates a reader, so this scanner stays off for the life of the
			/// object.
			/// </summary>
			private bool preventInitReader = false;

			public InternalScanner()
			{ }



			private bool isTurnedOn = false;
			/// <summary>
			/// Reports false whenever no reader exists, whatever the flag says.
			/// </summary>
			public override bool IsTurnedOn
			{
				get
				{
					if (reader == null)
						return false;
					return isTurnedOn;
				}
			}

			/// <summary>
			/// Stamped by each TurnOn. The keep-alive loop leaves the trigger alone until more than
			/// five seconds have passed since then.
			/// </summary>
			private DateTime scannerTurnedOnTimestap;

			/// <summary>
			/// Returns true only when it created a new reader. It returns false both when a reader
			/// already exists and on failure, which is why TurnOn checks the fields rather than
			/// this result.
			/// </summary>
			private bool InitReader()
			{
				lock (this)
				{
					if (reader != null)
						return false;

					if (preventInitReader)
						return false;

					try
					{
						
						// Creates a new Reader object.
						reader = new Symbol.Barcode.Reader();

						// Creates a new ReaderData object and sets the data type.
						readerData = new Symbol.Barcode.ReaderData(Symbol.Barcode.ReaderDataTypes.Text,
							Symbol.Barcode.ReaderDataLengths.MaximumLabel);

						// Creates a new eventhandler and subscribes to the ReadNotify event.
						scanEventHandler = new EventHandler(MyReader_ReadNotify);

						reader.Actions.Enable();

						// Sets the “codeidtype”.
						reader.Parameters.CodeIdType = CodeIdTypes.None;

						// Every laser reader created here starts its own keepScannerOn loop. The
						// loop never exits and is marked background so it does not keep the
						// process alive.
						if (reader.ReaderParameters.ReaderType == Symbol.Barcode.READER_TYPE.READER_TYPE_LASER)
						{
							// Keeping laser on
							System.Threading.Thread th = new System.Threading.Thread(keepScannerOn);
							th.IsBackground = true;
							th.Start();
						}
						else if (reader.ReaderParameters.ReaderType == Symbol.Barcode.READER_TYPE.READER_TYPE_IMAGER)
						{
							// Setting aim on image-scanners
							reader.ReaderParameters.ReaderSpecific.ImagerSpecific.AimType = Symbol.Barcode.AIM_TYPE.AIM_TYPE_CONTINUOUS_READ;
							reader.ReaderParameters.ReaderSpecific.ImagerSpecific.AimMode = Symbol.Barcode.AIM_MODE.AIM_MODE_SLAB;
						}

						// Auto mode with both add-on lengths enabled, so EANSupplsMode reads
						// AutoDiscriminate after initialization.
						reader.UPCEAN.SupplementalMode = Symbol.Barcode.UPCEAN.SupplementalModes.Auto;
						reader.UPCEAN.Supplemental2 = Symbol.Barcode.DisabledEnabled.Enabled;
						reader.UPCEAN.Supplemental5 = Symbol.Barcode.DisabledEnabled.Enabled;
						
						return true;
					}
					catch (Symbol.Exceptions.OperationFailureException exc)
					{
						// Only an enable failure with this exact message offers a restart. If the
						// user answers yes, a soft reset is requested and the method still returns
						// false, with reader left assigned.
						if (exc.Message == "SCAN_Enable")
						{
							var res = System.Windows.Forms.MessageBox.Show(LR.Get("Error initializing the scanner. Perhaps restarting the terminal will help. Restart it?"), "",
								System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question,
								System.Windows.Forms.MessageBoxDefaultButton.Button1);
							if (res == System.Windows.Forms.DialogResult.Yes)
								CommonDevice.SoftReset();
							else
							{
								reader = null;
								readerData = null;
								Log.Write(LR.Get("Couldn't initialize the terminal scanner."), exc);
								preventInitReader = true;
							}

						}
						return false;
					}
					catch (Exception e)
					{
						reader = null;
						readerData = null;
						Log.Write(LR.Get("Couldn't initialize the terminal scanner."), e);

						return false;
					}
				}
			}

			// The Scanner hardware automatically turns off after a timeout period set (default
			// 5 seconds). This method turns the scanner on and leaves it on.
			internal void keepScannerOn()
			{
				// Polls every 2.5 seconds and skips while there is no reader or data, while the
				// scanner is off, or within five seconds of TurnOn. Otherwise it switches the soft
				// trigger on, or toggles it off and on again when it is already on.
				while (true)
				{
					System.Threading.Thread.Sleep(2500);
					if (reader == null)
						continue;

					if (readerData == null)
						continue;

					if (!isTurnedOn)
						continue;

					if ((DateTime.Now - scannerTurnedOnTimestap).TotalSeconds <= 5)
						continue;

					if (!reader.Info.SoftTrigger)
					{
						reader.Actions.ToggleSoftTrigger();
					}
					else if (isTurnedOn)
					{
						// Toggles the soft trigger off and on again
						reader.Actions.ToggleSoftTrigger();
						reader.Actions.ToggleSoftTrigger();
					}
				}
			}

			/// <summary>
			/// The reader is disabled and disposed before readerData is. Errors are logged rather
			/// than thrown, so Dispose always completes.
			/// </summary>
			private void TermReader()
			{
				lock (this)
				{
					try
					{
						if (reader != null)
						{
							reader.Actions.Disable();
							reader.Dispose();
							reader = null;
						}

						// Disposes the ReaderData object.
						if (readerData != null)
						{
							readerData.Dispose();
							readerData = null;
						}
					}
					catch (Exception e)
					{
						Log.Write(LR.Get("Couldn't deinitialize the terminal scanner."), e);
					}
				}
			}


			/// <summary>
			/// Does nothing when the scanner is already on. Otherwise it ensures a reader exists,
			/// flushes pending reads, reloads parameters and queues a single read into readerData.
			/// Exceptions are logged rather than thrown.
			/// </summary>
			public override void TurnOn()
			{
				lock (this)
				{
					try
					{
						if (isTurnedOn)
							return;

						InitReader();

						if (reader != null && readerData != null)
						{
							// Removing before adding keeps exactly one subscription, even though
							// the read handler calls TurnOn again after failed reads.
							reader.ReadNotify -= scanEventHandler;
							reader.Actions.Flush();
							reader.ReadNotify += scanEventHandler;
							// A barcode status notify can let your code know if the scanner is ON, OFF, or IN TRIGGER.
							// The event handler will fire whenever the scanner changes state.
							reader.StatusNotify -= new EventHandler(reader_StatusNotify);
							reader.StatusNotify +=new EventHandler(reader_StatusNotify);
							reader.Parameters.GetProperties(true);
							reader.Actions.Read(readerData); // Starts the scanning task.
							isTurnedOn = true;
							if (!reader.Info.SoftTrigger)
							{
								reader.Actions.ToggleSoftTrigger(); // for keeping the scanner in reading mode...
							}
							scannerTurnedOnTimestap = DateTime.Now;
						}
					}
					catch (Exception e)
					{
						Log.Write(LR.Get("Couldn't enable the terminal reader scanner."), e);
					}
				}
			}

			Symbol.Barcode.BarcodeStatus lastStatus;
			void reader_StatusNotify(object sender, EventArgs e)
			{
				Symbol.Barcode.BarcodeStatus st = reader.GetNextStatus();
				lastStatus = st;
			}

			/// <summary>
			/// Detaches the read handler and flushes pending reads but keeps the reader, so a later
			/// TurnOn reuses it without InitReader.
			/// </summary>
			public override void TurnOff()
			{
				try
				{
					lock (this)
					{
						if (reader != null)
						{
							reader.ReadNotify -= scanEventHandler;
							reader.Actions.Flush();
							isTurnedOn = false;
						}
					}
				}
				catch (Exception e)
				{
					Log.Write(LR.Get("Couldn't turn off the terminal scanner from reading mode."), e);
				}
			}


			/// <summary>
			/// Both supplement properties read false and ignore writes while no reader exists, that
			/// is, before the first TurnOn or after Dispose.
			/// </summary>
			public bool EANSuppl2Enabled
			{
				get
				{
					return reader != null && (reader.UPCEAN.Supplemental2 == DisabledEnabled.Enabled);
				}
				set
				{
					if (reader != null)
					{
						if (value == true)
							reader.UPCEAN.Supplemental2 = DisabledEnabled.Enabled;
						else
							reader.UPCEAN.Supplemental2 = DisabledEnabled.Disabled;
					}
				}
			}

			public bool EANSuppl5Enabled
			{
				get
				{
					return reader != null && (reader.UPCEAN.Supplemental5 == DisabledEnabled.Enabled);
				}
				set
				{
					if (reader != null)
					{
						if (value == true)
							reader.UPCEAN.Supplemental5 = DisabledEnabled.Enabled;
						else
							reader.UPCEAN.Supplemental5 = DisabledEnabled.Disabled;
					}
				}
			}

			/// <summary>
			/// Only the Always mode maps to ForceBothOn; every other reader mode, and a missing
			/// reader, reads back as AutoDiscriminate.
			/// </summary>
			public EANSupplementsMode EANSupplsMode
			{
				get
				{
					if (reader != null)
					{
						if (reader.UPCEAN.SupplementalMode == Symbol.Barcode.UPCEAN.SupplementalModes.Always)
							return EANSupplementsMode.ForceBothOn;
						else
							return EANSupplementsMode.AutoDiscriminate;
					}
					else
						return EANSupplementsMode.AutoDiscriminate;
				}
				set
				{
					if (reader == null) return;
					if (value == EANSupplementsMode.ForceBothOn)
						reader.UPCEAN.SupplementalMode = Symbol.Barcode.UPCEAN.SupplementalModes.Always;
					else
						reader.UPCEAN.SupplementalMode = Symbol.Barcode.UPCEAN.SupplementalModes.Auto;
				}
			}


			/// <summary>
			/// Each queued Read yields one notification, so the flag is cleared first. Success
			/// forwards the text to OnScan. A failure calls TurnOn to queue another read, unless
			/// its result code is one of the two compared below, in which case the scanner stays
			/// off.
			/// </summary>
			private void MyReader_ReadNotify(object sender, System.EventArgs e)
			{
				Symbol.Barcode.ReaderData TheReaderData = reader.GetNextReaderData();
				isTurnedOn = false;

				// If the data has been read through barcode scanning, creates a string to display the
				// results. The string is then passed to the display handler.
				if (TheReaderData.Result == Symbol.Results.SUCCESS)
				{
					HandleData(TheReaderData);
				}
				else
				{
					if (((int)TheReaderData.Result) != -1610612707)
					{
						if (((int)TheReaderData.Result) == -1610612705)
						{
							return;
						}
						TurnOn();
					}
				}
			}

			private void HandleData(ReaderData TheReaderData)
			{

				// Gets the data from the scanner.
				Symbol.Barcode.ReaderData ReaderData = TheReaderData;
				// Creates a string from the barcode data.
				OnScan(ReaderData.Text);
			}

			/// <summary>
			/// TurnOff must run before TermReader because it needs the reader to unsubscribe the
			/// handler.
			/// </summary>
			public override void Dispose()
			{

				base.Dispose();

				this.TurnOff();
				this.TermReader();
			}
		}




		/// <summary>
		/// Uses the static audioController chosen by the constructor. When that controller reports
		/// no support, fixed tone parameters are played instead of files.
		/// </summary>
		private class InternalAudio : AudioPlayer
		{
			public InternalAudio() { }
			public override void PlayError(string fileName)
			{
                // A supported controller or no controller at all falls through to the base
                // PlayFile, always synchronously.
                if (audioController != null && !audioController.IsSupported)
				{
                    audioController.PlayAudio(1500, 600);
					return;
				}

				PlayFile(fileName, false);
			}

			/// <summary>
			/// An unsupported controller plays a tone and ignores fileName. A supported controller
			/// plays the wave file without using async. Only with no controller does async reach
			/// PlayFile.
			/// </summary>
			public override void PlaySound(string fileName, bool async)
			{
                if (audioController != null && !audioController.IsSupported)
				{
					audioController.PlayAudio(200, 1700);
				}
                else if (audioController != null)
                {
                    audioController.PlayWaveFile(fileName);
                }
				else
					PlayFile(fileName, async);
			}
		}
	
		static Symbol.Display.Device display;
		static Symbol.Display.Controller displayController;

		/// <summary>
		/// Static, so each new instance overwrites the controller that earlier instances and every
		/// InternalAudio use.
		/// </summary>
		static Symbol.Audio.Device audio;
        static Symbol.Audio.Controller audioController;
		
		InternalScanner internalScanner = new InternalScanner();
		InternalAudio internalAudio = new InternalAudio();


		/// <summary>
		/// Rejects non-Symbol terminals before touching hardware, then lets SelectDevice pick among
		/// the available audio devices. Any exception leaves audio on the base PlayFile path.
		/// </summary>
		public SymbolMobileComputer()
		{
			if (!IsCurrentDeviceASymbolDevice())
				throw new InvalidOperationException(LR.Get("The terminal is not a Motorola device (Symbol)."));


			try
			{

                audio = (Symbol.Audio.Device)Symbol.StandardForms.SelectDevice.Select(Symbol.Audio.Controller.Title,
                    Symbol.Audio.Device.AvailableDevices);
				if (audio != null)
				{
					// Other audio types leave audioController as it was: null unless an earlier
					// instance set it.
					switch (audio.AudioType)
					{
                        case AudioType.StandardAudioType:
                            audioController = new StandardAudio(audio);
			                break;
                        case AudioType.SimulatedAudioType:
				            audioController = new SimulatedAudio(audio);
			                break;
					}

				}
			}
			catch { }
		}



		/// <summary>
		/// Detects whether the current terminal is a Symbol (Motorola) device
		/// </summary>
		/// <returns>true - device supported</returns>
		public static bool IsCurrentDeviceASymbolDevice()
		{
			// A case-insensitive prefix match on the OEM string; either of the two prefixes is
			// accepted.
			if (Environment.OemInfo.StartsWith("SYMBOL", StringComparison.InvariantCultureIgnoreCase))
				return true;
			if (Environment.OemInfo.StartsWith("MOTOROLA", StringComparison.InvariantCultureIgnoreCase))
				return true; // Motorola devices are Symbol ones with changed branding
			return false;
		}

		/// <summary>
		/// Platform-specific implementation of barcode scanning on Symbol
		/// </summary>
		public override BarcodeScanner Scanner
		{
			get { return internalScanner; }
		}

		/// <summary>
		/// Platform-specific implementation of audio notification playing
		/// </summary>
		public override AudioPlayer AudioPlayer
		{
			get { return internalAudio; }
		}

		KioskVideoPlayer videoPlayer = new KioskVideoPlayer();
		public override VideoPlayer VideoPlayer
		{
			get
			{
				return videoPlayer;
			}
		}

		/// <summary>
		/// Only the shared audio controller is disposed here, and the static field keeps its
		/// reference afterward. The scanner and the players are not disposed by this method.
		/// </summary>
		public override void Dispose()
		{
            if (audioController != null)
            {
                try
                {
                    audioController.Dispose();
                }
                catch { }
            }
		}
	}
}
