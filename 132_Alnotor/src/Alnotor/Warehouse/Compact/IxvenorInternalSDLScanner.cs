/*
 * Drives the reader through an SDLScanner supplied by the caller and adds symbology control on top
 * of the shared base. The constructor records the current value of each supported symbology's
 * parameter as the defaults, subscribes to decodes and puts the reader in decode mode. While the
 * scanner is turned on, holding F23 raises Trigger and releasing it drops Trigger, and decoded
 * text goes through the base scan processing. Each symbology request is mapped to a parameter id
 * by GetParamIdFromBarcodeType and written through SetParameter, which sends a value to the reader
 * only when it differs from the last value written. Backup copies the live values into
 * settingsBar, and Restore writes them back.
 */
using System;
using System.Windows.Forms;
using MotoSDL;

using Alnotor.Barcoding;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
    internal class IxvenorInternalSDLScanner : IxvenorInternalBaseScanner
    {
        SDLScanner _scanner;
        /// <summary>
        /// Every type listed here has a case in GetParamIdFromBarcodeType. Iterating this array
        /// therefore touches every mapped parameter, and BarcodeOneExceptAll switches all the
        /// others off.
        /// </summary>
        private static BarcodeType[] SupportedBarcodeTypes = new BarcodeType[] 
                                        { BarcodeType.AustralianPost, BarcodeType.Aztec, 
                                        BarcodeType.Bookland, BarcodeType.Codabar, 
                                        BarcodeType.Code11, BarcodeType.Code128, 
                                        BarcodeType.Code39, BarcodeType.Code93, 
                                        BarcodeType.CompositeAB, BarcodeType.CompositeC, 
                                        BarcodeType.Coupon, BarcodeType.DataMatrix, 
                                        BarcodeType.Discrete25, BarcodeType.DutchPost, 
                                        BarcodeType.Ean128, BarcodeType.Ean13, 
                                        BarcodeType.Ean8, BarcodeType.RSSExpanded, 
                                        BarcodeType.RSSLimited, BarcodeType.RSS14, 
                                        BarcodeType.Interleaved25, BarcodeType.Isbt128, 
                                        BarcodeType.JapanPost, BarcodeType.MaxiCode, 
                                        BarcodeType.MicroPDF417, BarcodeType.MicroQR, 
                                        BarcodeType.MSI, BarcodeType.PDF417, 
                                        BarcodeType.QR, BarcodeType.Trioptic39, 
                                        BarcodeType.UpcA, BarcodeType.UpcE, 
                                        BarcodeType.UpcE1, BarcodeType.UsPostnet, 
                                        BarcodeType.UsPlanet };
        /// <summary>
        /// Guards the symbology methods, backup, restore and default restoring. SetParameter takes
        /// no lock itself.
        /// </summary>
        private object lockObj = new object();
        /// <summary>
        /// Holds the values read by the most recent BackupSymbologySettings. Entries are
        /// overwritten, never removed.
        /// </summary>
        private Dictionary<int, int> settingsBar = new Dictionary<int, int>();
        /// <summary>
        /// Holds the values read from the reader in the constructor. EnableDefaultBarcodeTypes
        /// writes them back.
        /// </summary>
        private Dictionary<int, int> settingsDefault = new Dictionary<int, int>();
        /// <summary>
        /// Holds the last value this class wrote per parameter, and lets SetParameter skip writes
        /// that would change nothing. Values read in the constructor are not stored here, so the
        /// first write of each parameter always reaches the reader.
        /// </summary>
        private Dictionary<int, int> currentValues = new Dictionary<int, int>();

        public IxvenorInternalSDLScanner(SDLScanner scanner)
        {
            try
            {
                _scanner = scanner;

                foreach (BarcodeType type in SupportedBarcodeTypes)
                {
                    int paramCode = GetParamIdFromBarcodeType(type);
                    if (paramCode != -1)
                    {
                        int defVal = _scanner.GetParam(paramCode);

                        // The parameter ids are distinct, but the overwrite branch keeps a
                        // repeated id from throwing in Add.
                        if (!settingsDefault.ContainsKey(paramCode))
                            settingsDefault.Add(paramCode, defVal);
                        else
                            settingsDefault[paramCode] = defVal;
                    }
                }

                _scanner.HaveImage += _scanner_HaveImage;
                _scanner.Decoded += _scanner_Decoded;
                _scanner.DecodeMode();
            }
            catch (Exception ex)
            {
                Log.Write("IxvenorInternalSDLScanner error", ex);
                // The error is logged and then rethrown, so a reader that fails here never yields
                // a half-built scanner.
                throw;
            }
        }

        /// <summary>
        /// For example, SetParameter(3, 1) calls SetParam the first time. A second SetParameter(3,
        /// 1) does nothing, and SetParameter(3, 0) writes again. A failed SetParam is only logged.
        /// </summary>
        protected override void SetParameter(int nParam, int nValue)
        {
            bool _fEdited = false;
            if (currentValues.ContainsKey(nParam))
            {
                int curVal = currentValues[nParam];
                if (curVal != nValue)
                {
                    currentValues[nParam] = nValue;
                    _fEdited = true;
                }
            }
            else
            {
                currentValues.Add(nParam, nValue);
                _fEdited = true;
            }

            if (_fEdited)
            {
                if (!_scanner.SetParam(nParam, nValue))
                {
                    Log.Write("SetParam failed, parameter = " + nParam + ", value = " + nValue);
                }
            }
        }

        void _scanner_HaveImage(object sender, EventArgs e)
        {
            if (!(e is ImageData))
                return;
            ImageData img = (ImageData)e;
        }

        void _scanner_Decoded(object Sender, EventArgs e)
        {
            try
            {
                if (!(e is DecodeData))
                    return;
                DecodeData barcode = (DecodeData)e;
                // A CodeType of 0x0F is what sets the EAN-128 flag. Other events that are not
                // DecodeData are ignored.
                ProcessScanEvent(barcode.Text, barcode.CodeType == 0x0F);
            }
            catch (Exception ex)
            {
                Log.Write("IxvenorInternalSDLScanner.OnScannerDecoded error", ex);
            }
        }

        protected override void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F23)
            {
                ScanStart();
            }
        }

        protected override void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F23)
            {
                ScanStop();
            }
        }


        void ScanStart()
        {
            // Pulling the trigger has no effect while turned off. ScanStop has no such check, so
            // releasing the key always drops Trigger.
            if (!_fTurnedOn)
                return;

            try
            {
                // The null checks matter because Dispose sets _scanner to null.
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


        void ScanStop()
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

        public override void Dispose()
        {
            try
            {
                // The base call removes the key subscriptions first. Then the reader's events are
                // detached and the reader is disposed. The null check makes a second Dispose skip
                // this part.
                base.Dispose();
                if (_scanner != null)
                {
                    _scanner.HaveImage -= _scanner_HaveImage;
                    _scanner.Decoded -= _scanner_Decoded;
                    _scanner.Dispose();
                    _scanner = null;
                }
            }
            catch (Exception ex)
            {
                Log.Write("IxvenorInternalSDLScanner.Dispose error", ex);
            }
        }

        #region Symbologies handling

        private void SaveBack()
        {
            lock (lockObj)
            {
                foreach (BarcodeType type in SupportedBarcodeTypes)
                {
                    int paramCode = GetParamIdFromBarcodeType(type);
                    // This reads the live value from the reader for every supported type, so a
                    // backup reflects changes made outside this class too.
                    int defVal = _scanner.GetParam(paramCode);
                    if (paramCode != -1)
                    {
                        if (!settingsBar.ContainsKey(paramCode))
                            settingsBar.Add(paramCode, defVal);
                        else
                            settingsBar[paramCode] = defVal;
                    }
                    Log.Write("Parameter: " + type + " = " + defVal);
                }
            }
        }

        private void RestoreBack()
        {
            // Nothing is written until a backup has been taken. Values go through SetParameter, so
            // any that already match currentValues are not resent.
            if (settingsBar.Count > 0)
            {
                lock (lockObj)
                {
                    foreach (KeyValuePair<int, int> entry in settingsBar)
                    {
                        SetParameter(entry.Key, entry.Value);
                    }
                }
            }
        }

        public override void BackupSymbologySettings()
        {
            SaveBack();
            Log.Write("IxvenorV5 BackupSymbologySettings");
        }

        public override void RestoreSymbologySettings()
        {
            RestoreBack();
            Log.Write("IxvenorV5 RestoreSymbologySettings");
        }

        /// <summary>
        /// For example, with QR and true, parameter 293 is set to 1 and every other supported type
        /// to 0. Undefined is logged and changes nothing.
        /// </summary>
        private void BarcodeOneExceptAll(BarcodeType exceptType, bool enableValue)
        {
            if (exceptType == BarcodeType.Undefined)
            {
                Log.Write("Unknown barcode type: " + (int)exceptType);
                return;
            }

            foreach (var type in SupportedBarcodeTypes)
            {
                if (type != exceptType)
                {
                    BarcodeTypeEnable(type, !enableValue);
                }
                else
                {
                    BarcodeTypeEnable(type, enableValue);
                }
            }
        }

        private void BarcodeTypeEnable(BarcodeType type, bool enableValue)
        {
            int paramCode = GetParamIdFromBarcodeType(type);
            // Types without a mapping (-1) are skipped. GetParamIdFromBarcodeType has already
            // logged them.
            if (paramCode != -1)
            {
                SetParameter(paramCode, enableValue ? 1 : 0);
            }
        }        

        /// <summary>
        /// Restores the values captured in the constructor, not values from the settings file.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            if (settingsDefault.Count > 0)
            {
                lock (lockObj)
                {
                    foreach (KeyValuePair<int, int> entry in settingsDefault)
                    {
                        SetParameter(entry.Key, entry.Value);
                    }
                }
            }

            Log.Write("IxvenorV5 EnableDefaultBarcodeTypes");
        }

        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            lock (lockObj)
            {
                // With enableOnlyThis, every other supported type is switched off. Without it,
                // only this type is switched on and the rest stay as they are.
                if (enableOnlyThis)
                {
                    BarcodeOneExceptAll(type, true);
                }
                else
                {
                    BarcodeTypeEnable(type, true);
                }
            }

            Log.Write("IxvenorV5 EnableBarcodeType: " + type + " " + enableOnlyThis);
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            lock (lockObj)
            {
                BarcodeTypeEnable(type, false);
            }
        }
        
        /// <summary>
        /// Returns the reader's parameter id for a type, as used with GetParam and SetParam.
        /// Undefined and unlisted types are logged and return -1.
        /// </summary>
        private int GetParamIdFromBarcodeType(BarcodeType type)
        {
            int paramCode = -1;

            switch (type)
            {
                case BarcodeType.Undefined:
                    Log.Write("Unknown barcode type: " + (int)type);
                    break;

                case BarcodeType.AustralianPost:
                    paramCode = 291;
                    break;
                case BarcodeType.Aztec:
                    paramCode = 574;
                    break;
                case BarcodeType.Bookland:
                    paramCode = 83;
                    break;
                case BarcodeType.Codabar:
                    paramCode = 7;
                    break;
                case BarcodeType.Code11:
                    paramCode = 10;
                    break;
                case BarcodeType.Code128:
                    paramCode = 8;
                    break;
                case BarcodeType.Code39:
                    paramCode = 0;
                    break;
                case BarcodeType.Code93:
                    paramCode = 9;
                    break;
                case BarcodeType.CompositeAB:
                    paramCode = 342;
                    break;
                case BarcodeType.CompositeC:
                    paramCode = 341;
                    break;
                case BarcodeType.Coupon:
                    paramCode = 85;
                    break;
                case BarcodeType.DataMatrix:
                    paramCode = 292;
                    break;
                case BarcodeType.Discrete25:
                    paramCode = 5;
                    break;
                case BarcodeType.DutchPost:
                    paramCode = 326;
                    break;
                case BarcodeType.Ean128: //EAN-128 / UCC128
                    paramCode = 14;
                    break;
                case BarcodeType.Ean13: //EAN 13
                    paramCode = 3;
                    break;
                case BarcodeType.Ean8: //EAN 8
                    paramCode = 4;
                    break;
                case BarcodeType.RSSExpanded:
                    paramCode = 340;
                    break;
                case BarcodeType.RSSLimited:
                    paramCode = 339;
                    break;
                case BarcodeType.RSS14:
                    paramCode = 338;
                    break;
                case BarcodeType.Interleaved25: //Interleaved 25
                    paramCode = 6;
                    break;
                case BarcodeType.Isbt128:
                    paramCode = 84;
                    break;
                case BarcodeType.JapanPost:
                    paramCode = 290;
                    break;
                case BarcodeType.MaxiCode:
                    paramCode = 294;
                    break;
                case BarcodeType.MicroPDF417:
                    paramCode = 227;
                    break;
                case BarcodeType.MicroQR:
                    paramCode = 573;
                    break;
                case BarcodeType.MSI: //MSI
                    paramCode = 11;
                    break;
                case BarcodeType.PDF417:
                    paramCode = 15;
                    break;
                case BarcodeType.QR:
                    paramCode = 293;
                    break;
                case BarcodeType.Trioptic39:
                    paramCode = 13;
                    break;
                case BarcodeType.UpcA: //UPC-A
                    paramCode = 1;
                    break;
                case BarcodeType.UpcE: //UPC-E
                    paramCode = 2;
                    break;
                case BarcodeType.UpcE1:
                    paramCode = 12;
                    break;
                case BarcodeType.UsPostnet:
                    paramCode = 89;
                    break;
                case BarcodeType.UsPlanet:
                    paramCode = 90;
                    break;

                default:
                    Log.Write("Not Implemented barcode type: " + (int)type);
                    break;
            }


            return paramCode;
        }


        #endregion //Symbologies handling

    }
}
