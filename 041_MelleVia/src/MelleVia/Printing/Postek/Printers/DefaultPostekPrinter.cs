/*
 * Drives POSTEK label printers through the PPLE command language. Each operation builds command
 * strings from the PPLE command classes, sends them through SendRequestToPrinter to the
 * Communicator and parses the delimited replies. The HQ query and its reply are cached in fields
 * and shared by the DPI and firmware parsers, and failures clear the cached reply so the next call
 * asks again. RFID encoding takes two steps: WriteEPC stores the hex EPC, then the next PrintLabel
 * inserts lock, write and feedback commands into the label and checks the echoed EPC. Calibration
 * and retry paths block the calling thread with fixed sleeps.
 */
using MelleVia.Printing.Postek.PPLE;
using MelleVia.Printing.Postek.PPLE.PPLECommands;
using MelleVia.Printing.PPLE;
using MelleVia.Printing.PPLE.Commands;
using static MelleVia.Printing.PPLE.PPLECommandsContainer;
using MultiLang;
using PPX_Decoder;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace MelleVia.Printing.Postek.Printers
{
    public abstract class DefaultPostekPrinter : PrinterBase
    {
        #region Const
        /// <summary>
        /// Излишне передаваемая данная в PPLE-команде
        /// </summary>
        private const string UNNECESSARY_TAG = "xpml";
        /// <summary>
        /// Hidden Metal AZ-9654-W003HC
        /// </summary>
        private const string LABEL_HIDDEN_METAL_AZ_9654 = @"Hidden Metal AZ-9654";
        /// <summary>
        /// IQRFID Vista Lux 7018-10120
        /// </summary>
        private const string LABEL_IQRFID_VISTA_LUX = @"IQRFID Vista Lux 7018";
        /// <summary>
        /// Последнее считанное значение (<try><value>END</value><index>1</index></try>)
        /// </summary>
        private const string END_FORMAT_RESPONSE_FOR_READ = @"END";
        /// <summary>
        /// Формат в котором сохраняются PPLE-команды
        /// </summary>
        private const string PPLE_FORMAT = ".pple";
        /// <summary>
        /// Пароль для блокировки метки
        /// </summary>
        private const int PASSWROD_FOR_LOCK_LABEL = 0;
        /// <summary>
        /// Минимально поддерживаемая версия Firmware
        /// </summary>
        private const int MINIMAL_SUPPORT_PRINTER_FIRMWARE = 789;
        /// <summary>
        /// Minimal time for calibration. For label "Hidden Metal AZ-9654-W003HC"
        /// </summary>
        private const int DURATION_OF_RFID_CALIBRATION_FOR_LABEL_HIDDEN_METAL_AZ_9654 = 50000;
        /// <summary>
        /// Minimal time for calibration. For label "IQRFID Vista Lux 7018-10120"
        /// </summary>
        private const int URATION_OF_RFID_CALIBRATION_FOR_LABEL_LABEL_IQRFID_VISTA_LUX = 42000;
        /// <summary>
        /// Регулярное выражение поиска без спец. символов
        /// </summary>
        private const string REGEX_WITHOUT_SPECIAL_CHARACTERS = @"(?:[^a-z0-9 ]|(?<=['""])s)";
        /// <summary>
        /// Длина заголовка изображения в формате PCX
        /// </summary>
        private const int HEADER_PCX_LENGHT = 128;
        /// <summary>
        /// Вендор POSTEK
        /// </summary>
        private const string POSTEK_NAME = @"POSTEK";
        /// <summary>
        /// Ошибка типа +ERROR+TYPE\r\n
        /// </summary>
        private const string ERROR_TYPE_PRINTER_RESPONSE = @"ERROR+TYPE";
        /// <summary>
        /// Превышение напряжения питания
        /// </summary>
        private const string SUPER_LIKE_FROM_PRINTER = "W10000";
        #endregion
        /// <summary>
        /// Настройки канала передачи данных от принтера к компьютеру
        /// </summary>
        private string _feedbackSettings;
        /// <summary>
        /// Cached resolution parsed from the HQ reply; zero means not read yet, and GetPrinterDPI
        /// only queries the printer while it is zero.
        /// </summary>
        private int _DPI;
        /// <summary>
        /// HQ resolution query, built by InitializeGetPrinterInfoCommand or lazily by
        /// DetermineSupportFirmware and reused by both parsing paths.
        /// </summary>
        private string _getPrinterInfoCommand;
        /// <summary>
        /// Raw HQ reply shared by DPI and firmware parsing; the failure paths empty it so the next
        /// call asks the printer again instead of reparsing the same text.
        /// </summary>
        private string _printerInfo;

        public override string SpecifiedModelId => ModelId;

        public override PrinterCapabilities PrinterCapabilities { get; set; }

        public override int CommonZPLTearOff { get; set; }

        public override int CommonZplLabelTop { get; set; }

        #region Fields
        /// <summary>
        /// Hex text stored by WriteEPC and consumed by PrintLabel: the first 4 hex digits are the
        /// PC word, the rest is the EPC that is written and compared with the printer's reply.
        /// </summary>
        protected string EPC_HEX = string.Empty;
        #endregion

        /// <summary>
        /// Список всех возможных состояний принтера. Для framework 4.0 списко должен быть с типом Dictionary'a Hashtable
        /// </summary>
        private readonly Dictionary<string, string> _printerStatus = new Dictionary<string, string>()
        {
            // Обработку SPL-ошибок выполняет сам принтер
            {"00", TR.Translate("CNH98A-528", "Ready status, no error")},
            {"01", TR.Translate("CNH98A-527", "Grammatical error")},
            {"04", TR.Translate("CNH97w-526", "Print")},

            // Ошибки, связанные с напряжением
            {"810", TR.Translate("CNH97g-525", "Voltage above 24 V")},

            // Ошибки, связанные с состоянием принтера
            {"820", TR.Translate("CNH97Q-524", "Tape detection error")},
            {"830", TR.Translate("CNH97A-523", "Tag detection error")},
            {"860", TR.Translate("CNH97A-522", "Cutter detection error")},
            {"870", TR.Translate("CNH96w-521", "The print head is not closed")},
            {"880", TR.Translate("CNH96w-520", "Pause state")},
            {"990", TR.Translate("CNH96g-519", "Other errors")},

            // Ошибки при обновлении прошивки
            {"103", TR.Translate("CNH96Q-518", "There is not enough free space in the system memory")},
            {"105", TR.Translate("CNH96Q-517", "FLASH recording error")},
            {"106", TR.Translate("CNH95Q-516", "Update error")},
            {"107", TR.Translate("CNH95A-515", "The update was completed successfully")},

            // RFID ошибки кодирования
            {"108", TR.Translate("CNH94g-514", "Error executing the RFID RF command")},
            {"109", TR.Translate("CNH94Q-513", "RFID recording operation error")},
            {"110", TR.Translate("CNH94Q-512", "RFID error retry")},
            {"111", TR.Translate("CNH94A-511", "RFID calibration error")},

            // PPLE-ошибки
            {"112", TR.Translate("CNH93w-510", "Error when executing the RI command") },
            {"113", TR.Translate("CNH93g-509", "Error when executing the NF command") },
            {"114", TR.Translate("CNH93Q-508", "Error when executing the FB command") },
            {"115", TR.Translate("CNH93A-507", "RG command error") },
            {"116", TR.Translate("CNH92w-506", "Error when executing the RR command") },
        };
        #region Constructors
        public DefaultPostekPrinter(string printerName) : base(printerName)
        {
            // Starts on the USB feedback port; GetInitializedFeedbackSettingsCommand rebuilds it
            // for each status request from the current IsNetwork value.
            _feedbackSettings = new FB_INSTALL_FEEDBACK_PORT(FEEDBACK_PORT.USB).ToString();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Determine DPI and firmware of printer
        /// </summary>
        /// <returns>Whether printer info was determined</returns>
        public override bool GetPrinterInfo()
        {
            // Once both values have been read, later calls return without contacting the printer.
            if (printerInfoDetermined)
            {
                return true;
            }

            try
            {             
                // Rebuilds the HQ command so its port matches the current IsNetwork value even if
                // a command was cached earlier.
                InitializeGetPrinterInfoCommand();
                printerDPI = GetPrinterDPI();
                // This passes the printer's HQ reply, cached by GetPrinterDPI, to the firmware
                // parser. The parser reads the second comma-separated field of whatever it is
                // given.
                firmware = DeterminePrinterFirmwareVersion(_printerInfo).ToString();
                printerInfoDetermined = true;
            }
            catch (Exception ex)
            {
                // Any failure, including a reply with fewer fields than the parsers expect, leaves
                // the flag false so the next call repeats the whole sequence; the exception is
                // logged, not rethrown.
                printerInfoDetermined = false;
                AppLog.Write("GetPrinterDPI failed.", ex);
            }

            return printerInfoDetermined;
        }

        /// <summary>
        /// Класс проеобразует строковый формат версии прошивки в числовой
        /// <para>494, 587, 632, 789, 807, 865, 978</para>
        /// Мин. поддерживаемая минимальная версия прошивки:
        /// 789 <see cref="MINIMAL_SUPPORT_PRINTER_FIRMWARE"/>
        /// </summary>
        /// <returns>Результат, какую версию формата использовать Image</returns>
        public override PrintProcessorHelper.Firmware DetermineSupportFirmware()
        {
            try
            {
                // Reuses the firmware string set by GetPrinterInfo when present; otherwise it
                // builds the HQ query and reads the reply only where those are not cached yet.
                if (string.IsNullOrEmpty(firmware))
                {
                    if (string.IsNullOrEmpty(_getPrinterInfoCommand))
                    {
                        _getPrinterInfoCommand = new HQ(
                            IsNetwork ? FEEDBACK_PORT.LAN : FEEDBACK_PORT.USB,
                            HQ.CONTENT_FOR_FEEDBACK.PrintingResolution)
                            .ToString();
                    }

                    if (string.IsNullOrEmpty(_printerInfo))
                    {
                        _printerInfo = SendRequestToPrinter(_getPrinterInfoCommand, maxWaitInMs: 2000);
                    }

                    firmware = DeterminePrinterFirmwareVersion(_printerInfo);
                }

                // The firmware digits are compared as an integer with 789: below it maps to New,
                // 789 and above to Old; an empty or non-numeric string makes int.Parse throw and
                // ends in NotRead.
                return int.Parse(firmware) < MINIMAL_SUPPORT_PRINTER_FIRMWARE
                    ? PrintProcessorHelper.Firmware.New
                    : PrintProcessorHelper.Firmware.Old;
            }
            catch (Exception)
            {
                // Dropping the cached reply makes the next call query the printer again.
                _printerInfo = string.Empty;
                return PrintProcessorHelper.Firmware.NotRead;
            }
        }
        /// <summary>
        /// Calibrate media and RFID label
        /// </summary>
        /// <param name="labelType">LabelType</param>
        /// <param name="onEndCalibrating">Callback</param>
        public override void CalibrateRFID(LabelType labelType, CalibratingFinished onEndCalibrating)
        {
            // The RFID calibration command is sent without waiting for a reply; completion is
            // assumed only from the fixed sleeps below.
            var command = new MR_RFID_CALIBRATION().ToString();
            SendRequestToPrinter(command, needFeedback: false);

            #region Румяный костыль для каждого типа рфид-меток

            // Label ids are compared exactly and case-sensitively; for the two known labels the
            // wait (50 s or 42 s) is followed by media calibration and a further 10 s.
            if (labelType.Id.Equals(LABEL_HIDDEN_METAL_AZ_9654))
            {
                // Без буфера корректно не работает
                Thread.Sleep(DURATION_OF_RFID_CALIBRATION_FOR_LABEL_HIDDEN_METAL_AZ_9654);
                CalibrateMedia(labelType);

                Thread.Sleep(10000);
                onEndCalibrating(true);
                return;
            }
            else if (labelType.Id.Equals(LABEL_IQRFID_VISTA_LUX))
            {
                // Без буфера корректно не работает
                Thread.Sleep(URATION_OF_RFID_CALIBRATION_FOR_LABEL_LABEL_IQRFID_VISTA_LUX);
                CalibrateMedia(labelType);

                Thread.Sleep(10000);
                onEndCalibrating(true);
                return;
            }

            #endregion

            // Без буфера корректно не работает
            Thread.Sleep(40000);
            // Any other label gets a single 40 s wait and no media calibration; in every branch
            // the callback reports true and runs on the calling thread.
            onEndCalibrating(true);
        }
        /// <summary>
        /// Calibrate media
        /// </summary>
        /// <param name="labelType">LabelType</param>
        public override void CalibrateMedia(LabelType labelType)
        {
            // Media calibration is sent without feedback, then label position and RFID read
            // settings are applied right away through UpdatePrinterSettings.
            var command = new MD_MEDIA_CALIBRATION().ToString();
            SendRequestToPrinter(command, needFeedback: false);

            #region Установка RFID-настроек / переход в начало метки
            UpdatePrinterSettings(labelType);
            #endregion
        }
        /// <summary>
        /// Установка RFID-настроек / переход в начало метки
        /// </summary>
        /// <param name="labelType">LabelType</param>
        public void UpdatePrinterSettings(LabelType labelType)
        {
            // Only the first setting whose PrinterModelId equals this printer's ModelId triggers
            // commands; if none matches, nothing is sent.
            foreach (var setting in labelType.AllSettings)
            {
                if (setting.PrinterModelId == ModelId)
                {
                    // Label offsets are multiplied by 8 before going into the R command, so a
                    // LabelLeft of 2.5 becomes 20.
                    var left = labelType.LabelLeft * 8f;
                    var top = labelType.LabelTop * 8f;

                    var command = new R(left, top).ToString();
                    SendRequestToPrinter(command, needFeedback: false);

                    // A TID read at the label's ReadPower follows the repositioning; its reply is
                    // awaited for up to 1.5 s but not inspected, and the method returns after this
                    // first match.
                    var getCommandFeedbackUnits = new RR(
                        RR.RFID_DATA_BLOCKS.TID,
                        IsNetwork ? FEEDBACK_PORT.LAN : FEEDBACK_PORT.USB,
                        labelType.ReadPower,
                        RR.DO_AFTER_LABEL_READING.ReadOnly)
                        .ToString();
                    SendRequestToPrinter(getCommandFeedbackUnits, maxWaitInMs: 1500);
                    return;
                }
            }
        }
        /// <summary>
        /// Get printer status
        /// </summary>
        /// <returns>PrinterStatus printer status</returns>
        public override PrinterStatus GetStatus()
        {
            // The feedback-port command is prepended so the status reply comes back over the
            // channel that matches IsNetwork.
            var command =
                GetInitializedFeedbackSettingsCommand() +
                new EE_PRINTER_STATUS().ToString();

            var response = SendRequestToPrinter(command, maxWaitInMs: 2000);

            // The reply is turned by Utils into a one-line string and matched against codes also
            // listed in _printerStatus; an empty reply counts as no error, and codes not handled
            // here, such as "990" or "01", give Unknown.
            switch (Utils.GetStringLikeByteArrayInOneLine(Utils.GetBytes(response)))
            {
                case "":
                    return PrinterStatus.NoError;
                case "00":
                    return PrinterStatus.NoError;
                case "830":
                    return PrinterStatus.LabelNotDetected;
                case "820":
                    return PrinterStatus.PaperOut;
                case "870":
                    return PrinterStatus.HeadOpen;
                case "103":
                    return PrinterStatus.CorruptRam;
                case "880":
                    return PrinterStatus.Pause;
                default:
                    return PrinterStatus.Unknown;
            }
        }
        /// <summary>
        /// Move printer to next label
        /// </summary>
        /// <returns>Result</returns>
        public override bool MoveOneLabel()
        {
            return FeedOneLabel();
        }
        /// <summary>
        /// Printing the label
        /// </summary>
        /// <param name="lt">LabelType</param>
        /// <param name="sets">RFIDPrinterSettings</param>
        /// <param name="label">PPLE command</param>
        /// <param name="testMode">Test print mode</param>
        /// <returns>Print result</returns>
        public override bool PrintLabel(LabelType lt, RFIDPrinterSettings sets, string label, bool testMode)
        {
            try
            {
                string rzData = string.Empty;
                // Permanent EPC locking uses a password of 0 and is placed before the write
                // command so both travel in the same job.
                if (sets.PermanentlyLockEPC)
                {
                    rzData = new RZ_TOGGLE_LOCK_AND_SET_PASSWORD(
                        RZ_TOGGLE_LOCK_AND_SET_PASSWORD.RZ_ACTION.LockPermanently,
                        RZ_TOGGLE_LOCK_AND_SET_PASSWORD.RZ_BLOCK.EPC,
                        PASSWROD_FOR_LOCK_LABEL)
                        .ToString();
                }

                #region Форма RF-команды
                // Worked example: 28 hex digits are 14 bytes; minus the 2-byte PC word this gives
                // an EPC length of 12. EPC_HEX must hold at least 4 characters or the Substring
                // calls throw.
                int epcLength = (EPC_HEX.Length / 2) - 2; // в 1 байте 2 шестнадцатетеричных числа; 2 байта длина PC
                string rfData = new RF_RFID_WRITE(
                    RF_RFID_WRITE.RFID_OPERATION.Write,
                    RF_RFID_WRITE.RFID_DATA_FORMAT.HEX,
                    0,
                    epcLength,
                    RF_RFID_WRITE.WRTIE_IN_BLOCK.EPC,
                    "0x" + EPC_HEX.Substring(0, 4), //PC
                    "\"" + EPC_HEX.Substring(4) + "\"" //EPC
                    ).ToString();
                #endregion

                #region Имеет привязку к активности в интерфейсе iPostek. Выключать только способом, описанным ниже
                // Asks the printer to report the EPC back over the matching port; that report is
                // what the response handling below compares with EPC_HEX.
                string riData = new RI_GET_PRINTER_FEEDBACK(
                    RI_GET_PRINTER_FEEDBACK.FEEDBACK_STATE_SWITCH.Open,
                    RI_GET_PRINTER_FEEDBACK.CATEGORY_OF_FEEDBACK_DATA.EPC,
                    IsNetwork ? FEEDBACK_PORT.LAN : FEEDBACK_PORT.USB)
                    .ToString();
                #endregion

                // Order inside the inserted block is lock, write, then feedback request.
                string additionalCommands = rzData + rfData + riData;

                // The extra commands are inserted just after the line that starts with the first
                // "\r\nGG". If the label has no "\r\nGG", they go after its first line.
                int ggIndex = label.IndexOf("\r\nGG");
                int xPos = label.IndexOf("\n", ggIndex < 0 ? 0 : ggIndex + 2);
                // The block goes one past the found newline; if no newline follows the search
                // start, IndexOf gives -1 and the block lands at the very start of the label.
                string commandFromLayoutEditor = label.Insert(xPos + 1, additionalCommands);
                string response = string.Empty;
                string commandFromLayoutEditorForDemoMode = string.Empty, gfx = string.Empty;

                // With PrintLabelImage set, the whole label with the inserted block is sent;
                // otherwise the label is cut at the first occurrence of the GK command name, the
                // block is appended again and a W(1) feed ends the job.
                if (PrintLabelImage)
                {
                    response = SendRequestToPrinter(commandFromLayoutEditor, numberOfRepetitions: 1, maxWaitInMs: 5000);
                }
                else
                {
                    // Without a GK entry in CommandsContainer nothing is sent, and the empty
                    // response falls through to the late-reply reads below.
                    if (CommandsContainer.TryGetValue(CommandsType.GK, out PPLECommand item))
                    {
                        commandFromLayoutEditorForDemoMode = commandFromLayoutEditor.Remove(commandFromLayoutEditor.IndexOf(item.Name));
                        gfx = new W(1).ToString();

                        var content = commandFromLayoutEditorForDemoMode + additionalCommands + gfx;

                        response = SendRequestToPrinter(
                            content,
                            numberOfRepetitions: 1,
                            maxWaitInMs: 5000);
                    }
                }

                #region Обработка полученного ответа
                // A reply equal to "W10000" is accepted as success without comparing EPCs.
                if (response.Equals(SUPER_LIKE_FROM_PRINTER))
                    return true;

                try
                {
                    // Otherwise success means the bank data between "+" and "END" equals the EPC
                    // part of EPC_HEX; a reply without "END", including an empty one, makes
                    // Substring throw ArgumentOutOfRangeException, an ArgumentException, which
                    // leads into the catch below.
                    return DetermineBankData(response).Equals(EPC_HEX.Substring(4));
                }
                catch (ArgumentException)
                {
                    // Empty requests with 100 ms waits poll for a late reply, at most twice.
                    response = SendRequestToPrinter(string.Empty, numberOfRepetitions: 1, maxWaitInMs: 100);

                    if (string.IsNullOrEmpty(response))
                    {
                        response = SendRequestToPrinter(string.Empty, numberOfRepetitions: 1, maxWaitInMs: 100);
                    }

                    if (response.Equals(SUPER_LIKE_FROM_PRINTER))
                        return true;

                    AppLog.Write($"Response is empty = {response.Equals(string.Empty)}", logType: AppLog.LogType.Error);

                    try
                    {
                        return DetermineBankData(response).Equals(EPC_HEX.Substring(4));
                    }
                    catch
                    {
                        // Last resort: if the late reply still cannot be parsed, the label counts
                        // as printed when the printer reports no error status.
                        return GetStatus() == PrinterStatus.NoError;
                    }
                }
                #endregion
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Restore printer to normal operating mode after error occurred
        /// </summary>
        public override void RestoreAfterError()
        {
            FeedOneLabel();
        }
        /// <summary>
        /// Метод отправки данных на принтер
        /// </summary>
        /// <param name="request">Сообщение</param>
        /// <param name="needFeedback">Нужно отправлять обратную связь или нет</param>
        /// <param name="numberOfRepetitions">количество отправки</param>
        /// <param name="maxWaitInMs">время ожидания последней симовлы в мс</param>
        /// <returns>return response from printer or ""</returns>
        public string SendRequestToPrinter(string request, bool needFeedback = true, byte numberOfRepetitions = 2, int maxWaitInMs = 2000)
        {
            // Every printer exchange in this class passes through here; by default a request
            // expects feedback, is sent with 2 repetitions and waits 2 s.
            return Communicator.SendRequestToPrinter(request, needFeedback, numberOfRepetitions, maxWaitInMs);
        }
        /// <summary>
        /// Печать пустой пробной метки
        /// </summary>
        /// <returns></returns>
        public override bool FeedOneLabel()
        {
            try
            {
                // One W(1) feed without feedback; any exception from the communicator becomes
                // false instead of propagating.
                SendRequestToPrinter(new W(1).ToString(), needFeedback: false);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private string RetryReadTID(string request, bool needFeedback, byte numberOfRepetitions, int maxWaitInMs, int numberOfRetries)
        {
            // Each attempt first waits 1 s; the first reply that is not exactly "ERROR+TYPE" is
            // returned, and an empty string if every attempt fails.
            for (int i = 0; i < numberOfRetries; i++)
            {
                Thread.Sleep(1000);
                var responce = SendRequestToPrinter(request, needFeedback, numberOfRepetitions, maxWaitInMs);
                if (!(responce == ERROR_TYPE_PRINTER_RESPONSE))
                    return responce;
            }
            return string.Empty;
        }
        /// <summary>
        /// Метод запроса и обработка серийного номера рфид-метки
        /// </summary>
        /// <returns>Серийный номер рфид-метки</returns>
        public override string ReadTID(LabelType labelType)
        {
            try
            {
                string response = string.Empty, result = string.Empty;

                // TID reads here use the fixed power value 23 in read-only mode.
                var getCommandFeedbackUnits = new RR(
                    RR.RFID_DATA_BLOCKS.TID,
                    IsNetwork ? FEEDBACK_PORT.LAN : FEEDBACK_PORT.USB,
                    23,
                    RR.DO_AFTER_LABEL_READING.ReadOnly)
                    .ToString();

                try
                {
                    response = SendRequestToPrinter(getCommandFeedbackUnits, maxWaitInMs: 1500);
                    result = DetermineBankData(response);
                }
                catch
                {
                    // After any send or parse failure the read is sent once more; only an
                    // "ERROR+TYPE" reply starts the delayed retries, and if those fail too,
                    // parsing the empty result throws out of the method.
                    response = SendRequestToPrinter(getCommandFeedbackUnits, maxWaitInMs: 1500);
                    if (response == ERROR_TYPE_PRINTER_RESPONSE)
                        response = RetryReadTID(getCommandFeedbackUnits, true, 2, 1500, 3);
                    result = DetermineBankData(response);
                }

                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Метод записи RFID-метки с проверкой или без
        /// </summary>
        /// <param name="labelType">LabelType</param>
        /// <param name="sets">RFID-настройки принтера</param>
        /// <param name="epcString">EPC для записи</param>
        /// <param name="withCheck">Флаг проверки записи</param>
        /// <returns></returns>
        public override bool WriteEPC(LabelType labelType, RFIDPrinterSettings sets, string epcString, bool withCheck)
        {
            // Writing without a check is refused; with a check only EPC_HEX is stored, and the
            // real write happens in the next PrintLabel through the RF command, so this returns
            // true without contacting the printer.
            if (!withCheck)
                throw new NotImplementedException(TR.Translate("CNH9VQ-476", "EPC recording without image printing is not implemented"));

            EPC_HEX = epcString;

            return true;
        }
        public override List<string> DetermineLabels(string labels)
        {
            // Splitting the text into separate labels is left to PPLEParser.
            return PPLEParser.CreateInstruction(labels).StringLabels;
        }
        public override string GetHardwareID()
        {
            // Spaces in the model become hyphens and the serial is appended, e.g. model
            // "POSTEK-TX3REXP" with serial "ABC123" gives "POSTEK-TX3REXP-ABC123".
            return $"{GetPrinterModel().Replace(" ", "-")}-{GetSerialNumber()}";
        }
        public override void WriteLabelToFile(string filename, string label, string instructionToPrinter)
        {
            // Writes the label text plus a newline to Common.LabelZplPath with the .pple
            // extension, replacing any existing file of that name.
            var sw = new System.IO.StreamWriter(System.IO.Path.Combine(Common.LabelZplPath, filename + PPLE_FORMAT));
            sw.WriteLine(label);
            sw.Close();
        }
        public override int GetPrinterDPI()
        {
            try
            {
                // A cached reply is parsed without a new request; the HQ command is built only
                // when none exists yet.
                if (_DPI == 0)
                {
                    if (string.IsNullOrEmpty(_getPrinterInfoCommand))
                    {
                        InitializeGetPrinterInfoCommand();
                    }

                    if (string.IsNullOrEmpty(_printerInfo))
                    {
                        try
                        {
                            _printerInfo = SendRequestToPrinter(_getPrinterInfoCommand, maxWaitInMs: 2000);

                            // A "W10000" reply is not the HQ data, so the query is sent once more
                            // before parsing.
                            if (_printerInfo.Equals(SUPER_LIKE_FROM_PRINTER))
                            {
                                _printerInfo = SendRequestToPrinter(_getPrinterInfoCommand, maxWaitInMs: 2000);
                            }

                            _DPI = DeterminePrinterDPI(_printerInfo);
                        }
                        catch
                        {
                            // Any failure of the first read or parse gets one more full request; a
                            // second failure escapes to the outer catch.
                            _printerInfo = SendRequestToPrinter(_getPrinterInfoCommand, maxWaitInMs: 2000);
                            _DPI = DeterminePrinterDPI(_printerInfo);
                        }
                    }
                    else
                        _DPI = DeterminePrinterDPI(_printerInfo);
                }

                return _DPI;
            }
            catch (Exception)
            {
                // The cached reply is cleared before rethrowing so the next call queries the
                // printer again.
                _printerInfo = string.Empty;
                throw;
            }
        }

        private string InitializeGetPrinterInfoCommand()
        {
            // The port follows IsNetwork at the moment of the call; the stored result is reused by
            // GetPrinterDPI and DetermineSupportFirmware.
            _getPrinterInfoCommand = new HQ(
                IsNetwork ? FEEDBACK_PORT.LAN : FEEDBACK_PORT.USB,
                HQ.CONTENT_FOR_FEEDBACK.PrintingResolution)
                .ToString();

            return _getPrinterInfoCommand;
        }

        private string GetInitializedFeedbackSettingsCommand()
        {
            // Rebuilt on every call so the port reflects the current IsNetwork value.
            _feedbackSettings = IsNetwork
                    ? new FB_INSTALL_FEEDBACK_PORT(FEEDBACK_PORT.LAN).ToString()
                    : new FB_INSTALL_FEEDBACK_PORT(FEEDBACK_PORT.USB).ToString();

            return _feedbackSettings;
        }
        public override void ScaleCommonZPLHeaderParams(double scaleFactor)
        {
        }
        public override void Initialize()
        {
        }
        public override bool ControlCommand(string cmd)
        {
            return false;
        }
        public override void RestoreOnRFIDCommandError(LabelType labelType, bool doSleep = true, int feedCount = 2)
        {
            // Feeds feedCount labels, 2 by default, with one W command and without waiting for a
            // reply.
            SendRequestToPrinter(new W(feedCount).ToString(), false);
        }
        #endregion

        #region Inner methods
        public override string OffsetLabelTopByImage(string label, ref System.Drawing.Bitmap bmp, int offset)
        {
            return label;
        }
        public override string ScaleZPLLabelGFA(string label, System.Drawing.Bitmap bmp, double scaleFactor)
        {
            return label;
        }
        public override string RemoveUnnecessaryData(string data)
        {
            // Each pass removes one tagged span, from the character before the first "xpml" to the
            // character after the next "xpml", so "<xpml>...</xpml>" disappears whole; the loop
            // ends when no tag remains.
            while (data.IndexOf(UNNECESSARY_TAG) != -1)
            {
                int headndx = data.IndexOf(UNNECESSARY_TAG) - 1;
                int footndx = data.IndexOf(UNNECESSARY_TAG, headndx + UNNECESSARY_TAG.Length) + UNNECESSARY_TAG.Length + 1;

                data = data.Remove(headndx, footndx - headndx);
            }

            // Then everything from the last "\r\n" to the end is cut; text without "\r\n" makes
            // Remove throw.
            data = data.Remove(data.LastIndexOf("\r\n"));
            return data;
        }

        /// <summary>
        /// Метод получения серийного номера рфид-метки
        /// </summary>
        /// <returns>Серийный номер рфид-метки</returns>
        protected override string GetSerialNumber()
        {
            try
            {
                // Requests the MAC-address content of HQ; the fifth comma-separated field of the
                // reply holds the value used.
                var command = new HQ(
                    IsNetwork ? FEEDBACK_PORT.LAN : FEEDBACK_PORT.USB,
                    HQ.CONTENT_FOR_FEEDBACK.MacAddress)
                    .ToString();

                // The first 17 characters of that field are kept, then spaces and colons are
                // dropped and letters upper-cased, so "00:11:aa:bb:cc:dd\r\n" becomes
                // "0011AABBCCDD".
                return SendRequestToPrinter(command, numberOfRepetitions: 3, maxWaitInMs: 2000)
                    .Split(',')[4].Remove(17).Replace(" ", string.Empty).Replace(":", string.Empty).ToUpper();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Метод получения модели принтера
        /// </summary>
        /// <returns>Модель принтера</returns>
        protected virtual string GetPrinterModel()
        {
            var command = new HQ(
                IsNetwork ? FEEDBACK_PORT.LAN : FEEDBACK_PORT.USB,
                HQ.CONTENT_FOR_FEEDBACK.PrinterModel)
                .ToString();

            var response = SendRequestToPrinter(command, numberOfRepetitions: 3, maxWaitInMs: 2000);

            var splitData = response.Split(',');

            // The model starts at the first "POSTEK", else "TX", else "LEONIX" in the first field;
            // if none is found Substring gets -1 and throws.
            int startindex = splitData[0].IndexOf(POSTEK_NAME);

            if (startindex == -1)
            {
                startindex = splitData[0].IndexOf("TX");
            }

            if (startindex == -1)
            {
                startindex = splitData[0].IndexOf("LEONIX");
            }

            var printerModel = splitData[0].Substring(startindex);

            // Trace: "LEONIX B43R" is renamed "TX3r-Exp", which then matches the exp rule below
            // and becomes "POSTEK-TX3REXP".
            if (printerModel == "LEONIX B43R")
            {
                printerModel = "TX3r-Exp";
            }

            // Names containing "exp" but not the vendor get a "POSTEK-" prefix, with hyphens and
            // spaces removed and the rest upper-cased.
            if (printerModel.ToLower().Contains("exp") && !printerModel.ToUpper().Contains(POSTEK_NAME))
            {
                printerModel = "POSTEK-" + printerModel.Replace("-", string.Empty).Replace(" ", "").ToUpper();
            }

            return printerModel.Replace(" ", "-");
        }
        /// <summary>
        /// Метод проеобразует строковый формат версии прошивки в числовой
        /// <para>494, 587, 632, 789, 807, 865, 978</para>
        /// </summary>
        /// <param name="data">Строка из символов с данными о модели принтера, версии прошивки и т.д.</param>
        /// <returns>Версия прошивки принтера</returns>
        protected virtual string DeterminePrinterFirmwareVersion(string data)
        {
            // Keeps only the digits of the second comma-separated field, e.g. "V8.07" gives "807";
            // a reply with a single field throws IndexOutOfRangeException.
            return Regex.Replace(data.Split(',')[1], "[^0-9]", string.Empty);
        }
        /// <summary>
        /// Метод проеобразует строковый формат опрела разрешения принтера в числовой
        /// </summary>
        /// <param name="data">Строка из символов с данными о модели принтера, версии прошивки и т.д.</param>
        /// <returns>Опрела разрешения принтера</returns>
        protected virtual int DeterminePrinterDPI(string data)
        {
            // The fourth comma-separated field must begin with the number before "dpi", e.g.
            // "300dpi" gives 300; without "dpi" Substring gets -1 and throws.
            var detectPrinterDPIFormat = data.Split(',')[3];
            var lastIndex = detectPrinterDPIFormat.IndexOf("dpi");
            var printerDPIResult = detectPrinterDPIFormat.Substring(0, lastIndex);

            return int.Parse(printerDPIResult);
        }
        /// <summary>
        /// Метод обработки данных из банка для RFID
        /// </summary>
        /// <param name="data">Строка (респонс от принтера)</param>
        /// <returns>Очищенная строка с EPC</returns>
        protected virtual string DetermineBankData(string data)
        {
            // The value starts after the first "+", or at index 0 when there is none, and ends
            // before the first "END"; a reply without "END" makes Substring throw
            // ArgumentOutOfRangeException, which PrintLabel catches as ArgumentException.
            int actionIndex = (data.IndexOf(@"+") + 1);

            int finishIndex = data.IndexOf(END_FORMAT_RESPONSE_FOR_READ);
            string resultData = data.Substring(actionIndex, finishIndex - actionIndex);

            // Ignoring case, the pattern deletes every character that is not a letter, digit or
            // space, plus an "s" right after a quote, e.g. "3000ABCD\r\n" becomes "3000ABCD".
            Regex regex = new Regex(REGEX_WITHOUT_SPECIAL_CHARACTERS,
                RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

            return regex.Replace(resultData, string.Empty);
        }
        public override bool PrintEmptyLabel()
        {
            // Reports success without sending anything to the printer.
            return true;
        }
        public override string ConvertToDemo(string instructionToPrinter)
        {
            #region Get image from instruction PPLE              

            // The PCX image embedded in the instruction is taken as bytes; its first 128 bytes
            // form the header that is later reused unchanged.
            var image = Utils.GetBytes(PPLEParser.GetOnlyImage(instructionToPrinter));

            // Отделить от изображения заголовок PCX, его длина - 128 байт        
            var imageHeader = new byte[HEADER_PCX_LENGHT];
            var imageData = new byte[image.Length - HEADER_PCX_LENGHT];

            Array.Copy(image, imageHeader, HEADER_PCX_LENGHT);
            Array.Copy(image, HEADER_PCX_LENGHT, imageData, 0, image.Length - HEADER_PCX_LENGHT);

            // The whole image, header included, is decoded to a bitmap, drawn on by
            // Utils.DrawOnBitmap and re-encoded as raw 1-bit pixel rows.
            var originalImage = PCX.Decode1BppPCX(image);  // декодируем оригинал

            var drawedOriginalImage = Utils.DrawOnBitmap(originalImage); // draw smth.

            var lastImageWithoutHeader = PCX.EncodeBitmapTo1BPPixelData(drawedOriginalImage);

            // compress the data
            var lastImageWithoutHeaderEncodeData = RLE.EncodePicture(
                lastImageWithoutHeader,
                lastImageWithoutHeader.Length,
                (lastImageWithoutHeader.Length / drawedOriginalImage.Height));

            // Run-length encoding above takes bytes per row as total length divided by bitmap
            // height, e.g. 4000 bytes over 400 rows gives 10; the original header is then
            // prefixed, and the bytes become the string that replaces the image in the
            // instruction.
            var lastPCXImage = imageHeader.Concat(lastImageWithoutHeaderEncodeData).ToArray();
            string imageAsString = Utils.GetString(lastPCXImage, 0, lastPCXImage.Length);
            #endregion

            // Create instruction PPLE                    
            var instructionAsString = PPLEParser.ReplaceImage(instructionToPrinter, imageAsString);
            return instructionAsString;
        }
        #endregion
    }
}
