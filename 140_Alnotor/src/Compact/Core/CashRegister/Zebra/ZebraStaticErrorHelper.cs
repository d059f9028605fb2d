/*
 * Maps Zebra error codes onto the common CashRegisterError values through a static dictionary.
 * Translate is an extension method on ZebraError: it fills the table, then looks up the code and
 * returns CashRegisterError.Unknown for any code without an entry. Most pairs use the same name on
 * both sides, but a few are renamed, such as InvalidDateTime to InvalidDate.
 */
using System.Collections.Generic;
using Alnotor.Warehouse;

namespace Alnotor.Compact.Core.CashRegister.Zebra
{
    public static class ZebraStaticErrorHelper
    {
        /// <summary>
        /// Created together with the class and never reassigned by this code, so it is not null
        /// when Translate runs; InitializeTable adds the entries.
        /// </summary>
        private static Dictionary<ZebraError, CashRegisterError> _trTable = new Dictionary<ZebraError, CashRegisterError>();

        /// <summary>
        /// Called as err.Translate(). For example, ZebraError.ShiftIsOpened gives
        /// CashRegisterError.ShiftOpened, and any ZebraError value outside the 59 keys gives
        /// CashRegisterError.Unknown. The table is filled before each lookup.
        /// </summary>
        public static CashRegisterError Translate(this ZebraError err)
        {
            InitializeTable();
            // Checking ContainsKey before the indexer means a missing key falls through to Unknown
            // instead of throwing KeyNotFoundException.
            if (_trTable.ContainsKey(err))
                return _trTable[err];
            return CashRegisterError.Unknown;
        }

        /// <summary>
        /// Writes 59 pairs through the indexer, so a repeat call overwrites each entry with the
        /// same value and adds nothing. The table already exists from the field initializer, so the
        /// guard does not stop the assignments, and they run on each Translate call.
        /// </summary>
        private static void InitializeTable()
        {
            if (_trTable == null)
                return;

            // OK maps to OK, so a success status also translates directly instead of falling to
            // Unknown.
            _trTable[ZebraError.OK] = CashRegisterError.OK;
            _trTable[ZebraError.FMIdError] = CashRegisterError.FMIdError;
            _trTable[ZebraError.FMWriteError] = CashRegisterError.FMWriteError;
            _trTable[ZebraError.InvalidSerialNumber] = CashRegisterError.InvalidSerialNumber;
            _trTable[ZebraError.FMEmpty] = CashRegisterError.FMEmpty;
            _trTable[ZebraError.FMDataCorruped] = CashRegisterError.FMDataCorruped;
            _trTable[ZebraError.CommandIgnoredInPrinterMode] = CashRegisterError.CommandIgnoredInPrinterMode;
            _trTable[ZebraError.NoOperatorCode] = CashRegisterError.NoOperatorCode;
            _trTable[ZebraError.DocuementTypeNotDefined] = CashRegisterError.DocuementTypeNotDefined;
            _trTable[ZebraError.HardwareNumberInDeviceDiffersInFM] = CashRegisterError.HardwareNumberInDeviceDiffersInFM;
            _trTable[ZebraError.InvalidPassword] = CashRegisterError.InvalidPassword;
            // Renamed pairs: InvalidDateTime becomes InvalidDate here. Further down,
            // FiscalizationRecordCorrupted becomes FiscalizationCorrupted, ShiftIsOpened becomes
            // ShiftOpened and ShiftIsClosed becomes ShiftClosed. Every other key maps to the
            // member of the same name.
            _trTable[ZebraError.InvalidDateTime] = CashRegisterError.InvalidDate;
            _trTable[ZebraError.HardwareRegistrationCorrupted] = CashRegisterError.HardwareRegistrationCorrupted;
            _trTable[ZebraError.NotFiscalMode] = CashRegisterError.NotFiscalMode;
            _trTable[ZebraError.FiscalizationRecordCorrupted] = CashRegisterError.FiscalizationCorrupted;
            _trTable[ZebraError.ReficalizationOverflow] = CashRegisterError.ReficalizationOverflow;
            _trTable[ZebraError.RefiscalizationDataCorrupted] = CashRegisterError.RefiscalizationDataCorrupted;
            // The two shift states stay distinct, so an open shift and a closed shift never
            // translate to the same value.
            _trTable[ZebraError.ShiftIsOpened] = CashRegisterError.ShiftOpened;
            _trTable[ZebraError.ShiftIsClosed] = CashRegisterError.ShiftClosed;
            _trTable[ZebraError.ToMuchWaresInReceipt] = CashRegisterError.ToMuchWaresInReceipt;
            _trTable[ZebraError.ShiftCloseDataCorrupted] = CashRegisterError.ShiftCloseDataCorrupted;
            _trTable[ZebraError.InvalidDocumentFormat] = CashRegisterError.InvalidDocumentFormat;
            _trTable[ZebraError.DocumentTextRewritten] = CashRegisterError.DocumentTextRewritten;
            _trTable[ZebraError.TooManyDocumentParameters] = CashRegisterError.TooManyDocumentParameters;
            _trTable[ZebraError.InvalidDocumentParameter] = CashRegisterError.InvalidDocumentParameter;
            _trTable[ZebraError.InvalidDocumentParameterValue] = CashRegisterError.InvalidDocumentParameterValue;
            _trTable[ZebraError.DefiningAbsentObject] = CashRegisterError.DefiningAbsentObject;
            _trTable[ZebraError.DocumentWasNotFinished] = CashRegisterError.DocumentWasNotFinished;
            _trTable[ZebraError.WareOrOperationIsNotComplete] = CashRegisterError.WareOrOperationIsNotComplete;
            _trTable[ZebraError.PacketCheckSumError] = CashRegisterError.PacketCheckSumError;
            _trTable[ZebraError.PrinterIsNotReady] = CashRegisterError.PrinterIsNotReady;
            // The remaining entries from here on map each communication, memory and printer code
            // to the CashRegisterError member of the same name.
            _trTable[ZebraError.InternalExceptions] = CashRegisterError.InternalExceptions;
            _trTable[ZebraError.InvalidACKByte] = CashRegisterError.InvalidACKByte;
            _trTable[ZebraError.FMOverflow] = CashRegisterError.FMOverflow;
            _trTable[ZebraError.UnknownCommand] = CashRegisterError.UnknownCommand;
            _trTable[ZebraError.RAMCheckSumError] = CashRegisterError.RAMCheckSumError;
            _trTable[ZebraError.FMCheckSumError] = CashRegisterError.FMCheckSumError;
            _trTable[ZebraError.DataPortCorrupted] = CashRegisterError.DataPortCorrupted;
            _trTable[ZebraError.InvalidDocumentNotesOrder] = CashRegisterError.InvalidDocumentNotesOrder;
            _trTable[ZebraError.ZeroCoordinatesOfRequiredNote] = CashRegisterError.ZeroCoordinatesOfRequiredNote;
            _trTable[ZebraError.InvalidRequestLength] = CashRegisterError.InvalidRequestLength;
            _trTable[ZebraError.NumberBitLengthGreaterAllowed] = CashRegisterError.NumberBitLengthGreaterAllowed;
            _trTable[ZebraError.Overflow] = CashRegisterError.Overflow;
            _trTable[ZebraError.NoNumber] = CashRegisterError.NoNumber;
            _trTable[ZebraError.NoAnswer] = CashRegisterError.NoAnswer;
            _trTable[ZebraError.TransmitError] = CashRegisterError.TransmitError;
            _trTable[ZebraError.MathOverflow] = CashRegisterError.MathOverflow;
            _trTable[ZebraError.NoPaper] = CashRegisterError.NoPaper;
            _trTable[ZebraError.DeviceNotReady] = CashRegisterError.DeviceNotReady;
            _trTable[ZebraError.RAMError] = CashRegisterError.RAMError;
            _trTable[ZebraError.PrinterDisabled] = CashRegisterError.PrinterDisabled;
            _trTable[ZebraError.RAMLow] = CashRegisterError.RAMLow;
            _trTable[ZebraError.PrinterReadyWaitTimeout] = CashRegisterError.PrinterReadyWaitTimeout;
            _trTable[ZebraError.EKLZError] = CashRegisterError.EKLZError;
            _trTable[ZebraError.EKLZInvalidState] = CashRegisterError.EKLZInvalidState;
            _trTable[ZebraError.ErrorPrintingAcceptedData] = CashRegisterError.ErrorPrintingAcceptedData;
            _trTable[ZebraError.RepeatLastcommand] = CashRegisterError.RepeatLastcommand;
            // The two waiting states are separate keys, each mapped to its own CashRegisterError
            // member rather than merged into one.
            _trTable[ZebraError.WaitingPrinterReady] = CashRegisterError.WaitingPrinterReady;
            _trTable[ZebraError.WaitingPrinterReady2] = CashRegisterError.WaitingPrinterReady2;
        }
    }
}
