/*
 * Drives the Symbol barcode reader for the scanner object of SymbolMobileComputer. The first
 * TurnOn calls InitReader, which creates the reader and its ReaderData buffer, applies
 * barcodesettings.xml to the reader by reflection and saves the resulting configuration as the
 * default snapshot. TurnOn then hooks ReadNotify and queues one asynchronous read.
 * MyReader_ReadNotify turns reading off, decodes the bytes or text into a string and raises
 * OnScan, so a successful scan ends reading mode until TurnOn is called again. Symbology changes
 * go through reader.Decoders and re-arm the read if one was pending. On device resume the reader
 * is torn down and rebuilt on the UI thread, and the previous on state is restored.
 */
using System;

using System.Text;

namespace Alnotor.Warehouse.Compact
{
    public partial class SymbolMobileComputer
    {
        internal class InternalScanner : BarcodeScanner
        {
            /// <summary>
            /// Used by InitWavFilePlayType only on an MC65 whose reader has no success wave file,
            /// and only if this file exists; HandleData then plays it in software.
            /// </summary>
            const string DEFAULT_WAV_PATH = @"\Windows\DataWedge\Wav\decode.wav";
            /// <summary>
            /// Compared with the status reported by the DataWedge COM object in StopDatawedge; any
            /// other status leaves it alone.
            /// </summary>
            const int DATAWEDGE_STATUS_RUNNING = 1;
            /// <summary>
            /// unchecked lets a hex literal above int.MaxValue wrap to a negative int, so it can be
            /// compared with the int cast of ReaderData.Result in MyReader_ReadNotify.
            /// </summary>
            const int RESULT_NO_SOURCE_READER_DATA = unchecked((int)0xA000001D);
            /// <summary>
            /// Same comparison as above; a read that ends with either of these two results is
            /// dropped without re-arming the scanner.
            /// </summary>
            const int RESULT_BLUETOOTH_TIMEOUT = unchecked((int)0xA000001F);
            /// <summary>
            /// Empty means the hardware beep is used; a non-empty path makes HandleData play that
            /// file on each successful scan.
            /// </summary>
            string _softWavFile = "";
            private SymbolMobileComputer _mc;
            /// <summary>
            /// Snapshot from reader.Changes.Save() taken at the end of InitReader, after
            /// ApplySettings and the init overrides; stays null if that save throws, and
            /// EnableDefaultBarcodeTypes then does nothing.
            /// </summary>
            private object _dfltParametersInfo;
            /// <summary>
            /// Set by BackupSymbologySettings and never cleared, so RestoreSymbologySettings can
            /// apply the same backup any number of times.
            /// </summary>
            private object _objectParametersInfo;
            /// <summary>
            /// Null until InitReader succeeds, and set back to null by TermReader or a failed init;
            /// InitReader refuses to run while it is non-null.
            /// </summary>
            private Symbol.Barcode.Reader reader = null;
            /// <summary>
            /// The buffer handed to Actions.Read; InitReader creates it in either Binary or Text
            /// mode, which decides which branch HandleData takes.
            /// </summary>
            private Symbol.Barcode.ReaderData readerData = null;
            /// <summary>
            /// One delegate instance is kept so that every ReadNotify -= in TurnOn and TurnOff
            /// removes exactly the handler that += added.
            /// </summary>
            EventHandler scanEventHandler = null;
            /// <summary>
            /// Only CommonDevice_OnResume clears this flag, so after the user declines a soft reset
            /// the next init attempt comes after a resume.
            /// </summary>
            bool preventInitReader = false; //если произошла ошибка и сканер считается неинициализированным - не надо повторять попытки его повторной инициализации
            /// <summary>
            /// Stays null when barcodesettings.xml is missing or does not deserialize to
            /// BarcodeSettings; ApplySettings then uses its built-in UPC/EAN supplemental setup.
            /// </summary>
            BarcodeSettings settings;

            /// <summary>
            /// The constructor only stops DataWedge and subscribes to resume; the reader itself is
            /// created lazily by the first TurnOn.
            /// </summary>
            public InternalScanner(SymbolMobileComputer mc)
            {
                this._mc = mc;
                //при запуске сразу гасим програму DataWedge, поскольку какие то настройки она может выполнять без нашего участия
                StopDatawedge();
                CommonDevice.OnResume += new EventHandler(CommonDevice_OnResume);
            }
            /// <summary>
            /// Runs through FormStack.Invoke so the whole rebuild happens on the UI thread, with a
            /// one-second pause between teardown and recreation.
            /// </summary>
            void CommonDevice_OnResume(object sender, EventArgs e)
            {
                Alnotor.CompactForms.FormStack.Invoke(new EventHandler(delegate(object s, EventArgs args)
                {
                    StopDatawedge();
                    // TermReader must come first because InitReader returns false without doing
                    // anything while reader is still set.
                    TermReader();
                    preventInitReader = false;
                    System.Threading.Thread.Sleep(1000);
                    InitReader();
                    // TermReader does not touch the isTurnedOn field, so it still records whether
                    // reading was on before the suspend; it is reset to false first because TurnOn
                    // returns immediately while the flag is true.
                    if (isTurnedOn)
                    {
                        isTurnedOn = false;
                        TurnOn();
                    }
                }));
            }

            /// <summary>
            /// Does nothing before the reader exists; a second call overwrites the earlier backup.
            /// </summary>
            public override void BackupSymbologySettings()
            {
                if (this.reader != null)
                {
                    this._objectParametersInfo = reader.Changes.Save();
                }
            }

            /// <summary>
            /// Uses the IsTurnedOn property, which reads the live reader, not the isTurnedOn field;
            /// if no read is pending, the decoder change simply applies to the next TurnOn.
            /// </summary>
            void _reinitReaderAfterSymbologyChange()
            {
                if (this.IsTurnedOn)
                {
                    TurnOff();
                    TurnOn();
                }
            }

            /// <summary>
            /// Needs both a reader and a prior backup; otherwise the call is ignored.
            /// </summary>
            public override void RestoreSymbologySettings()
            {
                if (this.reader != null && this._objectParametersInfo != null)
                {
                    reader.Changes.Restore(this._objectParametersInfo);
                    _reinitReaderAfterSymbologyChange();
                }
            }

            /// <summary>
            /// Restores the InitReader snapshot, which already contains what ApplySettings set from
            /// the settings file, not the reader's factory values.
            /// </summary>
            public override void EnableDefaultBarcodeTypes()
            {
                if (this.reader != null && this._dfltParametersInfo != null)
                {
                    reader.Changes.Restore(this._dfltParametersInfo);
                    _reinitReaderAfterSymbologyChange();
                }
            }

            /// <summary>
            /// Precondition: InitReader has created the reader, since reader is used directly here;
            /// setting SoftTrigger only when it differs avoids a redundant write.
            /// </summary>
            public override void DownSoftwareTrigger()
            {
                if (!reader.Info.SoftTrigger)
                    reader.Info.SoftTrigger = true;
            }

            /// <summary>
            /// Mirror of DownSoftwareTrigger, with the same need for an existing reader.
            /// </summary>
            public override void UpSoftwareTrigger()
            {
                if (reader.Info.SoftTrigger)
                    reader.Info.SoftTrigger = false;
            }

            /// <summary>
            /// A type with no case in ConvertEnum becomes DecoderTypes.NONE, and that is the value
            /// SetEnabled then receives.
            /// </summary>
            public override void DisableBarcodeType(Alnotor.Barcoding.BarcodeType type)
            {
                if (this.reader == null)
                    return;
                Symbol.Barcode.DecoderTypes decoderType = ConvertEnum(type);
                this.reader.Decoders.SetEnabled(decoderType, false);
                _reinitReaderAfterSymbologyChange();
            }

            /// <summary>
            /// With enableOnlyThis, DisableAll runs first; for example, EnableBarcodeType(QRCode,
            /// true) leaves QRCODE as the only enabled decoder, while false adds QRCODE to the
            /// current set.
            /// </summary>
            public override void EnableBarcodeType(Alnotor.Barcoding.BarcodeType type, bool enableOnlyThis)
            {
                if (this.reader == null)
                    return;

                Symbol.Barcode.DecoderTypes decoderType = ConvertEnum(type);

                if (enableOnlyThis)
                {
                    this.reader.Decoders.DisableAll();
                }
                this.reader.Decoders.SetEnabled(decoderType, true);

                _reinitReaderAfterSymbologyChange();
            }

            /// <summary>
            /// One-to-one mapping to Symbol decoder types, except that UPCE maps to UPCE0; anything
            /// unlisted, such as GS1DataBarExpanded, maps to NONE.
            /// </summary>
            Symbol.Barcode.DecoderTypes ConvertEnum(Alnotor.Barcoding.BarcodeType type)
            {
                switch (type)
                {
                    case Alnotor.Barcoding.BarcodeType.AustraliaPost:
                        return Symbol.Barcode.DecoderTypes.AUSPOSTAL;
                    case Alnotor.Barcoding.BarcodeType.Aztec:
                        return Symbol.Barcode.DecoderTypes.AZTEC;
                    case Alnotor.Barcoding.BarcodeType.Bookland:
                        return Symbol.Barcode.DecoderTypes.BOOKLAND;
                    case Alnotor.Barcoding.BarcodeType.Codabar:
                        return Symbol.Barcode.DecoderTypes.CODABAR;
                    case Alnotor.Barcoding.BarcodeType.Code11:
                        return Symbol.Barcode.DecoderTypes.CODE11;
                    case Alnotor.Barcoding.BarcodeType.Code128:
                        return Symbol.Barcode.DecoderTypes.CODE128;
                    case Alnotor.Barcoding.BarcodeType.Code39:
                        return Symbol.Barcode.DecoderTypes.CODE39;
                    case Alnotor.Barcoding.BarcodeType.Code93:
                        return Symbol.Barcode.DecoderTypes.CODE93;
                    case Alnotor.Barcoding.BarcodeType.DataMatrix:
                        return Symbol.Barcode.DecoderTypes.DATAMATRIX;
                    case Alnotor.Barcoding.BarcodeType.EAN128:
                        return Symbol.Barcode.DecoderTypes.EAN128;
                    case Alnotor.Barcoding.BarcodeType.EAN13:
                        return Symbol.Barcode.DecoderTypes.EAN13;
                    case Alnotor.Barcoding.BarcodeType.EAN8:
                        return Symbol.Barcode.DecoderTypes.EAN8;
                    case Alnotor.Barcoding.BarcodeType.Interleaved2of5:
                        return Symbol.Barcode.DecoderTypes.I2OF5;
                    case Alnotor.Barcoding.BarcodeType.MicroPDF417:
                        return Symbol.Barcode.DecoderTypes.MICROPDF;
                    case Alnotor.Barcoding.BarcodeType.MicroQR:
                        return Symbol.Barcode.DecoderTypes.MICROQR;
                    case Alnotor.Barcoding.BarcodeType.PDF417:
                        return Symbol.Barcode.DecoderTypes.PDF417;
                    case Alnotor.Barcoding.BarcodeType.QRCode:
                        return Symbol.Barcode.DecoderTypes.QRCODE;
                    case Alnotor.Barcoding.BarcodeType.UPCA:
                        return Symbol.Barcode.DecoderTypes.UPCA;
                    case Alnotor.Barcoding.BarcodeType.UPCE:
                        return Symbol.Barcode.DecoderTypes.UPCE0;
                    case Alnotor.Barcoding.BarcodeType.UPCE1:
                        return Symbol.Barcode.DecoderTypes.UPCE1;
                    default:
                        return Symbol.Barcode.DecoderTypes.NONE;
                }
            }

            /// <summary>
            /// TurnOff comes first, so the handler is removed and pending reads are flushed before
            /// the reader is disabled.
            /// </summary>
            public override void StopScannerModule()
            {
                TurnOff();

                if (reader != null)
                {
                    reader.Actions.Disable();
                }
            }

            /// <summary>
            /// Only re-enables the reader; no read is queued until TurnOn runs.
            /// </summary>
            public override void StartScannerModule()
            {
                if (reader != null)
                {
                    reader.Actions.Enable();
                }
            }

            /// <summary>
            /// A failure to create the COM object is swallowed and the method quietly does nothing;
            /// Stop is called only while the reported status equals the running value.
            /// </summary>
            void StopDatawedge()
            {
                DataWedgeLib.DataWedgeAPI oAPI = null;

                try
                {
                    oAPI = new DataWedgeLib.DataWedgeAPIClass();
                }
                catch
                {
                }

                try
                {
                    if (oAPI != null && oAPI.status == DATAWEDGE_STATUS_RUNNING)
                        oAPI.Stop();
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Couldn't stop Datawedge"), ex, Log.LogType.DeveloperInfo);
                }

                // ReleaseComObject returns the remaining reference count, so looping until it
                // reaches zero drops every reference the runtime wrapper holds.
                if (oAPI != null)
                    while (System.Runtime.InteropServices.Marshal.ReleaseComObject(oAPI) > 0) { }
            }

            /// <summary>
            /// True only while the reader is enabled and has at least one read pending; this can
            /// differ from the isTurnedOn field that TurnOn and TurnOff maintain.
            /// </summary>
            public override bool IsTurnedOn
            {
                get
                {
                    if (this.reader == null)
                        return false;
                    return (this.reader.Info.IsEnabled && this.reader.Info.PendingReads > 0);
                }
            }

            /// <summary>
            /// Exposes the raw reader; null before InitReader succeeds or after TermReader.
            /// </summary>
            public Symbol.Barcode.Reader Reader
            {
                get { return reader; }
            }

            /// <summary>
            /// A missing file leaves settings as it was; a read or parse error is logged and also
            /// leaves it unchanged, and a result of another type becomes null through the as cast.
            /// </summary>
            void LoadSettings()
            {
                string configPath = System.IO.Path.Combine(PathConfiguration.MainPath, "barcodesettings.xml");
                if (System.IO.File.Exists(configPath))
                {
                    try
                    {
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(configPath))
                        {
                            string text = sr.ReadToEnd();
                            settings = DataExchanging.Serializer.Deserialize(text) as BarcodeSettings;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Write(LR.Get("Couldn't upload file barcodesettings.xml"), ex);
                    }
                }
            }

            /// <summary>
            /// Without usable settings, it enables both UPC/EAN supplementals in Auto mode.
            /// Otherwise, each named encoding is resolved case-insensitively, first among the
            /// properties of reader.Decoders and then among those of reader itself, and its Enabled
            /// flag and listed fields are set by reflection. Every failure is logged and skips only
            /// that item. One SetParameters call at the end commits all changes.
            /// </summary>
            void ApplySettings()
            {
                // An empty encodings list is treated the same as having no settings file.
                if (settings == null || settings.Encodings.Count == 0)
                {
                    try
                    {
                        reader.UPCEAN.Supplemental2 = Symbol.Barcode.DisabledEnabled.ENABLED;
                        reader.UPCEAN.Supplemental5 = Symbol.Barcode.DisabledEnabled.ENABLED;
                        reader.UPCEAN.SupplementalMode = Symbol.Barcode.UPCEAN.SupplementalModes.Auto;
                    }
                    catch (Exception ex)
                    {
                        Log.Write(LR.Get("Couldn't enable supplementals for UPCEAN"), ex);
                    }

                    try
                    {
                        // Commits the supplemental values set just above to the reader.
                        reader.Actions.SetParameters();
                    }
                    catch (Exception ex)
                    {
                        Log.Write(LR.Get("Couldn't apply setParameters to barcode encodings."), ex);
                    }
                    return;
                }
                foreach (BarcodeEncoding encoding in settings.Encodings)
                {
                    if (string.IsNullOrEmpty(encoding.Name))
                    {
                        Log.Write(LR.Get("The encoding doesn't have a name set."));
                        continue;
                    }

                    // Marks that the property was found on reader rather than on Decoders, so
                    // GetValue is called on the matching owner object.
                    bool additional = false;
                    // For example, a name that matches no Decoders property but matches reader's
                    // UPCEAN property (case ignored) takes the second lookup and sets additional
                    // to true.
                    System.Reflection.PropertyInfo mainProperty = GetProperty(reader.Decoders, encoding.Name);
                    if (mainProperty == null)
                    {
                        mainProperty = GetProperty(reader, encoding.Name);
                        if (mainProperty == null)
                        {
                            Log.Write(string.Format(LR.Get("The {0} encoding was not found."), encoding.Name));
                            continue;
                        }
                        additional = true;
                    }

                    object mainObj = null;
                    try
                    {
                        if (additional)
                        {
                            mainObj = mainProperty.GetValue(reader, null);
                        }
                        else
                        {
                            mainObj = mainProperty.GetValue(reader.Decoders, null);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Write(string.Format(LR.Get("Couldn't get the {0} encoding object."), encoding.Name), ex);
                        continue;
                    }

                    if (mainObj == null)
                    {
                        Log.Write(string.Format(LR.Get("Couldn't get the {0} encoding object."), encoding.Name));
                        continue;
                    }

                    // Only decoder parameter objects get the Enabled flag; objects taken from
                    // reader itself go straight to their fields.
                    if (mainObj is Symbol.Barcode.DecoderParamsAPI)
                    {
                        System.Reflection.PropertyInfo enabledProperty = GetProperty(mainObj, "Enabled");
                        if (enabledProperty == null)
                        {
                            Log.Write(string.Format(LR.Get("The Enabled property in the {0} encoding was not found."), encoding.Name));
                        }
                        else
                        {
                            try
                            {
                                enabledProperty.SetValue(mainObj, encoding.Enabled, null);
                            }
                            catch (Exception ex)
                            {
                                Log.Write(string.Format(LR.Get("Failed to set the {0} property in the {1} encoding."), "Enabled", encoding.Name), ex);
                            }
                        }

                        // A disabled decoder's Fields are skipped, even if setting Enabled above
                        // failed or the property was missing.
                        if (!encoding.Enabled)
                            continue;
                    }

                    // Each field is looked up and set on its own, so one bad field name or value
                    // does not stop the rest.
                    foreach (FieldValue field in encoding.Fields)
                    {
                        System.Reflection.PropertyInfo fieldProperty = GetProperty(mainObj, field.FieldName);
                        if (fieldProperty == null)
                        {
                            Log.Write(string.Format(LR.Get("The {0} property in the {1} encoding was not found."), field.FieldName, encoding.Name));
                            continue;
                        }
                        try
                        {
                            // The configured value is converted to the property's declared type
                            // before assignment; a conversion or setter exception is logged.
                            fieldProperty.SetValue(mainObj, Alnotor.DataCollection.Convertion.Convert(field.Value, fieldProperty.PropertyType), null);
                        }
                        catch (Exception ex)
                        {
                            Log.Write(string.Format(LR.Get("Failed to set the {0} property to {1} in the {2} encoding."),
                                fieldProperty.Name, field.Value.ToString(), encoding.Name), ex);
                        }
                    }
                }
                // A single commit after all encodings pushes every property change to the reader.
                try
                {
                    reader.Actions.SetParameters();
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Couldn't apply setParameters to barcode encodings."), ex);
                }
            }

            /// <summary>
            /// Returns the first public property whose name equals name, ignoring case, or null
            /// when none matches; obj must not be null, because GetType is called on it.
            /// </summary>
            System.Reflection.PropertyInfo GetProperty(object obj, string name)
            {
                Type type = obj.GetType();
                System.Reflection.PropertyInfo[] properties = type.GetProperties();
                foreach (var property in properties)
                {
                    if (string.Compare(property.Name, name, true) == 0)
                        return property;
                }
                return null;
            }

            /// <summary>
            /// Returns true only when it built a new reader; it returns false when one already
            /// exists, when init is blocked, or on failure. Order: load settings, create the reader
            /// and buffer, enable, apply settings, force CodeIdType and aim overrides, commit,
            /// snapshot the defaults, then choose the sound mode.
            /// </summary>
            bool InitReader()
            {
                try
                {
                    if (reader != null)
                    {
                        return false;
                    }
                    if (preventInitReader)
                    {
                        return false;
                    }
                    LoadSettings();

                    reader = new Symbol.Barcode.Reader();
                    //DataMode при котором данные передаються в виде бинарного массива
                    string mode = MainApp.Configuration["symbol"]["mode"];
                    if (string.Compare(mode, "Binary", true) == 0)
                    {
                        readerData = new Symbol.Barcode.ReaderData(Symbol.Barcode.ReaderDataTypes.Binary, Symbol.Barcode.ReaderDataLengths.MaximumLabel);
                        // An empty name keeps the current encoding; an unknown name is logged and
                        // also keeps it, and CurrentEncoding then falls back to ASCII if none was
                        // ever set.
                        string encodingName = Alnotor.Warehouse.Compact.MainApp.Configuration["symbol"]["encoding"];
                        try
                        {
                            if (encodingName != "")
                                encoding = System.Text.Encoding.GetEncoding(encodingName);
                        }
                        catch (PlatformNotSupportedException ex)
                        {
                            Log.Write(string.Format(LR.Get("The '{0} ' encoding specified in the configuration file is not supported on this TSD"), encodingName), ex);
                        }
                        catch (Exception ex)
                        {
                            Log.Write(LR.Get("Initializing the Symbol Scanner"), ex);
                        }
                    }
                    else
                    {
                        readerData = new Symbol.Barcode.ReaderData(Symbol.Barcode.ReaderDataTypes.Text, Symbol.Barcode.ReaderDataLengths.MaximumLabel);
                    }
                    // The handler is only created here; TurnOn attaches it.
                    scanEventHandler = new EventHandler(this.MyReader_ReadNotify);
                    // Enabled before settings are applied; TurnOn repeats Enable plus
                    // ApplySettings only when it finds the reader disabled.
                    this.reader.Actions.Enable();
                    ApplySettings();
                    // Set after ApplySettings, so it overrides any CodeIdType value that the
                    // settings file might have put on reader.Parameters.
                    this.reader.Parameters.CodeIdType = Symbol.Barcode.CodeIdTypes.None;
                    // Only imager and laser readers get an aim type; other reader types keep their
                    // configuration.
                    switch (reader.ReaderParameters.ReaderType)
                    {
                        case Symbol.Barcode.READER_TYPE.READER_TYPE_IMAGER:
                            reader.ReaderParameters.ReaderSpecific.ImagerSpecific.AimType = Symbol.Barcode.AIM_TYPE.AIM_TYPE_TRIGGER;
                            reader.ReaderParameters.ReaderSpecific.ImagerSpecific.IlluminationMode = Symbol.Barcode.ILLUMINATION_MODE.ILLUMINATION_AUTO;
                            break;
                        case Symbol.Barcode.READER_TYPE.READER_TYPE_LASER:
                            //мигает при сканировании лазером
                            reader.ReaderParameters.ReaderSpecific.LaserSpecific.AimType = Symbol.Barcode.AIM_TYPE.AIM_TYPE_TRIGGER;
                            break;
                    }
                    // This second commit pushes the CodeIdType and aim overrides made after
                    // ApplySettings.
                    this.reader.Actions.SetParameters();
                    // A failing save is ignored, which leaves _dfltParametersInfo null.
                    try
                    {
                        this._dfltParametersInfo = reader.Changes.Save();
                    }
                    catch
                    {
                    }
                    InitWavFilePlayType();
                    return true;
                }
                catch (Symbol.Exceptions.OperationFailureException opex)
                {
                    // Only this failure offers a soft reset. Declining blocks further init
                    // attempts; any other OperationFailureException clears the reader, so a later
                    // call retries.
                    if (opex.Message == "SCAN_Enable")
                    {
                        // Choosing Yes calls SoftReset and leaves reader and readerData as they
                        // are; No clears them and blocks further init attempts.
                        System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(LR.Get("Error initializing the scanner. Perhaps restarting the terminal will help. Restart it?"), "",
                        System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        if (result == System.Windows.Forms.DialogResult.Yes)
                        {
                            CommonDevice.SoftReset();
                        }
                        else
                        {
                            reader = null;
                            readerData = null;
                            Log.Write(LR.Get("Couldn't initialize the terminal scanner."), opex);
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
                catch (Exception ex)
                {
                    reader = null;
                    readerData = null;
                    Log.Write(LR.Get("Couldn't initialize the terminal scanner."), ex);
                    return false;
                }
            }

            /// <summary>
            /// Re-evaluated on every init. Only on an MC65 with no configured success wave file,
            /// and only if the default file exists, the reader's beep time is set to 0 and
            /// HandleData plays the file in software instead.
            /// </summary>
            void InitWavFilePlayType()
            {
                //FIX bug with hardware playing of wav files under MC65               
                _softWavFile = "";
                if (SymbolMobileComputer.IsMC65() && string.IsNullOrEmpty(reader.Parameters.Feedback.Success.WaveFile)
                    && System.IO.File.Exists(DEFAULT_WAV_PATH))
                {
                    reader.Parameters.Feedback.Success.BeepTime = 0;
                    _softWavFile = DEFAULT_WAV_PATH;
                }
            }

            /// <summary>
            /// Nulls both fields so InitReader can run again; if an exception interrupts, it is
            /// logged and the fields not yet reached keep their values.
            /// </summary>
            void TermReader()
            {
                try
                {
                    if (reader != null)
                    {
                        //если этого не делать, будет краш при Dispose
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
            /// Does nothing while the isTurnedOn field is set. Otherwise it creates the reader if
            /// needed, detaches and reattaches the handler so it is attached exactly once, flushes
            /// stale reads, and queues a read only if none is pending. On a read error it cancels
            /// and tries once more. isTurnedOn becomes true whenever a reader and buffer exist,
            /// even if the retry also failed.
            /// </summary>
            public override void TurnOn()
            {
                if (isTurnedOn)
                    return;
                try
                {
                    InitReader();
                    if (reader != null && readerData != null)
                    {
                        // Removing the handler before adding it keeps repeated TurnOn calls from
                        // stacking handlers.
                        this.reader.ReadNotify -= this.scanEventHandler;
                        this.reader.Actions.Flush();
                        this.reader.ReadNotify += this.scanEventHandler;
                        if (!this.reader.Info.IsEnabled)
                        {
                            this.reader.Actions.Enable();
                            ApplySettings();
                        }

                        try
                        {
                            // Guards against queuing a second read while one is outstanding in
                            // either the reader or the buffer.
                            if (this.reader.Info.PendingReads == 0 && !readerData.IsPending)
                            {
                                this.reader.Actions.Read(this.readerData);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Write("Read #1", ex);
                            try
                            {
                                this.reader.Actions.CancelRead(readerData);
                            }
                            catch (Exception ex2)
                            {
                                Log.Write("CancelRead", ex2);
                            }
                            try
                            {
                                this.reader.Actions.Read(this.readerData);
                            }
                            catch (Exception ex3)
                            {
                                Log.Write("Read #2", ex3);
                            }
                        }
                        // Not reached when InitReader left reader or readerData null, so the flag
                        // stays false and a later call retries.
                        isTurnedOn = true;
                    }
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Couldn't enable the terminal reader scanner."), ex);
                }
            }

            /// <summary>
            /// The flag is cleared before anything that can throw, so it is false even if Flush
            /// fails.
            /// </summary>
            public override void TurnOff()
            {
                try
                {
                    isTurnedOn = false;
                    if (reader != null)
                    {
                        this.reader.ReadNotify -= this.scanEventHandler;
                        this.reader.Actions.Flush();
                    }
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Couldn't turn off the terminal scanner from reading mode."), ex);
                }
            }
            /// <summary>
            /// Disables the reader without touching isTurnedOn or the ReadNotify handler.
            /// </summary>
            public void Disable()
            {
                if (reader != null)
                {
                    this.reader.Actions.Disable();
                }
            }

            /// <summary>
            /// The requested reading state that TurnOn and TurnOff maintain; CommonDevice_OnResume
            /// uses it to decide whether to turn reading back on.
            /// </summary>
            bool isTurnedOn = false;

            Symbol.Barcode.DisabledEnabled eanSuppl2EnabledDefault;
            Symbol.Barcode.DisabledEnabled eanSuppl5EnabledDefault;
            Symbol.Barcode.UPCEAN.SupplementalModes eanSupplsModeDefault;


            /// <summary>
            /// Reports the live reader setting when a reader exists, otherwise the stored default
            /// field.
            /// </summary>
            public bool EANSuppl2Enabled
            {
                get
                {
                    if (reader != null)
                    {
                        return reader.UPCEAN.Supplemental2 == Symbol.Barcode.DisabledEnabled.ENABLED;
                    }
                    else
                    {
                        return eanSuppl2EnabledDefault == Symbol.Barcode.DisabledEnabled.ENABLED;
                    }
                }
                set
                {

                }
            }
            public bool EANSuppl5Enabled
            {
                get
                {
                    if (reader != null)
                    {
                        return reader.UPCEAN.Supplemental5 == Symbol.Barcode.DisabledEnabled.ENABLED;
                    }
                    else
                    {
                        return eanSuppl5EnabledDefault == Symbol.Barcode.DisabledEnabled.ENABLED;
                    }
                }
                set
                {

                }
            }
            /// <summary>
            /// Only the Always mode maps to AllwaysPresented; every other mode, including the Auto
            /// set by ApplySettings' fallback, maps to AutoRecognize.
            /// </summary>
            public EANSupplementsMode EANSupplsMode
            {
                get
                {
                    if (reader != null)
                    {
                        return reader.UPCEAN.SupplementalMode == Symbol.Barcode.UPCEAN.SupplementalModes.Always ? EANSupplementsMode.AllwaysPresented : EANSupplementsMode.AutoRecognize;
                    }
                    else
                    {
                        return eanSupplsModeDefault == Symbol.Barcode.UPCEAN.SupplementalModes.Always ? EANSupplementsMode.AllwaysPresented : EANSupplementsMode.AutoRecognize;
                    }
                }
                set
                {
                }
            }

            /// <summary>
            /// Takes the completed read from the reader, then calls TurnOff at once so no further
            /// reads stay queued. A success goes to HandleData; the two result codes named above
            /// end quietly with the scanner off; any other failure calls TurnOn to re-arm the read.
            /// </summary>
            private void MyReader_ReadNotify(object sender, EventArgs e)
            {
                Symbol.Barcode.ReaderData TheReaderData = reader.GetNextReaderData();
                TurnOff();
                if (TheReaderData.Result == Symbol.Results.SUCCESS)
                {
                    HandleData(TheReaderData);
                }
                else
                {
                    //В старых версиях фремвейра для MC65 присутствовала проблема,
                    //сканер мог возвращать пустой результат
                    //Обходим ее игнорированием ошибки
                    if ((int)TheReaderData.Result == RESULT_NO_SOURCE_READER_DATA)
                    {
                        return; //No source ReaderData
                    }
                    else if ((int)TheReaderData.Result == RESULT_BLUETOOTH_TIMEOUT)
                    {
                        //It is a bluetooth timeout, let's exit
                        return;
                    }
                    else
                        TurnOn();
                }
            }
            /// <summary>
            /// Set only by InitReader in Binary mode.
            /// </summary>
            Encoding encoding;
            /// <summary>
            /// Lazily falls back to ASCII so Binary mode still decodes when no encoding was
            /// configured.
            /// </summary>
            Encoding CurrentEncoding
            {
                get
                {
                    if (encoding == null)
                        encoding = Encoding.ASCII;
                    return encoding;
                }
            }
            /// <summary>
            /// Starts the software sound asynchronously first, then takes Text in text mode or
            /// decodes the first Length bytes of RawData in binary mode, maps the decoder type and
            /// raises OnScan.
            /// </summary>
            private void HandleData(Symbol.Barcode.ReaderData TheReaderData)
            {
                if (!string.IsNullOrEmpty(_softWavFile))
                    _mc.AudioPlayer.PlaySound(_softWavFile, true);
                Alnotor.Barcoding.BarcodeType type;
                string barcode = "";
                if (TheReaderData.IsText)
                {
                    barcode = TheReaderData.Text;
                }
                else
                {
                    barcode = CurrentEncoding.GetString(TheReaderData.RawData, 0, TheReaderData.Length);
                }
                type = GetBarcodeType(TheReaderData.Type);
                this.OnScan(barcode, type);
            }

            /// <summary>
            /// Only seven decoder types map back; any other, such as a CODE128 scan, becomes the
            /// out-of-range value (BarcodeType)(-1). RSSEXP maps to GS1DataBarExpanded, which
            /// ConvertEnum has no case for.
            /// </summary>
            Alnotor.Barcoding.BarcodeType GetBarcodeType(Symbol.Barcode.DecoderTypes decoderType)
            {
                if (decoderType == Symbol.Barcode.DecoderTypes.EAN8)
                {
                    return Alnotor.Barcoding.BarcodeType.EAN8;
                }
                else if (decoderType == Symbol.Barcode.DecoderTypes.EAN13)
                {
                    return Alnotor.Barcoding.BarcodeType.EAN13;
                }
                else if (decoderType == Symbol.Barcode.DecoderTypes.DATAMATRIX)
                {
                    return Alnotor.Barcoding.BarcodeType.DataMatrix;
                }
                else if (decoderType == Symbol.Barcode.DecoderTypes.PDF417)
                {
                    return Alnotor.Barcoding.BarcodeType.PDF417;
                }
                else if (decoderType == Symbol.Barcode.DecoderTypes.QRCODE)
                {
                    return Alnotor.Barcoding.BarcodeType.QRCode;
                }
                else if (decoderType == Symbol.Barcode.DecoderTypes.EAN128)
                {
                    return Alnotor.Barcoding.BarcodeType.EAN128;
                }
                else if (decoderType == Symbol.Barcode.DecoderTypes.RSSEXP)
                {
                    return Alnotor.Barcoding.BarcodeType.GS1DataBarExpanded;
                }
                return (Alnotor.Barcoding.BarcodeType)(-1);
            }

            /// <summary>
            /// Calls base Dispose first, then unsubscribes from resume; a new delegate over the
            /// same method compares equal, so -= removes the original. TurnOff runs before
            /// TermReader, so the handler is detached before the reader is disposed.
            /// </summary>
            public override void Dispose()
            {
                base.Dispose();
                CommonDevice.OnResume -= new EventHandler(CommonDevice_OnResume);
                TurnOff();
                TermReader();
            }
        }
    }
}
