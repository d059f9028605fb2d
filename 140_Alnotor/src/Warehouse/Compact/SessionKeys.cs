/*
 * Names the session variables that actions use to read and write shared values, so the producer
 * and the consumer of a value agree on one key string.
 */
namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Well-known session variable names
    /// </summary>
    public class SessionKeys
    {
        /// <summary>
        /// These are constants, so they can also appear in attribute arguments and switch cases,
        /// unlike the static readonly keys below.
        /// </summary>
        public const string LocalFinished = "LocalFinished";
        public const string GlobalFinished = "GlobalFinished";
        public const string ImmediatelyFinished = "ImmediatelyFinished";
        public const string ImmediatelyAborted = "ImmediatelyAborted";
        public const string Result = "Result";
        public const string Message = "Message";
        public const string ErrorMessage = "ErrorMessage";
        public const string ScannerDevice = "Scanner";
        public const string RfidDevice = "RFID";
        public const string LastSummaryDeclared = "LastSummaryDeclared";
        public const string LastSummaryCurrent = "LastSummaryCurrent";
        public const string LastDifference = "LastDifference";
        public const string EAN128 = "EAN128";

        public static readonly string FirstStorage = "FirstStorage";
        public static readonly string SecondStorage = "SecondStorage";
        public static readonly string SelectedProduct = "SelectedProduct";
        public static readonly string SelectedPallet = "SelectedPallet";
        public static readonly string SSCCPallet = "SSCCPallet";
        public static readonly string SelectedLine = "SelectedLine";
        public static readonly string DocumentDescription = "DocumentDescription";
        /// <summary>
        /// This value differs from DocumentDescription only in the case of its first letter.
        /// </summary>
        public static readonly string ActionDocumentDescription = "documentDescription";
        public static readonly string EditedDocument = "editedDocument";
        public static readonly string Buffer = "Buffer";
        public static readonly string WorkflowFinishedOnError = "WorkflowFinishedOnError";
        /// <summary>
        /// The field name and its stored key differ: GroupFinished reads and writes the session
        /// entry "CycleFinished".
        /// </summary>
        public static readonly string GroupFinished = "CycleFinished";
        public static readonly string ScannedBarcode = "ScannedBarcode";
        public static readonly string BarcodeData = "BarcodeData";
        public static readonly string SelectedLines = "SelectedLines";
        public static readonly string Photo = "Photo";
        /// <summary>
        /// Unlike the other keys, this field is neither const nor readonly.
        /// </summary>
        public static string CashIn = "CashIn";
    }
}
