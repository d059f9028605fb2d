/*
 * Builds the Honeywell version of the device abstraction. It creates one decoder, configures its
 * symbologies, and then passes that same decoder to the scanner and audio wrappers, so all three
 * share it. Settings come from an .exm file when one is found, looked for first under the
 * application's main path and then under \Honeywell. Without the file, a fixed set of symbologies
 * is enabled in code. The Bluetooth interface is created on first access and cached.
 */
using Alnotor.Barcoding;
using System.Windows.Forms;
using Microsoft.WindowsMobile.SharedSource.Bluetooth;
using HandHeldProducts.Embedded.Decoding;
using System.IO;
using System;

namespace Alnotor.Warehouse.Compact
{
    public class HoneywellMobileComputer : MobileComputer
    {
        HandHeldProducts.Embedded.Decoding.DecodeAssembly decoder;
        BluetoothInterface _bluetooth;
        HoneywellScanner scanner;
        HoneywellAudio audio;

        public HoneywellMobileComputer()
        {
            decoder = new HandHeldProducts.Embedded.Decoding.DecodeAssembly();

            // An empty string means no configuration file was found; the copy under the main path
            // wins when both copies exist.
            string exmPath = "";
            if (System.IO.File.Exists(System.IO.Path.Combine(Alnotor.Warehouse.PathConfiguration.MainPath, "ScanDemo.exe.config.exm")))
            {
                exmPath = System.IO.Path.Combine(Alnotor.Warehouse.PathConfiguration.MainPath, "ScanDemo.exe.config.exm");
            }
            else if (System.IO.File.Exists(@"\Honeywell\ScanDemo.exe.config.exm"))
            {
                exmPath = @"\Honeywell\ScanDemo.exe.config.exm";
            }

            if (exmPath != "")
            {
                try
                {
                    // All sections are tried first. If that throws, only the decoder-engine
                    // section is applied. If that also throws, the error is logged and the decoder
                    // falls back to Code128 alone.
                    try
                    {
                        decoder.ConfigureFromExm(ref decoder, exmPath, HandHeldProducts.Embedded.Decoding.ExmDecodeSection.All);
                    }
                    catch
                    {
                        decoder.ConfigureFromExm(ref decoder, exmPath, HandHeldProducts.Embedded.Decoding.ExmDecodeSection.DecoderEngines);
                    }
                }
                catch (Exception ex)
                {
                    Alnotor.Log.Write("Init Honeywell decodeAssembly", ex);
                    decoder.EnableSymbology(HandHeldProducts.Embedded.Decoding.SymbologyConfigurator.Symbologies.Code128, true);
                }
            }
            else
            {
                // Code128 is enabled outside the try, so it stays enabled even if the configurator
                // writes below fail; those failures are swallowed.
                decoder.EnableSymbology(HandHeldProducts.Embedded.Decoding.SymbologyConfigurator.Symbologies.Code128, true);
                try
                {
                    // Each symbology gets its own configurator. Its current flags are OR-ed with
                    // Enabled and the min/max-length flags, then written back with WriteConfig;
                    // the same flag set is used for all five symbologies.
                    SymbologyConfigurator cfg = new SymbologyConfigurator(SymbologyConfigurator.Symbologies.Codabar);
                    cfg.Flags |= SymbologyConfigurator.SymbologyFlags.Enabled;
                    cfg.Flags |= SymbologyConfigurator.SymbologyFlags.CodabarConfigureMinLength | SymbologyConfigurator.SymbologyFlags.CodabarConfigureMaxLength;
                    cfg.WriteConfig();

                    cfg = new SymbologyConfigurator(SymbologyConfigurator.Symbologies.Code39);
                    cfg.Flags |= SymbologyConfigurator.SymbologyFlags.Enabled;
                    cfg.Flags |= SymbologyConfigurator.SymbologyFlags.CodabarConfigureMinLength | SymbologyConfigurator.SymbologyFlags.CodabarConfigureMaxLength;
                    cfg.WriteConfig();

                    cfg = new SymbologyConfigurator(SymbologyConfigurator.Symbologies.Interleave25);
                    cfg.Flags |= SymbologyConfigurator.SymbologyFlags.Enabled;
                    cfg.Flags |= SymbologyConfigurator.SymbologyFlags.CodabarConfigureMinLength | SymbologyConfigurator.SymbologyFlags.CodabarConfigureMaxLength;
                    cfg.WriteConfig();

                    cfg = new SymbologyConfigurator(SymbologyConfigurator.Symbologies.Matrix25);
                    cfg.Flags |= SymbologyConfigurator.SymbologyFlags.Enabled;
                    cfg.Flags |= SymbologyConfigurator.SymbologyFlags.CodabarConfigureMinLength | SymbologyConfigurator.SymbologyFlags.CodabarConfigureMaxLength;
                    cfg.WriteConfig();

                    cfg = new SymbologyConfigurator(SymbologyConfigurator.Symbologies.Plessey);
                    cfg.Flags |= SymbologyConfigurator.SymbologyFlags.Enabled;
                    cfg.Flags |= SymbologyConfigurator.SymbologyFlags.CodabarConfigureMinLength | SymbologyConfigurator.SymbologyFlags.CodabarConfigureMaxLength;
                    cfg.WriteConfig();
                }
                catch
                {
                }
            }

            // The scanner constructor registers itself as the single live instance. Creating a
            // second HoneywellMobileComputer while the first scanner is not yet disposed therefore
            // throws InvalidOperationException here.
            scanner = new HoneywellScanner(decoder);
            audio = new HoneywellAudio(decoder);

        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                // Created on first use and returned from the cache on every later call.
                if (_bluetooth == null)
                {
                    _bluetooth = new Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface();
                }
                return _bluetooth;
            }
        }

        public override BarcodeScanner Scanner { get { return scanner; } }

        public override AudioPlayer AudioPlayer { get { return audio; } }

        /// <summary>
        /// Signal does nothing on this device.
        /// </summary>
        public override void Signal(int signalNumber)
        {
        }

    }
}
