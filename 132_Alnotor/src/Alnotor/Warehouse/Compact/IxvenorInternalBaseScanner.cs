/*
 * Adapts an Ixvenor built-in barcode reader to the BarcodeScanner contract and holds the parts the
 * SDK and SDL subclasses share. The constructor subscribes to the global key-down and key-up
 * events and forwards them to the subclass, then reads barcodesettings.xml into memory. TurnOn
 * sends those settings to the device through the abstract SetParameter and then discards them. A
 * decoded code enters through ProcessScanEvent, which cleans it, plays the scan sound and hands it
 * to RaiseScanEvent, which calls OnScan on the owner form's UI thread. Dispose removes the key
 * subscriptions.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Globalization;

using Alnotor.Barcoding;
using Alnotor.Common;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Compact
{
    internal abstract class IxvenorInternalBaseScanner : BarcodeScanner
    {
        /// <summary>
        /// Only this bare file name is passed to AudioPlayer.Play. PlayBarcodeSound first checks
        /// that the file exists in the current directory.
        /// </summary>
        protected static readonly string _strBarcodeWaveFile = "barcode.wav";
        /// <summary>
        /// Subclasses write this field directly from their own TurnOn and TurnOff overrides, and
        /// IsTurnedOn reads it.
        /// </summary>
        protected bool _fTurnedOn;
        /// <summary>
        /// Stays null when barcodesettings.xml is missing, cannot be read, or does not deserialize
        /// to a BarcodeSettings. TurnOn sets it back to null after applying it.
        /// </summary>
        protected BarcodeSettings settings;

        protected abstract void SetParameter(int nParam, int nValue);

        protected abstract void OnKeyDown(object sender, KeyEventArgs e);
        protected abstract void OnKeyUp(object sender, KeyEventArgs e);

        /// <summary>
        /// This runs before the subclass constructor, so LoadSettings only reads the file and
        /// nothing reaches the device until TurnOn. The static event subscriptions keep this
        /// instance reachable until Dispose removes them.
        /// </summary>
        public IxvenorInternalBaseScanner()
        {
            Alnotor.CompactForms.FormControl.GlobalKeyDown += FormControl_GlobalKeyDown;
            Alnotor.CompactForms.FormControl.GlobalKeyUp += FormControl_GlobalKeyUp;
            LoadSettings();
        }

        private void LoadSettings()
        {
            var settingsPath = Path.Combine(PathConfiguration.MainPath, "barcodesettings.xml");
            if (File.Exists(settingsPath))
            {
                try
                {
                    using (var rd = new StreamReader(settingsPath))
                    {
                        var xml = rd.ReadToEnd();
                        settings = DataExchanging.Serializer.Deserialize(xml) as BarcodeSettings;
                    }
                }
                catch (Exception ex)
                {
                    // A read or deserialize failure is logged and leaves settings null, so
                    // construction still succeeds.
                    Log.Write(LR.Get("Couldn't upload file barcodesettings.xml"), ex);
                }
            }
        }

        private void ApplySettings()
        {
            if (settings == null || settings.Encodings.Count == 0)
                return;

            foreach (BarcodeEncoding enc in settings.Encodings)
            {
                foreach (FieldValue fv in enc.Fields)
                {
                    //Here fv.FieldName is Ixvenor.BarcodeParam

                    string s = fv.FieldName;
                    // Parameter names and values are read as hex, with an optional leading "x".
                    // For example, "x1A" and "1A" both give 26, and "10" gives 16, not 10.
                    if (s.StartsWith("x"))
                        s = s.Substring(1);
                    int nParam = -1;
                    try
                    {
                        nParam = int.Parse(s, NumberStyles.AllowHexSpecifier);
                    }
                    catch (Exception ex)
                    {
                        Log.Write("ApplySettings can't parse parameter: " + s, ex);
                        continue;
                    }

                    string strVal = (string)fv.Value;
                    int nValue = -1;
                    try {
                    if (strVal.StartsWith("x"))
                        strVal = strVal.Substring(1);
                    nValue = int.Parse(strVal, NumberStyles.AllowHexSpecifier);
                    }
                    catch
                    {
                        try 
                        {
                            var fEnbale = bool.Parse(strVal);
                            if (fEnbale)
                                nValue = 1;
                            else
                                nValue = 0;
                        }
                        catch
                        {
                            
                        }
                    }

                    if (nValue == -1)
                    {
                        Log.Write("ApplySettings can't parse value: " + strVal);
                        continue;
                    }

                    SetParameter(nParam, nValue);
                }
            }
        }

        protected virtual void ProcessScanEvent(string barcode, bool isEan128)
        {
            if (string.IsNullOrEmpty(barcode))
                return;

            // NUL characters are removed, so "123\0\0" becomes "123". A code made only of NULs
            // raises nothing and plays no sound.
            barcode = barcode.Replace("\0", "");
            if (string.IsNullOrEmpty(barcode))
                return;

            PlayBarcodeSound();

            BarcodeType type = BarcodeType.Undefined;
            if (isEan128)
            {
                type = BarcodeType.Ean128;
            }

            RaiseScanEvent(barcode, type);
        }

        protected virtual void PlayBarcodeSound()
        {
            var dir = Helper.GetCurrentDirectory();
            var strWaveFile = Path.Combine(dir, _strBarcodeWaveFile);

            //Check .wav file exists.
            var fGoodBarcodeSoundFileExists = File.Exists(strWaveFile);
            // When the wave file is absent, the scan is still raised, just without a sound.
            if (fGoodBarcodeSoundFileExists)
            {
                AudioPlayer.Play(_strBarcodeWaveFile, false);
            }

        }

        protected virtual void RaiseScanEvent(string barcode)
        {
           RaiseScanEvent(barcode, BarcodeType.Undefined);
        }

        protected virtual void RaiseScanEvent(string barcode, BarcodeType barcodeType)
        {
            // Control.Invoke runs OnScan on the owner form's UI thread and blocks the calling
            // decode thread until OnScan returns, so scan handlers can touch controls.
            if (Alnotor.CompactForms.FormStack.OwnerForm.InvokeRequired)
            {
                Alnotor.CompactForms.FormStack.OwnerForm.Invoke(new EventHandler((_, __) => OnScan(barcode, barcodeType)));
            }
            else
            {
                OnScan(barcode, barcodeType);
            }
        }

        #region BarcodeScanner implementation

        public override bool IsTurnedOn { get { return _fTurnedOn; } }

        public override void TurnOn()
        {
            _fTurnedOn = true;
            // The file's settings are applied on the first TurnOn only, so a later one does not
            // undo the symbologies set since.
            ApplySettings();
            settings = null;
        }

        public override void TurnOff()
        {
            _fTurnedOn = false;
        }

        #endregion

        #region Shared behaviour

        private void FormControl_GlobalKeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(sender, e);
        }

        private void FormControl_GlobalKeyUp(object sender, KeyEventArgs e)
        {
            OnKeyUp(sender, e);
        }


        public override void Dispose()
        {
            try
            {
                // Base disposal runs first. If it throws, the unsubscribes below are skipped and
                // the error is only logged.
                base.Dispose();
                Alnotor.CompactForms.FormControl.GlobalKeyDown -= FormControl_GlobalKeyDown;
                Alnotor.CompactForms.FormControl.GlobalKeyUp -= FormControl_GlobalKeyUp;
            }
            catch (Exception ex)
            {
                Log.Write("IxvenorInternalBaseScanner.Dispose error", ex);
            }
        }
        #endregion
        
    }
}
