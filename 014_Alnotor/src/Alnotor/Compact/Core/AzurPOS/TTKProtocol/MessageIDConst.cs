/*
 * Three-letter message ID strings, kept as compile-time constants so that code building messages
 * and code reading them compare against the same spelling.
 */
namespace Alnotor.Compact.Core.AzurPOS.TTKProtocol
{
    public static class MessageIDConst
    {
        public const string SALE = "PUR";
        public const string REFUND = "REF";
        public const string VOID = "VOI";
        public const string JRN = "JRN";
        public const string SRV = "SRV";
        public const string ABR = "ABR";
        public const string KCH = "KCH";

    }
}
