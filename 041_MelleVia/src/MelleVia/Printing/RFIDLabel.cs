using System;

namespace MelleVia.Printing
{
    /// <summary>
    /// Напечатанная RFID-этикетка: задание, принтер, записанные данные; передается плагинам печати (IPrintingPlugin.OnPrinted).
    /// </summary>
    public class RFIDLabel
    {
        public long JobId { get; set; }
        public string PrinterName { get; set; }
        public string MachineName { get; set; }
        public string UserName { get; set; }
        public string DocumentName { get; set; }
        public string LabelTypeId { get; set; }
        public string LabelTypeName { get; set; }
        public string EncodingSchemeId { get; set; }
        public string EPC { get; set; }
        public string TID { get; set; }
        public DateTime PrintedAt { get; set; }
        /// <summary>Данные кодирования этикетки.</summary>
        public LabelEncodingInfo EncInfo { get; set; }
    }

    /// <summary>Данные кодирования этикетки: штрихкоды, по которым закодирована метка.</summary>
    public class LabelEncodingInfo
    {
        public string[] EncodedBarcodes { get; set; }
    }
}
