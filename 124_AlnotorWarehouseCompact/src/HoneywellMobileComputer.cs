/*
 * Creates and configures the device's decode engine, and shares it with a scanner and an audio
 * player built at the end of the constructor. If construction fails, it retries after calling the
 * native disconnect, then after a disconnect plus connect, and lets the last failure propagate.
 * Symbologies come from an EXM file when one is found; otherwise all are enabled. The Bluetooth
 * interface is created on first access unless Dispose has started.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

using HandHeldProducts.Embedded.Decoding;
using HandHeldProducts.Embedded.Hardware;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Compact
{
	public class HoneywellMobileComputer : MobileComputer
	{
		HandHeldProducts.Embedded.Decoding.DecodeAssembly decoder;
		bool disposing;
		HoneywellScanner scanner;
		HoneywellAudio audio;
		BluetoothInterface bluetooth;

		[DllImport("Decoder.dll", EntryPoint = "decDisconnect", SetLastError = true)]
		private static extern DecodeAssembly.ResultCodes hhpdecDisconnect();
		[DllImport("Decoder.dll", EntryPoint = "decConnect", SetLastError = true)]
		private static extern DecodeAssembly.ResultCodes hhpdecConnect();


		public HoneywellMobileComputer()
		{
			try
			{
				decoder = new HandHeldProducts.Embedded.Decoding.DecodeAssembly();
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write("DecodeAssembly constructor", ex);

				try
				{
					// This second attempt only disconnects; if it throws too, the next handler
					// disconnects and reconnects before a final try.
					var discon = hhpdecDisconnect();
					Alnotor.Log.Write("hhpdecDisconnect return " + discon);

					decoder = new DecodeAssembly();
				}
				catch
				{
					var discon = hhpdecDisconnect();
					Alnotor.Log.Write("hhpdecDisconnect return " + discon);

					var con = hhpdecConnect();
					Alnotor.Log.Write("hhpdecConnect return " + con);
					
					decoder = new DecodeAssembly();
				}
			}

			// The file under the main path is preferred over the one in the \Honeywell folder.
			string decodeFile = "";
			if (File.Exists(Path.Combine(Alnotor.Warehouse.PathConfiguration.MainPath, "ScanDemo.exe.config.exm")))
				decodeFile = Path.Combine(Alnotor.Warehouse.PathConfiguration.MainPath, "ScanDemo.exe.config.exm");
			else if (File.Exists("\\Honeywell\\ScanDemo.exe.config.exm"))
				decodeFile = "\\Honeywell\\ScanDemo.exe.config.exm";
			if (!string.IsNullOrEmpty(decodeFile))
			{
				try
				{
					try
					{
						// If applying all settings fails, only the Code128 section is applied; if
						// that also fails, the outer handler logs and enables all symbologies.
						decoder.ConfigureFromExm(ref decoder, decodeFile, ExmDecodeSection.AllSettings);
					}
					catch
					{
						try
						{
							decoder.ConfigureFromExm(ref decoder, decodeFile, ExmDecodeSection.Code128);
						}
						catch
						{
							throw;
						}
					}
				}
				catch (Exception ex)
				{
					if(decoder == null)
						Alnotor.Log.Write("this.decoder is null");
					Alnotor.Log.Write("Init Honeywell decodeAssembly", ex);
					decoder.EnableSymbology(SymbologyConfigurator.Symbologies.AllSymbologies, true);
				}
			}
			else
				decoder.EnableSymbology(SymbologyConfigurator.Symbologies.AllSymbologies, true);

			scanner = new HoneywellScanner(decoder);
			audio = new HoneywellAudio(decoder);
		}

		public override void Dispose()
		{
			disposing = true;

			// Disconnect runs before the scanner is disposed, and the scanner then disposes the
			// shared decoder.
			var discon = hhpdecDisconnect();
			Alnotor.Log.Write("Dispose.hhpdecDisconnect return " + discon);

			if (scanner != null)
			{
				scanner.Dispose();
				scanner = null;
			}
			if (bluetooth != null)
			{
				bluetooth.Dispose();
				bluetooth = null;
			}
			base.Dispose();
		}

        public override Alnotor.Warehouse.Compact.BarcodeScanner Scanner { get { return scanner; } }
        public override Alnotor.Warehouse.Compact.AudioPlayer AudioPlayer { get { return audio; } }
        public override void Signal(int signalNumber) { }

        public override Alnotor.Warehouse.BluetoothInterface Bluetooth
        {
          get { 			
			// The disposing check stops Dispose, or any later call, from recreating the interface
			// it has just released.
			if(bluetooth == null && !disposing)
				bluetooth = new Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface();
			return bluetooth; 
          }
        }
	}
}
