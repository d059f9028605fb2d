/*
 * Immutable snapshot of one label job's details, copied by value into both upload contexts.
 * LabelsSender.UploadLog reads all ten fields to fill one statistics record: Message,
 * MessageTemplate and LogLevel become the event's text, template and level, and the rest become
 * named fields.
 */
using MelleVia.Printing.EncodingSchemes;

namespace MelleVia.Printing.Quality
{
    internal struct LabelUploadContext
    {
        public readonly RFIDLabel LabelInfo;
        public readonly PrinterBase Printer;
        public readonly EncodingScheme EncodingScheme;
        public readonly LabelType LabelType;
        public readonly string Message;
        public readonly string MessageTemplate;
        public readonly QualityLogLevel LogLevel;
        /// <summary>
        /// A null here reaches the log's Licensed field as null, which stays distinct from false.
        /// </summary>
        public readonly bool? Licensed;
        public readonly string JobStatus;
        public readonly string HardwareId;

        public LabelUploadContext(RFIDLabel labelInfo, PrinterBase printer, EncodingScheme encodingScheme, LabelType labelType, string message, string messageTemplate, QualityLogLevel logLevel, bool? licensed, string jobStatus, string hardwareId)
        {
            LabelInfo = labelInfo;
            Printer = printer;
            EncodingScheme = encodingScheme;
            LabelType = labelType;
            Message = message;
            MessageTemplate = messageTemplate;
            LogLevel = logLevel;
            Licensed = licensed;
            JobStatus = jobStatus;
            HardwareId = hardwareId;
        }
    }
}
