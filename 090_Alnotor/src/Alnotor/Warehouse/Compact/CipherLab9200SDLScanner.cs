/*
 * Adapts an SDL scanner object to the BarcodeScanner base class. The constructor wires the
 * decoder's Decoded event, a message window and global key events for the trigger, applies
 * barcodesettings.xml to scanner parameters, and then writes 0 to every symbology parameter it can
 * map. A trigger press (a registered WM_USER1DOWN/WM_USER2DOWN message or F23) calls ScanStart,
 * which fires the hardware trigger only while the TurnOn flag is set, and a release calls
 * ScanStop. A successful decode plays a sound, clears the flag and passes the text and mapped type
 * to OnScan. Every parameter write goes through SetParameter, whose per-parameter cache is shared
 * by the constructor and the enable and disable methods.
 */
using System;
using Alnotor.Barcoding;
using Microsoft.WindowsCE.Forms;
using MotoSDL;
using System.Collections.Generic;
using Alnotor.Common;
using System.IO;
using Alnotor.CompactForms;
using System.Windows.Forms;
using static Alnotor.Warehouse.Compact.DataExchanging;

namespace Alnotor.Warehouse.Compact
{
    class CipherLab9200SDLScanner : BarcodeScanner
    {
        #region BarcodeScanner Members

        /// <summary>
        /// ScanStart reads this gate. It starts false, so no trigger press scans until TurnOn is
        /// called. Each successful decode resets it, so callers must call TurnOn again before the
        /// next scan.
        /// </summary>
        private bool _fTurnedOn = false;

        public override bool IsTurnedOn
        {
            get { return _fTurnedOn; }
        }

        /// <summary>
        /// Only sets the flag; the scanner hardware is not touched until the next trigger press.
        /// </summary>
        public override void TurnOn()
        {
            _fTurnedOn = true;
        }

        public override void TurnOff()
        {
            _fTurnedOn = false;
        }

        #endregion

        private MotoSDL.SDLScanner _scanner;
        private WindowProc _wndProc;

        /// <summary>
        /// Hidden window that receives four registered messages, forming two press/release pairs,
        /// and turns them into ScanStart and ScanStop on the owning scanner.
        /// </summary>
        class WindowProc : MessageWindow
        {
            private CipherLab9200SDLScanner _scanner;
            private uint _nUser1Down;
            private uint _nUser1Up;
            private uint _nUser2Down;
            private uint _nUser2Up;

            /// <summary>
            /// A registered message number is only known at run time, and every process that
            /// registers the same name gets the same number, so the ids are kept in fields and
            /// compared with if/else rather than used as switch constants.
            /// </summary>
            public WindowProc(CipherLab9200SDLScanner scanner)
            {
                _scanner = scanner;
                _nUser1Down = NativeMethods.RegisterWindowMessage("WM_USER1DOWN");
                _nUser1Up = NativeMethods.RegisterWindowMessage("WM_USER1UP");
                _nUser2Down = NativeMethods.RegisterWindowMessage("WM_USER2DOWN");
                _nUser2Up = NativeMethods.RegisterWindowMessage("WM_USER2UP");
            }

            protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
            {
                if (m.Msg == _nUser1Down || m.Msg == _nUser2Down)
                {
                    _scanner.ScanStart();
                }
                else if (m.Msg == _nUser1Up || m.Msg == _nUser2Up)
                {
                    _scanner.ScanStop();
                }

                // Every message, matched or not, is still passed to the base window procedure.
                base.WndProc(ref m);
            }
        }

        private BarcodeSettings settings = null;

        /// <summary>
        /// Last value written for each scanner parameter id; SetParameter uses it to skip writes
        /// that would not change anything.
        /// </summary>
        Dictionary<int, int> _dictBarcodeStates = new Dictionary<int, int>();

        /// <summary>
        /// Each stage handles its own errors. Failures while wiring the decoder or while loading
        /// and applying settings are logged and rethrown, so construction fails. Failures while
        /// disabling symbologies are only logged.
        /// </summary>
        public CipherLab9200SDLScanner(MotoSDL.SDLScanner scanner)
        {
            try
            {
                this._scanner = scanner;
                _scanner.Decoded += new EventHandler(_scanner_Decoded);
                _scanner.DecodeMode(); 
            }
            catch (Exception ex)
            {
                Log.Write("IxvenorInternalSDLScanner error", ex);
                throw;
            }

            _wndProc = new WindowProc(this);

            try
            {
                LoadSettings();
                ApplySettings();
            }
            catch (Exception ex)
            {
                Log.Write("IxvenorInternalBaseScanner error", ex);
                throw;
            }

            // Runs after ApplySettings, so any symbology enable parameter that barcodesettings.xml
            // set is written back to 0. Types are turned on afterwards through
            // EnableDefaultBarcodeTypes or EnableBarcodeType.
            try
            {
                foreach (var type in Helper.GetEnumValues<BarcodeType>())
                {
                    var paramId = GetParamIdFromBarcodeType(type);

                    if (paramId != -1)
                    {
                        SetParameter(paramId, 0);
                        _dictBarcodeStates[paramId] = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(GetType().Name + "failed", ex);
            }

            FormControl.GlobalKeyDown += new KeyEventHandler(FormControl_GlobalKeyDown);
            FormControl.GlobalKeyUp += new KeyEventHandler(FormControl_GlobalKeyUp);

            // Default.wav is the file name the decode handler passes to AudioPlayer.Play, and the
            // system copy is put into the sounds folder only when it is missing. The early return
            // skips only this copy because the copy is the last step, so code added below it would
            // not run on later starts.
            var dstAudioFilename = Path.Combine(PathConfiguration.SoundsPath, "Default.wav");
            if (File.Exists(dstAudioFilename))
                return;

            File.Copy(@"\Windows\Default.wav", dstAudioFilename);
        }

        void FormControl_GlobalKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F23:
                    ScanStart();
                    e.Handled = true;
                    break;
            }
        }

        void FormControl_GlobalKeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F23:
                    ScanStop();
                    e.Handled = true;
                    break;
            }
        }

        private int GetParameter(int nParam)
        {
            return _scanner.GetParam(nParam);
        }

        /// <summary>
        /// Writes only when the id has no cached value or the cached value differs; for example,
        /// two calls to SetParameter(3, 1) send one SetParam. A failed SetParam is logged and the
        /// value is cached anyway, so a later identical call is skipped too.
        /// </summary>
        private void SetParameter(int nParam, int nValue)
        {
            int oldValue;
            if (_dictBarcodeStates.TryGetValue(nParam, out oldValue))
            {
                if (oldValue == nValue)
                    return;
            }

            if (!_scanner.SetParam(nParam, nValue))
                Log.Write("SetParam failed, parameter = " + nParam + ", value = " + nValue);

            _dictBarcodeStates[nParam] = nValue;
        }

        /// <summary>
        /// Ignores events whose args are not DecodeData or carry empty text. Exceptions raised
        /// here, including any thrown by OnScan, are logged and not rethrown.
        /// </summary>
        void _scanner_Decoded(object Sender, EventArgs e)
        {  
            try
            {
                if (!(e is DecodeData))
                    return;

                var decodeData = (DecodeData)e;

                if (string.IsNullOrEmpty(decodeData.Text))
                    return;

                AudioPlayer.Play("Default.wav", true);
                // After the flag is cleared, a trigger that is still held or pressed again does
                // nothing until TurnOn is called.
                TurnOff();

                var barcodeValue = decodeData.Text;
                var bt = GetBarcodeType(decodeData.CodeType);

                OnScan(barcodeValue, bt);
            }
            catch (Exception ex)
            {
                Log.Write("IxvenorInternalSDLScanner.OnScannerDecoded error", ex);
            }
        }

        /// <summary>
        /// Translates the decoder's CodeType number into a BarcodeType; for example, 11 gives
        /// EAN13. Only six numbers are recognised and every other number gives Unknown. These
        /// numbers are a separate scheme from the parameter ids in GetParamIdFromBarcodeType, where
        /// EAN13 is 3.
        /// </summary>
        private BarcodeType GetBarcodeType(int nBarcodeType)
        {
            switch (nBarcodeType)
            {
                case 10:
                    return BarcodeType.EAN8;

                case 11:
                    return BarcodeType.EAN13;

                case 27:
                    return BarcodeType.DataMatrix;

                case 17:
                    return BarcodeType.PDF417;

                case 28:
                    return BarcodeType.QRCode;

                case 15:
                    return BarcodeType.EAN128;
            }

            return BarcodeType.Unknown;
        }

        /// <summary>
        /// Release in ScanStop is not gated by the flag, so a scan started before TurnOff can still
        /// be stopped.
        /// </summary>
        private void ScanStart()
        {
            if (!_fTurnedOn)
                return;

            try
            {
                // The field is null after Dispose, so trigger events that arrive afterwards do
                // nothing.
                if (_scanner != null)
                {
                    _scanner.Trigger = true;
                }
            }
            catch (Exception ex)
            {
                Log.Write("IxvenorInternalSDLScanner.ScanStart error", ex);
            }
        }

        private void ScanStop()
        {
            try
            {
                if (_scanner != null)
                {
                    _scanner.Trigger = false;
                }
            }
            catch (Exception ex)
            {
                Log.Write("IxvenorInternalSDLScanner.ScanStop error", ex);
            }
        }

        /// <summary>
        /// Disposes the message window before the base and the scanner, and sets the scanner field
        /// to null so ScanStart and ScanStop become no-ops. Errors from base or scanner disposal
        /// are logged, not thrown. The window's Dispose lies outside the try.
        /// </summary>
        public override void Dispose()
        {
            if (_wndProc != null)
            {
                _wndProc.Dispose();
            }

            try
            {
                base.Dispose();

                if (_scanner != null)
                {
                    _scanner.Dispose();
                    _scanner = null;
                }
            }
            catch (Exception ex)
            {
                Log.Write("IxvenorInternalSDLScanner.Dispose error", ex);
            }
        }

        /// <summary>
        /// Leaves settings null when the file is missing, cannot be read, or deserializes to
        /// something other than BarcodeSettings. Read errors are logged, and ApplySettings then
        /// does nothing.
        /// </summary>
        private void LoadSettings()
        {
            string settingsPath = Path.Combine(PathConfiguration.MainPath, "barcodesettings.xml");
            if (File.Exists(settingsPath))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(settingsPath))
                    {
                        var result = sr.ReadToEnd();
                        settings = Serializer.Deserialize(result) as BarcodeSettings;
                    }
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Couldn't upload file barcodesettings.xml"), ex);
                }
            }
        }

        /// <summary>
        /// Each field name is a hex parameter id with an optional leading x; for example, "x1A"
        /// gives 26. Values are also hex, so "10" means 16, or they are true/false for 1/0. A field
        /// whose name or value cannot be parsed is logged and skipped without stopping the others.
        /// </summary>
        private void ApplySettings()
        {
            if (settings == null || settings.Encodings.Count == 0)
                return;

            foreach (BarcodeEncoding encoding in settings.Encodings)
            {
                foreach (FieldValue field in encoding.Fields)
                {
                    string fieldName = field.FieldName;
                    if (fieldName.StartsWith("x"))
                        fieldName = fieldName.Substring(1);

                    int nParamId = -1;
                    try
                    {
                        nParamId = int.Parse(fieldName, System.Globalization.NumberStyles.AllowHexSpecifier);
                    }
                    catch (Exception ex)
                    {
                        Log.Write("ApplySettings can't parse parameter: " + fieldName, ex);
                        continue;
                    }

                    var val = (string)field.Value;
                    int nValue = -1;
                    try
                    {
                        if (val.StartsWith("x"))
                            val = val.Substring(1);

                        nValue = int.Parse(val, System.Globalization.NumberStyles.AllowHexSpecifier);
                    }
                    catch
                    {
                        try
                        {
                            // bool.Parse accepts true and false in any letter case; for example,
                            // "FALSE" gives 0.
                            bool b = bool.Parse(val);
                            if (b)
                                nValue = 1;
                            else
                                nValue = 0;
                        }
                        catch
                        {
                        }
                    }

                    // Still -1 only when neither the hex parse nor the bool parse succeeded, which
                    // includes a null value.
                    if (nValue == -1)
                    {
                        Log.Write("ApplySettings can't parse value: " + val);
                        continue;
                    }
                    SetParameter(nParamId, nValue);
                }
            }
        }
        public override void BackupSymbologySettings()
        {
        }

        public override void RestoreSymbologySettings()
        {
        }

        /// <summary>
        /// Types without a parameter id are ignored silently, though Unknown is also logged by
        /// GetParamIdFromBarcodeType.
        /// </summary>
        private void BarcodeTypeEnable(BarcodeType type, bool enableValue)
        {
            int enableParam = GetParamIdFromBarcodeType(type);
            if (enableParam != -1)
                SetParameter(enableParam, enableValue ? 1 : 0);
        }

        /// <summary>
        /// These are exactly the six types GetBarcodeType can report; any other decoded type would
        /// arrive as Unknown.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            BarcodeTypeEnable(BarcodeType.EAN8, true);
            BarcodeTypeEnable(BarcodeType.EAN13, true);
            BarcodeTypeEnable(BarcodeType.EAN128, true);
            BarcodeTypeEnable(BarcodeType.PDF417, true);
            BarcodeTypeEnable(BarcodeType.DataMatrix, true);
            BarcodeTypeEnable(BarcodeType.QRCode, true);    
        }

        /// <summary>
        /// The exclusive case clears only the same six default types, so other types enabled
        /// earlier stay on. When type is one of the six, it is written 0 and then 1, which makes
        /// two SetParam calls.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            if (enableOnlyThis)
            {
                BarcodeTypeEnable(BarcodeType.EAN8, false);
                BarcodeTypeEnable(BarcodeType.EAN13, false);
                BarcodeTypeEnable(BarcodeType.EAN128, false);
                BarcodeTypeEnable(BarcodeType.PDF417, false);
                BarcodeTypeEnable(BarcodeType.DataMatrix, false);
                BarcodeTypeEnable(BarcodeType.QRCode, false);
            }
            BarcodeTypeEnable(type, true);
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            BarcodeTypeEnable(type, false);
        }

        /// <summary>
        /// Returns the scanner parameter id used to enable or disable a type. Because 0 is a real
        /// id, -1 marks types with no mapping.
        /// </summary>
        private int GetParamIdFromBarcodeType(BarcodeType type)
        {
            switch (type)
            {
                case BarcodeType.Australia_Post:
                    return 291;
                case BarcodeType.Aztec:
                    return 574;
                case BarcodeType.Bookland:
                    return 83;
                case BarcodeType.Codabar:
                    return 7;
                case BarcodeType.Code11:
                    return 10;
                case BarcodeType.Code128:
                    return 8;
                case BarcodeType.Code39:
                    // Code39 maps to 0 and shares this parameter with no other type.
                    return 0;
                case BarcodeType.Code93:
                    return 9;
                case BarcodeType.Composite_CC_AB:
                    return 342;
                case BarcodeType.Composite_CC_C:
                    return 341;
                case BarcodeType.CouponCode:
                    return 85;
                case BarcodeType.DataMatrix:
                    return 292;
                case BarcodeType.Discrete_2of5:
                    return 5;
                case BarcodeType.Dutch_Post:
                    return 326;
                case BarcodeType.EAN128:
                    return 14;
                case BarcodeType.EAN13:
                    return 3;
                case BarcodeType.EAN8:
                    return 4;
                case BarcodeType.GS1_DataBar_Expanded:
                    return 340;
                case BarcodeType.GS1_DataBar_Limited:
                    return 339;
                case BarcodeType.GS1_DataBar14:
                    return 338;
                case BarcodeType.Int_2of5:
                    return 6;
                case BarcodeType.ISBT128:
                    return 84;
                case BarcodeType.Japan_Post:
                    return 290;
                case BarcodeType.MaxiCode:
                    return 294;
                case BarcodeType.MicroPDF:
                    return 227;
                case BarcodeType.MicroQR:
                    return 573;
                case BarcodeType.MSI:
                    return 11;
                case BarcodeType.PDF417:
                    return 15;
                case BarcodeType.QRCode:
                    return 293;
                case BarcodeType.Trioptic:
                    return 13;
                case BarcodeType.UPC_A:
                    return 1;
                case BarcodeType.UPC_E:
                    return 2;
                case BarcodeType.UPC_E1:
                    return 12;
                case BarcodeType.Postnet:
                    return 89;
                case BarcodeType.Planet:
                    return 90;
                case BarcodeType.Unknown:
                    Log.Write("Unknown barcode type: " + (int)type);
                    return -1;
                default:
                    return -1;
            }
        }

    }
}
