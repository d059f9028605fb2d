/*
 * Drives a printer through SpblBuilder commands sent by Communicate2, and turns the replies into
 * values with the Sato parser classes. ReadTID and WriteEPC share three pieces of state. The first
 * is the label type last used, and power is sent again only when a different LabelType object
 * arrives. The second is the tag data from the last TID read, which checks that a write hit the
 * same tag. The third is a movement controller plus the _wasMoved flag, which track whether the
 * label was moved to the read/write position. A read is expected before a write, and WriteEPC
 * always moves the label back afterwards. Status, resolution, firmware and serial number are
 * queried on demand, and device info is cached in _printerInfo.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Zebra.PrintingName;

namespace MelleVia.Printing
{
    // Датчики спредставляет собой лоток.
    // Спереди гориз. прорезь, в ней отверстие в которое продевается СО SPBL Commands Reference Manual v2.1 для этикеток
    // Перемотку отмеченной метки на позицию печати можно выполнять "на месте"
    // В режиме печати этикеток используются:
    //      прорезь для этикеток для датчика определения зазора между этикетками
    //      зона определения риски (черной полосы)
    // В режиме печати списком возможно использовать прорезь в рулоне этикеток - для определения начала рулона
    // Могут быть точки для считывания и записи тегов на расстоянии нескольких сотен до единиц нескольких тысяч точек
    // печати от места измерения зазоров и черных рисок
    // Отсчет в точках для нескольки датчиков начинается от максимального значения, что совпало с краем нулевой метки
    // тоесть отрицательные относительно 0 метки

    [ComVisible(false)] // используется только через Принтинг-драйвер
    public class SatoCL4NX : PrinterBase
    {
        public const string MODEL_ID = @"CL4NX";

        private TagDataResponse _lastTagData;
        private LabelType _lastLabelType;
        private SatoMovementCtrl _movementCtrl;
        private SatoDeviceInfo _printerInfo;
        private bool _wasMoved = false;
        /// <summary>
        /// Number of write attempts in WriteEPC. Each failed verification costs one attempt plus a
        /// 100 ms pause.
        /// </summary>
        protected int _writeRetryCount = 1;

        public SatoCL4NX(string name)
        {
            this.Name = name;
            base.Name = name;
        }

        public override string ModelId
        {
            get { return SatoCL4NX.MODEL_ID; }
        }

        /// <summary>
        /// Looks up the driver table by the registry driver name, and returns an empty string when
        /// no entry matches.
        /// </summary>
        public override string DriverSettingsFileName
        {
            get
            {
                var sd = SupportedDrivers.Instance.GetInfoByPrinterDriverName(this.DriverNameInRegistry);
                if (sd == null)
                {
                    return string.Empty;
                }

                return sd.DriverSettingsFileName;
            }
        }

        /// <summary>
        /// Clears the cached label type and tag data and starts a new movement controller. The next
        /// read or write therefore resends power and recomputes the movement. _wasMoved is not
        /// touched here.
        /// </summary>
        public override void Init()
        {
            _lastLabelType = null;
            _lastTagData = null;
            _movementCtrl = new SatoMovementCtrl();
            _printerInfo = null;
        }

        /// <summary>
        /// The label is moved back with the current movement controller before Init replaces it,
        /// because otherwise the pending forward offset would be lost. Then feedCount labels (2 by
        /// default) are fed and the buffer is cleared with 300. doSleep adds a 2 second pause.
        /// </summary>
        public override void RestoreOnRFIDCommandError(LabelType labelType, bool doSleep = true, int feedCount = 2)
        {
            ResetMovementAfterReadTid();
            Init();

            for (int i = 0; i < feedCount; i++)
            {
                FeedOneLabel();
            }

            if (doSleep)
            {
                ClearPrinterBuffer(300);
                Thread.Sleep(2000);
            }
            else
            {
                ClearPrinterBuffer(300);
            }
        }

        public override bool MoveOneLabel()
        {
            return FeedOneLabel();
        }

        /// <summary>
        /// Logs the error and returns false instead of throwing.
        /// </summary>
        public override bool FeedOneLabel()
        {
            try
            {
                string zplLocate = SpblBuilder.MoveLabelForward();
                Communicate2(zplLocate, doSleep: false, responseTimeoutLimitMs: 5000);
                return true;
            }
            catch (Exception exc)
            {
                AppLog.Write("Ошибка при смещении на одну метку.", exc, AppLog.LogType.Error);
            }

            return false;
        }

        /// <summary>
        /// Stores the parsed reply in _lastTagData so that WriteEPC can compare TIDs. The field is
        /// cleared before the attempt, so a failed read never leaves an older tag's data behind.
        /// The same command is retried once before the method throws.
        /// </summary>
        public override string ReadTID(LabelType labelType)
        {
            if (!ReferenceEquals(_lastLabelType, labelType))
            {
                InitAtLabel(labelType);
                this._lastLabelType = labelType;
            }

            _lastTagData = null;
            MoveLabel(labelType);
            string cmd = SpblBuilder.ReadTid();
            string answer = Communicate2(cmd, true, 5000);
            var cpt = new SatoParserResponseEpc();

            if (cpt.TryParse(answer))
            {
                _lastTagData = cpt.Value;
                return cpt.Value.Tid;
            }

            // еще пробуем прочитать тид
            answer = Communicate2(cmd, true, 5000);
            if (cpt.TryParse(answer))
            {
                _lastTagData = cpt.Value;
                return cpt.Value.Tid;
            }

            throw new Exception("Не удалось прочитать TID метки.");
        }

        /// <summary>
        /// Computes the offset for the label type at the current printerDPI. A move is sent only
        /// when the controller says one is needed, and _wasMoved then stops WriteEPC from moving
        /// again.
        /// </summary>
        private void MoveLabel(LabelType labelType)
        {
            _movementCtrl.DetermineRWMovement(printerDPI, labelType);
            if (_movementCtrl.NeedRWMovement())
            {
                var cmdMove = SpblBuilder.MoveLabel(_movementCtrl.RW_MovementDots.Value);
                Communicate2(cmdMove, false, 5000);
                _wasMoved = true;
            }
        }

        /// <summary>
        /// The string is split into PC and EPC parts first, and a split error is thrown before
        /// anything is sent. The toggle and attribute bits taken from the PC are written together
        /// with the EPC.
        /// </summary>
        public override bool WriteEPC(LabelType labelType, RFIDPrinterSettings sets, string epcString, bool withCheck)
        {
            if (!ReferenceEquals(_lastLabelType, labelType))
            {
                InitAtLabel(labelType);
                _lastLabelType = labelType;
            }

            var r = SpblBuilder.Split_pc_epc(epcString);
            if (!string.IsNullOrEmpty(r.Error))
            {
                throw new Exception(r.Error);
            }

            if (!_wasMoved)
            {
                MoveLabel(labelType);
            }

            string spcA = SpblBuilder.GetToggleAndAttributesFrom(r.PC);
            string cmd = SpblBuilder.WriteEpc(r.Epc, spcA);

            Exception lastExc = null;
            try
            {
                // Each attempt writes, and with withCheck it reads the EPC and TID back. A failed
                // parse, a TID that differs from the one ReadTID saw, an EPC that differs ignoring
                // case, or different toggle and attribute bits throw inside the attempt and lead
                // to the next one. An empty EPC returns false at once.
                for (int i = 0; i < _writeRetryCount; i++)
                {
                    Communicate2(cmd, false, 5000);
                    try
                    {
                        if (withCheck)
                        {
                            string cmdRead = SpblBuilder.ReadEpcTid();
                            string answer = Communicate2(cmdRead, true, 5000);
                            var cpt = new SatoParserResponseEpc();
                            if (cpt.TryParse(answer))
                            {
                                if (string.IsNullOrEmpty(cpt.Value.Epc))
                                {
                                    return false;
                                }

                                if (_lastTagData != null && _lastTagData.Tid != cpt.Value.Tid)
                                {
                                    throw new Exception($"Процедура проверки записанного EPC считала данные другой метки ({cpt.Value.Tid}).");
                                }

                                if (r.Epc.EqualsIgnoreCase(cpt.Value.Epc) == false)
                                {
                                    throw new Exception($"Процедура проверки записанного EPC считала другие данные ({cpt.Value.Epc}).");
                                }

                                if (!string.IsNullOrEmpty(spcA))
                                {
                                    string spcA1 = SpblBuilder.GetToggleAndAttributesFrom(cpt.Value.PC);

                                    if (spcA.EqualsIgnoreCase(spcA1) == false)
                                    {
                                        throw new Exception($"Процедура проверки записанного Toggle и Attributes считала другие данные ({spcA1}).");
                                    }
                                }
                            }
                            else
                            {
                                throw new Exception("Не удалось прочитать метку. " + answer);
                            }
                        }

                        lastExc = null;
                        break;
                    }
                    catch (Exception exc)
                    {
                        lastExc = exc;
                        Thread.Sleep(100);
                        // продолжаем со след. попытки записи, если указано
                    }
                }
            }
            finally
            {
                // Runs on success, on failure and on early return alike, moving the label back and
                // resetting the controller.
                ResetMovementAfterReadTid();
            }

            // The exception from the final attempt is rethrown, so callers see the last
            // verification error.
            if (lastExc != null)
            {
                throw lastExc;
            }
            _lastTagData = null; // сбросить. иначе может быть проверка тида!

            Communicate2("~JA^XA^HH^XZ", true, 5000); // очистить кеш
            ClearPrinterBuffer(200);

            return true;
        }

        /// <summary>
        /// Moves by the negated offset only while the controller still reports a pending movement,
        /// so this must run before the controller is reset.
        /// </summary>
        private void MovementLabelAfterReadTid()
        {
            if (_movementCtrl.NeedRWMovement())
            {
                string cmdMove = SpblBuilder.MoveLabel(_movementCtrl.RW_MovementDots_Negate.Value);
                Communicate2(cmdMove, false, 5000);
                _wasMoved = false;
            }
        }

        /// <summary>
        /// Both power levels are scaled by 10 and passed write first, so WritePower 15 and
        /// ReadPower 12 give 150 and 120.
        /// </summary>
        private string GetSpbl_SetPower(LabelType labelType)
        {
            const int PRINTER_POWER_MULTIPLIER = 10;
            int rp = labelType.ReadPower * PRINTER_POWER_MULTIPLIER;
            return SpblBuilder.SetPower(labelType.WritePower * PRINTER_POWER_MULTIPLIER, rp);
        }


        public override bool PrintEmptyLabel()
        {
            return MoveOneLabel(); // сместим на одну - примитивная реализация для цсп
        }

        /// <summary>
        /// Without label image printing, the label text is ignored and one label is fed. testMode
        /// is not consulted.
        /// </summary>
        public override bool PrintLabel(LabelType lt, RFIDPrinterSettings sets, string label, bool testMode)
        {
            if (!PrintLabelImage)
            {
                return PrintEmptyLabel(); // сместим на одну - примитивная реализация для цсп
            }

            if (lt.ShiftMediaBeforePrint_mm != int.MinValue) // для обрывных этикеток смещение с прорези на контролируемую позицию печати
            {
                // Millimetres become dots at the current printerDPI. An int.MinValue in the check
                // above means no shift is configured.
                int n = ResolutionHelper.GetSpanDotsAtMM(printerDPI, lt.ShiftMediaBeforePrint_mm);
                string cmd = SpblBuilder.MoveLabel(n);
                Communicate2(cmd, false, 5000);
            }

            if (label.LastIndexOf("^XZ", StringComparison.OrdinalIgnoreCase) == -1)
            {
                throw new Exception(string.Format("Не найдено окончание этикетки в ZPL коде! '{0}'", label));
            }

            // The X origin is always recalculated, and the top origin only when the settings force
            // it. The reply to the print job is not inspected, so true only means the job was
            // sent.
            RecalcLabelXShiftToFieldOrigin(ref label, OriginalLabelHomeX);

            if (sets.ForceLabelTopToFieldOrigin)
            {
                RecalcLabelTopToFieldOrigin(ref label, OriginalLabelTop);
            }

            // печать бит-карты
            label = CommonZpl + label;
            Communicate2(label, true, 5000);

            return true;
        }

        public override PrinterStatus GetStatus()
        {
            try
            {
                string cmd = SpblBuilder.GetStatus();
                string answer = Communicate2(cmd, true, 5000);

                var cps = new SatoParserPrinterStatus();
                if (cps.TryParse(answer))
                {
                    // Only the listed codes map to a status. None, any other code, a parse failure
                    // or an exception all end as Unknown.
                    switch (cps.Value.Error)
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
            catch (Exception exc)
            {
                AppLog.Write("GetStatus", exc);
            }

            return PrinterStatus.Unknown;
        }

        /// <summary>
        /// Strings go out as Windows-1252 bytes, one byte per character. Characters outside that
        /// code page are replaced by the encoder's fallback.
        /// </summary>
        protected override void SendNetworkData(NetworkStream mynetworkstream, string networkData)
        {
            // актулально только для вызова через порт

            var encodingCp1252 = Encoding.GetEncoding(1252);
            var data = encodingCp1252.GetBytes(networkData);
            mynetworkstream.Write(data, 0, data.Length);
            mynetworkstream.Flush();
        }

        /// <summary>
        /// Once printerInfoDetermined is set, later calls return true without contacting the
        /// printer. printerDPI changes only when the pitch-size reply parses. The firmware version
        /// comes from cached device info, which is queried first when it is missing.
        /// </summary>
        public override bool GetPrinterInfo()
        {
            if (printerInfoDetermined)
            {
                return true;
            }

            try
            {
                string zpl = SpblBuilder.LabelPitchSize();
                string answer = Communicate2(zpl, true, 5000);
                var lps = new SatoParserLabelPitchSize();
                if (lps.TryParse(answer))
                {
                    printerDPI = lps.Value;
                }

                if (_printerInfo == null)
                {
                    // поставим версию прошивки
                    if (GetDeviceInfo())
                    {
                        firmware = _printerInfo.MainFirmwareVersion;
                    }
                }
                else
                {
                    firmware = _printerInfo.MainFirmwareVersion;
                }

                printerInfoDetermined = true;
            }
            catch (Exception exc)
            {
                AppLog.Write("GetPrinterDPI failed.", exc);
            }

            return printerInfoDetermined;
        }

        /// <summary>
        /// Uses cached device info when present and queries it otherwise. Returns null when the
        /// query fails.
        /// </summary>
        protected override string GetSerialNumber()
        {
            if (_printerInfo != null)
            {
                return _printerInfo.SerialNumber;
            }

            try
            {
                if (GetDeviceInfo())
                {
                    return _printerInfo.SerialNumber;
                }
            }
            catch (Exception exc)
            {
                AppLog.Write("GetSerialNumber failed.", exc);
            }

            return null;
        }

        /// <summary>
        /// On success, caches the parsed info for GetPrinterInfo and GetSerialNumber. Errors are
        /// logged and give false.
        /// </summary>
        private bool GetDeviceInfo()
        {
            try
            {
                string zpl = SpblBuilder.DeviceInfo();
                string answer = Communicate2(zpl, true, 5000);
                var solP = new SatoParserDeviceInfo();
                if (solP.TryParse(answer))
                {
                    _printerInfo = solP.Value;
                    return true;
                }
            }
            catch (Exception exc)
            {
                AppLog.Write("Ошибка запроса данных по принтеру.", exc);
            }

            return false;
        }

        /// <summary>
        /// Writes the text as UTF-8 directly to the USB printer handle opened by
        /// UsbPrinterResolver, with sizeArr as the stream buffer size. Errors are caught and
        /// discarded.
        /// </summary>
        private void WriteInBuffer(string printerName, string zpl, int sizeArr)
        {
            try
            {
                System.Text.Encoding myEncoding = System.Text.Encoding.UTF8;
                using (Microsoft.Win32.SafeHandles.SafeFileHandle myMicrosoft_Win32_SafeHandles_SafeFileHandle = UsbPrinterResolver.OpenUSBPrinter(printerName, DirectPrinterUSBPath, false, true))
                {
                    using (System.IO.FileStream myFileStream = new System.IO.FileStream(myMicrosoft_Win32_SafeHandles_SafeFileHandle, System.IO.FileAccess.ReadWrite, sizeArr, true))
                    {
                        myFileStream.Write(myEncoding.GetBytes(zpl), 0, myEncoding.GetByteCount(zpl));
                        myFileStream.Flush();
                        myFileStream.Flush();
                        myFileStream.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Moves back any pending offset, resets the movement and drops the print speed to its
        /// minimum.
        /// </summary>
        public override void RestoreAfterError()
        {
            ResetMovementAfterReadTid();
            SetSpeedMinimum();
        }

        /// <summary>
        /// Reports every firmware as supported without querying the printer.
        /// </summary>
        public override PrintProcessorHelper.Firmware DetermineSupportFirmware()
        {
            return PrintProcessorHelper.Firmware.Supported;
        }

        private void ResetMovementAfterReadTid()
        {
            MovementLabelAfterReadTid(); // вернуть назад
            _movementCtrl.Reset();
        }

        /// <summary>
        /// Sends only the power command. ReadTID and WriteEPC call it when the LabelType object
        /// changes.
        /// </summary>
        private void InitAtLabel(LabelType labelType)
        {
            string spbl = GetSpbl_SetPower(labelType);
            Communicate2(spbl, false, 5000);
        }

        private void SetSpeedMinimum()
        {
            var cmd = SpblBuilder.SetSpeedMin();
            Communicate2(cmd, false, 5000);
        }

        private void InitRFIDLabelSetting(LabelType labelType)
        {
            var sb = new SpblSettingsCommandBuilder();
            if (!string.IsNullOrEmpty(labelType.RFIDAntenna))
            {
                sb.AddRFIDSetting("RFID_PITCH", labelType.RFIDAntenna);
            }

            sb.AddRFIDSetting("ANTENNA_POWER(WRITE)", (labelType.WritePower*10).ToString());
            sb.AddRFIDSetting("ANTENNA_POWER(READ)", (labelType.ReadPower* 10).ToString());
        }
    }
}
