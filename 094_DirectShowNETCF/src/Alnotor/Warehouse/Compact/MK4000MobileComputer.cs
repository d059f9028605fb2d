/*
 * Adapts a Symbol handheld terminal to the MobileComputer contract. The constructor picks an audio
 * device, starts a background scanner watchdog thread and sizes forms by terminal model.
 * GetDeviceId builds a cached identifier from the terminal's unique id, model id and serial
 * number. Model lookups share the static _TERMINAL_MODEL_ID and the lazily created TerminalInfo,
 * so IsCurrentDeviceMK4000 and GetDeviceId refresh the same value. Scanning runs through the
 * nested InternalScanner: TurnOn creates the reader on first use, submits a read and presses the
 * soft trigger, ReadNotify hands the text to OnScan, and keepScannerOn re-presses the trigger
 * while a read stays open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Symbol.Barcode;
using Symbol.Exceptions;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Motorola / Symbol MK4000 implementation of the compact mobile computer.
    /// </summary>
    public class MK4000MobileComputer : MobileComputer
    {
        /// <summary>
        /// These four fields are static and shared by all instances; the constructor reassigns only
        /// the audio pair.
        /// </summary>
        private static Symbol.Display.Device display;
        private static Symbol.Display.Controller displayController;
        private static Symbol.Audio.Device audio;
        private static Symbol.Audio.Controller audioController;

        /// <summary>
        /// Empty means the id has not been computed yet; it is kept per instance, so a new instance
        /// computes it again.
        /// </summary>
        private string cachedCode = string.Empty;

        /// <summary>
        /// Field initializers run before this body, so internalScanner already exists when its
        /// keepScannerOn loop is started below. The audio device and controller are static, so each
        /// new instance replaces the ones earlier instances set; an AudioType other than STANDARD
        /// or SIMULATED leaves audioController as it was. IsCurrentDeviceMK4000 throws if
        /// TerminalInfo cannot be created, and then construction fails.
        /// </summary>
        public MK4000MobileComputer()
        {
            // Init audio
            audio = (Symbol.Audio.Device)Symbol.StandardForms.SelectDevice.Select(Symbol.Audio.Controller.Title, Symbol.Audio.Device.AvailableDevices);
            if (audio != null)
            {
                switch (audio.AudioType)
                {
                    case Symbol.Audio.AudioType.STANDARD:
                        audioController = new Symbol.Audio.StandardAudio(audio);
                        break;
                    case Symbol.Audio.AudioType.SIMULATED:
                        audioController = new Symbol.Audio.SimulatedAudio(audio);
                        break;
                }
            }

            // The thread is marked background so its endless loop does not keep the process alive
            // at exit.
            var thread = new System.Threading.Thread(internalScanner.keepScannerOn);
            thread.IsBackground = true;
            thread.Start();

            // Both branches set scale 2; only the large font differs, 22 points for the matching
            // model id and 14 otherwise.
            if (IsCurrentDeviceMK4000())
            {
                // Set forms scale

                Alnotor.CompactForms.FormOptions.Scale = 2;
                // Set large size font
                CompactForms.FormStyle.CurrentStyle.LargeFont = new System.Drawing.Font("Tahoma",22, System.Drawing.FontStyle.Bold);
            }
            else
            {
                // WT4090

                Alnotor.CompactForms.FormOptions.Scale = 2;
                // Set large size font
                CompactForms.FormStyle.CurrentStyle.LargeFont = new System.Drawing.Font("Tahoma", 14, System.Drawing.FontStyle.Bold);
            }
            
        }


        /// <summary>
        /// -1 means no model id has been read yet; the value is shared by all instances and written
        /// by both GetTerminalModelId and GetDeviceId.
        /// </summary>
        private static int _TERMINAL_MODEL_ID = -1;
        /// <summary>
        /// Created by the first GetTerminalModelId call and reused afterwards.
        /// </summary>
        private static Symbol.ResourceCoordination.TerminalInfo tI = null;

        /// <summary>
        /// Returns true if current device is MK4000 (and not WT4090)
        /// </summary>
        /// <returns></returns>
        public static bool IsCurrentDeviceMK4000()
        {
            // The model id is read again on every call before the comparison; a value of -1 gives
            // false.
            GetTerminalModelId();

            const int MK4000ModelId = 2421;

            bool result = _TERMINAL_MODEL_ID == MK4000ModelId;

            return result;
        }


        /// <summary>
        /// Reported as a price checker regardless of the terminal model.
        /// </summary>
        public override bool IsPriceChecker
        {
            get { return true; }
        }

        private static void GetTerminalModelId()
        {
            // A creation failure is rethrown, wrapped with the same label GetDeviceId uses. Once
            // tI exists, each call copies ConfigData.TERMINAL into the shared field.
            if (tI == null)
            {
                try
                {
                    tI = new Symbol.ResourceCoordination.TerminalInfo();
                }
                catch (Exception e)
                {
                    throw new Exception("SymbolDevice.GetDeviceId", e);
                }
            }

            _TERMINAL_MODEL_ID = tI.ConfigData.TERMINAL;
        }

        /// <summary>
        /// Computes the id once per instance and returns cachedCode afterwards. With no ESN, the
        /// padded unique-id hex is used. If that hex, with its model prefix, appears in the
        /// embedded list, it is kept. Otherwise the ESN is returned, prefixed by the model id when
        /// one is known.
        /// </summary>
        public override string GetDeviceId()
        {
            if (cachedCode != string.Empty)
                return cachedCode;

            string esn = "";
            Symbol.ResourceCoordination.TerminalInfo ti = null;

            byte[] devId = null;
            try
            {
                // A fresh TerminalInfo is created here instead of reusing the static tI. A null
                // ESN would make Trim throw, and that is wrapped like any other failure in this
                // block.
                ti = new Symbol.ResourceCoordination.TerminalInfo();
                devId = ti.UniqueUnitID;
                esn = ti.ESN.Trim();
            }
            catch (Exception e)
            {
                throw new Exception("SymbolDevice.GetDeviceId", e);
            }

            if (devId == null)
                throw new Exception(LR.Get("Unique Symbol device ID = null."));

            // Ids shorter than 16 bytes are zero-filled at the end up to 16; for example, a
            // 12-byte id gains four 00 bytes. Longer ids are kept whole.
            if (devId.Length < 16)
            {
                byte[] fixedDevId = new byte[16];
                devId.CopyTo(fixedDevId, 0);
                for (int i = devId.Length; i < 16; ++i)
                    fixedDevId[i] = 0;

                devId = fixedDevId;
            }

            try
            {
                StringBuilder s = new StringBuilder();
                // Each byte becomes two uppercase hex digits, and a dash follows bytes 4, 8 and 12
                // (zero-based). So 16 bytes give groups of 10, 8, 8 and 6 digits, e.g.
                // 0001020304-05060708-090A0B0C-0D0E0F.
                for (int i = 0; i < devId.Length; ++i)
                {
                    s.Append(string.Format("{0:X2}", devId[i]));
                    if (i > 0 && i % 4 == 0)
                        s.Append("-");
                }

                string hexHash = s.ToString();
                
                // Terminal
                if (ti != null)
                {
                    // A valid model id from this TerminalInfo refreshes the shared field, so the
                    // prefix is available even if IsCurrentDeviceMK4000 was never called.
                    var termId = ti.ConfigData.TERMINAL;
                    if (termId!=-1)
                    {
                        _TERMINAL_MODEL_ID = termId;
                    }
                }

                // Use terminal
                if (_TERMINAL_MODEL_ID!=-1)
                {
                    // For example, model 2421 and the hash above give
                    // 2421-0001020304-05060708-090A0B0C-0D0E0F.
                    hexHash = _TERMINAL_MODEL_ID + "-" + hexHash;
                }


                // Prepare the new code versions
                if (string.IsNullOrEmpty(esn))
                {
                    cachedCode = hexHash;
                    return cachedCode;
                }

                // The prefixed hash is what gets compared, so a list entry must carry the model
                // prefix whenever a model id is known.
                if (FindOldCode(hexHash))
                {
                    cachedCode = hexHash;
                    return cachedCode;
                }


                // Use sequential Number if available

                // from version 1.0.7.0 ESN is the new code

                if (_TERMINAL_MODEL_ID != -1)
                {
                    // For example, model 2421 and ESN ABC give 2421-ABC.
                    cachedCode = _TERMINAL_MODEL_ID + "-" + esn;
                }
                else
                {
                    cachedCode = esn;
                }


                return cachedCode;
            }
            catch (Exception e)
            {
                // Failures in formatting, model lookup or composing the code surface with this
                // message; FindOldCode catches its own errors and never throws into here.
                throw new Exception("SymbolDevice.GetDeviceId formatting bytes", e);
            }
        }

        /// <summary>
        /// The task: find the old identifier to prevent lost registered devices from #2383
        /// </summary>
        private bool FindOldCode(string devId)
        {
            // Reads the embedded resource line by line, trims each line, skips blanks and returns
            // true on the first exact, case-sensitive match. A missing resource gives a null
            // stream, which makes the StreamReader constructor throw. That error and any read
            // error are swallowed and reported as no match.
            try
            {
                using (var sr = new StreamReader(typeof(MK4000MobileComputer).Assembly.GetManifestResourceStream(@"Alnotor.Compact.Core.Symbol.MK4000.codes.txt")))
                {
                    if (sr != null)
                    {
                        while (!sr.EndOfStream)
                        {
                            var s = sr.ReadLine();
                            if (s != null)
                                s = s.Trim();

                            if (string.IsNullOrEmpty(s))
                                continue;

                            if (s == devId)
                                return true;
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }

            return false;
        }
        /// <summary>
        /// Created per instance by the field initializers, before the constructor body runs.
        /// </summary>
        private MK4000MobileComputer.InternalScanner internalScanner = new MK4000MobileComputer.InternalScanner();
        private MK4000MobileComputer.InternalAudio internalAudio = new MK4000MobileComputer.InternalAudio();
        public override BarcodeScanner Scanner
        {
            get { return internalScanner; }
        }

        public override AudioPlayer AudioPlayer
        {
            get { return internalAudio; }
        }



        private KioskVideoPlayer videoPlayer=new KioskVideoPlayer();

        public override VideoPlayer VideoPlayer { get { return videoPlayer; } }

        // It is an internal class because of the Assemlbly scan
        // in CommonDevice.
        private class InternalScanner : BarcodeScanner
        {
            /// <summary>
            /// Null until InitReader succeeds, and null again after TermReader or a failed init;
            /// most members treat null as no scanner.
            /// </summary>
            private Symbol.Barcode.Reader reader;
            /// <summary>
            /// Read buffer handed to Actions.Read; results are fetched separately through
            /// GetNextReaderData in ReadNotify.
            /// </summary>
            private Symbol.Generic.ReaderData readerData;
            /// <summary>
            /// Kept as one delegate instance so TurnOn and TurnOff detach exactly the handler they
            /// attached.
            /// </summary>
            private EventHandler scanEventHandler;
            /// <summary>
            /// Set to true when the user declines a restart after a SCAN_Enable failure. From then
            /// on, InitReader returns false without retrying, so the prompt is not shown again.
            /// </summary>
            private bool preventInitReader;
            /// <summary>
            /// True from a successful TurnOn until the next ReadNotify or TurnOff; it gates both
            /// TurnOn and the keepScannerOn loop.
            /// </summary>
            private bool isTurnedOn;
            /// <summary>
            /// Set when TurnOn presses the trigger; keepScannerOn leaves the trigger alone for 5
            /// seconds after this.
            /// </summary>
            private DateTime scannerTurnedOnTimestap;
            private Symbol.Barcode.BarcodeStatus lastStatus;

            public InternalScanner()
            {
            }

            #region BarcodeScanner implementation

            /// <summary>
            /// Reports false whenever no reader exists, even if the flag was left true.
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

            #endregion


            /// <summary>
            /// Returns true only when this call created the reader. False also covers an existing
            /// reader and the latch, so TurnOn checks reader directly instead of this result.
            /// </summary>
            private bool InitReader()
            {
                try
                {
                    if (reader != null)
                        return false;

                    if (preventInitReader)
                        return false;



                    reader = new Symbol.Barcode.Reader();
                    reader.Actions.Enable();
                    readerData = reader.Actions.NewReaderData();
                    scanEventHandler = new EventHandler(MyReader_ReadNotify);

                    reader.Parameters.CodeIdType = CodeIdTypes.NONE;

                    return true;
                }
                catch (OperationFailureException ex)
                {
                    // Only a SCAN_Enable failure prompts the user. Yes triggers a soft reset; No
                    // clears the reader, logs the error and sets the latch. Any other operation
                    // failure only clears the reader, so the next TurnOn tries again.
                    if (ex.Message == "SCAN_Enable")
                    {
                        var result = System.Windows.Forms.MessageBox.Show(LR.Get("Error initializing the scanner. Perhaps restarting the terminal will help. Restart it?"),
                            "", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        if (result == System.Windows.Forms.DialogResult.Yes)
                        {
                            CommonDevice.SoftReset();
                        }
                        else
                        {
                            reader = null;
                            readerData = null;

                            Log.Write(LR.Get("Couldn't initialize the terminal scanner."), ex);
                            preventInitReader = true;
                        }
                    }
                    else
                    {
                        reader = null;
                        readerData = null;
                    }

                    return false;
                }
                catch (Exception err)
                {
                    // Unexpected errors are logged and cleared without setting the latch, so the
                    // next TurnOn retries.
                    reader = null;
                    readerData = null;

                    Log.Write(LR.Get("Couldn't initialize the terminal scanner."), err);

                    return false;
                }
            }

            /// <summary>
            /// Disables the reader before disposing it and nulls each field; a second call after a
            /// completed one finds both fields null and does nothing. Errors are logged, not
            /// thrown.
            /// </summary>
            private void TermReader()
            {
                try
                {
                    if (reader != null)
                    {
                        reader.Actions.Disable();
                        reader.Dispose();
                        reader = null;
                    }

                    if (readerData != null)
                    {
                        readerData.Dispose();
                        readerData = null;
                    }
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Couldn't deinitialize the terminal scanner."), ex);
                }
            }

            /// <summary>
            /// Runs forever on the background thread started by the owning constructor, polling
            /// every 2.5 s. It acts only while a read is on and more than 5 s have passed since
            /// TurnOn. If the soft trigger is off it is pressed; otherwise it is released and
            /// pressed again. Polling is not aligned with TurnOn, so the first re-press comes 5 to
            /// 7.5 s after it, then every 2.5 s.
            /// </summary>
            internal void keepScannerOn()
            {
                while (true)
                {
                    System.Threading.Thread.Sleep(2500);
                    if (reader == null)
                        continue;
                    if (readerData == null)
                        continue;
                    if (! isTurnedOn)
                        continue;
                    if ((DateTime.Now - scannerTurnedOnTimestap).TotalSeconds <= 5) 
                        continue;
                    if (! reader.Info.SoftTrigger)
                        reader.Actions.ToggleSoftTrigger();
                    else if (isTurnedOn)
                    {
                        reader.Actions.ToggleSoftTrigger();
                        reader.Actions.ToggleSoftTrigger();
                    }
                }
            }


            #region BarcodeScanner implementation

            /// <summary>
            /// Does nothing while already on, and does nothing if InitReader left reader null.
            /// Detaching ReadNotify before attaching it keeps one subscription across repeated
            /// calls. Read is submitted before the soft trigger is pressed, and the timestamp taken
            /// afterwards starts keepScannerOn's grace period. Errors are logged, not thrown.
            /// </summary>
            public override void TurnOn()
            {
                try
                {
                    if (isTurnedOn)
                        return;


                    InitReader();

                    if (reader != null && readerData != null)
                    {
                        // An event will be generated when the specified scanner has read data (IE, a barcode has been scanned) 
                        // Notice: see also ReadNotify 
                        reader.ReadNotify -= scanEventHandler;
                        reader.Actions.Flush();
                        reader.ReadNotify += scanEventHandler;

                        // Removed first, so repeated TurnOn calls keep a single StatusNotify
                        // subscription.
                        reader.StatusNotify -= reader_StatusNotify;
                        reader.StatusNotify += reader_StatusNotify;

                        // When read is complete, this will cause MyReader_ReadNotify to be called 
                        reader.Actions.Read(readerData);

                        isTurnedOn = true;

                        reader.Actions.ToggleSoftTrigger();
                        scannerTurnedOnTimestap = DateTime.Now;

                    }
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Couldn't enable the terminal reader scanner."), ex);
                }
            }

            /// <summary>
            /// Pulls the pending status from the reader so that lastStatus always holds the latest
            /// one.
            /// </summary>
            void reader_StatusNotify(object sender, EventArgs e)
            {
                var status = reader.GetNextStatus();
                lastStatus = status;
            }

            /// <summary>
            /// Releases the soft trigger only if it is pressed, detaches ReadNotify, flushes and
            /// clears isTurnedOn. StatusNotify stays attached, and the next TurnOn re-adds it
            /// without duplicating. With no reader this is a no-op. An exception before the flag is
            /// cleared leaves isTurnedOn true.
            /// </summary>
            public override void TurnOff()
            {
                try
                {
                    if (reader != null)
                    {
                        if (reader.Info.SoftTrigger)
                            reader.Actions.ToggleSoftTrigger();

                        // Note: do not call reader.Actions.Cancel() because it throws an exception on attempt to execute it from a nother thread than the caller one

                        reader.ReadNotify -= scanEventHandler;

                        reader.Actions.Flush();
                        isTurnedOn = false;
                    }
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Couldn't turn off the terminal scanner from reading mode."), ex);
                }
            }

            #region UPC/EAN

            /// <summary>
            /// With no reader, getters report false and setters do nothing, so a value set before
            /// the first TurnOn creates the reader is not kept; the same holds for the two
            /// properties below.
            /// </summary>
            public bool EANSuppl2Enabled
            {
                get
                {
                    return reader != null
                        && reader.UPCEAN.Supplemental2 == DisabledEnabled.ENABLED;
                }
                set
                {
                    if (reader != null)
                    {
                        if (value == true)
                        {
                            reader.UPCEAN.Supplemental2 = DisabledEnabled.ENABLED;
                        }
                        else
                        {
                            reader.UPCEAN.Supplemental2 = DisabledEnabled.DISABLED;
                        }
                    }
                }
            }

            public bool EANSuppl5Enabled
            {
                get
                {
                    return reader != null
                        && reader.UPCEAN.Supplemental5 == DisabledEnabled.ENABLED;
                }
                set
                {
                    if (reader != null)
                    {
                        if (value == true)
                        {
                            reader.UPCEAN.Supplemental5 = DisabledEnabled.ENABLED;
                        }
                        else
                        {
                            reader.UPCEAN.Supplemental5 = DisabledEnabled.DISABLED;
                        }
                    }
                }
            }

            /// <summary>
            /// Any SupplementalMode other than ALWAYS, and the no-reader case, reads as
            /// AutoDiscriminate; setting anything other than Always writes AUTO_DISCRIMINATE.
            /// </summary>
            public EANSupplementsMode EANSupplsMode
            {
                get
                {
                    if (reader != null)
                    {
                        if (reader.UPCEAN.SupplementalMode == Symbol.Barcode.UPCEAN.SupplementalModes.ALWAYS)
                            return EANSupplementsMode.Always;
                        else return EANSupplementsMode.AutoDiscriminate;
                    }
                    return EANSupplementsMode.AutoDiscriminate;
                }
                set
                {
                    if (reader != null)
                    {
                        if (value == EANSupplementsMode.Always)
                        {
                            reader.UPCEAN.SupplementalMode = Symbol.Barcode.UPCEAN.SupplementalModes.ALWAYS;
                        }
                        else
                        {
                            reader.UPCEAN.SupplementalMode = Symbol.Barcode.UPCEAN.SupplementalModes.AUTO_DISCRIMINATE;
                        }
                    }
                }
            }

            #endregion UPC/EAN

            #endregion BarcodeScanner implementation

            #region Symbol specific

            /// <summary>
            /// Fetches the completed read into a local that shadows the readerData field, and
            /// clears isTurnedOn so TurnOn can run again. Success passes the text to OnScan. A
            /// timeout or a cancel ends reading. Any other result re-arms the scanner through
            /// TurnOn.
            /// </summary>
            private void MyReader_ReadNotify(object sender, EventArgs e)
            {
                ReaderData readerData = reader.GetNextReaderData();
                isTurnedOn = false;
                if (readerData.Result == Symbol.Results.SUCCESS)
                    HandleData(readerData);
                else if (readerData.Result != Symbol.Results.E_SCN_READTIMEOUT)
                {
                    if (readerData.Result != Symbol.Results.CANCELED)
                    {
                        TurnOn();
                    }
                }
            }

            private void HandleData(Symbol.Barcode.ReaderData TheReaderData)
            {
                // Only the decoded Text is forwarded to OnScan.
                Symbol.Generic.ReaderData readerData = TheReaderData;
                OnScan(readerData.Text);
            }

            #endregion

            /// <summary>
            /// Declared with new, so it runs only through an InternalScanner-typed reference, as
            /// the owning Dispose uses. Order: base cleanup, then trigger release and unsubscribe,
            /// then reader disposal.
            /// </summary>
            public new void Dispose()
            {
                base.Dispose();
                TurnOff();
                TermReader();
            }
        }

        private class InternalAudio : AudioPlayer
        {
            

            public InternalAudio()
            {
            }

            #region AudioPlayer implementation

            public override void PlayError(string fileName)
            {
            }

            public override void PlaySound(string fileName, bool async)
            {
            }

            #endregion AudioPlayer implementation
        }

        public override void Wakeup()
        {
            base.Wakeup();
        }

        /// <summary>
        /// Each disposal swallows its own exceptions, so a scanner failure does not stop the audio
        /// controller from being disposed. audioController is static, so this also releases it for
        /// every other instance.
        /// </summary>
        public override void Dispose()
        {
            if (internalScanner != null)
                try
                {
                    internalScanner.Dispose();
                }
                catch
                {
                    // ignored
                }
            
            if (audioController != null)
                try
                {
                    audioController.Dispose();
                }
                catch
                {
                    // ignored
                }
        }
    }
}
