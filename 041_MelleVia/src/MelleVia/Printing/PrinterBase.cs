using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace MelleVia.Printing
{
    /// <summary>Конец калибровки принтера (успешно или нет).</summary>
    public delegate void CalibratingFinished(bool success);

    /// <summary>Возможности модели принтера.</summary>
    public class PrinterCapabilities
    {
    }

    /// <summary>
    /// Базовый класс драйвера RFID-принтера: обмен с принтером (по сети или USB, по настройкам),
    /// общие ZPL-режимы протяжки и разбор ответов ^HV.
    /// </summary>
    public abstract class PrinterBase
    {
        public const string KEY_AT_DRIVER_ZT410 = "ZT410";

        public string Name { get; set; }

        protected PrinterBase()
        {
        }

        protected PrinterBase(string printerName)
        {
            Name = printerName;
        }

        /// <summary>Прошивка принтера (из ответа на статус-запрос).</summary>
        protected string firmware;

        public abstract string ModelId { get; }

        public virtual string SpecifiedModelId { get { return ModelId; } }

        public virtual string DriverFileName { get { return null; } }

        public PrinterCommunicator Communicator { get; protected set; }

        public RFIDPrinterSettings Settings { get; private set; }

        public CurrentLabelSettings CurrentLabelSettings { get; protected set; } = new CurrentLabelSettings();

        /// <summary>Этикетка пришла от драйвера изображением (задание печати), а не собрана библиотекой.</summary>
        public bool PrintLabelImage { get; set; }

        public DebugImageParameters DebugImage { get; set; } = new DebugImageParameters();

        /// <summary>Разрешение принтера, точек на дюйм (определяется моделью при запросе информации).</summary>
        protected int printerDPI = 203;
        protected bool printerInfoDetermined;

        /// <summary>Принтер подключен по сети (по настройкам), а не через USB.</summary>
        public bool IsNetwork { get { return Settings != null && Settings.IsNetwork; } }

        public virtual PrinterCapabilities PrinterCapabilities { get; set; }

        public string DirectPrinterUSBPath { get { return Settings == null ? null : Settings.DirectPrinterUSBPath; } }

        /// <summary>Имя драйвера принтера в системе.</summary>
        public string DriverNameInRegistry
        {
            get { return new Management.RawPrinterApi().GetPrinterInfo(Name).pDriverName; }
        }

        public int OriginalLabelHomeX { get; set; }
        public int OriginalLabelTop { get; set; }

        public virtual int CommonZPLTearOff { get; set; }
        public virtual int CommonZplLabelTop { get; set; }

        /// <summary>Общий ZPL-формат, который предваряет этикетку (режим протяжки, отрыв, верх этикетки).</summary>
        protected string CommonZpl { get; set; } = "";

        /// <summary>
        /// Подключает принтер по его настройкам (сетевой адрес или USB-путь) и берет параметры текущей этикетки.
        /// </summary>
        public virtual void Connect(RFIDPrinterSettings settings)
        {
            Settings = settings;
            Communicator = new Link(this, settings);
            LabelType lt = settings.CurrentLabelType;
            if (lt != null)
            {
                CurrentLabelSettings = new CurrentLabelSettings
                {
                    TearOff = lt.TearingMovement,
                    LabelTop = lt.LabelTop,
                    LabelWidth = lt.LabelWidth,
                    LabelHeight = lt.LabelHeight
                };
                CommonZPLTearOff = lt.TearingMovement;
                CommonZplLabelTop = lt.LabelTop;
            }
        }

        #region Обмен с принтером

        /// <summary>
        /// Отправляет команды принтеру; с ответом ждет его commTimeout мс (withDelay: msec мс).
        /// </summary>
        protected string Communicate(string zpl, bool commWithResult = true, int commTimeout = 5000, bool withDelay = false, int msec = 0)
        {
            return Communicator.Communicate(zpl, commWithResult, withDelay ? msec : commTimeout);
        }

        /// <summary>Обмен, при котором ответ читается до окончания данных принтера.</summary>
        protected string Communicate2(string zpl, bool doSleep = true, int responseTimeoutLimitMs = 5000)
        {
            return Communicator.Communicate2(zpl, doSleep, responseTimeoutLimitMs);
        }

        protected void ClearPrinterBuffer(int waitInMs = 0)
        {
            Communicator.ClearPrinterBuffer(waitInMs);
        }

        /// <summary>Как модель передает данные по сети (по умолчанию строкой с переводом строки).</summary>
        protected virtual void SendNetworkData(System.Net.Sockets.NetworkStream networkStream, string networkData)
        {
            var outputStream = new System.IO.StreamWriter(networkStream);
            outputStream.WriteLine(networkData);
            outputStream.Flush();
        }

        /// <summary>Обмен с принтером, который передает данные по сети так, как это делает модель.</summary>
        private class Link : PrinterCommunicator
        {
            private readonly PrinterBase _printer;

            public Link(PrinterBase printer, RFIDPrinterSettings settings)
                : base(printer.Name, settings.DirectPrinterUSBPath, settings.IsNetwork, settings.Host, settings.Port)
            {
                _printer = printer;
            }

            protected override void SendNetworkData(System.Net.Sockets.NetworkStream networkStream, string networkData)
            {
                _printer.SendNetworkData(networkStream, networkData);
            }
        }

        /// <summary>Отправляет задание принтеру без ожидания ответа.</summary>
        public void SendLabel(string label)
        {
            Communicate(label, commWithResult: false);
        }

        /// <summary>
        /// Значения полей ответа ^HV с заголовком prefix ("EPC:", "TID:"), ограниченных "&lt;$&gt;".
        /// </summary>
        protected static string[] ParsePResult(string answer, string prefix)
        {
            var result = new List<string>();
            if (string.IsNullOrEmpty(answer)) return result.ToArray();
            foreach (string part in answer.Split(new[] { "<$>" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string p = part.Trim();
                if (p.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && p.Length > prefix.Length)
                    result.Add(p.Substring(prefix.Length).Trim());
            }
            return result.ToArray();
        }

        /// <summary>
        /// Сравнивает hex-строки без учета регистра; одна может начинаться со слова PC (4 символа).
        /// </summary>
        public static bool ComparePCAndTagIDStrings(string read, string expected)
        {
            if (read == null || expected == null) return false;
            read = read.Trim().ToUpperInvariant();
            expected = expected.Trim().ToUpperInvariant();
            if (read == expected) return true;
            if (read.Length == expected.Length + 4) return read.Substring(4) == expected;
            if (expected.Length == read.Length + 4) return expected.Substring(4) == read;
            return false;
        }

        #endregion

        #region ZPL-режимы

        /// <summary>Непрерывный носитель заданной длины.</summary>
        protected string GetContinousModeString(int labelLength)
        {
            return "^XA^MNN^LL" + labelLength + "^XZ";
        }

        /// <summary>Носитель с зазором (датчик перфорации).</summary>
        protected string GetWebSensModeString()
        {
            return "^XA^MNW^XZ";
        }

        protected void SetWebSensCommonZpl()
        {
            CommonZpl = "^XA^MNW~TA" + CommonZPLTearOff.ToString("000") + "^LT" + CommonZplLabelTop + "^XZ";
        }

        protected string GetDebugImageZPL()
        {
            if (DebugImage == null || DebugImage.Image != DebugImageParameters.ImageType.Rect) return "";
            return string.Format("^FO{0},{1}^GB{2},{3},{2}^FS", DebugImage.X, DebugImage.Y, DebugImage.Width, DebugImage.Height);
        }

        /// <summary>Сдвигает начало полей (^FOx,y) этикетки по горизонтали.</summary>
        protected void RecalcLabelXShiftToFieldOrigin(ref string label, int shiftX)
        {
            label = ShiftFieldOrigins(label, shiftX, 0);
        }

        /// <summary>Сдвигает начало полей (^FOx,y) этикетки по вертикали.</summary>
        protected void RecalcLabelTopToFieldOrigin(ref string label, int shiftY)
        {
            label = ShiftFieldOrigins(label, 0, shiftY);
        }

        private static string ShiftFieldOrigins(string label, int dx, int dy)
        {
            if (dx == 0 && dy == 0) return label;
            return Regex.Replace(label, @"\^FO(\d+),(\d+)", m => string.Format("^FO{0},{1}",
                Math.Max(0, int.Parse(m.Groups[1].Value) + dx), Math.Max(0, int.Parse(m.Groups[2].Value) + dy)));
        }

        #endregion

        /// <summary>Идентификатор принтера для лицензии (по умолчанию его имя в системе).</summary>
        public virtual string GetHardwareID()
        {
            return Name;
        }

        #region Операции принтера

        /// <summary>Сбрасывает состояние драйвера (прошлая этикетка, промотка).</summary>
        public virtual void Init()
        {
        }

        public virtual string DriverSettingsFileName { get { return DriverFileName; } }

        public virtual bool FeedOneLabel()
        {
            return MoveOneLabel();
        }

        public virtual bool PrintEmptyLabel()
        {
            return MoveOneLabel();
        }

        public virtual bool GetPrinterInfo()
        {
            return true;
        }

        protected virtual string GetSerialNumber()
        {
            return null;
        }

        public virtual PrintProcessorHelper.Firmware DetermineSupportFirmware()
        {
            return PrintProcessorHelper.Firmware.Supported;
        }

        public virtual void RestoreOnRFIDCommandError(LabelType labelType, bool doSleep = true, int feedCount = 2)
        {
            RestoreAfterError();
        }

        public virtual void Initialize()
        {
        }

        public virtual int GetPrinterDPI()
        {
            return printerDPI;
        }

        public virtual bool ControlCommand(string cmd)
        {
            return false;
        }

        public virtual void CalibrateMedia(LabelType labelType)
        {
        }

        public virtual void CalibrateRFID(LabelType labelType, CalibratingFinished onEndCalibrating)
        {
            onEndCalibrating(false);
        }

        /// <summary>Этикетки задания на языке модели, каждая отдельной строкой.</summary>
        public virtual List<string> DetermineLabels(string labels)
        {
            return new List<string> { labels };
        }

        public virtual string RemoveUnnecessaryData(string data)
        {
            return data;
        }

        public virtual void ScaleCommonZPLHeaderParams(double scaleFactor)
        {
        }

        public virtual string OffsetLabelTopByImage(string label, ref System.Drawing.Bitmap bmp, int offset)
        {
            return label;
        }

        public virtual string ScaleZPLLabelGFA(string label, System.Drawing.Bitmap bmp, double scaleFactor)
        {
            return label;
        }

        /// <summary>Задание печати в демо-виде (без лицензии); демо-вид ZPL и SBPL в частях нет.</summary>
        public virtual string ConvertToDemo(string instructionToPrinter)
        {
            throw new NotSupportedException();
        }

        public virtual void WriteLabelToFile(string filename, string label, string instructionToPrinter)
        {
        }

        public abstract bool MoveOneLabel();
        public abstract string ReadTID(LabelType labelType);
        public abstract bool WriteEPC(LabelType labelType, RFIDPrinterSettings sets, string epcString, bool withCheck);
        public abstract bool PrintLabel(LabelType lt, RFIDPrinterSettings sets, string label, bool testMode);
        public abstract PrinterStatus GetStatus();
        public abstract void RestoreAfterError();

        #endregion
    }
}
