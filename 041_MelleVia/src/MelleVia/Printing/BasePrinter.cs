using System;
using System.Text;
using System.Data;
using System.Windows.Forms;

using MelleVia.Printing.zxing;
using ZXing;
#if DESKTOP
using System.Drawing.Imaging;
using ZXing.Common;
#endif

namespace MelleVia.Printing
{
    public static class AsciiSpbl
    {
        #region Commands
        public const String ESC = "\x1B";        // ESC 
        public const String DC2 = "\x12";        // DC2
        public const String NAK = "\x15";        // NAK

        public const string START = ESC + "A"; // ESC A - start imaging AsciiSpbl command
        public const string STOP = ESC + "Z"; // ESC Z - stop imaging AsciiSpbl command
        public const string LABEL_FEED = ESC + "IK"; // ESC IK - apply label feed AsciiSpbl command
        public const string SPEED = ESC + "CS"; // ESC CS - set speed AsciiSpbl command

        public const string UHF_WRITE = ESC + "IP0"; // ESC IP0 - sets mediatype rfid AsciiSpbl command
        public const string UHF_SET_POWER = ESC + "IP5"; // ESC IP5 - sets power AsciiSpbl command
        public const string UHF_READ = DC2 + "PJ"; // DC2 PJ - write AsciiSpbl command
        public const string UHF_READ_EPC_TID_PC = DC2 + "PJ,U1,U2,U4,NO";
        public const string UHF_READ_TID = DC2 + "PJ,U2,NO";
        public const string STATUS = DC2 + "PG"; // DC2 PG - printer's status AsciiSpbl command
        public const string LABEL_PITCH_SIZE = DC2 + "PN"; // DC2 PN - label's height
        public const string DEVICE_INFO = DC2 + "PC"; // DC2 PC - printer's info AsciiSpbl command
        #endregion

    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public struct SYSINFO
    {
        public string MachineName;
        public string PrinterName;
        public string UserName;
        public string DocName;
        public Int64 JobID; // хэндл обрабатываемого задания
        public string DATA;
        public string GUID;
        public int ID;
    };

    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public struct RFID_ERROR
    {
        public int Number;
        public string Message;
    }

    public enum PrintingError
    {
        NoError = 0,

        /// <summary>
        /// Ошибка при генерации изображения
        /// </summary>
        NoImage,

        /// <summary>
        /// Ошибка кодирования данных
        /// </summary>
        EncodingError,

        /// <summary>
        /// Слишком много проблемных этикеток подряд.
        /// </summary>
        TooMuchBrokenLabels,

        MaybeNotPrinted, // may have failed inside the printer
        NotPrinted,
        /// <summary>
        /// Характеристики этикетки не совпадают с выбранными в настройках этикетки
        /// </summary>
        WrongSize,

        /// <summary>
        /// не смогли записать TID, прочитать
        /// </summary>
        NoReadTID,

        /// <summary>
        /// записали в TID не тот тег
        /// </summary>
        BadTID,
    };

    /// <summary>
    /// Статус печати.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum PrintingStatus
    {
        /// <summary>
        /// Unknown or undefined task status
        /// </summary>
        Unknown,

        /// <summary>
        /// Waiting for execute
        /// </summary>
        Waiting,

        /// <summary>
        /// Executed. Part of data is printed
        /// </summary>
        Printing,

        /// <summary>
        /// All data printed
        /// </summary>
        Printed,

        /// <summary>
        /// Error end. Must be rolled back
        /// </summary>
        Error,
    };


    /// <summary>
    /// Состояния принтера
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum PrinterStatus
    {
        NoError = 0,

        PaperOut,
        RibbonOut,
        HeadOpen,
        CorruptRam,
        Pause,

        Unknown,
        LabelNotDetected,
    };

    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [System.Runtime.InteropServices.Guid("4BF8B0C1-82DC-4588-8907-DFFBD114916D")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface PPInterface
    {
        void ProcessJob(string zpl, string MachineName, string PrinterName, string UserName, string Document, Int64 JobID);
    }


    [System.Runtime.InteropServices.ComVisible(false)]
    public struct GEN2
    {
        public string ChipName;
        public int EPC_MEM;
        public int USER_MEM;
        public string TID;
        public string EPC;
        public string Encoding;
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void RfidReadEventHandler(string sender);

    public interface IDataPageRetriever : IDisposable
    {
        DataTable SupplyPageOfData(int lowerPageBoundary, int rowsPerPage);
    }

    /// <summary>
    /// ISatoDeviceInfo - SatoCL4NX device info
    /// </summary>
    public interface ISatoDeviceInfo
    {
        string MainFirmwareVersion { get; }
        string SerialNumber { get; }
    }
}
