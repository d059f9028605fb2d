/*
 * Drives an RFID label printer through the inherited Communicate2 channel. Each command comes from
 * SpblBuilder, and each reply is decoded by a SatoParser subclass. Encoding a tag is a ReadTID
 * then WriteEPC pair. ReadTID sends power settings once per Init, advances the label by the
 * read/write offset kept in SatoMovementCtrl, reads the TID and keeps the tag data. WriteEPC
 * writes the EPC, can read it back and check it against the kept TID, and then moves the label
 * back by the same offset. Init drops the cached label type, tag data, offset and device info, so
 * the next ReadTID sends power again.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using Microsoft.Win32.SafeHandles;
using Alnotor.Barcoding;
using Alnotor.Zebra.PrintingName;

namespace MelleVia.Printing
{
    /// <summary>
    /// Принтер SATO CL4NX (RZ400).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SatoCl4nx : PrinterBase
    {
        public const string MODEL_ID = "CL4NX";

        /// <summary>
        /// Tag data from the last successful ReadTID. WriteEPC compares the TID it reads back with
        /// this one, so it can tell that the same tag was written.
        /// </summary>
        private TagDataResponse _lastTagData;
        /// <summary>
        /// Stays null until power settings have been sent. ReadTID sends them only while this is
        /// null, so they go out once after each Init.
        /// </summary>
        private LabelType _lastLabelType;
        /// <summary>
        /// Holds the forward shift applied before a tag read, so the same distance can later be
        /// sent negated to bring the label back.
        /// </summary>
        private SatoMovementCtrl _movementCtrl;
        /// <summary>
        /// Cached device info reply, shared by GetPrinterInfo and GetSerialNumber so the device is
        /// queried once.
        /// </summary>
        private SatoDeviceInfo _printerInfo;

        /// <summary>
        /// Set to false after every print. RestoreAfterError feeds an extra label only while this
        /// is true.
        /// </summary>
        private bool alreadyMovedToRwPos = false;
        
        public SatoCl4nx(string name)
        {
            this.Name = name;
            this.Name = name;
        }

        /// <summary>
        /// Имя принтера в реестре Windows
        /// </summary>
        public override string NameInRegistry
        {
            get
            {
                // Cuts the model suffix off the name. For "Line A (SATO CL4NX)" the index is 7, so
                // the result is "Line A " with its trailing space. A name without the suffix falls
                // back to the base implementation.
                int index = Name.IndexOf("(SATO CL4NX)");
                if (index == -1)
                    return base.NameInRegistry;

                return Name.Substring(0, index);
            }
        }

        public override string ModelId
        {
            get { return MODEL_ID; }
        }

        public override string DriverFileName
        {
            get
            {
                // The name checks run in this order and the first match wins. A name matching none
                // of them gives an empty string.
                if (PrinterBase.IsRz400(Name))
                    return "BRZ42.wdf";

                if (PrinterBase.IsZt410(Name))
                    return "BZZT41R2.wdf";

                if (PrinterBase.IsZd500(Name))
                    return "BAZD50R2.wdf";

                return String.Empty;
            }
        }

        /// <summary>
        /// Replacing the movement controller discards any stored offset. Clearing _printerInfo
        /// makes the next GetSerialNumber query the device again.
        /// </summary>
        public override void Init()
        {
            _lastLabelType = null;
            _lastTagData = null;
            _movementCtrl = new SatoMovementCtrl();
            _printerInfo = null;
        }

        public override void RestoreOnRFIDCommandError(LabelType labelType, bool doSleep = true)
        {
            // This must run before Init. Init replaces the movement controller, and the pending
            // offset could then no longer be reversed. After the reset, two labels are fed and the
            // buffer is cleared; doSleep only adds a two-second pause after the clear.
            ResetMovementAfterReadTid();
            Init();
            MoveOneLabel();
            MoveOneLabel();

            if (doSleep)
            {
                this.ClearPrinterBuffer(300);
                System.Threading.Thread.Sleep(2000);
            }
            else
            {
                this.ClearPrinterBuffer(300);
            }
        }

        /// <summary>
        /// Failures are logged and reported as false instead of being thrown.
        /// </summary>
        public override bool MoveOneLabel()
        {
            try
            {
                var command = SpblBuilder.MoveLabelForward();
                Communicate2(command, false, 5000);
                return true;
            }
            catch (Exception ex)
            {
                AppLog.Write("Ошибка при смещении на одну метку.", ex, AppLog.LogType.Error);
            }
            return false;
        }

        public override string ReadTID(LabelType labelType)
        {
            if (_lastLabelType == null)
            {
                InitAtLabel(labelType);
                _lastLabelType = labelType;
            }

            _lastTagData = null;

            // Recomputes the offset in dots from printerDPI and the label's RWMovement_mm, when
            // the controller's own check asks for it.
            _movementCtrl.DetermineRWMovement(printerDPI, labelType);

            string command;
            // The forward shift is sent only for a non-zero offset. ResetMovementAfterReadTid
            // later sends the negated value.
            if (_movementCtrl.NeedRWMovement())
            {
                command = SpblBuilder.MoveLabel(_movementCtrl.RW_MovementDots.Value);
                Communicate2(command, false, 5000);
            }

            command = SpblBuilder.ReadTid();
            var response = Communicate2(command, true, 5000);

            // If the reply is empty, a lone NAK, or holds none of the EP:, TI: and PC: fields,
            // parsing fails and the method throws. On success the whole tag data is kept for
            // WriteEPC.
            var parserRespones = new SatoParserResponseEpc();
            if (parserRespones.TryParse(response))
            {
                _lastTagData = parserRespones.Value;
                return parserRespones.Value.Tid;
            }
            throw new Exception("Не удалось прочитать TID метки.");
        }

        public override bool WriteEPC(LabelType labelType, RFIDPrinterSettings sets, String epcString, bool withCheck)
        {
            // The first four characters are taken as the PC word and the rest as the EPC. A string
            // of four characters or fewer makes Error non-null, and the method throws with that
            // message.
            var split = SpblBuilder.Split_pc_epc(epcString);

            if (!string.IsNullOrEmpty(split.Error))
                throw new Exception(split.Error);

            // Example: PC "3000" parses as hex 0x3000, and masking with 0x1FF leaves 0, sent as
            // "0". A PC that is not hex gives null, and the afi field is then left out of the
            // write command.
            var afi = SpblBuilder.GetToggleAndAttributesFrom(split.PC);

            var command = SpblBuilder.WriteEpc(split.Epc, afi);
            Communicate2(command, false, 5000);

            if (withCheck)
            {
                command = SpblBuilder.ReadEpcTid();
                var response = Communicate2(command, true, 5000);
                // The offset is undone right after the read and before parsing. This way the label
                // returns to place even when a later check throws.
                ResetMovementAfterReadTid();

                var parserRespones = new SatoParserResponseEpc();
                if (parserRespones.TryParse(response))
                {
                    // An empty EPC in the reply returns false rather than throwing.
                    if (String.IsNullOrEmpty(parserRespones.Value.Epc))
                        return false;

                    // The TID comparison happens only if ReadTID stored tag data in this cycle.
                    // Otherwise only the written data is compared.
                    if (_lastTagData != null)
                    {
                        if (_lastTagData.Tid != parserRespones.Value.Tid)
                            throw new Exception(String.Format("Процедура проверки записанного EPC считала данные другой метки ({0}).", parserRespones.Value.Tid));
                    }

                    // Both EPC and PC must match, ignoring case. A mismatch throws and quotes the
                    // EPC that was read.
                    bool identical = split.Epc.EqualsIgnoreCase(parserRespones.Value.Epc) && split.PC.EqualsIgnoreCase(parserRespones.Value.PC);
                    if (!identical)
                        throw new Exception(String.Format("Процедура проверки записанного EPC считала другие данные ({0}).", parserRespones.Value.Epc));
                }
                else
                    throw new Exception("Не удалось прочитать метку. " + response);
            }
            else
            {
                // Without a check, the offset is still reversed so the label returns to its
                // position before the read.
                ResetMovementAfterReadTid();
            }

            // Clearing this means a later WriteEPC without a fresh ReadTID skips the TID
            // comparison.
            _lastTagData = null;
            return true;
        }

        private void MovementLabelAfterReadTid()
        {
            // Sends the negated offset. For example, a 24-dot forward shift becomes a move of -24,
            // and Add_MoveLabelPoints turns that into a reverse direction flag plus 24. Nothing is
            // sent when no offset is stored.
            if (_movementCtrl.NeedRWMovement())
            {
                var command = SpblBuilder.MoveLabel(_movementCtrl.RW_MovementDots_Negate.Value);
                Communicate2(command, false, 5000);
            }
        }
        
        private string GetSpbl_SetPower(LabelType labelType)
        {
            // Powers are scaled by 10 and sent write first. ReadPower 15 and WritePower 20 become
            // 200,150 in the command.
            var powerUnitInDots = 10;
            int prRead = (labelType.ReadPower * powerUnitInDots);
            int prWrite = (labelType.WritePower * powerUnitInDots);
            return SpblBuilder.SetPower(prWrite, prRead);
        }
        
        public override bool PrintEmptyLabel()
        {
            var result = base.PrintEmptyLabel();
            alreadyMovedToRwPos = false;

            return result;
        }

        public override bool PrintLabel(LabelType lt, RFIDPrinterSettings sets, string label, bool testMode)
        {
            // When PrintLabelImage is off, only an empty label is fed.
            if (!this.PrintLabelImage)
                return this.PrintEmptyLabel();

            // The ZPL must contain "^XZ"; the index serves only this check. The X shift is always
            // recalculated, the top only when ForceLabelTopToFieldOrigin is set, and then
            // CommonZpl is put in front.
            int idx = label.LastIndexOf("^XZ", StringComparison.OrdinalIgnoreCase);
            if (idx == -1) throw new Exception(String.Format("Не найдено окончание этикетки в ZPL коде! '{0}'", label));

            RecalcLabelXShiftToFieldOrigin(ref label, OriginalLabelHomeX);

            if (sets.ForceLabelTopToFieldOrigin)
                RecalcLabelTopToFieldOrigin(ref label, OriginalLabelTop);

            label = CommonZpl + label;

            Communicate2(label, true, 5000);

            alreadyMovedToRwPos = false;

            return true;
        }

        public override PrinterStatus GetStatus()
        {
            try
            {
                var command = SpblBuilder.GetStatus();
                var response = Communicate2(command, true, 5000);

                var parserRespones = new SatoParserPrinterStatus();
                if (parserRespones.TryParse(response))
                {
                    // Codes the parser maps are converted to PrinterStatus values. None, any other
                    // value, a failed parse or an exception all give Unknown.
                    switch (parserRespones.Value.Error)
                    {
                        case SatoErrorNumber.None:
                            break;
                        case SatoErrorNumber.Online:
                            return PrinterStatus.NoError;
                        case SatoErrorNumber.Offline:
                            return PrinterStatus.Pause;
                        case SatoErrorNumber.Memmory:
                            return PrinterStatus.CorruptRam;
                        case SatoErrorNumber.HeadOpen:
                            return PrinterStatus.HeadOpen;
                        case SatoErrorNumber.PaperEnd:
                            return PrinterStatus.PaperOut;
                        case SatoErrorNumber.RibbonEnd:
                            return PrinterStatus.RibbonOut;
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Write("GetStatus", ex);
            }
            
            return PrinterStatus.Unknown;
        }

        /// <summary>
        /// Получить информацию по принтеру.
        /// </summary>
        public override bool GetPrinterInfo()
        {
            // Init leaves this flag set, so after one success every later call returns at once.
            if (printerInfoDetermined) return true;

            try
            {
                string command = SpblBuilder.LabelPitchSize();
                var response = Communicate2(command, true, 5000);
                var parserLabelPitchSize = new SatoParserLabelPitchSize();
                // A pitch reply that fails to parse keeps the earlier printerDPI. A failed device
                // query keeps the earlier firmware. Neither case stops the flag being set; only an
                // exception from Communicate2 leaves it false.
                if (parserLabelPitchSize.TryParse(response))
                    printerDPI = parserLabelPitchSize.Value;

                if (_printerInfo == null)
                {
                    if (GetDeviceInfo())
                        firmware = _printerInfo.MainFirmwareVersion;
                }
                else
                {
                    firmware = _printerInfo.MainFirmwareVersion;
                }

                printerInfoDetermined = true;
            }
            catch (Exception ex)
            {
                AppLog.Write("GetPrinterDPI failed.", ex);
            }

            return printerInfoDetermined;
        }

        protected override string GetSerialNumber()
        {
            // Cached device info is used first. Otherwise the device is queried, and null is
            // returned when that fails or the reply has no serial number.
            if (_printerInfo != null)
                return _printerInfo.SerialNumber;

            try
            {
                if (GetDeviceInfo())
                {
                    return _printerInfo.SerialNumber;
                }
            }
            catch (Exception ex)
            {
                AppLog.Write("GetSerialNumber failed.", ex);
            }
            return null;
        }


        private bool GetDeviceInfo()
        {
            try
            {
                string command = SpblBuilder.DeviceInfo();
                var response = Communicate2(command, true, 5000);

                var parserDeviceInfo = new SatoParserDeviceInfo();
                // _printerInfo is replaced only by a reply that parses. Exceptions are logged and
                // reported as false.
                if (parserDeviceInfo.TryParse(response))
                {
                    _printerInfo = parserDeviceInfo.Value;
                    return true;
                }
            }
            catch (Exception ex)
            {
                AppLog.Write("Ошибка запроса данных по принтеру.", ex);
            }
            return false;
        }


        private void WriteInBuffer(string printerName, string zpl, int sizeArr)
        {
            try
            {

                UTF8Encoding encoding = new UTF8Encoding();

                using (SafeFileHandle hdl = UsbPrinterResolver.OpenUSBPrinter(printerName, DirectPrinterUSBPath, false, true))
                using (var fs = new FileStream(hdl, FileAccess.ReadWrite, sizeArr, true))
                {
                    fs.Write(encoding.GetBytes(zpl), 0, encoding.GetByteCount(zpl));
                    fs.Flush();
                    fs.Flush();
                    fs.Close();
                }
            }
            catch (Exception)
            {

            }
        }

        public override void RestoreAfterError()
        {
            // Reverses any pending read offset and drops to speed 2. A label is fed only if
            // alreadyMovedToRwPos is set.
            ResetMovementAfterReadTid();
            SetSpeedMinimum();

            if (alreadyMovedToRwPos)
                MoveOneLabel();
        }

        public override PrintProcessorHelper.Firmware DetermineSupportFirmware()
        {
            return PrintProcessorHelper.Firmware.Supported;
        }

        private void ResetMovementAfterReadTid()
        {
            // The reverse move reads RW_MovementDots, so it must run before Reset clears that
            // value.
            MovementLabelAfterReadTid();
            _movementCtrl.Reset();
        }

        private void InitAtLabel(LabelType labelType)
        {
            string command = GetSpbl_SetPower(labelType);
            Communicate2(command, false, 5000);
        }

        private void SetSpeedMinimum()
        {
            var command = SpblBuilder.SetSpeedMin();
            Communicate2(command, false, 5000);
        }
    }
}
