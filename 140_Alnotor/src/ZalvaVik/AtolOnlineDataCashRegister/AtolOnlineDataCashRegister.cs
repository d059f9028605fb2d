/*
 * Acts as a cash register that sends receipts to the Atol Online web API instead of driving local
 * hardware. A document runs in a fixed order. OpenCheck authorizes and builds either a correction
 * request or an ordinary check request, depending on the document type. The position methods and
 * WriteCorrectionReceiptParams then fill that request. CloseCheck adds the payments and passes the
 * request to CreateReceipt, which validates it, posts it, polls the service and maps any error
 * code. A successful registration is kept as the last receipt, which later feeds the status,
 * document number, printing and receipt-info methods. Most device operations either succeed
 * without doing anything or report AccessToOperationDenied.
 */
namespace ZalvaVik.AtolOnlineDataCashRegister;

using Alnotor;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

using DataService;
using DTO.Request;
using DTO.Response;
using Enums;
using Alnotor.Warehouse.Compact.FiscalDataObjects;
using Interfaces;
using Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Receipt = Alnotor.Warehouse.Compact.FiscalDataObjects.Receipt;
using Payment = Alnotor.Warehouse.Compact.FiscalDataObjects.Payment;
using Position = Alnotor.Warehouse.Compact.FiscalDataObjects.Position;
using CashRegister = Alnotor.Warehouse.Compact.CashRegister;
using PaymentType = ZalvaVik.AtolOnlineDataCashRegister.Enums.PaymentType;

/// <summary>
/// Only one document is in progress at a time: _lastDocType and the two request fields describe the
/// open document, and _lastBaseReceipt holds the last successfully registered one.
/// </summary>
public class AtolOnlineDataCashRegister : CashRegister
{
    /// <summary>
    /// Created lazily by InitializeApi and reused until _tokenExpirationTime passes. CreateReceipt
    /// sets it back to null when the service reports an expired token, so the next call builds a
    /// new one.
    /// </summary>
    IAtolOnlineApi _api;
    /// <summary>
    /// Starts as a default settings object from the constructor and is replaced by SetParams.
    /// SetParams sets it to null when given settings of another type, after which InitializeApi can
    /// no longer build the API.
    /// </summary>
    private Alnotor.Warehouse.AtolOnline _settings;
    /// <summary>
    /// Set by OpenCheck and read again at close time. It decides the correction path, the operation
    /// name sent to the API, and the labels on the stored receipt.
    /// </summary>
    private CashRegister.DocType _lastDocType;
    /// <summary>
    /// DateTime.MinValue is always in the past, so the first InitializeApi call builds the API.
    /// Setting it back to MinValue forces a rebuild on the next request.
    /// </summary>
    private DateTime _tokenExpirationTime;
    /// <summary>
    /// Built by OpenCheck for sale, buy and refund documents, filled with products by the position
    /// methods, and cleared in CreateReceipt's finally block whether sending succeeds or fails.
    /// </summary>
    private CheckCloseRequest _checkRequest;
    /// <summary>
    /// Built by OpenCheck for the two correction document types. WriteCorrectionReceiptParams and
    /// CloseCorrectionCheck fill it, and CreateReceipt clears it.
    /// </summary>
    private CorrectionContentRequest _correctionCheckRequest;
    /// <summary>
    /// Null until the first successful registration; later failures do not replace it.
    /// GetCommonStatus, GetLastDocumentNumber, PrintDocumentByNumber and GetLastReceiptInfo all
    /// read from this snapshot.
    /// </summary>
    private Receipt _lastBaseReceipt;

    /// <summary>
    /// Maps codes from responses whose error type is System. Several codes share one result; for
    /// example both 10 and 11 become NotAuth. SetLastError records nothing for a code that is
    /// missing from this table.
    /// </summary>
    private readonly Dictionary<int, CashRegisterError> SystemErrorsMapping = new Dictionary<int, CashRegisterError>
        {
            { 0, CashRegisterError.Unknown },
            { 1, CashRegisterError.UnexpectedServiceAnswer },
            { 10, CashRegisterError.NotAuth },
            { 11, CashRegisterError.NotAuth },
            { 12, CashRegisterError.InvalidLoginPassword },
            { 13, CashRegisterError.DataValidationError },
            { 14, CashRegisterError.BoxIsLocked },
            { 20, CashRegisterError.InvalidParametersBueCurrentImplementation },
            { 21, CashRegisterError.InvalidParametersBueCurrentImplementation },
            { 30, CashRegisterError.InvalidDataFromDevice },
            { 31, CashRegisterError.DataValidationError },
            { 32, CashRegisterError.WebServiceErrorConflict },
            { 33, CashRegisterError.ErrorTRKState },
            { 34, CashRegisterError.WebServiceErrorBadRequest },
            { 40, CashRegisterError.WebServiceErrorBadRequest },
            { 41, CashRegisterError.WebServiceErrorBadRequest },
            { 50, CashRegisterError.WebServiceError },
            { 2005, CashRegisterError.WebServiceError },
            { 2146233033, CashRegisterError.WebServiceErrorDocumentTimeout },
        };

    /// <summary>
    /// Consulted only for errors of type Agent; any other Agent code is left unmapped and no error
    /// is recorded.
    /// </summary>
    private readonly Dictionary<int, CashRegisterError> AgentErrorsMapping = new Dictionary<int, CashRegisterError>
        {
            { 2003, CashRegisterError.UnacceptableINN },
            { 2004, CashRegisterError.WebServiceError },
            { 2006, CashRegisterError.DataValidationError },
            { 2007, CashRegisterError.DataValidationError },
            { 2009, CashRegisterError.UnacceptableINN },
        };

    /// <summary>
    /// Consulted only for errors of type Driver. Gaps in the numbering, such as 25 or 33, have no
    /// entry, so those codes set no error.
    /// </summary>
    private readonly Dictionary<int, CashRegisterError> DriverErrorsMapping = new Dictionary<int, CashRegisterError>
        {
            { 1, CashRegisterError.ConnectionLost },
            { 2, CashRegisterError.ConnectionError },
            { 3, CashRegisterError.PortBusy },
            { 4, CashRegisterError.PortUnavailable },
            { 5, CashRegisterError.InvalidDataFromDevice },
            { 6, CashRegisterError.InternalError },
            { 7, CashRegisterError.UnsupportedReport },
            { 8, CashRegisterError.ArgumentFfdNull },
            { 9, CashRegisterError.InvalidParametersDueCurrentSettings },
            { 10, CashRegisterError.UnableLoadModules },
            { 11, CashRegisterError.NotSupportedInDeviceVersion },
            { 12, CashRegisterError.NotSupportedInThisMode },
            { 13, CashRegisterError.InvalidDocumentParameterValue },
            { 14, CashRegisterError.UnableLoadModules },
            { 15, CashRegisterError.Unknown },
            { 16, CashRegisterError.InvalidSumOrPrice },
            { 17, CashRegisterError.InvalidQuantity },
            { 18, CashRegisterError.CashCounterOverflow },
            { 19, CashRegisterError.UnableExecuteLastOperationStorno },
            { 20, CashRegisterError.UnableExecuteStornoByCode },
            { 21, CashRegisterError.UnableRepeatLastOperation },
            { 22, CashRegisterError.UnableRepeatDiscount },
            { 23, CashRegisterError.UnableCalcDiscount },
            { 24, CashRegisterError.InvalidWareCode },
            { 26, CashRegisterError.EKLZInvalidParameter },
            { 27, CashRegisterError.InvalidDocumentParameterValue },
            { 28, CashRegisterError.LockedByDateInput },
            { 29, CashRegisterError.NeedDateInputAccept },
            { 30, CashRegisterError.NoDataToSend },
            { 31, CashRegisterError.NoSellAcceptOrCancel },
            { 32, CashRegisterError.ReportBreaked },
            { 34, CashRegisterError.EnterModeLocked },
            { 35, CashRegisterError.CheckDateTime },
            { 36, CashRegisterError.WebServiceErrorBadRequest },
            { 38, CashRegisterError.WareNotFound },
            { 40, CashRegisterError.ReceiptBufferOverflow },
            { 41, CashRegisterError.NotEnoughWareQuantity },
            { 42, CashRegisterError.InvalidStornoQuantity },
            { 43, CashRegisterError.WareNotFound },
            { 48, CashRegisterError.InvalidReceiptType },
            { 52, CashRegisterError.NonCashPaymentSumGreatrReceiptSum },
            { 53, CashRegisterError.SumInBoxLessRefundSum },
            { 54, CashRegisterError.PaymentSumOverflow },
            { 55, CashRegisterError.LastOperationNotFinished },
            { 57, CashRegisterError.InvalidDiscountValue },
            { 58, CashRegisterError.UnableExecuteOperationAfterDiscount },
            { 59, CashRegisterError.InvalidSection },
            { 60, CashRegisterError.InvalidPaymentType },
            { 61, CashRegisterError.MultiplicationOverflow },
            { 62, CashRegisterError.OperationDisabledInSettings },
            { 63, CashRegisterError.ReceiptSumOverflow },
            { 64, CashRegisterError.UnableExecuteOperationAnnulateReceiptIsOpened },
            { 65, CashRegisterError.BufferOverflow },
            { 66, CashRegisterError.WareOrOperationIsNotComplete },
            { 67, CashRegisterError.UnableExecuteOperationRefundReceiptIsOpened },
            { 68, CashRegisterError.Shift24 },
            { 69, CashRegisterError.UnableExecuteOperationSellReceiptIsOpened },
            { 70, CashRegisterError.FMOverflow },
            { 71, CashRegisterError.InvalidPassword },
            { 72, CashRegisterError.ProcessingEJ },
            { 73, CashRegisterError.ClosedShiftOperationNotPossible },
            { 77, CashRegisterError.FMInvalidDateTime },
            { 78, CashRegisterError.SectionReceiptSumLessStornoSum },
            { 80, CashRegisterError.NoMoneyInBox },
            { 81, CashRegisterError.UnableExecuteOperationReceiptIsClosed },
            { 82, CashRegisterError.UnableExecuteOperationReceiptIsOpened },
            { 83, CashRegisterError.UnableExecuteOperationShiftIsOpened },
            { 86, CashRegisterError.InvalidShiftNumber },
            { 89, CashRegisterError.DeviceIsNotFiscalized },
            { 90, CashRegisterError.InvalidSerialNumber },
            { 93, CashRegisterError.InvalidDataFromDevice },
            { 95, CashRegisterError.NeedTotalClear },
            { 97, CashRegisterError.UnableCancelDiscount },
            { 98, CashRegisterError.UnableCloseReceiptWithCurrentPaymentType },
            { 104, CashRegisterError.FMExchangeError },
            { 105, CashRegisterError.NeedPreventiveWork },
            { 106, CashRegisterError.InvalidShiftNumbersInDeviceAndFM },
            { 107, CashRegisterError.NoDeviceToProcessCommand },
            { 109, CashRegisterError.ErrorTRKState },
            { 110, CashRegisterError.ToMuchWaresInReceipt },
            { 111, CashRegisterError.InvalidTRKNumber },
            { 112, CashRegisterError.InvalidDivider },
            { 115, CashRegisterError.FMI2CError },
            { 116, CashRegisterError.FMFormatError },
            { 117, CashRegisterError.FMInvalidState },
            { 118, CashRegisterError.FMCorrupted },
            { 119, CashRegisterError.FMCheckSumError },
            { 120, CashRegisterError.FMExpired },
            { 121, CashRegisterError.FMArchiveOverflow },
            { 122, CashRegisterError.FMInvalidDateTime },
            { 123, CashRegisterError.FMDataAbsent },
            { 124, CashRegisterError.FMReceiptSumOverflow },
            { 125, CashRegisterError.BufferOverflow },
            { 127, CashRegisterError.NeedClearEZ },
            { 128, CashRegisterError.TaxSumGreaterReceiptSum },
            { 129, CashRegisterError.UnableApplyTaxToLastOperation },
            { 131, CashRegisterError.TaxStornoSumGreaterRegistredTaxSum },
            { 132, CashRegisterError.UnableExecuteOperationLowPower },
            { 133, CashRegisterError.FMInvalidCommandParameter },
            { 134, CashRegisterError.FMTLVOverflow },
            { 135, CashRegisterError.FMNoTransportConnection },
            { 136, CashRegisterError.FMKCExpired },
            { 137, CashRegisterError.FMStoringExpired },
            { 138, CashRegisterError.FMUnableProcessOFDMessage },
            { 139, CashRegisterError.FMHasNotSendedDocuments },
            { 140, CashRegisterError.FMSendMessageWaitResourceExpired },
            { 141, CashRegisterError.FMShift24 },
            { 142, CashRegisterError.FMInvalidOperationsDateTimeSpan },
            { 143, CashRegisterError.InvalidSNO },
            { 144, CashRegisterError.InvalidTaxRateNumber },
            { 145, CashRegisterError.InvalidPaymentType },
            { 146, CashRegisterError.InvalidWareCodeType },
            { 147, CashRegisterError.InvalidAkcizWareRegistration },
            { 148, CashRegisterError.ErrorWritingNote },
            { 149, CashRegisterError.InvalidCounterType },

            { 154, CashRegisterError.InvalidTaxModeValue },
            { 160, CashRegisterError.DataDuplication },
            { 161, CashRegisterError.InvalidDocumentNotesOrder },
            { 162, CashRegisterError.FNDocumentReadError },
            { 163, CashRegisterError.Overflow },
            { 165, CashRegisterError.InternalError },
            { 166, CashRegisterError.FNNotFound },
            { 167, CashRegisterError.AgentAttributeWriteError },
            { 168, CashRegisterError.InvalidAttributesCombination1002And1056 },
            { 169, CashRegisterError.InvalidAttributesCombination1002And1017 },
            { 172, CashRegisterError.CashierNotRegistered },
            { 177, CashRegisterError.CheckClosingInterrupted },
            { 178, CashRegisterError.FNDocumentRetrievalInterrupted },
            { 179, CashRegisterError.ClockMalfunction },
            { 180, CashRegisterError.MemoryMalfunction },
            { 181, CashRegisterError.MicrochipMalfunction },
            { 183, CashRegisterError.InvalidMACAddressValue },
            { 188, CashRegisterError.KKTRebootRequired },
            { 189, CashRegisterError.SuitableLicensesNotFound },
            { 190, CashRegisterError.InvalidFFDVersion },
            { 191, CashRegisterError.ParameterReadOnly },
            { 192, CashRegisterError.InvalidProductCodeType },
            { 193, CashRegisterError.InvalidGTINValue },
            { 194, CashRegisterError.NegativeMathOperationResult },
            { 195, CashRegisterError.InvalidAttributeCombination },
            { 196, CashRegisterError.CashierRegistrationError },
            { 197, CashRegisterError.InternetChannelNotAvailableInKKT },
            { 198, CashRegisterError.DateTimeNotSynchronizedError },
            { 199, CashRegisterError.EJournalError },
            { 200, CashRegisterError.OpenDocumentOperationNotPossible },
            { 201, CashRegisterError.ClosedDocumentOperationNotPossible },
            { 203, CashRegisterError.CriticalErrorCancelDocumentRequired },
            { 204, CashRegisterError.RegistersNotInitialized },
            { 205, CashRegisterError.TotalRegistrationRequired },
            { 206, CashRegisterError.SettingsTableFailure },
            { 207, CashRegisterError.CountersAndRegistersFailure },
            { 208, CashRegisterError.UserMemoryFailure },
            { 209, CashRegisterError.ServiceRegistersFailure },
            { 210, CashRegisterError.KKTRemarksFailure },
            { 211, CashRegisterError.KKTInConfigurationUpdateMode },
            { 212, CashRegisterError.ConfigurationCheckFailed },
            { 213, CashRegisterError.HardwareChannelMissingOrDisabled },
            { 214, CashRegisterError.NetworkInterfaceDisconnectedOrNoIPAddressReceived },
            { 215, CashRegisterError.InvalidCombinationOfRemarks1212And1030 },
            { 216, CashRegisterError.IncorrectPaymentMethodSign },
            { 217, CashRegisterError.IncorrectPaymentObjectSign },
            { 221, CashRegisterError.NetworkInterfaceBusy },
            { 224, CashRegisterError.FNArchiveClosed },
            { 225, CashRegisterError.RegistrationOrReRegistrationRequired },
            { 226, CashRegisterError.OperationImpossibleDueToKKTSoftwareUpdate },
            { 227, CashRegisterError.IncorrectCheckTotal },
            { 228, CashRegisterError.SimultaneousTransmissionOfKMAndRemark1162Prohibited },
            { 230, CashRegisterError.WebServiceErrorBadRequest },
            { 231, CashRegisterError.IncorrectExciseSum },

            { 241, CashRegisterError.ConnectionLost },
            { 243, CashRegisterError.IncorrectTaxSum },
            { 244, CashRegisterError.IncorrectMarkingCodeType },
            { 245, CashRegisterError.LicenseSaveHardwareError },
            { 246, CashRegisterError.InvalidLicenseSignature },
            { 247, CashRegisterError.LicenseNotSuitableForKKT },
            { 248, CashRegisterError.LicenseExpired },
            { 249, CashRegisterError.DocumentCancelled },
            { 251, CashRegisterError.SealLengthExceedsMaximumValue },
            { 258, CashRegisterError.CacheDataReadWriteError },
            { 261, CashRegisterError.PaymentPositionMissing },
            { 262, CashRegisterError.CommandTimeoutExpired },
            { 263, CashRegisterError.FRModeOff },
            { 264, CashRegisterError.OTPRecordNotFound },
            { 265, CashRegisterError.ExciseTaxFreeGoodsRegisteredInCheck },
            
            { 402, CashRegisterError.ServerConnectionError },
            { 404, CashRegisterError.IncorrectKMStatusValue },
            { 405, CashRegisterError.InvalidGS1Code },
            { 406, CashRegisterError.MarkedGoodsOperationProhibited },
            { 407, CashRegisterError.MarkedGoodsOperationTemporarilyBlocked },
            { 408, CashRegisterError.KMStorageTableOverflow },
            { 409, CashRegisterError.IncorrectMarkingCode },
            { 410, CashRegisterError.InvalidState },
            { 411, CashRegisterError.OFDorISMExchangeError },
            { 412, CashRegisterError.IncorrectUnitOfMeasurementValue },
            { 413, CashRegisterError.OperationNotAllowedInThisFFDVersion },
            { 414, CashRegisterError.OperationNotAllowedTMTSymbolNotSetDuringRegistration },

            { 418, CashRegisterError.RepeatKeyUpdateProcedureRequired },
            { 419, CashRegisterError.KMCheckKeyUpdateServiceError },
            { 420, CashRegisterError.KMNotCheckedInFN },
            { 421, CashRegisterError.KMCheckTimeoutExpired },
            { 501, CashRegisterError.ParsingError },
            { 502, CashRegisterError.ExecutionInterruptedDueToPreviousErrors }
        };

    /// <summary>
    /// Localized labels stored on the receipt as OperationTypeName. LR.Get runs once, when the
    /// instance is built, so the labels keep the language that was active at construction.
    /// </summary>
    private readonly Dictionary<CashRegister.DocType, string> OperationTypeNames = new Dictionary<CashRegister.DocType, string>
        {
            {CashRegister.DocType.Sale, LR.Get("Income")},
            {CashRegister.DocType.Buy, LR.Get("Expense")},
            {CashRegister.DocType.RefundSale, LR.Get("Income return")},
            {CashRegister.DocType.RefundBuy, LR.Get("Expense return")},
            {CashRegister.DocType.CorrectionBuy, LR.Get("Expense correction")},
            {CashRegister.DocType.CorrectionSale, LR.Get("Income correction")},
        };
    /// <summary>
    /// Operation names passed to the API together with the request body; for example RefundSale is
    /// sent as "sell_refund". A document type missing here makes GetOperationTypeNameForApi throw.
    /// </summary>
    private readonly Dictionary<CashRegister.DocType, string> OperationTypeNamesForApi = new Dictionary<CashRegister.DocType, string>
        {
            {CashRegister.DocType.Sale, "sell"},
            {CashRegister.DocType.Buy, "buy"},
            {CashRegister.DocType.RefundSale, "sell_refund"},
            {CashRegister.DocType.RefundBuy, "buy_refund"},
            {CashRegister.DocType.CorrectionBuy, "buy_correction"},
            {CashRegister.DocType.CorrectionSale, "sell_correction"},
        };

    /// <summary>
    /// Converts the register's document type into the ReceiptType stored on the registered receipt.
    /// It covers the same six document types as the two name tables above.
    /// </summary>
    private readonly Dictionary<CashRegister.DocType, ReceiptType> ReceiptTypeMapping = new Dictionary<CashRegister.DocType, ReceiptType>
        {
            {CashRegister.DocType.Buy, ReceiptType.Buy},
            {CashRegister.DocType.RefundBuy, ReceiptType.RefundBuy},
            {CashRegister.DocType.Sale, ReceiptType.Sale},
            {CashRegister.DocType.RefundSale, ReceiptType.RefundSale},
            {CashRegister.DocType.CorrectionBuy, ReceiptType.CorrectionBuy},
            {CashRegister.DocType.CorrectionSale, ReceiptType.CorrectionSale},
        };

    /// <summary>
    /// Display names for the payments copied onto the stored receipt. Each extended entry looks up
    /// a key with its number already inserted, such as "Extended payment method 5". Types missing
    /// here get an empty name.
    /// </summary>
    private readonly Dictionary<PaymentType, string> PaymentTypeNames = new Dictionary<PaymentType, string>
        {
            { PaymentType.Cash, LR.Get("Cash") },
            { PaymentType.NonCash, LR.Get("Credit card") },
            { PaymentType.PostPayment, LR.Get("Credit") },
            { PaymentType.AdvancePayment, LR.Get("Prepayment") },
            { PaymentType.Other, LR.Get("Other payment method") },
            { PaymentType.ExtendedPayment5, LR.Get($"Extended payment method {5}" )},
            { PaymentType.ExtendedPayment6, LR.Get($"Extended payment method {6}" )},
            { PaymentType.ExtendedPayment7, LR.Get($"Extended payment method {7}" )},
            { PaymentType.ExtendedPayment8, LR.Get($"Extended payment method {8}" )},
            { PaymentType.ExtendedPayment9, LR.Get($"Extended payment method {9}" )},
        };

    /// <summary>
    /// Tax labels for the positions of the stored receipt. Rates missing here give an empty TaxName
    /// through GetTaxName.
    /// </summary>
    private readonly Dictionary<VATRate, string> TaxNames = new Dictionary<VATRate, string>
        {
            { VATRate.VAT10, "10%" },
            { VATRate.VAT110, "10/110" },
            { VATRate.VAT18, "18%" },
            { VATRate.VAT118, "18/118" },
            { VATRate.VAT20, "20%" },
            { VATRate.VAT120, "20/120" },
            { VATRate.VAT0, "0%" },
            { VATRate.NONE, "None" },
        };

    /// <summary>
    /// Translates the request's VAT rate into the receipt's tax type. GetKnownTaxType falls back to
    /// NONE for any rate not listed.
    /// </summary>
    private readonly Dictionary<VATRate, KnownTaxType> KnownTaxTypeMap = new Dictionary<VATRate, KnownTaxType>
        {
            { VATRate.VAT10, KnownTaxType.VAT10 },
            { VATRate.VAT110, KnownTaxType.VAT110 },
            { VATRate.VAT18, KnownTaxType.VAT18 },
            { VATRate.VAT118, KnownTaxType.VAT118 },
            { VATRate.VAT20, KnownTaxType.VAT20 },
            { VATRate.VAT120, KnownTaxType.VAT120 },
            { VATRate.VAT0, KnownTaxType.VAT0 },   
            { VATRate.NONE, KnownTaxType.NONE },   
        };

    /// <summary>
    /// True only for the two correction document types. OpenCheck uses it to pick which request to
    /// build, and CloseCheck uses it to pick which request to send.
    /// </summary>
    private bool IsLastDocCorrection => _lastDocType == CashRegister.DocType.CorrectionBuy || _lastDocType == CashRegister.DocType.CorrectionSale;

    /// <summary>
    /// Gives every method a non-null settings object before SetParams runs. _FFDVersion is taken
    /// from these settings until InitializeApi replaces it with the version reported by the API.
    /// </summary>
    public AtolOnlineDataCashRegister()
    {
        _settings = new Alnotor.Warehouse.AtolOnline();
        _tokenExpirationTime = DateTime.MinValue;
        _FFDVersion = (byte)_settings.FFDVersion;
    }

    #region Interface methods
    /// <summary>
    /// Reports no printable line width, since nothing is printed on a device.
    /// </summary>
    public override int CharLineWidth => 0;

    /// <summary>
    /// The device-only operations below that return true do nothing and report success, so callers
    /// that expect hardware continue without an error.
    /// </summary>
    public override bool Beep()
    {
        return true;
    }

    public override bool CancelCheck()
    {
        return true;
    }

    public override bool CheckDevice()
    {
        return true;
    }

    public override bool ContinuePrint()
    {
        return true;
    }

    /// <summary>
    /// Cash deposit is refused. The error is recorded first so that callers reading the last error
    /// see why false came back; Payout and the report methods follow the same pattern.
    /// </summary>
    public override bool Deposit(double dblSum)
    {
        SetLastError(CashRegisterError.AccessToOperationDenied, LR.Get("Atol Online API does not support this functionality."));
        return false;
    }

    public override bool Payout(double dblSum)
    {
        SetLastError(CashRegisterError.AccessToOperationDenied, LR.Get("Atol Online API does not support this functionality."));
        return false;
    }

    public override bool PrintByDate(DateTime dateFrom, DateTime dateTo, bool fFullReport, bool fByShift)
    {
        SetLastError(CashRegisterError.AccessToOperationDenied, LR.Get("Atol Online API does not support this functionality."));
        return false;
    }

    public override bool PrintByShift(short sShiftFrom, short sShiftTo, bool fFullReport, bool fByShift)
    {
        SetLastError(CashRegisterError.AccessToOperationDenied, LR.Get("Atol Online API does not support this functionality."));
        return false;
    }

    public override bool PrintOFDStatus()
    {
        SetLastError(CashRegisterError.AccessToOperationDenied, LR.Get("Atol Online API does not support this functionality."));
        return false;
    }

    public override bool PrintShiftTotal(short sShift)
    {
        SetLastError(CashRegisterError.AccessToOperationDenied, LR.Get("Atol Online API does not support this functionality."));
        return false;
    }

    public override bool PrintString(string strText)
    {
        return true;
    }

    public override bool PrintString(string strText, bool fCenter)
    {
        return true;
    }

    public override bool PrintTotalCalcStatusReciept()
    {
        return true;
    }

    /// <summary>
    /// Returns an empty answer and success, so callers that read device tables get zero bytes
    /// instead of a failure.
    /// </summary>
    public override bool ReadTable(byte bTable, short sRow, byte bField, out byte[] bAnswer)
    {
        bAnswer = new byte[0];
        return true;
    }

    public override bool RestoreClisheStringsCount()
    {
        return true;
    }

    /// <summary>
    /// A reversal is accepted without touching any open request, so it removes nothing from the
    /// receipt being built.
    /// </summary>
    public override bool Reversal(string strText, double dblPrice, double dblQuantity, byte bSection, CRTaxRate taxRate)
    {
        return true;
    }

    public override bool SetClisheStringsCount(byte count)
    {
        return true;
    }

    public override bool GetFieldStruct(byte bTable, short sRow, byte bField, out byte[] bAnswer)
    {
        bAnswer = new byte[0];
        return true;
    }

    public override bool GetOFDStatus(CROFDStatus status)
    {
        SetLastError(CashRegisterError.AccessToOperationDenied, LR.Get("Atol Online API does not support this functionality."));
        return false;
    }

    public override bool GetTableStruct(byte bTable, out byte[] bAnswer)
    {
        bAnswer = new byte[0];
        return true;
    }

    public override bool GetXReportData(ZXReport result)
    {
        SetLastError(CashRegisterError.AccessToOperationDenied, LR.Get("Atol Online API does not support this functionality."));
        return false;
    }

    /// <summary>
    /// Records the refusal and then throws NotImplementedException, so a caller gets an exception
    /// rather than a ZReport or null.
    /// </summary>
    public override ZReport GetZReport()
    {
        SetLastError(CashRegisterError.AccessToOperationDenied, LR.Get("Atol Online API does not support this functionality."));
        throw new NotImplementedException();
    }

    /// <summary>
    /// Accepted without effect, while SetTime below reports the operation as unsupported.
    /// </summary>
    public override bool SetDate(DateTime dateTime)
    {
        return true;
    }

    /// <summary>
    /// Always answers with the local machine's current time, since there is no device clock to
    /// read.
    /// </summary>
    public override bool GetDateTime(out DateTime dateTime)
    {
        dateTime = System.DateTime.Now;
        return true;
    }

    public override bool SetTime(DateTime dateTime)
    {
        SetLastError(CashRegisterError.AccessToOperationDenied, LR.Get("Atol Online API does not support this functionality."));
        return false;
    }

    public override bool WriteTable(byte bTable, short sRow, byte bField, byte[] bValue)
    {
        SetLastError(CashRegisterError.AccessToOperationDenied, LR.Get("Atol Online API does not support this functionality."));
        return false;
    }

    public override bool XReport()
    {
        SetLastError(CashRegisterError.AccessToOperationDenied, LR.Get("Atol Online API does not support this functionality."));
        return false;
    }

    protected override bool InitializeAdminDependedParamsInt()
    {
        return true;
    }

    /// <summary>
    /// Shifts are not opened here; GetState reports the shift as open regardless.
    /// </summary>
    public override bool OpenShift()
    {
        SetLastError(CashRegisterError.AccessToOperationDenied, LR.Get("Atol Online API does not support this functionality."));
        return false;
    }

    protected override bool CloseShiftInt()
    {
        SetLastError(CashRegisterError.AccessToOperationDenied, LR.Get("Atol Online API does not support this functionality."));
        return false;
    }

    /// <summary>
    /// Always reports an open shift, so callers never try to open one before a receipt.
    /// </summary>
    public override CashRegister.ShiftMode GetState()
    {
        return CashRegister.ShiftMode.OpenedShift;
    }

    /// <summary>
    /// Returns at once when a cached API exists and its expiry time has not passed. Otherwise it
    /// builds a new client from _settings and records the FFD version it reports. It returns false
    /// with no error set when _settings is null. Only UnauthorizedAccessException is caught; any
    /// other exception goes to the caller.
    /// </summary>
    private bool InitializeApi()
    {
        // Clears the previous error first, so a failure reported after this call comes from this
        // attempt.
        ResetError();
        if (_tokenExpirationTime >= System.DateTime.Now && _api is not null)
        {
            return true;
        }
        try
        {
            if (_settings is not null)
            {
                _api = new AtolOnlineApi(_settings);
                // The client is reused for 23 hours. For example, one built at 10:00 is used until
                // 09:00 the next day, and the first call after that builds a new one.
                _tokenExpirationTime = System.DateTime.Now.AddHours(23);
                // Replaces the version taken from settings in the constructor; AddProductToReceipt
                // then uses this value to choose the product model.
                _FFDVersion = (byte)_api.FFDVersion;
                return true;
            }
        }
        catch (UnauthorizedAccessException ex)
        {
            SetLastError(CashRegisterError.NotAuth, LR.Get("Failed to authorize. \r\nCheck the login and password."));
            Log.Write(LR.Get("Failed to obtain the authorization token."), ex);
        }
        return false;
    }

    /// <summary>
    /// Builds the status from the local clock and settings rather than from a device. The session
    /// is always reported as open and ending 23 hours from now. Registration and session numbers
    /// are filled only after a receipt has been registered; before that they keep the values the
    /// caller's object already holds.
    /// </summary>
    public override bool GetCommonStatus(CRCommonStatus status)
    {
        status.CurrentTime = System.DateTime.Now;
        status.IsError = false;
        status.IsSessionOpened = true;
        status.SessionEndTime = status.CurrentTime.AddHours(23);
        status.FfdVersion = _FFDVersion;
        status.HardwareNumber = _settings.UniqueCashboxNumber;
        if (_lastBaseReceipt != null)
        {
            status.RnNumber = _lastBaseReceipt.CashboxRN;
            status.SessionNumber = _lastBaseReceipt.ShiftNumber;
        }
        status.ResetError(); // Should be called after all error codes read
        return true;
    }

    /// <summary>
    /// Agent properties are not copied into any request. The call succeeds while a correction
    /// request exists and fails when no check request with a receipt is open.
    /// </summary>
    public override bool WritePayAgentProps(CRPayAgentProps props)
    {
        if (_correctionCheckRequest is not null)
        {
            return true;
        }
        if (_checkRequest?.Receipt is null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Follows the same rule as WritePayAgentProps: true for an open correction or an open check
    /// receipt, false otherwise, and nothing is written.
    /// </summary>
    public override bool WritePayBankAgentProps(CRPayBankAgentProps props)
    {
        if (_correctionCheckRequest is not null)
        {
            return true;
        }
        if (_checkRequest?.Receipt is null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Gives the fiscal receipt number from the last successful registration, or -1 with an error
    /// when nothing has been registered yet.
    /// </summary>
    public override bool GetLastDocumentNumber(out long documentNumber)
    {
        if (_lastBaseReceipt == null)
        {
            SetLastError(CashRegisterError.UnexpectedServiceAnswer, LR.Get("Failed to obtain the receipt number."));
            documentNumber = -1;
            return false;
        }
        documentNumber = _lastBaseReceipt.CheckOrderNumber;
        return true;
    }

    /// <summary>
    /// Only the last registered receipt can be printed. It is rendered through the template file
    /// named in the settings, and the result of that call is returned.
    /// </summary>
    public override bool PrintDocumentByNumber(long number)
    {
        if (_lastBaseReceipt == null)
        {
            SetLastError(CashRegisterError.OnlyLastDocumentPrintAllowed);
            return false;
        }
        return PrintReceiptTemplate(_settings.ReceiptTeplateFileName, _lastBaseReceipt);
    }

    /// <summary>
    /// Requires OpenCheck to have been called with a correction document type; otherwise it returns
    /// false. Each call replaces the previous CorrectionInfo with one built from the given
    /// parameters.
    /// </summary>
    public override bool WriteCorrectionReceiptParams(CRCorrectionReceiptParams p)
    {
        if (_correctionCheckRequest is null || _correctionCheckRequest.Correction is null)
        {
            return false;
        }
        _correctionCheckRequest.Correction.CorrectionInfo = new CorrectionInfo(p);
        return true;
    }

    /// <summary>
    /// Accepts only settings of the Atol Online type. Any other object leaves _settings null and
    /// returns false.
    /// </summary>
    public override bool SetParams(ICashRegister icr)
    {
        _settings = icr as Alnotor.Warehouse.AtolOnline;
        if (_settings == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Authorizes before anything else, so credential problems show up when the document opens
    /// rather than at close. The document type is stored first because IsLastDocCorrection reads it
    /// on the next line.
    /// </summary>
    protected override bool OpenCheck(OpenCheckParameters openCheckParameters)
    {
        if (!InitializeApi())
        {
            return false;
        }
        _lastDocType = openCheckParameters.DocType;
        if (IsLastDocCorrection)
        {
            _correctionCheckRequest = new CorrectionContentRequest(_settings);
        }
        else
        {
            _checkRequest = new CheckCloseRequest(_settings, openCheckParameters);
        }
        return true;
    }

    /// <summary>
    /// Picks the product model by the current FFD version: 105 and 120 have their own models, and
    /// any other version adds nothing. Callers must make sure _checkRequest is not null.
    /// </summary>
    private void AddProductToReceipt(CashRegPositionArgs args)
    {
        switch (_FFDVersion)
        {
            case 105:
                _checkRequest.Receipt.AddProduct(new ProductVersion105(args));
                break;
            case 120:
                _checkRequest.Receipt.AddProduct(new ProductVersion120(args));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// When no check request is open, for example during a correction document, the position is
    /// dropped but true is still returned. Only a null argument gives false.
    /// </summary>
    protected override bool Purchase(CashRegPositionArgs args)
    {
        if (args == null)
        { 
            return false;
        }
        if (_checkRequest is not null)
        {
            AddProductToReceipt(args);
        }
        return true;
    }

    /// <summary>
    /// Works like Purchase: the position is added only when a check request exists, and the call
    /// reports success either way unless args is null.
    /// </summary>
    protected override bool Sale(CashRegPositionArgs args)
    {
        if (args == null)
        {
            return false;
        }
        if (_checkRequest is not null)
        {
            AddProductToReceipt(args);
        }
        return true;
    }

    /// <summary>
    /// Unlike Purchase and Sale, a refund position fails when no check request is open.
    /// </summary>
    protected override bool RefundPurchase(CashRegPositionArgs args)
    {
        if (args == null || _checkRequest is null)
        {
            return false;
        }
        AddProductToReceipt(args);
        return true;
    }

    /// <summary>
    /// Works like RefundPurchase: it needs both a non-null args and an open check request to
    /// succeed.
    /// </summary>
    protected override bool RefundSale(CashRegPositionArgs args)
    {
        if (args == null || _checkRequest is null)
        {
            return false;
        }
        AddProductToReceipt(args);
        return true;
    }

    /// <summary>
    /// Correction documents are handed to CloseCorrectionCheck. For other types, each payment kind
    /// becomes one payment only when its amount is positive. For example, cash 500 and
    /// electronMoney 0 give a single cash payment of 500. The payments are added in the order cash,
    /// electronic, prepayment, credit, other.
    /// </summary>
    protected override bool CloseCheck(string text, double cash, double sum, double electronMoney, double payment2, double payment3, double payment4, double discount, byte section, double prepayment, double credit, double anotherSum)
    {
        if (IsLastDocCorrection)
        {
            return CloseCorrectionCheck(text, cash, sum, electronMoney, prepayment, credit, anotherSum);
        }

        // Relies on OpenCheck having built _checkRequest for a non-correction document type.
        AddCashPayment(cash, _checkRequest.Receipt);
        AddBankPayment(electronMoney, _checkRequest.Receipt);
        AddAdvancePayment(prepayment, _checkRequest.Receipt);
        AddCreditOrPostPayment(credit, _checkRequest.Receipt);
        AddOtherPayment(anotherSum, _checkRequest.Receipt);

        // Clears any earlier error so that the outcome reflects only the registration that
        // follows.
        ResetError();
        return CreateReceipt(_checkRequest);
    }

    /// <summary>
    /// Runs in four steps: validate the request, send it and wait for the final status, turn a
    /// service error into the register's last error, and store the registered receipt. The finally
    /// block clears both request fields after every attempt, so a new OpenCheck is needed before
    /// each close.
    /// </summary>
    private bool CreateReceipt(IRequest request)
    {
        try
        {
            // An invalid request is never sent; CheckModelValidation has already recorded the
            // messages.
            if (!CheckModelValidation(request))
            {
                return false;
            }

            var response = CreateReceiptAPI(request);
            // A null response means InitializeApi or CreateReceiptAPI has already recorded the
            // error, so it is left as it is.
            if (response == null)
            {
                return false;
            }

            if (response.Error != null ||
                response.Status == StatusType.Fail)
            {
                // Reauthorization on new request if token expired
                if (response.Error.Code == Convert.ToInt32(ApiErrorCode.ExpiredToken) &&
                     response.Error.Type == ErrorType.System)
                {
                    // Forgetting the client and its expiry makes the next InitializeApi
                    // authenticate again. The current receipt is still reported as failed.
                    _tokenExpirationTime = DateTime.MinValue;
                    _api = null;
                }
                // Chooses the mapping table by the error's type and keeps the service's text as
                // the description.
                SetLastError(response.Error.Code, response.Error.Text, response.Error.Type);
                return false;
            }
            // Only a successful registration replaces _lastBaseReceipt. The positions and payments
            // on the stored copy come from the request that was sent.
            _lastBaseReceipt = CreateReceiptData(response, _checkRequest);
            return true;
        }
        catch (Exception ex)
        {
            // Any exception from validation, sending or building the receipt ends up here as a
            // generic web service error, and the finally block still clears the requests.
            Log.Write("CloseCorrectionCheck error", ex);
            SetLastError(CashRegisterError.WebServiceError, LR.Get("Unknown error during receipt registration."));
            return false;
        }
        finally
        {
            _checkRequest = null;
            _correctionCheckRequest = null;
        }
    }

    /// <summary>
    /// Validates the request and its nested objects through data annotations. All failures go into
    /// one multi-line message: a header line, then one line per failed rule. It returns false after
    /// recording DataValidationError.
    /// </summary>
    private bool CheckModelValidation(IRequest request)
    {
        var result = new List<System.ComponentModel.DataAnnotations.ValidationResult>();
        bool isValid = ValidatorExtension.TryValidateObjectRecursive(request, result);
        if (!isValid)
        {
            var sb = new StringBuilder();
            sb.AppendLine(LR.Get("Validation Error:"));
            foreach (var item in result)
            {
                sb.AppendLine(item.ErrorMessage);
            }
            SetLastError(CashRegisterError.DataValidationError, sb.ToString());
            return false;
        }
        return isValid;
    }

    /// <summary>
    /// Copies registration numbers, fiscal attributes and the shift number from the response
    /// payload, and takes company data from the settings. The operation label and receipt type come
    /// from _lastDocType, so they throw for a document type missing from those tables.
    /// </summary>
    private Receipt CreateReceiptData(DocumentProcessingResultResponse resp, CheckCloseRequest req)
    {
        var receipt = new Receipt
        {
            CashboxIN = resp.DeviceCode,
            CheckNumber = resp.Id,
            CashboxRN = resp.Payload.KassaRegistrationNumber,
            CheckOrderNumber = resp.Payload.FiscalReceiptNumber,
            IsOfflineMode = false,
            ShiftNumber = resp.Payload.ShiftNumber,
            CustomerAddress = _settings.Email,
            OperationTypeName = GetOperationTypeName(_lastDocType),
            RoundTypeName = LR.Get("To the position"),
            ReceiptType = GetReceiptTypeInt(_lastDocType),
            FNSWebsite = resp.Payload.FnsSite,
            FP = resp.Payload.FiscalDocumentAttribute.ToString(),
            FSNumber = resp.Payload.FiscalDocumentNumber.ToString(),
            IsFirmwareActual = true,
            TaxPayerIN = _settings.INN,
            TaxPayerName = _settings.Email
        };

        receipt.Cashbox.IdentityNumber = resp.DeviceCode;
        receipt.Cashbox.RegistrationNumber = resp.Payload.KassaRegistrationNumber;

        // The service timestamp must match "dd.MM.yyyy HH:mm:ss" exactly, for example "05.03.2024
        // 14:07:09". Any other form leaves the receipt's DateTime at its default.
        if (DateTime.TryParseExact(resp.TimeStamp, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateTime))
        {
            receipt.DateTime = dateTime;
        }

        // Without a request, the receipt has no address, positions or payments.
        if (req != null)
        {
            receipt.Address = req.Receipt.Company.PaymentAddress;
            // Mark results are matched to items by zero-based index. For example, the item at
            // index 2 gets the result whose Position is 2, and items without a match get no mark
            // data.
            for (int i = 0; i < req.Receipt.Items.Count; i++)
            {
                MarkResult markResult = null;
                if (resp.Payload.MarkResult != null)
                {
                    markResult = resp.Payload.MarkResult.Find(t => t.Position == i);
                }
                receipt.Positions.Add(CreateReceiptPosition(req.Receipt.Items[i], markResult));
            }
            foreach (var item in req.Receipt.Payments)
            {
                receipt.Payments.Add(CreateReceiptPayment(item));
            }
        }
        return receipt;
    }

    /// <summary>
    /// Adds the same five payment kinds, in the same order and with the same positive-only rule, to
    /// the correction object before registration.
    /// </summary>
    private bool CloseCorrectionCheck(string strText, double cash, double sum, double electronMoney, double prepayment, double credit, double anotherSum)
    {
        AddCashPayment(cash, _correctionCheckRequest.Correction);
        AddBankPayment(electronMoney, _correctionCheckRequest.Correction);
        AddAdvancePayment(prepayment, _correctionCheckRequest.Correction);
        AddCreditOrPostPayment(credit, _correctionCheckRequest.Correction);
        AddOtherPayment(anotherSum, _correctionCheckRequest.Correction);

        ResetError();
        return CreateReceipt(_correctionCheckRequest);
    }

    /// <summary>
    /// Fills the caller's object from the last registered receipt. It must only be called after a
    /// successful registration, because _lastBaseReceipt is read directly. The payment and position
    /// lists are cleared first, so they hold exactly the stored items.
    /// </summary>
    public override bool GetLastReceiptInfo(Receipt result)
    {
        result.Address = _lastBaseReceipt.Address;
        result.CashboxIN = _lastBaseReceipt.CashboxIN;
        result.CashboxRN = _lastBaseReceipt.CashboxRN;
        result.CashboxSN = _lastBaseReceipt.CashboxSN;
        result.Cashbox.UniqueNumber = _lastBaseReceipt.Cashbox.UniqueNumber;
        result.Cashbox.RegistrationNumber = _lastBaseReceipt.Cashbox.RegistrationNumber;
        result.CheckNumber = _lastBaseReceipt.CheckNumber;
        result.CheckOrderNumber = _lastBaseReceipt.CheckOrderNumber;
        result.CustomerAddress = _lastBaseReceipt.CustomerAddress;
        result.DateTime = _lastBaseReceipt.DateTime;
        result.FNSWebsite = _lastBaseReceipt.FNSWebsite;
        result.FP = _lastBaseReceipt.FP;
        result.FSNumber = _lastBaseReceipt.FSNumber;
        result.IsFirmwareActual = _lastBaseReceipt.IsFirmwareActual;
        result.IsHardware = _lastBaseReceipt.IsHardware;
        result.IsOfflineMode = _lastBaseReceipt.IsOfflineMode;
        result.OperationTypeName = _lastBaseReceipt.OperationTypeName;
        result.OFDName = _lastBaseReceipt.OFDName;
        result.OFDWebsite = _lastBaseReceipt.OFDWebsite;
        result.ReceiptType = _lastBaseReceipt.ReceiptType;
        result.RoundTypeName = _lastBaseReceipt.RoundTypeName;
        result.ShiftNumber = _lastBaseReceipt.ShiftNumber;
        result.TaxPayerIN = _lastBaseReceipt.TaxPayerIN;
        result.TaxPayerName = _lastBaseReceipt.TaxPayerName;
        result.Payments.Clear();
        foreach (var item in _lastBaseReceipt.Payments)
        {
            result.Payments.Add(item);
        }
        result.Positions.Clear();
        foreach (var item in _lastBaseReceipt.Positions)
        {
            result.Positions.Add(item);
        }
        // Sets the flag when any position's MarkResult differs from the correct-mark value. The
        // flag is only ever set to true here, so when every position matches, the caller's object
        // keeps the value it already had.
        if (_lastBaseReceipt.Positions.Any(t => t.MarkResult != Convert.ToInt32(ApiErrorCode.CorrectMarkCode)))
            {
                result.IsMarkingCodeError = true;
        }
        return true;
    }
    #endregion

    #region Private methods   

    /// <summary>
    /// Picks the table that matches the error type. Timeout errors always map to the document
    /// timeout error and use a fixed message instead of the service text. An unknown type records
    /// Unknown with no description, and a code missing from its table records nothing. Any
    /// exception during mapping is only logged.
    /// </summary>
    private void SetLastError(int errorCode, string errorDescription, ErrorType type)
    {
        var successConversion = true;
        CashRegisterError cashRegisterErrorCode = CashRegisterError.Unknown;

        try
        {
            switch (type)
            {
                case ErrorType.System:
                    successConversion = SystemErrorsMapping.TryGetValue(errorCode, out cashRegisterErrorCode);
                    break;
                case ErrorType.Agent:
                    successConversion = AgentErrorsMapping.TryGetValue(errorCode, out cashRegisterErrorCode);
                    break;
                case ErrorType.Driver:
                    successConversion = DriverErrorsMapping.TryGetValue(errorCode, out cashRegisterErrorCode);
                    break;
                case ErrorType.Timeout:
                    cashRegisterErrorCode = CashRegisterError.WebServiceErrorDocumentTimeout;
                    errorDescription = LR.Get("The waiting time for the check in the queue has been exceeded. Please contact the administrator.");
                    successConversion = true;
                    break;
                default:
                    SetLastError(CashRegisterError.Unknown);
                    return;
            }

            if (successConversion)
            {
                SetLastError(cashRegisterErrorCode, errorDescription);
            }
        }
        catch (Exception ex)
        {
            Log.Write($"AtolOnline.SetLastError() {errorCode} {errorDescription}", ex);
        }
    }
    /// <summary>
    /// Adds a cash payment only for a positive amount, so zero or negative amounts leave the
    /// container unchanged. The generic constraint lets the same helper fill both a check receipt
    /// and a correction.
    /// </summary>
    private void AddCashPayment<T>(double cash, T check) where T : IPaymentContainer
    {
        if (cash > 0)
        {
            check.AddPayment(new Models.Payment(PaymentType.Cash, cash));
        }
    }

    /// <summary>
    /// Adds a non-cash payment only when the amount is positive.
    /// </summary>
    private void AddBankPayment<T>(double bankPaymentSum, T check) where T : IPaymentContainer
    {
        if (bankPaymentSum > 0)
        {
            check.AddPayment(new Models.Payment(PaymentType.NonCash, bankPaymentSum));
        }
    }

    /// <summary>
    /// A positive credit amount is registered as a post-payment.
    /// </summary>
    private void AddCreditOrPostPayment<T>(double payment, T check) where T : IPaymentContainer
    {
        if (payment > 0)
        {
            check.AddPayment(new Models.Payment(PaymentType.PostPayment, payment));
        }
    }

    /// <summary>
    /// A positive prepayment is registered as an advance payment.
    /// </summary>
    private void AddAdvancePayment<T>(double prepayment, T check) where T : IPaymentContainer
    {
        if (prepayment > 0)
        {
            check.AddPayment(new Models.Payment(PaymentType.AdvancePayment, prepayment));
        }
    }

    /// <summary>
    /// Any positive remaining amount is registered under the Other payment type.
    /// </summary>
    private void AddOtherPayment<T>(double otherSum, T check) where T : IPaymentContainer
    {
        if (otherSum > 0)
        {
            check.AddPayment(new Models.Payment(PaymentType.Other, otherSum));
        }
    }

    /// <summary>
    /// Makes sure an authorized client exists, which may rebuild it after the 23-hour window, then
    /// sends the request and blocks until a final status arrives. It returns null when
    /// initialization fails or any exception occurs. The exception case records WebServiceError,
    /// and an unmapped document type also ends up there.
    /// </summary>
    private DocumentProcessingResultResponse CreateReceiptAPI<T>(T check)
    {
        try
        {
            if (!InitializeApi())
            {
                return null;
            }
            // The await runs on the thread pool and the caller blocks on GetResult, so the caller
            // gets a synchronous result and the continuation does not need the caller's
            // synchronization context.
            var receipt = Task.Run(async () =>
            await _api.CreateReceiptAPI(check, GetOperationTypeNameForApi(_lastDocType))).
            ConfigureAwait(false).GetAwaiter().GetResult();

            if (receipt is not null
                && receipt.Error == null)
            {
                // Polls until the document leaves the Wait state, whether or not the response
                // carries an error. There is no attempt limit;
                // a service that never leaves Wait blocks this thread indefinitely.
                Task.Run(async () =>
                {
                    while (receipt.Status == StatusType.Wait)
                    {
                        // Each poll replaces the response with the latest status for the same
                        // document id, so the loop sees the final result, including any error it
                        // carries.
                        receipt = await _api.GetDocumentProcessingResultById(receipt.Id);
                        // Waits one second after each poll before checking the status again.
                        await Task.Delay(1000);
                    }
                }).
                ConfigureAwait(false).GetAwaiter().GetResult();
            }
            return receipt;
        }
        catch (Exception ex)
        {
            Log.Write("The receipt creation ended with an error", ex);
            SetLastError(CashRegisterError.WebServiceError, LR.Get("Unknown error during receipt registration."));
        }
        return null;
    }

    /// <summary>
    /// Throws NotImplementedException for a document type with no label; CreateReceiptData hits
    /// this while building the stored receipt.
    /// </summary>
    private string GetOperationTypeName(DocType docType)
    {
        if (OperationTypeNames.TryGetValue(docType, out string res))
        {
            return res;
        }
        throw new NotImplementedException(LR.Get("Unknown operation type"));
    }

    /// <summary>
    /// Throws for a document type with no API name; inside CreateReceiptAPI this is caught and ends
    /// as a null response.
    /// </summary>
    private string GetOperationTypeNameForApi(DocType docType)
    {
        if (OperationTypeNamesForApi.TryGetValue(docType, out string res))
        {
            return res;
        }
        throw new NotImplementedException(LR.Get("Unknown operation type"));
    }

    /// <summary>
    /// Throws for an unmapped document type, the same way the two name lookups above do.
    /// </summary>
    private ReceiptType GetReceiptTypeInt(DocType docType)
    {
        if (ReceiptTypeMapping.TryGetValue(docType, out ReceiptType res))
        {
            return res;
        }
        throw new NotImplementedException(LR.Get("Unknown receipt type"));
    }

    /// <summary>
    /// Builds one receipt position from a request item. The tax amount is copied as it is, the tax
    /// label and type are looked up from the VAT rate, and mark data is added only when the service
    /// returned a result for this item.
    /// </summary>
    private Position CreateReceiptPosition(ProductBase product, MarkResult markResult)
    {
        var position = new Position
        {
            PositionName = product.Name,
            Price = product.Price,
            Sum = product.Sum,
            Tax = product.Tax.AmountOfTax,
            TaxName = GetTaxName(product.Tax.Type),
            TaxType = GetKnownTaxType(product.Tax.Type),
            Quantity = product.Quantity
        };

        // The result is price times quantity minus sum. For example, price 100 and sum 90 give 10,
        // which is stored as Discount; sum 110 gives -10, which is stored as a Markup of 10.
        var discount = CalculateDiscount(product.Price * Convert.ToDecimal(product.Quantity), product.Sum);
        // A difference of exactly zero lands in the else branch, so Discount is set to 0 and
        // Markup keeps its default.
        if (discount < 0)
        {
            position.Markup = -discount;
        }
        else
        {
            position.Discount = discount;
        }
        if (markResult is not null)
        {
            position.MarkCode = markResult.MarkCode;
            position.MarkResult = markResult.Result;
            position.MarkPosition = markResult.Position;
        }

        return position;
    }

    /// <summary>
    /// A plain decimal difference with no rounding. For example, 3 items at 33.34 with a sum of
    /// 100.00 give a discount of 0.02.
    /// </summary>
    private decimal CalculateDiscount(decimal price, decimal sum)
    {
        return price - sum;
    }

    /// <summary>
    /// Unknown rates fall back to NONE instead of throwing, unlike the document type lookups.
    /// </summary>
    private KnownTaxType GetKnownTaxType(VATRate taxType)
    {
        if (KnownTaxTypeMap.TryGetValue(taxType, out KnownTaxType res))
        {
            return res;
        }

        return KnownTaxType.NONE;
    }

    /// <summary>
    /// Unknown rates get an empty label.
    /// </summary>
    private string GetTaxName(VATRate taxType)
    {
        if (TaxNames.TryGetValue(taxType, out string res))
        {
            return res;
        }
        return string.Empty;
    }

    /// <summary>
    /// Only the display name and amount reach the stored receipt's payment.
    /// </summary>
    private Payment CreateReceiptPayment(Models.Payment payment)
    {
        return new Payment
        {
            PaymentName = GetPaymentTypeName(payment.Type),
            Sum = payment.Amount
        };
    }

    /// <summary>
    /// Returns an empty name for any payment type missing from PaymentTypeNames.
    /// </summary>
    private string GetPaymentTypeName(PaymentType pt)
    {
        if (PaymentTypeNames.TryGetValue(pt, out string res))
        {
            return res;
        }
        return string.Empty;
    }
    #endregion

    #region not implemented
    /// <summary>
    /// No connection is opened here; the API client is created later by InitializeApi when a
    /// document is opened or sent.
    /// </summary>
    public override bool Connect()
    {
        return true;
    }
    /// <summary>
    /// Reports success without clearing the cached client or its expiry, so a later document may
    /// reuse the same client.
    /// </summary>
    public override bool Disconnect()
    {
        return true;
    }
    #endregion
}
