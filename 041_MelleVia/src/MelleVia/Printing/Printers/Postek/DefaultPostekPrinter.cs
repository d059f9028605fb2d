/*
 * Drives a Postek printer by building PPLE command strings from command objects and passing them
 * to Communicator through SendRequestToPrinter. A single HQ resolution query is cached in
 * _printerInfo; the DPI and firmware values are both parsed from its comma-separated fields, and
 * several failure paths clear that cache so a later call queries the printer again. Encoding
 * happens in two steps: WriteEPC only stores the EPC hex, and PrintLabel then splices lock, write
 * and feedback commands into the label, sends it, and compares the bank data read back with the
 * stored EPC. Calibration sends its commands without waiting for a reply and then blocks for a
 * fixed time before invoking the callback.
 */
using MelleVia.Printing.PPLE;
using MelleVia.Printing.Postek;
using MelleVia.Printing.Postek.PPLE.PPLECommands;
using PPX_Decoder;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using PPLECommands = MelleVia.Printing.PPLE.Commands;
using Monochrome = PPX_Decoder.PCX;

namespace MelleVia.Printing.Printers.Postek
{

    /// <summary>
    /// PrinterBase implementation for PPLE printers; the ZPL-oriented hooks further down are no-ops
    /// or return their input unchanged.
    /// </summary>
    public abstract class DefaultPostekPrinter : PrinterBase
    {
        /// <summary>
        /// RemoveUnnecessaryData cuts the text from each occurrence of this tag through the next
        /// occurrence.
        /// </summary>
        private const string UNNECESSARY_TAG = "xpml";
        /// <summary>
        /// LabelType.Id values that get their own wait times in CalibrateRFID.
        /// </summary>
        private const string LABEL_HIDDEN_METAL_AZ_9654 = "Hidden Metal AZ-9654";
        private const string LABEL_IQRFID_VISTA_LUX = "IQRFID Vista Lux 7018";

        /// <summary>
        /// DetermineBankData reads a read-back block up to the first occurrence of this marker.
        /// </summary>
        private const string END_FORMAT_RESPONSE_FOR_READ = "END";
        private const string PPLE_FORMAT = ".pple";
        /// <summary>
        /// Password argument passed to the RZ permanent-lock command in PrintLabel.
        /// </summary>
        private const int PASSWROD_FOR_LOCK_LABEL = 0;

        /// <summary>
        /// DetermineSupportFirmware parses the digit-only firmware string as an int and compares it
        /// with this threshold.
        /// </summary>
        private const int MINIMAL_SUPPORT_PRINTER_FIRMWARE = 789;

        /// <summary>
        /// Sleep time in milliseconds (50 s) after the RFID calibration command for this label
        /// type.
        /// </summary>
        private const int DURATION_OF_RFID_CALIBRATION_FOR_LABEL_HIDDEN_METAL_AZ_9654 = 50000;
        /// <summary>
        /// Sleep time in milliseconds (42 s) after the RFID calibration command for this label
        /// type.
        /// </summary>
        private const int URATION_OF_RFID_CALIBRATION_FOR_LABEL_LABEL_IQRFID_VISTA_LUX = 42000;

        /// <summary>
        /// Matches any character other than an ASCII letter, digit or space (the pattern is used
        /// case-insensitively), plus an "s" directly after a quote; DetermineBankData deletes every
        /// match.
        /// </summary>
        private const string REGEX_WITHOUT_SPECIAL_CHARACTERS = @"(?:[^a-z0-9 ]|(?<=['""])s)";

        /// <summary>
        /// Reports the base ModelId unchanged.
        /// </summary>
        public override string SpecifiedModelId
        {
            get { return this.ModelId; }
        }

        public override PrinterCapabilities PrinterCapabilities { get; set; }
        public override int CommonZPLTearOff { get; set; }
        public override int CommonZplLabelTop { get; set; }

        private readonly Dictionary<string, string> _printerStatus = new Dictionary<string, string>()
        {
            {"00",  "Состояние готовности, ошибки нет" },
            {"01",  "Грамматическая ошибка" },
            {"04",  "Печать" },

            {"810",  "Напряжение выше 24 В" },
            {"820",  "Ошибка обнаружения ленты" },
            {"830",  "Ошибка обнаружения метки" },
            {"860",  "Ошибка обнаружения резца" },
            {"870",  "Печатающая головка не закрыта" },
            {"880",  "Cостояние паузы" },
            {"990",  "Другие ошибки" },

            {"103", "Недостаточно свободного места в системной памяти" },
            {"105", "Ошибка ФЛЭШ-записи"},
            {"106", "Ошибка обновления"},
            {"107", "Обновление было успешно завершено"},
            {"108", "Ошибка выполнения RFID RF команды"},
            {"109", "Ошибка операции записи RFID"},
            {"110", "Ошибка RFID повторная попытка"},
            {"111", "Ошибка калибровки RFID"},
            {"112", "Ошибка при выполнении команды RI"},
            {"113", "Ошибка при выполнении команды NF"},
            {"114", "Ошибка при выполнении команды FB"},
            {"115", "Ошибка работы команды RG"},
            {"116", "Ошибка при выполнении команды RR"},

        };

        /// <summary>
        /// Set by WriteEPC and consumed by PrintLabel: the first four hex digits are sent as a "0x"
        /// word, and the remainder is the data written and then compared with the read-back.
        /// </summary>
        protected string EPC_HEX = String.Empty;
        /// <summary>
        /// Size in bytes of a PCX file header; ConvertToDemo copies this many leading bytes through
        /// unchanged.
        /// </summary>
        private const int HEADER_PCX_LENGHT = 128;
        /// <summary>
        /// FB command that selects the feedback port; GetInitializedFeedbackSettingsCommand
        /// rebuilds it from IsNetwork before each status request.
        /// </summary>
        private string _feedbackSettings;

        public DefaultPostekPrinter(string printerName)
            : base(printerName)
        {
            // USB is only the starting value; GetStatus replaces it according to IsNetwork.
            _feedbackSettings = new PPLECommands.FB_INSTALL_FEEDBACK_PORT(FEEDBACK_PORT.USB).ToString();
        }

        /// <summary>
        /// Cached resolution, where 0 means not yet determined; GetPrinterDPI queries the printer
        /// only while it is 0.
        /// </summary>
        private int _DPI;
        /// <summary>
        /// HQ resolution request text, built lazily by InitializeGetPrinterInfoCommand or inline in
        /// DetermineSupportFirmware.
        /// </summary>
        private string _getPrinterInfoCommand;
        /// <summary>
        /// Raw HQ response shared by the DPI and firmware parsers; an empty value forces a new
        /// query.
        /// </summary>
        private string _printerInfo;

        /// <summary>
        /// Runs once successfully: after printerInfoDetermined is set, later calls return true
        /// without any I/O. Any exception is logged, and the flag stays false so the next call
        /// tries again.
        /// </summary>
        public override bool GetPrinterInfo()
        {
            if (printerInfoDetermined)
                return true;
            try
            {
                InitializeGetPrinterInfoCommand();
                // Must run before the firmware parse, because GetPrinterDPI is what fills
                // _printerInfo.
                printerDPI = GetPrinterDPI();
                firmware = DeterminePrinterFirmwareVersion(_printerInfo).ToString();
                printerInfoDetermined = true;
                return printerInfoDetermined;
            }
            catch (Exception ex)
            {
                printerInfoDetermined = false;
                AppLog.Write("GetPrinterDPI failed.", ex);
                return printerInfoDetermined;
            }
        }

        /// <summary>
        /// Fills firmware from the cached or freshly requested HQ response when it is still empty.
        /// Example: a second field of "V7.95" gives "795", which is at least 789, so the result is
        /// Supported; a field giving 780 is NotSupported. Any exception clears the cached response
        /// and yields NotRead.
        /// </summary>
        public override PrintProcessorHelper.Firmware DetermineSupportFirmware()
        {
            try
            {
                if (string.IsNullOrEmpty(firmware))
                {
                    if (string.IsNullOrEmpty(_getPrinterInfoCommand))
                        _getPrinterInfoCommand = new PPLECommands.HQ(IsNetwork ? FEEDBACK_PORT.LAN : FEEDBACK_PORT.USB, PPLECommands.HQ.CONTENT_FOR_FEEDBACK.PrintingResolution).ToString();
                    if (string.IsNullOrEmpty(_printerInfo))
                        _printerInfo = SendRequestToPrinter(_getPrinterInfoCommand);
                    firmware = DeterminePrinterFirmwareVersion(_printerInfo);
                }
                return int.Parse(firmware) >= MINIMAL_SUPPORT_PRINTER_FIRMWARE ? PrintProcessorHelper.Firmware.Supported : PrintProcessorHelper.Firmware.NotSupported;
            }
            catch (Exception)
            {
                _printerInfo = String.Empty;
                return PrintProcessorHelper.Firmware.NotRead;
            }
        }

        /// <summary>
        /// Sends the RFID calibration command without waiting for feedback and then blocks the
        /// calling thread. The two named label types wait 50 s or 42 s, run media calibration and
        /// wait another 10 s; every other type waits 40 s. Each path that completes reports true;
        /// nothing read from the printer affects the result.
        /// </summary>
        public override void CalibrateRFID(LabelType labelType, CalibratingFinished onEndCalibrating)
        {
            SendRequestToPrinter(new PPLECommands.MR_RFID_CALIBRATION().ToString(), false);
            
            // Exact, case-sensitive match on the label type id.
            if (labelType.Id.Equals(LABEL_HIDDEN_METAL_AZ_9654))
            {
                Thread.Sleep(DURATION_OF_RFID_CALIBRATION_FOR_LABEL_HIDDEN_METAL_AZ_9654);
                this.CalibrateMedia(labelType);
                Thread.Sleep(10000);
                onEndCalibrating(true);
                return;
            }
            else if (labelType.Id.Equals(LABEL_IQRFID_VISTA_LUX))
            {
                Thread.Sleep(URATION_OF_RFID_CALIBRATION_FOR_LABEL_LABEL_IQRFID_VISTA_LUX);
                this.CalibrateMedia(labelType);
                Thread.Sleep(10000);
                onEndCalibrating(true);
                return;
            }

            Thread.Sleep(40000);
            onEndCalibrating(true);
        }

        /// <summary>
        /// Sends the media calibration command without waiting for a reply.
        /// </summary>
        public override void CalibrateMedia(LabelType labelType)
        {
            SendRequestToPrinter(new PPLECommands.MD_MEDIA_CALIBRATION().ToString(), false);
        }

        /// <summary>
        /// Prefixes the status request with the FB port command so the reply comes back over LAN or
        /// USB to match IsNetwork. The reply is turned into a one-line code string and mapped;
        /// codes not listed, such as "860", become Unknown.
        /// </summary>
        public override PrinterStatus GetStatus()
        {
            var answerMediaInfo = SendRequestToPrinter(GetInitializedFeedbackSettingsCommand() + new EE_PRINTER_STATUS().ToString());
            var statusCode = Utils.GetStringLikeByteArrayInOneLine(Utils.GetBytes(answerMediaInfo));

            switch (statusCode)
            {
                // An empty reply is treated the same as "00".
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
        /// A reply exactly equal to this string counts as success in PrintLabel and makes
        /// GetPrinterDPI repeat its query.
        /// </summary>
        const string SUPER_LIKE_FROM_PRINTER = "W10000";

        /// <summary>
        /// Requires WriteEPC to have stored EPC_HEX first, at least four characters long. Success
        /// is either the reply constant above or a read-back that equals EPC_HEX minus its first
        /// four digits. When parsing fails, it polls twice more and finally falls back to the
        /// printer status.
        /// </summary>
        public override bool PrintLabel(LabelType lt, RFIDPrinterSettings sets, string label, bool testMode)
        {
            try
            {
                String lockCommand = String.Empty;
                if (sets.PermanentlyLockEPC)
                    lockCommand = new PPLECommands.RZ_TOGGLE_LOCK_AND_SET_PASSWORD(PPLECommands.RZ_TOGGLE_LOCK_AND_SET_PASSWORD.RZ_ACTION.LockPermanently, PPLECommands.RZ_TOGGLE_LOCK_AND_SET_PASSWORD.RZ_BLOCK.EPC, PASSWROD_FOR_LOCK_LABEL).ToString();

                // Example: 28 hex digits give 28 / 2 - 2 = 12, the byte count of the part after
                // the first four digits.
                int numberOfCharsEPCHex = (EPC_HEX.Length / 2) - 2;

                // Example: EPC_HEX "3000E280..." is sent as word "0x3000" with data "\"E280...\"",
                // written to the EPC block from offset 0.
                String writeToAreaCommand =
                    new PPLECommands.RF_RFID_WRITE(PPLECommands.RF_RFID_WRITE.RFID_OPERATION.Write, PPLECommands.RF_RFID_WRITE.RFID_DATA_FORMAT.HEX,
                        0, numberOfCharsEPCHex, PPLECommands.RF_RFID_WRITE.WRTIE_IN_BLOCK.EPC, "0x" + EPC_HEX.Substring(0, 4), "\"" + EPC_HEX.Substring(4) + "\"").ToString();

                String feedbackCommand =
                    new PPLECommands.RI_GET_PRINTER_FEEDBACK(PPLECommands.RI_GET_PRINTER_FEEDBACK.FEEDBACK_STATE_SWITCH.Open,
                                                             PPLECommands.RI_GET_PRINTER_FEEDBACK.CATEGORY_OF_FEEDBACK_DATA.EPC, IsNetwork ? FEEDBACK_PORT.LAN : FEEDBACK_PORT.USB).ToString();

                // The commands run in this order: optional permanent lock, EPC write, then the RI
                // request that returns the EPC as feedback.
                string readFromAreaCommand = (lockCommand + writeToAreaCommand + feedbackCommand);

                // The commands go right after the line that holds "\r\nGG". If there is no such
                // line, they go after the first line, and if the label has no "\n" at all,
                // position is -1 so they go at the very start.
                int ggIndex = label.IndexOf("\r\nGG");
                int position = label.IndexOf("\n", ggIndex < 0 ? 0 : ggIndex + 2);
                var newZplLabel = label.Insert(position + 1, readFromAreaCommand);

                var answer = string.Empty;
                string zplOutput = string.Empty;

                // With image printing on, the modified label is sent with one attempt and a 5 s
                // wait. Otherwise the label is cut at the GK command's name, and the RFID commands
                // plus a one-label feed are appended. If GK is not in the container, answer stays
                // empty and parsing fails below.
                if (PrintLabelImage)
                    answer = SendRequestToPrinter(newZplLabel, true, 1, 5000);
                else
                {
                    PPLECommand invalidValuesCommand;
                    if (PPLECommandsContainer.CommandsContainer.TryGetValue(PPLECommandsContainer.CommandsType.GK, out invalidValuesCommand))
                    {
                        zplOutput = newZplLabel.Remove(newZplLabel.IndexOf(invalidValuesCommand.Name)) +
                                   readFromAreaCommand + new PPLECommands.W(1).ToString();
                        answer = SendRequestToPrinter(zplOutput, true, 1, 5000);
                    }
                }

                if (answer.Equals(SUPER_LIKE_FROM_PRINTER))
                    return true;

                // A reply with no "END" after its "+" makes Substring throw
                // ArgumentOutOfRangeException, which is an ArgumentException, so the catch below
                // handles it.
                try
                {
                    var data = DetermineBankData(answer);
                    return data.Equals(EPC_HEX.Substring(4));

                }
                catch (ArgumentException)
                {
                    // Polls for a late reply by sending an empty request with a 100 ms wait, and
                    // polls once more if nothing came back.
                    answer = SendRequestToPrinter(String.Empty, true, 1, 100);
                    if (string.IsNullOrEmpty(answer))
                        answer = SendRequestToPrinter(String.Empty, true, 1, 100);

                    if (answer.Equals(SUPER_LIKE_FROM_PRINTER))
                        return true;
                    AppLog.Write(String.Format("Response is empty = {0}", answer.Equals(String.Empty)), null, AppLog.LogType.Error);
                    try
                    {
                        var data1 = DetermineBankData(answer);
                        return data1.Equals(EPC_HEX.Substring(4));
                    }
                    catch
                    {
                        // Last resort: a printer that reports no error (including an empty status
                        // reply) counts as a successful print.
                        return GetStatus() == PrinterStatus.NoError;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Recovers by feeding one label forward.
        /// </summary>
        public override void RestoreAfterError()
        {
            FeedOneLabel();
        }

        /// <summary>
        /// Thin pass-through to Communicator. Pass needFeedback false for commands that return no
        /// reply; by default it makes 2 attempts with a 2000 ms wait.
        /// </summary>
        public string SendRequestToPrinter(string request, bool needFeedback = true, byte numberOfRepetitions = 2,
                                           int maxWaitInMs = 2000)
        {
            return Communicator.SendRequestToPrinter(request, needFeedback, numberOfRepetitions, maxWaitInMs);
        }

        public override bool MoveOneLabel()
        {
            return FeedOneLabel();
        }

        /// <summary>
        /// Sends a one-label feed without waiting for feedback; any exception is reported as false.
        /// </summary>
        public override bool FeedOneLabel()
        {
            try
            {
                SendRequestToPrinter(new PPLECommands.W(1).ToString(), false);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the TID bank with read-only reading on the port that matches IsNetwork. If sending
        /// or parsing fails, one identical attempt follows, and exceptions from that attempt reach
        /// the caller.
        /// </summary>
        public override string ReadTID(LabelType labelType)
        {
            try
            {
                String epcString = String.Empty;
                var response = string.Empty;
                String commandToReadTID = new PPLECommands.RR(PPLECommands.RR.RFID_DATA_BLOCKS.TID, IsNetwork ? FEEDBACK_PORT.LAN : FEEDBACK_PORT.USB, 23,
                             PPLECommands.RR.DO_AFTER_LABEL_READING.ReadOnly).ToString();
                try
                {
                    response = SendRequestToPrinter(commandToReadTID, true, 2, 1500);
                    epcString = DetermineBankData(response);
                }
                catch
                {
                    response = SendRequestToPrinter(commandToReadTID, true, 2, 1500);
                    epcString = DetermineBankData(response);
                }

                return epcString;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Does no printer I/O: it only stores the EPC for the next PrintLabel call, and always
        /// returns true unless withCheck is false, which throws.
        /// </summary>
        public override bool WriteEPC(LabelType labelType, RFIDPrinterSettings sets, string epcString, bool withCheck)
        {
            if (!withCheck)
                throw new NotImplementedException("Запись EPC без печати изображения не реализована");

            EPC_HEX = epcString;
            return true;
        }

        /// <summary>
        /// Splits a PPLE stream into individual label strings using PPLEParser.
        /// </summary>
        public override List<string> DetermineLabels(string labels)
        {
            var parsedPpleData = PPLEParser.CreateInstruction(labels);
            return parsedPpleData.StringLabels;
        }

        /// <summary>
        /// Example: printer name "Line A" with serial "X1" gives "Line-A-X1"; this costs one HQ
        /// query each time it is called.
        /// </summary>
        public override string GetHardwareID()
        {
            return String.Format("{0}-{1}", Name.Replace(" ", "-"), GetSerialNumber());
        }

        /// <summary>
        /// Writes the label text to Common.LabelZplPath under filename plus ".pple", replacing any
        /// existing file.
        /// </summary>
        public override void WriteLabelToFile(string filename, string label, string instructionToPrinter)
        {
            var sw = new StreamWriter(Path.Combine(Common.LabelZplPath, filename + PPLE_FORMAT));
            sw.WriteLine(label);
            sw.Close();
        }

        /// <summary>
        /// Returns the cached value while it is nonzero, and parses a cached response without I/O.
        /// A reply equal to SUPER_LIKE_FROM_PRINTER triggers one more query. Any failure on the
        /// first attempt leads to one more query and parse; if that also fails, the cached response
        /// is cleared and the exception is rethrown.
        /// </summary>
        public override int GetPrinterDPI()
        {
            try
            {
                if (_DPI == 0)
                {
                    if (string.IsNullOrEmpty(_getPrinterInfoCommand))
                        InitializeGetPrinterInfoCommand();

                    if (string.IsNullOrEmpty(_printerInfo))
                    {
                        try
                        {
                            _printerInfo = SendRequestToPrinter(_getPrinterInfoCommand);
                            if (_printerInfo.Equals(SUPER_LIKE_FROM_PRINTER))
                                _printerInfo = SendRequestToPrinter(_getPrinterInfoCommand);
                            _DPI = DeterminePrinterDPI(_printerInfo);
                        }
                        catch
                        {
                            _printerInfo = SendRequestToPrinter(_getPrinterInfoCommand);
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
                _printerInfo = string.Empty;
                throw;
            }
        }

        /// <summary>
        /// Builds and stores the HQ request for resolution data, sent on the LAN or USB port
        /// according to IsNetwork.
        /// </summary>
        private string InitializeGetPrinterInfoCommand()
        {
            _getPrinterInfoCommand = new PPLECommands.HQ(IsNetwork ? FEEDBACK_PORT.LAN : FEEDBACK_PORT.USB, PPLECommands.HQ.CONTENT_FOR_FEEDBACK.PrintingResolution).ToString();
            return _getPrinterInfoCommand;
        }

        /// <summary>
        /// Rebuilds the FB command each call so that a change in IsNetwork is picked up.
        /// </summary>
        private string GetInitializedFeedbackSettingsCommand()
        {
            _feedbackSettings = IsNetwork ? new PPLECommands.FB_INSTALL_FEEDBACK_PORT(FEEDBACK_PORT.LAN).ToString() : new PPLECommands.FB_INSTALL_FEEDBACK_PORT(FEEDBACK_PORT.USB).ToString();
            return _feedbackSettings;
        }

        /// <summary>
        /// These ZPL-specific hooks have no effect on this printer: initialisation does nothing,
        /// control commands report false, and the label-editing methods return the label unchanged.
        /// </summary>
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

        /// <summary>
        /// Feeds feedCount labels forward without a reply; labelType and doSleep do not affect what
        /// is sent.
        /// </summary>
        public override void RestoreOnRFIDCommandError(LabelType labelType, bool doSleep = true, int feedCount = 2)
        {
            SendRequestToPrinter(new PPLECommands.W(feedCount).ToString(), false);
        }

        public override string OffsetLabelTopByImage(string label, ref Bitmap bmp, int offset)
        {
            return label;
        }

        public override string ScaleZPLLabelGFA(string label, Bitmap bmp, double scaleFactor)
        {
            return label;
        }

        /// <summary>
        /// Example: "a&lt;xpml&gt;b&lt;/xpml&gt;c" finds the first tag at index 2, so start is 1;
        /// the next tag is at 10, so end is 15, and removing 14 characters leaves "ac". Finally
        /// everything from the last CRLF on is removed.
        /// </summary>
        public override string RemoveUnnecessaryData(string data)
        {
            while (data.IndexOf(UNNECESSARY_TAG) != -1)
            {
                var start = data.IndexOf(UNNECESSARY_TAG) - 1;
                var end = data.IndexOf(UNNECESSARY_TAG, start + UNNECESSARY_TAG.Length) + UNNECESSARY_TAG.Length + 1;
                data = data.Remove(start, end - start);
            }

            data = data.Remove(data.LastIndexOf("\r\n"));

            return data;
        }

        /// <summary>
        /// Requests the HQ MacAddress data, takes the fifth comma-separated field, keeps its first
        /// 17 characters and strips spaces.
        /// </summary>
        protected override string GetSerialNumber()
        {
            try
            {
                var hqMessage = new PPLECommands.HQ(IsNetwork ? FEEDBACK_PORT.LAN : FEEDBACK_PORT.USB, PPLECommands.HQ.CONTENT_FOR_FEEDBACK.MacAddress);
                var infoStrings = SendRequestToPrinter(hqMessage.ToString());
                string serialNumberString = infoStrings.Split(new char[] { ',' })[4];
                serialNumberString = serialNumberString.Remove(17).Replace(" ", string.Empty);
                return serialNumberString;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes the second comma-separated field and keeps only its digits, so "V1.23" becomes
        /// "123".
        /// </summary>
        protected virtual string DeterminePrinterFirmwareVersion(string data)
        {
            var firmware = data.Split(new char[] { ',' })[1];
            return Regex.Replace(firmware, "[^0-9]", string.Empty);
        }

        /// <summary>
        /// Takes the fourth comma-separated field and parses the text before "dpi", so "300dpi"
        /// gives 300.
        /// </summary>
        protected virtual int DeterminePrinterDPI(string data)
        {
            var dPi = data.Split(new char[] { ',' })[3];
            var finishIndex = dPi.IndexOf("dpi");
            return int.Parse(dPi.Substring(0, finishIndex));
        }

        /// <summary>
        /// Takes the text between the first "+" and the first "END" and strips it with the regex,
        /// so "+\"E28011\",END" gives "E28011". Without a "+", extraction starts at index 0.
        /// </summary>
        protected virtual string DetermineBankData(string data)
        {
            var startPosition = data.IndexOf("+") + 1;
            var stopPosition = data.IndexOf(END_FORMAT_RESPONSE_FOR_READ);

            var informationBlock = data.Substring(startPosition, stopPosition - startPosition);

            var onlyHexDigits = new Regex(REGEX_WITHOUT_SPECIAL_CHARACTERS,
                RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

            return onlyHexDigits.Replace(informationBlock, string.Empty);
        }

        /// <summary>
        /// Reports success without sending anything.
        /// </summary>
        public override bool PrintEmptyLabel()
        {
            return true;
        }

        /// <summary>
        /// Decodes the label's embedded PCX image into a bitmap, redraws it through
        /// Utils.DrawOnBitmap, re-encodes it as 1-bit RLE data and puts it back into the
        /// instruction. The original 128-byte header is prepended unchanged, so its stored
        /// dimensions match the new data only if the bitmap keeps its size.
        /// </summary>
        public override string ConvertToDemo(string instructionToPrinter)
        {
            var pcxHexData = PPLEParser.GetOnlyImage(instructionToPrinter);
            var pcxData = Utils.GetBytes(pcxHexData);

            byte[] header = new byte[HEADER_PCX_LENGHT];
            byte[] currentPcx = new byte[pcxData.Length - HEADER_PCX_LENGHT];

            Array.Copy(pcxData, 0, header, 0, HEADER_PCX_LENGHT);
            Array.Copy(pcxData, HEADER_PCX_LENGHT, currentPcx, 0, pcxData.Length - HEADER_PCX_LENGHT);

            Bitmap il = Monochrome.Decode1BppPCX(pcxData);

            var bitmap = Utils.DrawOnBitmap(il);

            byte[] binF = Monochrome.EncodeBitmapTo1BPPixelData(bitmap);
            // Bytes per row is total bytes divided by height; for example, 6000 bytes over 200
            // rows is 30 bytes per row.
            byte[] picArray = RLE.EncodePicture(binF, binF.Length, binF.Length / bitmap.Height);
            byte[] resultPicture = header.Concat(picArray).ToArray();

            string result = Utils.GetString(resultPicture, 0, resultPicture.Length);

            return PPLEParser.ReplaceImage(instructionToPrinter, result);
        }
    }
}
