/*
 * Puts a handheld terminal's barcode, display and audio SDK behind the MobileComputer base class.
 * A nested scanner class owns the barcode Reader, and a nested audio class chooses between
 * generated tones and wav playback. Static display and audio controllers drive the backlight and
 * the tones. The constructor rejects terminals whose OEM string doesn't match, selects the display
 * and audio devices, and on one model family starts a background thread that dims the backlight a
 * few seconds after each Wakeup. The scanner creates its Reader lazily on TurnOn, applies optional
 * XML decoder settings by reflection and posts one asynchronous read; the completion handler
 * raises OnScan. GetDeviceId builds an identifier once from the unit ID bytes, the model ID and
 * the serial number, then caches it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;

// Third party
using Symbol.Barcode;
using Symbol.Display;
using Symbol.ResourceCoordination;

using Symbol.Audio;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Обеспечивает доступ к встроенному сканеру и другим возможностям сборщика данных производства Symbol.
    /// Класс может использоваться только в устройствах Symbol.
    /// </summary>
    public class SymbolMobileComputer : MobileComputer
    {
        /// <summary>
        /// Model IDs compared with the TERMINAL value from the terminal's config data; IsMC1000,
        /// IsMT2000 and IsMC2100 each match one or two of these.
        /// </summary>
        const int MODEL_ID_MC1000_CE42 = 1024;
        const int MODEL_ID_MC1000_CE50 = 1028;
        const int MODEL_ID_MT2000_BATCH = 2311;
        const int MODEL_ID_MT2000_WIFI = 2305;
        const int MODEL_ID_MC2100_WIFI = 0x210;

        /// <summary>
        /// reader and readerData are created together by a successful InitReader and cleared
        /// together on failure or in TermReader. isTurnedOn is true only from the moment TurnOn
        /// posts a read until the next read notification or TurnOff.
        /// </summary>
        private class InternalScanner : Alnotor.Warehouse.Compact.BarcodeScanner
        {
            private Reader reader;
            private ReaderData readerData = null;
            private EventHandler scanEventHandler = null;
            /// <summary>
            /// Set once the user declines the restart offer after an enable failure; after that,
            /// every InitReader call returns false, so TurnOn does nothing for the rest of this
            /// object's life.
            /// </summary>
            private bool preventInitReader = false;
            /// <summary>
            /// Decoder configuration from barcodesettings.xml; stays null when the file is absent,
            /// and then ApplySettings returns at once.
            /// </summary>
            private BarcodeSettings settings = null;
            private bool isTurnedOn;


            public InternalScanner()
            {
            }

            /// <summary>
            /// Reports false whenever no reader exists, even if the flag is still set.
            /// </summary>
            public override bool IsTurnedOn
            {
                get
                {
                    if (reader == null) return false;
                    return isTurnedOn;
                }
            }
            public Reader Reader
            {
                get
                {
                    return this.reader;
                }
            }

            /// <summary>
            /// A missing file is skipped silently and a read or parse error is only logged. If the
            /// deserializer throws, settings keeps any earlier value; if it returns another type,
            /// the as cast stores null.
            /// </summary>
            private void LoadSettings()
            {
                string fileName = Path.Combine(PathConfiguration.MainPath, "barcodesettings.xml");
                if (!File.Exists(fileName))
                {
                    return;
                }

                try
                {
                    using (StreamReader sr = new StreamReader(fileName))
                    {
                        string xml = sr.ReadToEnd();
                        settings = DataExchanging.Serializer.Deserialize(xml) as BarcodeSettings;
                    }
                }
                catch (Exception exception)
                {
                    Log.Write(LR.Get("Couldn't upload file barcodesettings.xml"), exception);
                }
            }
            /// <summary>
            /// Applies each configured encoding by name. It looks for a matching property on
            /// reader.Decoders first and then on the reader itself. Decoder parameter objects get
            /// Enabled set first. Each field value is then converted to its property's type and
            /// assigned. Every failure is logged and that entry skipped, so one bad entry doesn't
            /// stop the rest. This method needs a live reader, because it dereferences
            /// reader.Decoders.
            /// </summary>
            private void ApplySettings()
            {
                if (settings == null || settings.Encodings.Count == 0) return;

                foreach (BarcodeEncoding BarcodeEncoding in settings.Encodings)
                {
                    if (String.IsNullOrEmpty(BarcodeEncoding.Name))
                    {
                        Log.Write(LR.Get("The encoding doesn't have a name set."));
                        continue;
                    }

                    // Records which object owns the found property, so that GetValue is called on
                    // the same object the PropertyInfo was taken from.
                    bool isSimpleProperty = false;
                    PropertyInfo property = GetProperty(reader.Decoders, BarcodeEncoding.Name);
                    if (property == null)
                    {
                        property = GetProperty(reader, BarcodeEncoding.Name);
                        if (property == null)
                        {
                            Log.Write(string.Format(LR.Get("The {0} encoding was not found."), BarcodeEncoding.Name));
                            continue;
                        }
                        else isSimpleProperty = true;
                    }

                    object v = null;
                    try
                    {
                        if (isSimpleProperty)
                            v = property.GetValue(reader, null);
                        else
                            v = property.GetValue(reader.Decoders, null);
                    }
                    catch (Exception exception)
                    {
                        Log.Write(string.Format(LR.Get("Couldn't get the {0} encoding object."),
                            BarcodeEncoding.Name), exception);
                        continue;
                    }

                    if (v == null)
                    {
                        Log.Write(string.Format(LR.Get("Couldn't get the {0} encoding object."), BarcodeEncoding.Name));
                        continue;
                    }

                    // Only decoder parameter objects have an Enabled switch. Objects found
                    // directly on the reader go straight to field assignment.
                    if (v is DecoderParamsAPI)
                    {
                        property = GetProperty(v, "Enabled");
                        if (property == null)
                        {
                            Log.Write(string.Format(LR.Get("The Enabled property in the {0} encoding was not found."),
                                BarcodeEncoding.Name));
                        }
                        else
                        {
                            try
                            {
                                property.SetValue(v, BarcodeEncoding.Enabled, null);
                            }
                            catch (Exception exception)
                            {
                                Log.Write(string.Format(LR.Get("Failed to set the {0} property in the {1} encoding."),
                                    "Enabled", BarcodeEncoding.Name), exception);
                            }
                        }

                        // A disabled decoder keeps its other parameters as they are; its Fields
                        // entries are not applied.
                        if (!BarcodeEncoding.Enabled) continue;
                    }
                    
                    foreach (FieldValue fv in BarcodeEncoding.Fields)
                    {
                        property = GetProperty(v, fv.FieldName);
                        if (property == null)
                        {
                            Log.Write(string.Format(LR.Get("The {0} property in the {1} encoding was not found."),
                                 fv.FieldName, BarcodeEncoding.Name));
                            continue;
                        }

                        try
                        {
                            // If the conversion or the assignment fails, the catch below logs the
                            // property name and the raw value.
                            property.SetValue(v, Alnotor.DataCollection.Convertion.Convert(
                                fv.Value, property.PropertyType), null);
                        }
                        catch (Exception exception)
                        {
                            Log.Write(string.Format(LR.Get("Failed to set the {0} property to {1} in the {2} encoding."),
                                property.Name, fv.Value.ToString(), BarcodeEncoding.Name), exception);
                        }
                    }
                }

                // The changes made above reach the device only through SetParameters. It runs even
                // when every entry was skipped.
                try
                {
                    reader.Actions.SetParameters();
                }
                catch (Exception exception)
                {
                    Log.Write(LR.Get("Couldn't apply setParameters to barcode encodings."), exception);
                }
            }
            /// <summary>
            /// Case-insensitive search of the public properties of the object's runtime type. It
            /// returns the first match in GetProperties order, or null; for example "ean13" matches
            /// a property named "EAN13".
            /// </summary>
            private PropertyInfo GetProperty(object obj, string name)
            {
                Type t = obj.GetType();
                PropertyInfo[] pis = t.GetProperties();
                foreach (PropertyInfo pi in pis)
                    if (string.Compare(pi.Name, name, true) == 0) return pi;

                return null;
            }

            /// <summary>
            /// Creates and configures the reader once. It returns false if a reader already exists,
            /// if an earlier failure blocked retries, or if any step throws. Settings are loaded
            /// before the Reader exists but applied only after Enable, because ApplySettings needs
            /// the live decoders. A "Binary" mode in the configuration selects raw byte reads,
            /// decoded later with a configured code page; any other mode selects text reads.
            /// </summary>
            private bool InitReader()
            {
                if (reader != null) return false;
                if (preventInitReader) return false;

                LoadSettings();

                try
                {
                    reader = new Reader();

                    string mode = MainApp.Configuration["symbol"]["mode"];
                    if (string.Compare(mode, "Binary", true) == 0)
                    {
                        readerData = new ReaderData(Symbol.Barcode.ReaderDataTypes.Binary, ReaderDataLengths.MaximumLabel);

                        // Reading by a codepage encoding
                        try
                        {
                            string encodingName = MainApp.Configuration["symbol"]["encoding"];
                            // An empty name leaves encoding null, so CurrentEncoding falls back to
                            // ASCII. An unknown name is logged and has the same result.
                            if (encodingName != "")
                                encoding = Encoding.GetEncoding(encodingName);
                        }
                        catch (Exception exception)
                        {
                            Log.Write(LR.Get("Initializing the Symbol Scanner"), exception);
                        }
                    }
                    else readerData = new ReaderData(Symbol.Barcode.ReaderDataTypes.Text, ReaderDataLengths.MaximumLabel);
                    

                    // The delegate is created once and stored, so that TurnOn and TurnOff attach
                    // and detach the same instance.
                    scanEventHandler = new EventHandler(MyReader_ReadNotify);

                    // Enable
                    reader.Actions.Enable();
                    ApplySettings();

                    // Configure single bar code type as opposed to multiple bar codes types    
                    reader.Parameters.CodeIdType = CodeIdTypes.None;

                    // Aim and illumination settings depend on the reader hardware; other reader
                    // types keep their defaults. The SetParameters call that follows commits these
                    // together with CodeIdType.
                    switch (reader.ReaderParameters.ReaderType)
                    {
                        case READER_TYPE.READER_TYPE_IMAGER:
                            {
                                reader.ReaderParameters.ReaderSpecific.ImagerSpecific.AimType = AIM_TYPE.AIM_TYPE_TRIGGER;
                                reader.ReaderParameters.ReaderSpecific.ImagerSpecific.IlluminationMode = ILLUMINATION_MODE.ILLUMINATION_AUTO;
                                break;
                            }
                        case READER_TYPE.READER_TYPE_LASER:
                            {
                                reader.ReaderParameters.ReaderSpecific.LaserSpecific.AimType = AIM_TYPE.AIM_TYPE_TRIGGER;
                                break;
                            }
                    }
                    reader.Actions.SetParameters();
                    return true;
                }
                catch (Symbol.Exceptions.OperationFailureException ex)
                {
                    // An enable failure offers a soft reset of the device. If the user declines,
                    // the reader is cleared, the error logged and further initialisation blocked.
                    // Other operation failures clear the reader without logging, so a later TurnOn
                    // tries again.
                    if (ex.Message == "SCAN_Enable")
                    {
                        DialogResult dr =
                            MessageBox.Show(LR.Get("Error initializing the scanner. Perhaps restarting the terminal will help. Restart it?"), "",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                        if (dr == DialogResult.Yes) CommonDevice.SoftReset();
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
                catch (Exception exception)
                {
                    // Any other failure clears both objects, so the next TurnOn starts
                    // initialisation from scratch.
                    reader = null;
                    readerData = null;
                    Log.Write(LR.Get("Couldn't initialize the terminal scanner."), exception);
                    return false;
                }
            }
            /// <summary>
            /// Disables and disposes the reader before the data buffer. If an exception is thrown
            /// part-way, the fields not yet cleared stay set, and the error is only logged.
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
                catch (Exception exception)
                {
                    Log.Write(LR.Get("Couldn't deinitialize the terminal scanner."), exception);
                }
            }

            /// <summary>
            /// Returns at once while a read is already posted. On first use it initialises the
            /// reader. It then detaches the handler before attaching it again, so repeated calls
            /// leave one subscription, and flushes stale reads. If the reader was disabled, it
            /// enables it and reapplies settings. A new read is posted only when none is pending.
            /// isTurnedOn becomes true only when a reader and buffer exist.
            /// </summary>
            public override void TurnOn()
            {
                if (isTurnedOn) return;

                try
                {
                    InitReader();
                    if (reader != null && readerData != null)
                    {
                        reader.ReadNotify -= scanEventHandler;
                        reader.Actions.Flush();
                        reader.ReadNotify += scanEventHandler;

                        if (!reader.Info.IsEnabled)
                        {
                            reader.Actions.Enable();
                            ApplySettings();
                        }

                        if (reader.Info.PendingReads == 0)
                        {
                            reader.Actions.Read(readerData);
                        }
                        isTurnedOn = true;
                    }
                }
                catch (Exception exception)
                {
                    Log.Write(LR.Get("Couldn't enable the terminal reader scanner."), exception);
                }
            }
            /// <summary>
            /// The flag is cleared first, so IsTurnedOn reads false even if detaching or flushing
            /// throws. The reader stays created, so a later TurnOn only re-arms it.
            /// </summary>
            public override void TurnOff()
            {
                try
                {
                    isTurnedOn = false;
                    if (reader != null)
                    {
                        reader.ReadNotify -= scanEventHandler;
                        reader.Actions.Flush();
                    }
                }
                catch (Exception exception)
                {
                    Log.Write(LR.Get("Couldn't turn off the terminal scanner from reading mode."), exception);
                }
            }

            /// <summary>
            /// While no reader exists, the requested value is kept in this field and the getter
            /// reads it; once a reader exists, the getter reads the reader's own setting instead.
            /// </summary>
            DisabledEnabled eanSuppl2EnabledDefault;
            public bool EANSuppl2Enabled
            {
                get
                {
                    if (reader != null)
                        return reader.UPCEAN.Supplemental2 == DisabledEnabled.ENABLE;

                    return eanSuppl2EnabledDefault == DisabledEnabled.ENABLE;
                }
                set
                {
                    if (value) eanSuppl2EnabledDefault = DisabledEnabled.ENABLE;
                    else eanSuppl2EnabledDefault = DisabledEnabled.DISABLE;

                    if (reader != null)
                        reader.UPCEAN.Supplemental2 = eanSuppl2EnabledDefault;
                }
            }

            DisabledEnabled eanSuppl5EnabledDefault;
            public bool EANSuppl5Enabled
            {
                get
                {
                    if (reader != null)
                        return reader.UPCEAN.Supplemental5 == DisabledEnabled.ENABLE;

                    return eanSuppl5EnabledDefault == DisabledEnabled.ENABLE;
                }
                set
                {
                    if (value) eanSuppl5EnabledDefault = DisabledEnabled.ENABLE;
                    else eanSuppl5EnabledDefault = DisabledEnabled.DISABLE;

                    if (reader != null)
                        reader.UPCEAN.Supplemental5 = eanSuppl5EnabledDefault;
                }
            }

            /// <summary>
            /// Maps the library's supplemental modes to two values: ALWAYS is reported as Ignore
            /// and every other mode as AutoDiscriminate. Setting Ignore stores ALWAYS, and any
            /// other value stores AUTO.
            /// </summary>
            Symbol.Barcode.UPCEAN.SupplementalModes eanSupplsModeDefault = Symbol.Barcode.UPCEAN.SupplementalModes.AUTO;
            public EANSupplementsMode EANSupplsMode
            {
                get
                {
                    if (reader != null)
                    {
                        if (reader.UPCEAN.SupplementalMode ==
                                Symbol.Barcode.UPCEAN.SupplementalModes.ALWAYS)
                            return EANSupplementsMode.Ignore;
                        else return EANSupplementsMode.AutoDiscriminate;
                    }
                    else
                    {
                        if (eanSupplsModeDefault == Symbol.Barcode.UPCEAN.SupplementalModes.ALWAYS)
                            return EANSupplementsMode.Ignore;

                        return EANSupplementsMode.AutoDiscriminate;
                    }

                }
                set
                {
                    if (value == EANSupplementsMode.Ignore) eanSupplsModeDefault = Symbol.Barcode.UPCEAN.SupplementalModes.ALWAYS;
                    else eanSupplsModeDefault = Symbol.Barcode.UPCEAN.SupplementalModes.AUTO;

                    if (reader != null)
                        reader.UPCEAN.SupplementalMode = eanSupplsModeDefault;
                }
            }

            /// <summary>
            /// Runs once for each completed read. The flag is cleared because the posted read has
            /// been used up. A successful read goes to HandleData without posting another read, so
            /// the caller must call TurnOn again. A cancel or a timeout ends scanning. Any other
            /// error result calls TurnOn to post a fresh read.
            /// </summary>
            private void MyReader_ReadNotify(object sender, EventArgs e)
            {
                ReaderData TheReaderData = reader.GetNextReaderData();
                isTurnedOn = false;

                if (TheReaderData.Result == Symbol.Results.SUCCESS)
                {
                    HandleData(TheReaderData);
                }
                else
                {
                    if (TheReaderData.Result == Symbol.Results.CANCELED)
                    {
                        // Do nothing.
                    }
                    else
                    {
                        if (TheReaderData.Result == Symbol.Results.E_SCN_READTIMEOUT)
                        {
                            return;
                        }
                        TurnOn();
                    }
                }
            }

            /// <summary>
            /// Set only by InitReader in binary mode; otherwise CurrentEncoding supplies ASCII.
            /// </summary>
            Encoding encoding = null;
            Encoding CurrentEncoding
            {
                get
                {
                    if (encoding == null) encoding = Encoding.ASCII;
                    return encoding;
                }
            }

            /// <summary>
            /// Text results are used as they are. Binary results are decoded with CurrentEncoding
            /// over the first Length bytes. The type passed to OnScan is -1 unless the decoder
            /// reported EAN128 and the text has no '('. For example "01ABC" is reported as
            /// DataMatrix, while "(01)ABC" keeps -1.
            /// </summary>
            void HandleData(ReaderData TheReaderData)
            {
                string data = "";

                if (TheReaderData.IsText)
                {
                    data = TheReaderData.Text;
                }
                else
                {
                    data = CurrentEncoding.GetString(TheReaderData.RawData, 0, TheReaderData.Length);
                }

                string barCodeType = "";
                Alnotor.Barcoding.BarcodeType barcodeType = (Alnotor.Barcoding.BarcodeType)(-1);
                if (TheReaderData.Type == Symbol.Barcode.DecoderTypes.EAN128 &&
                    data.IndexOf('(') == -1)
                {
                    barcodeType = Alnotor.Barcoding.BarcodeType.DataMatrix;
                }

                // The decoded text itself is what goes out as the first OnScan argument.
                barCodeType = data;
                OnScan(barCodeType, barcodeType);
            }

            /// <summary>
            /// Calls the base Dispose first, then detaches the handler and flushes, then releases
            /// the reader and the buffer.
            /// </summary>
            public void Dispose()
            {
                base.Dispose();
                this.TurnOff();
                this.TermReader();
            }
        }

        /// <summary>
        /// Plays generated tones through the static audioController on the models that IsMC1000 or
        /// IsMT2000 match, or when the controller reports no support. On any other terminal it
        /// plays the wav file. The controller is set by the SymbolMobileComputer constructor.
        /// </summary>
        private class InternalAudio : AudioPlayer
        {
            public InternalAudio()
            {
            }

            public override void PlayError(string fileName)
            {
                if ((SymbolMobileComputer.IsMC1000())
                    || (SymbolMobileComputer.IsMT2000())
                    || !SymbolMobileComputer.audioController.IsSupported)
                {
                    // A failed tone is retried once after a 200 ms pause; a second failure is
                    // ignored.
                    try
                    {
                        SymbolMobileComputer.audioController.PlayAudio(1500, 0x258);
                    }
                    catch
                    {
                        try
                        {
                            Thread.Sleep(200);
                            SymbolMobileComputer.audioController.PlayAudio(1500, 0x258);
                        }
                        catch { }
                    }
                }
                else
                {
                    Alnotor.Warehouse.Compact.AudioPlayer.PlayFile(fileName, false);
                }
            }
            public override void PlaySound(string fileName, bool async)
            {
                if ((SymbolMobileComputer.IsMC1000())
                    || (SymbolMobileComputer.IsMT2000())
                    || !SymbolMobileComputer.audioController.IsSupported)
                {
                    // A file whose name ends in message.wav, in any case, becomes three short
                    // tones separated by 50 ms pauses. Every other file becomes one longer tone.
                    // The async flag has no effect on this path.
                    if (fileName.EndsWith("message.wav", StringComparison.InvariantCultureIgnoreCase))
                    {
                        SymbolMobileComputer.audioController.PlayAudio(50, 0x6a4);
                        System.Threading.Thread.Sleep(50);
                        SymbolMobileComputer.audioController.PlayAudio(50, 0x6a4);
                        System.Threading.Thread.Sleep(50);
                        SymbolMobileComputer.audioController.PlayAudio(50, 0x6a4);
                    }
                    else SymbolMobileComputer.audioController.PlayAudio(200, 0x6a4);
                }
                else
                {
                    Alnotor.Warehouse.Compact.AudioPlayer.PlayFile(fileName, async);
                }
            }
        }

        /// <summary>
        /// Created with this object; the scanner builds no reader until its first TurnOn.
        /// </summary>
        private InternalScanner internalScanner = new InternalScanner();
        private InternalAudio internalAudio = new InternalAudio();

        // display
        private static Symbol.Display.Device display;
        /// <summary>
        /// These fields are static, so they are shared by the static BacklightOffLoop and by
        /// InternalAudio, and each new instance's constructor overwrites them.
        /// </summary>
        private static Symbol.Display.Controller displayController;
        private static System.Threading.Thread backlightOffLoopThread;
        /// <summary>
        /// The moment after which the loop dims the backlight. Wakeup moves it 5 seconds ahead, and
        /// the loop sets it to DateTime.MaxValue after dimming, so the backlight dims once per
        /// wakeup.
        /// </summary>
        private static DateTime backlightTunOffTime;

        // audio
        private static Symbol.Audio.Device audio;
        private static Symbol.Audio.Controller audioController;

        /// <summary>
        /// -1 means the model has not been read yet. The model checks load it on first use, and
        /// GetDeviceId may overwrite it.
        /// </summary>
        private static int _TERMINAL_MODEL_ID = -1;

        /// <summary>
        /// Throws InvalidOperationException on a non-matching terminal before touching any device.
        /// The display is selected only when backlight control is allowed; otherwise display keeps
        /// whatever an earlier instance left in it. A display or audio type other than Standard or
        /// Simulated leaves the matching controller unset.
        /// </summary>
        public SymbolMobileComputer()
            : base()
        {
            if (!IsCurrentDeviceASymbolDevice())
                throw new InvalidOperationException(LR.Get("The terminal is not a Motorola device (Symbol)."));

            if (!MainApp.ForbidBacklightControl)
            {
                display = (Symbol.Display.Device)Symbol.StandardForms.SelectDevice.Select(
                    Symbol.Display.Controller.Title, Symbol.Display.Device.AvailableDevices);
            }

            Symbol.Barcode.Device[] devices = Symbol.Barcode.Device.AvailableDevices;

            if (display != null)
            {
                switch (display.DisplayType)
                {
                    case Symbol.Display.DisplayType.Standard:
                        displayController = new Symbol.Display.StandardDisplay(display);
                        break;
                    case Symbol.Display.DisplayType.Simulated:
                        displayController = new Symbol.Display.SimulatedDisplay(display);
                        break;
                }

                // The dimming thread runs only on models that IsMC1000 matches. It is a background
                // thread, so it doesn't keep the process alive on exit.
                if (IsMC1000())
                {
                    backlightOffLoopThread = new System.Threading.Thread(new ThreadStart(BacklightOffLoop));
                    backlightOffLoopThread.IsBackground = true;
                    backlightOffLoopThread.Start();
                }
            }

            // audio

            audio = (Symbol.Audio.Device)Symbol.StandardForms.SelectDevice.Select(
                Symbol.Audio.Controller.Title, Symbol.Audio.Device.AvailableDevices);

            if (audio != null)
            {
                switch (audio.AudioType)
                {
                    case Symbol.Audio.AudioType.Standard:
                        audioController = new Symbol.Audio.StandardAudio(audio);
                        break;
                    case Symbol.Audio.AudioType.Simulated:
                        audioController = new Symbol.Audio.SimulatedAudio(audio);
                        break;
                }

            }
        }

        #region For internal use

        /// <summary>
        /// Case-insensitive prefix test on the OEM info string; either of two prefixes is accepted.
        /// </summary>
        public static bool IsCurrentDeviceASymbolDevice()
        {
            if (Alnotor.Environment.OemInfo.StartsWith("SYMBOL", StringComparison.InvariantCultureIgnoreCase) ||
                Alnotor.Environment.OemInfo.StartsWith("MOTOROLA", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Each model check reads the model ID on first use, so it can throw whenever
        /// GetTerminalModelId throws.
        /// </summary>
        public static bool IsMC1000()
        {
            if (_TERMINAL_MODEL_ID == -1) GetTerminalModelId();
            return _TERMINAL_MODEL_ID == MODEL_ID_MC1000_CE42 || _TERMINAL_MODEL_ID == MODEL_ID_MC1000_CE50;
        }
        public static bool IsMT2000()
        {
            if (_TERMINAL_MODEL_ID == -1) GetTerminalModelId();
            return _TERMINAL_MODEL_ID == MODEL_ID_MT2000_BATCH || _TERMINAL_MODEL_ID == MODEL_ID_MT2000_WIFI;
        }
        public static bool IsMC2100()
        {
            if (_TERMINAL_MODEL_ID == -1) GetTerminalModelId();
            return _TERMINAL_MODEL_ID == MODEL_ID_MC2100_WIFI;
        }

        /// <summary>
        /// Failures while creating TerminalInfo or reading UniqueUnitID are wrapped in an Exception
        /// with a method tag. If the config value read is -1, the next model check queries the
        /// terminal again.
        /// </summary>
        static void GetTerminalModelId()
        {
            TerminalInfo info = null;
            byte[] array = null;
            try
            {
                info = new TerminalInfo();
                array = info.UniqueUnitID;
            }
            catch(Exception e)
            {
                throw new Exception("SymbolDevice.GetDeviceId", e);
            }

            _TERMINAL_MODEL_ID = info.ConfigData.TERMINAL;
        }
        #endregion

        /// <summary>
        /// Empty means no ID has been computed yet; once set, GetDeviceId returns it without
        /// querying the terminal.
        /// </summary>
        string cachedCode = string.Empty;
        /// <summary>
        /// Hex-encodes the unit ID bytes and prefixes the model ID. Then the serial number decides
        /// the final form. With an empty serial, or when the embedded list contains the hex code,
        /// the hex code is used; otherwise the serial is used, prefixed with the model when one is
        /// known. The result goes through CleanupDeviceId before it is cached. Any failure ends in
        /// an exception, and nothing is cached.
        /// </summary>
        public override string GetDeviceId()
        {
            if (cachedCode != string.Empty) return cachedCode;

            string esn = "";
            TerminalInfo info = null;
            byte[] array = null;
            try
            {
                info = new TerminalInfo();
                array = info.UniqueUnitID;
                esn = info.ESN.Trim();
            }
            catch (Exception e)
            {
                throw new Exception("SymbolDevice.GetDeviceId", e);
            }

            if (array == null)
            {
                throw new Exception(LR.Get("Unique Symbol device ID = null."));
            }

            // Shorter IDs are padded with zero bytes to 16, and longer ones are kept whole; for
            // example, a 12-byte ID gains four 00 bytes.
            if (array.Length < 16)
            {
                byte[] arrayT = new byte[16];
                array.CopyTo(arrayT, 0);
                for (int i = array.Length; i < 16; i++) arrayT[i] = 0;
                array = arrayT;
            }


            try
            {
                StringBuilder sb = new StringBuilder();
                // A dash follows the bytes at indexes 4, 8 and 12, but not index 0. So bytes 01
                // through 10 give "0102030405-06070809-0A0B0C0D-0E0F10".
                for (int i = 0; i < array.Length; i++)
                {
                    sb.Append(string.Format("{0:X2}", array[i]));
                    if (i > 0 && i % 4 == 0) sb.Append("-");
                }

                string code = sb.ToString();

                if (info != null)
                {
                    // A terminal value other than -1 from this query refreshes the shared model
                    // ID.
                    int terminal = info.ConfigData.TERMINAL;
                    if (terminal != -1) _TERMINAL_MODEL_ID = terminal;
                }
                // With a model ID of 7, the code becomes "7-0102030405-…".
                if (_TERMINAL_MODEL_ID != -1) code = _TERMINAL_MODEL_ID.ToString() + "-" + code;

                // if serial unit ID is not empty we check old code
                if (string.IsNullOrEmpty(esn)) cachedCode = code;
                else if (FindOldCode(code)) cachedCode = code;
                else if (_TERMINAL_MODEL_ID != -1) cachedCode = _TERMINAL_MODEL_ID.ToString() + "-" + esn;
                else cachedCode = esn;

                // CleanupDeviceId runs on whichever form was chosen, and its result is what gets
                // cached.
                cachedCode = CleanupDeviceId(cachedCode);

                return cachedCode;
            }
            catch (Exception ex)
            {
                throw new Exception("SymbolDevice.GetDeviceId formatting bytes", ex);
            }
        }

        /// <summary>
        /// Reads an embedded text resource line by line and looks for an exact, case-sensitive
        /// match after trimming. Any error, including a missing resource, gives false.
        /// </summary>
        bool FindOldCode(string devId)
        {
            try
            {
                Type type = typeof(SymbolMobileComputer);

                var stream = type.Assembly.GetManifestResourceStream("Alnotor.Compact.Core.Symbol.codes.txt");
                using (StreamReader sr = new StreamReader(stream))
                {
                    if (sr != null)
                    {
                        while(!sr.EndOfStream)
                        {
                            string s = sr.ReadLine();
                            if (s != null) s = s.Trim();
                            if (!String.IsNullOrEmpty(s) && s == devId) return true;
                        }
                    }
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Returns the same scanner instance for the whole life of this object.
        /// </summary>
        public override Alnotor.Warehouse.Compact.BarcodeScanner Scanner
        {
            get { return (Alnotor.Warehouse.Compact.BarcodeScanner)internalScanner; }
        }

        public override Alnotor.Warehouse.Compact.AudioPlayer AudioPlayer
        {
            get { return internalAudio; }
        }

        /// <summary>
        /// Turns the backlight on at level 4, capped at the highest supported level; with 3 levels
        /// it uses 2. It also schedules dimming 5 seconds later. Nothing happens to the display
        /// when no controller exists or backlight control is forbidden. Errors are ignored, and
        /// base.Wakeup runs in every case.
        /// </summary>
        public override void Wakeup()
        {
            try
            {
                if (displayController != null && !MainApp.ForbidBacklightControl)
                {
                    backlightTunOffTime = DateTime.Now.AddSeconds(5);
                    {
                        displayController.BacklightState = Symbol.Display.BacklightState.On;

                        int level = 4;
                        if (level >= displayController.BacklightIntensityLevels)
                            level = displayController.BacklightIntensityLevels - 1;

                        // Activate the display using the supported backlight intensity level
                        displayController.BacklightIntensityLevel = level;

                    }
                }
            }
            catch { }

            base.Wakeup();
        }

        /// <summary>
        /// Polls every 2 seconds while the thread field is set, a controller exists and backlight
        /// control is allowed, so dimming comes roughly 5 to 7 seconds after a wakeup. On terminals
        /// that IsMC1000 matches it switches the backlight off. Otherwise it sets level 1, or 0
        /// when the display offers at most one level.
        /// </summary>
        static void BacklightOffLoop()
        {
            while (backlightOffLoopThread != null &&
                displayController != null && !MainApp.ForbidBacklightControl)
            {
                System.Threading.Thread.Sleep(2000);

                if (System.DateTime.Now > backlightTunOffTime)
                {
                    if (IsMC1000())
                    {
                        displayController.BacklightState = Symbol.Display.BacklightState.Off;
                    }
                    else
                    {
                        int level = 1;
                        // If none present, simply turn off as backlight level will have no effect
                        if (displayController.BacklightIntensityLevels <= 1)
                            level = 0;
                        displayController.BacklightIntensityLevel = level;
                    }

                    backlightTunOffTime = DateTime.MaxValue;
                }
            }
        }

        /// <summary>
        /// Releases only the static audio controller and sets it to null, so a second call does
        /// nothing and other instances lose the controller too. Display, thread and scanner are
        /// left as they are.
        /// </summary>
        public override void Dispose()
        {
            if (audioController != null)
            {
                try
                {
                    audioController.Dispose();
                    audioController = null;
                }
                catch { } 
            }
        }
    }
}
