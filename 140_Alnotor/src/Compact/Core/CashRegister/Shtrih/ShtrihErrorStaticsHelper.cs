/*
 * Converts ShtrihError codes into the shared Alnotor.Warehouse.CashRegisterError enumeration
 * through a static lookup table that is built on demand. TranslateError is an extension method. It
 * first has InitializeTrTable build the table, then looks the code up and returns
 * CashRegisterError.Unknown for any code that has no entry. The table is filled once per process
 * by a long run of indexer assignments, and every later call reuses it; InitializeTrTable returns
 * at once when the field is already set. Most entries pair members of the same name, but several
 * pair differently named members and some source codes share one target, so the mapping only runs
 * one way.
 */
using System.Collections.Generic;

namespace Alnotor.Compact.Core.CashRegister.Shtrih
{
    /// <summary>
    /// Static, so it cannot be instantiated; callers reach its single public member as
    /// err.TranslateError() once this namespace is in scope.
    /// </summary>
    public static class ShtrihErrorStaticsHelper
    {
        /// <summary>
        /// Source-to-target lookup shared by every call in the process. It stays null until the
        /// first TranslateError call, when InitializeTrTable fills it. Nothing in this class clears
        /// or replaces it afterwards. With no access modifier it is private, so only the two
        /// methods here touch it.
        /// </summary>
        static Dictionary<ShtrihError, Alnotor.Warehouse.CashRegisterError> _trTable = null;
        /// <summary>
        /// Returns the mapped value for err. For example, ShtrihError.NoDataInFM yields
        /// CashRegisterError.FMDataAbsent through its entry in InitializeTrTable. A value that no
        /// assignment there covers, such as an integer cast to ShtrihError that matches no listed
        /// member, yields Unknown rather than an exception.
        /// </summary>
        public static Alnotor.Warehouse.CashRegisterError TranslateError(this ShtrihError err)
        {
            // Must run before the lookup: until it has run once, _trTable is null and ContainsKey
            // would throw a NullReferenceException. After the first call it costs only one null
            // check.
            InitializeTrTable();
            // Checking ContainsKey first keeps the indexer below from throwing
            // KeyNotFoundException for an unmapped code. The missing case becomes Unknown instead,
            // so an unrecognised device code reaches the caller as a value, not as an exception.
            if (_trTable.ContainsKey(err))
                return _trTable[err];
            else
                return Alnotor.Warehouse.CashRegisterError.Unknown;
        }

        /// <summary>
        /// Builds the table lazily. The first call fills it, and every later call stops at the null
        /// check. Each entry is written with the indexer rather than Add, so a key written twice
        /// keeps the later value instead of throwing ArgumentException.
        /// </summary>
        private static void InitializeTrTable()
        {
            // A non-null field means an earlier call already filled the table, so the whole run of
            // assignments is skipped.
            if (_trTable != null)
                return;
            // Keys are enum values compared with the default equality comparer, so a lookup
            // matches on the underlying numeric value of the ShtrihError passed in.
            _trTable = new Dictionary<ShtrihError, Warehouse.CashRegisterError>();

            // OK maps to OK, so comparing the translated result with CashRegisterError.OK gives
            // the same answer as comparing the raw code with ShtrihError.OK.
            _trTable[ShtrihError.OK] = Alnotor.Warehouse.CashRegisterError.OK;
            _trTable[ShtrihError.ErrorFM1FM2Clock] = Alnotor.Warehouse.CashRegisterError.ErrorFM1FM2Clock;
            // FM1Absent and FM2Absent keep separate targets, and neither is folded into the
            // FMAbsent entry further down.
            _trTable[ShtrihError.FM1Absent] = Alnotor.Warehouse.CashRegisterError.FM1Absent;
            _trTable[ShtrihError.FM2Absent] = Alnotor.Warehouse.CashRegisterError.FM2Absent;
            // The target name differs from the key here (FMInvalidCommandParameter), so a search
            // for one identifier on both sides misses this pair. Several later entries are renamed
            // the same way.
            _trTable[ShtrihError.FMInvalidParameter] = Alnotor.Warehouse.CashRegisterError.FMInvalidCommandParameter;
            _trTable[ShtrihError.NoRequestData] = Alnotor.Warehouse.CashRegisterError.NoRequestData;
            _trTable[ShtrihError.FMInInputMode] = Alnotor.Warehouse.CashRegisterError.FMInInputMode;
            // Keys and targets are used exactly as their enums declare them, including unusual
            // spellings, so an entry only compiles while both members keep those names.
            _trTable[ShtrihError.FMInvalidParameterInCurrentImplementation] = Alnotor.Warehouse.CashRegisterError.FMInvalidParameterInCurrentImplementation;
            _trTable[ShtrihError.FMUnsuportedCommand] = Alnotor.Warehouse.CashRegisterError.FMUnsuportedCommand;
            _trTable[ShtrihError.InvalidCommandLen] = Alnotor.Warehouse.CashRegisterError.InvalidCommandLen;
            _trTable[ShtrihError.DataFormatIsNotBCD] = Alnotor.Warehouse.CashRegisterError.DataFormatIsNotBCD;
            _trTable[ShtrihError.FMMemoryCellCorrupted] = Alnotor.Warehouse.CashRegisterError.FMMemoryCellCorrupted;
            _trTable[ShtrihError.NonNullableSumOverflow] = Alnotor.Warehouse.CashRegisterError.NonNullableSumOverflow;
            _trTable[ShtrihError.ShiftSumResultsOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftSumResultsOverflow;
            _trTable[ShtrihError.NoLicenseSeted] = Alnotor.Warehouse.CashRegisterError.NoLicenseSeted;
            // The target name differs from the key: HardwareNumberAlreadySeted maps to
            // HardwareNumberIsAlreadySetted.
            _trTable[ShtrihError.HardwareNumberAlreadySeted] = Alnotor.Warehouse.CashRegisterError.HardwareNumberIsAlreadySetted;
            _trTable[ShtrihError.CurrentDateLessThenInLastFMRecord] = Alnotor.Warehouse.CashRegisterError.CurrentDateLessThenInLastFMRecord;
            _trTable[ShtrihError.ShiftSumAreaOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftSumAreaOverflow;
            _trTable[ShtrihError.ShiftOpened] = Alnotor.Warehouse.CashRegisterError.ShiftOpened;
            _trTable[ShtrihError.ShiftClosed] = Alnotor.Warehouse.CashRegisterError.ShiftClosed;
            _trTable[ShtrihError.FirstShiftNumberGreaterLastShiftNumber] = Alnotor.Warehouse.CashRegisterError.FirstShiftNumberGreaterLastShiftNumber;
            _trTable[ShtrihError.FirstShiftDateGreaterLastShiftDate] = Alnotor.Warehouse.CashRegisterError.FirstShiftDateGreaterLastShiftDate;
            // NoDataInFM becomes FMDataAbsent. The NoData and NoRequestData codes have their own
            // entries and are not merged with it.
            _trTable[ShtrihError.NoDataInFM] = Alnotor.Warehouse.CashRegisterError.FMDataAbsent;
            _trTable[ShtrihError.FMReregistrationAreaOverflow] = Alnotor.Warehouse.CashRegisterError.FMReregistrationAreaOverflow;
            // Renamed pair: HardwareNumberIsNotEntered maps to HardwareNumberIsNotSetted.
            _trTable[ShtrihError.HardwareNumberIsNotEntered] = Alnotor.Warehouse.CashRegisterError.HardwareNumberIsNotSetted;
            _trTable[ShtrihError.CorruptedRecordInCurrentInterval] = Alnotor.Warehouse.CashRegisterError.CorruptedRecordInCurrentInterval;
            _trTable[ShtrihError.ShiftResultLastRecordCorrupted] = Alnotor.Warehouse.CashRegisterError.ShiftResultLastRecordCorrupted;
            _trTable[ShtrihError.NoFiscalizationRecordInFM] = Alnotor.Warehouse.CashRegisterError.NoFiscalizationRecordInFM;
            _trTable[ShtrihError.NoRegisterMemory] = Alnotor.Warehouse.CashRegisterError.NoRegisterMemory;
            _trTable[ShtrihError.MoneyRegisterOverflow] = Alnotor.Warehouse.CashRegisterError.MoneyRegisterOverflow;
            _trTable[ShtrihError.MoneyRegisterLessThenSubValue] = Alnotor.Warehouse.CashRegisterError.MoneyRegisterLessThenSubValue;
            // InvalidDate is also the target for InvalidDateSetDate further down. Two device codes
            // therefore end up as one CashRegisterError value, and the original code cannot be
            // recovered from the result.
            _trTable[ShtrihError.InvalidDate] = Alnotor.Warehouse.CashRegisterError.InvalidDate;
            _trTable[ShtrihError.NoActivationRecord] = Alnotor.Warehouse.CashRegisterError.NoActivationRecord;
            _trTable[ShtrihError.ActivationAreaOverflow] = Alnotor.Warehouse.CashRegisterError.ActivationAreaOverflow;
            _trTable[ShtrihError.NoActivationWithCurrentNumber] = Alnotor.Warehouse.CashRegisterError.NoActivationWithCurrentNumber;
            // The key and target differ: the key contains Payment and the target does not.
            // PaymentSumLessReceiptSum further down is a separate pair with its own target.
            _trTable[ShtrihError.CustomerPaymentSumLessReceiptSum] = Alnotor.Warehouse.CashRegisterError.CustomerSumLessReceiptSum;
            _trTable[ShtrihError.InequalityFlagCheckSum] = Alnotor.Warehouse.CashRegisterError.InequalityFlagCheckSum;
            _trTable[ShtrihError.TechMarkPresentStorage] = Alnotor.Warehouse.CashRegisterError.TechMarkPresentStorage;
            _trTable[ShtrihError.TechMarkAbsentInStorage] = Alnotor.Warehouse.CashRegisterError.TechMarkAbsentInStorage;
            _trTable[ShtrihError.CurrentStorageCapacityDiffersToSoftVersion] = Alnotor.Warehouse.CashRegisterError.CurrentStorageCapacityDiffersToSoftVersion;
            _trTable[ShtrihError.UnableCancelLastCommand] = Alnotor.Warehouse.CashRegisterError.UnableCancelLastCommand;
            // ClearedBox maps to DeviceCleared, another renamed pair.
            _trTable[ShtrihError.ClearedBox] = Alnotor.Warehouse.CashRegisterError.DeviceCleared;
            _trTable[ShtrihError.SectionReceiptSumLessStornoSum] = Alnotor.Warehouse.CashRegisterError.SectionReceiptSumLessStornoSum;
            // NoMoneyInBoxToPayout maps to NoMoneyInBox. NoCashInBox further down keeps its own
            // same-named target, so the two stay distinct after translation.
            _trTable[ShtrihError.NoMoneyInBoxToPayout] = Alnotor.Warehouse.CashRegisterError.NoMoneyInBox;
            _trTable[ShtrihError.HardwareNumberInRAMNotEqualToStorage] = Alnotor.Warehouse.CashRegisterError.HardwareNumberInRAMNotEqualToStorage;
            // The key and target spell the first word differently (Loacked and Locked). Each is
            // written as its enum declares it.
            _trTable[ShtrihError.LoackedWaitingTaxInstectorPassword] = Alnotor.Warehouse.CashRegisterError.LockedWaitingTaxInstectorPassword;
            _trTable[ShtrihError.StorageCapacitySignatureNotCorrespondToSoftVersion] = Alnotor.Warehouse.CashRegisterError.StorageCapacitySignatureNotCorrespondToSoftVersion;
            // TotalClearRequire maps to NeedTotalClear.
            _trTable[ShtrihError.TotalClearRequire] = Alnotor.Warehouse.CashRegisterError.NeedTotalClear;
            _trTable[ShtrihError.InvalidCommandParameters] = Alnotor.Warehouse.CashRegisterError.InvalidCommandParameters;
            _trTable[ShtrihError.NoData] = Alnotor.Warehouse.CashRegisterError.NoData;
            _trTable[ShtrihError.InvalidParametersDueCurrentSettings] = Alnotor.Warehouse.CashRegisterError.InvalidParametersDueCurrentSettings;
            _trTable[ShtrihError.InvalidParametersBueCurrentImplementation] = Alnotor.Warehouse.CashRegisterError.InvalidParametersBueCurrentImplementation;
            _trTable[ShtrihError.CommandUnsupportedInCurrentImplementation] = Alnotor.Warehouse.CashRegisterError.CommandUnsupportedInCurrentImplementation;
            _trTable[ShtrihError.ROMError] = Alnotor.Warehouse.CashRegisterError.ROMError;
            _trTable[ShtrihError.InternalError] = Alnotor.Warehouse.CashRegisterError.InternalError;
            // ShiftMarkupOverflow, ShiftDepositOverflow and ShiftDiscountOverflow are written
            // again near the end with the same targets. Because the indexer overwrites, only the
            // later write decides the result, so changing a target for one of these keys only
            // takes effect if the later line is changed too.
            _trTable[ShtrihError.ShiftMarkupOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftMarkupOverflow;
            _trTable[ShtrihError.ShiftDepositOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftDepositOverflow;
            _trTable[ShtrihError.UnableExecuteOperationShiftIsOpened] = Alnotor.Warehouse.CashRegisterError.UnableExecuteOperationShiftIsOpened;
            _trTable[ShtrihError.UnableExecuteOperationShiftIsClosed] = Alnotor.Warehouse.CashRegisterError.UnableExecuteOperationShiftIsClosed;
            _trTable[ShtrihError.ShiftTotalSectionOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftTotalSectionOverflow;
            _trTable[ShtrihError.ShiftDiscountOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftDiscountOverflow;
            _trTable[ShtrihError.DiscountIntervalOverflow] = Alnotor.Warehouse.CashRegisterError.DiscountIntervalOverflow;
            _trTable[ShtrihError.CashPaymentIntervalOverflow] = Alnotor.Warehouse.CashRegisterError.CashPaymentIntervalOverflow;
            // The numbered payment overflow codes map one-to-one to targets with the same number;
            // no number is shifted between key and target.
            _trTable[ShtrihError.PaymentOverflow1] = Alnotor.Warehouse.CashRegisterError.PaymentOverflow1;
            _trTable[ShtrihError.PaymentOverflow2] = Alnotor.Warehouse.CashRegisterError.PaymentOverflow2;
            _trTable[ShtrihError.PaymentOverflow3] = Alnotor.Warehouse.CashRegisterError.PaymentOverflow3;
            // PaymentSumLessReceiptSum and the CustomerPaymentSumLessReceiptSum entry earlier map
            // to different targets, so callers can still tell them apart.
            _trTable[ShtrihError.PaymentSumLessReceiptSum] = Alnotor.Warehouse.CashRegisterError.PaymentSumLessReceiptSum;
            _trTable[ShtrihError.NoCashInBox] = Alnotor.Warehouse.CashRegisterError.NoCashInBox;
            _trTable[ShtrihError.ShiftTotalTaxOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftTotalTaxOverflow;
            _trTable[ShtrihError.ReceiptSumOverflow] = Alnotor.Warehouse.CashRegisterError.ReceiptSumOverflow;
            _trTable[ShtrihError.UnableExecuteOperationInCurrentReceiptType] = Alnotor.Warehouse.CashRegisterError.UnableExecuteOperationInCurrentReceiptType;
            _trTable[ShtrihError.UnableExecuteOperationReceiptIsOpened] = Alnotor.Warehouse.CashRegisterError.UnableExecuteOperationReceiptIsOpened;
            _trTable[ShtrihError.ReceiptBufferOverflow] = Alnotor.Warehouse.CashRegisterError.ReceiptBufferOverflow;
            _trTable[ShtrihError.ShiftTotalTaxSumOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftTotalTaxSumOverflow;
            _trTable[ShtrihError.NonCashPaymentSumGreaterReceiptSum] = Alnotor.Warehouse.CashRegisterError.NonCashPaymentSumGreaterReceiptSum;
            _trTable[ShtrihError.Shift24] = Alnotor.Warehouse.CashRegisterError.Shift24;
            _trTable[ShtrihError.InvalidPassword] = Alnotor.Warehouse.CashRegisterError.InvalidPassword;
            _trTable[ShtrihError.PreviousCommandPrinting] = Alnotor.Warehouse.CashRegisterError.PreviousCommandPrinting;
            // ShiftTotalCashOverflow and the ShiftTotalPayment2Overflow to
            // ShiftTotalPayment4Overflow entries below each map to a same-named target.
            _trTable[ShtrihError.ShiftTotalCashOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftTotalCashOverflow;
            _trTable[ShtrihError.ShiftTotalPayment2Overflow] = Alnotor.Warehouse.CashRegisterError.ShiftTotalPayment2Overflow;
            _trTable[ShtrihError.ShiftTotalPayment3Overflow] = Alnotor.Warehouse.CashRegisterError.ShiftTotalPayment3Overflow;
            _trTable[ShtrihError.ShiftTotalPayment4Overflow] = Alnotor.Warehouse.CashRegisterError.ShiftTotalPayment4Overflow;
            _trTable[ShtrihError.UnableExecuteOperationReceiptIsClosed] = Alnotor.Warehouse.CashRegisterError.UnableExecuteOperationReceiptIsClosed;
            _trTable[ShtrihError.NoDocumentToReply] = Alnotor.Warehouse.CashRegisterError.NoDocumentToReply;
            _trTable[ShtrihError.EKLSShiftCountDiffersFromFM] = Alnotor.Warehouse.CashRegisterError.EKLSShiftCountDiffersFromFM;
            _trTable[ShtrihError.WaitingContinuePrintingCommand] = Alnotor.Warehouse.CashRegisterError.WaitingContinuePrintingCommand;
            _trTable[ShtrihError.DocumentIsOpenedByAnotherUser] = Alnotor.Warehouse.CashRegisterError.DocumentIsOpenedByAnotherUser;
            _trTable[ShtrihError.DiscountGreaterReceiptSum] = Alnotor.Warehouse.CashRegisterError.DiscountGreaterReceiptSum;
            _trTable[ShtrihError.MarkupIntervalOverflow] = Alnotor.Warehouse.CashRegisterError.MarkupIntervalOverflow;
            _trTable[ShtrihError.Voltage24Reduced] = Alnotor.Warehouse.CashRegisterError.Voltage24Reduced;
            _trTable[ShtrihError.TableIsUndefined] = Alnotor.Warehouse.CashRegisterError.TableIsUndefined;
            _trTable[ShtrihError.InvalidOperation] = Alnotor.Warehouse.CashRegisterError.InvalidOperation;
            _trTable[ShtrihError.NegativeReceiptSum] = Alnotor.Warehouse.CashRegisterError.NegativeReceiptSum;
            _trTable[ShtrihError.MultiplicationOverflow] = Alnotor.Warehouse.CashRegisterError.MultiplicationOverflow;
            _trTable[ShtrihError.PriceIntervalOverflow] = Alnotor.Warehouse.CashRegisterError.PriceIntervalOverflow;
            _trTable[ShtrihError.QuantityIntervalOverflow] = Alnotor.Warehouse.CashRegisterError.QuantityIntervalOverflow;
            _trTable[ShtrihError.SectionIntervalOverflow] = Alnotor.Warehouse.CashRegisterError.SectionIntervalOverflow;
            // FMAbsent is a separate key from FM1Absent and FM2Absent near the top and has its own
            // target.
            _trTable[ShtrihError.FMAbsent] = Alnotor.Warehouse.CashRegisterError.FMAbsent;
            _trTable[ShtrihError.NoMoneyInSection] = Alnotor.Warehouse.CashRegisterError.NoMoneyInSection;
            _trTable[ShtrihError.SectionMoneyOveflow] = Alnotor.Warehouse.CashRegisterError.SectionMoneyOveflow;
            // This general FMConnectionError entry does not cover the FMConnectionErrorI2C codes.
            // Each of those has its own entry further down and keeps its own target.
            _trTable[ShtrihError.FMConnectionError] = Alnotor.Warehouse.CashRegisterError.FMConnectionError;
            _trTable[ShtrihError.TaxTrunNoMoney] = Alnotor.Warehouse.CashRegisterError.TaxTrunNoMoney;
            _trTable[ShtrihError.TaxTrunMoneyOverflow] = Alnotor.Warehouse.CashRegisterError.TaxTrunMoneyOverflow;
            _trTable[ShtrihError.PowerErrorWhileI2CAnswer] = Alnotor.Warehouse.CashRegisterError.PowerErrorWhileI2CAnswer;
            _trTable[ShtrihError.NoPaper] = Alnotor.Warehouse.CashRegisterError.NoPaper;
            _trTable[ShtrihError.NoCT] = Alnotor.Warehouse.CashRegisterError.NoCT;
            _trTable[ShtrihError.NoMoneyByTax] = Alnotor.Warehouse.CashRegisterError.NoMoneyByTax;
            _trTable[ShtrihError.MoneyByTaxOverflow] = Alnotor.Warehouse.CashRegisterError.MoneyByTaxOverflow;
            _trTable[ShtrihError.ShiftPayoutOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftPayoutOverflow;
            _trTable[ShtrihError.FMOverflow] = Alnotor.Warehouse.CashRegisterError.FMOverflow;
            _trTable[ShtrihError.CutterError] = Alnotor.Warehouse.CashRegisterError.CutterError;
            _trTable[ShtrihError.CommandUnsupportedInSubMode] = Alnotor.Warehouse.CashRegisterError.CommandUnsupportedInSubMode;
            // CommandUnsupportedInMode maps to CommandNotImplementedInMode, while
            // CommandUnsupportedInSubMode on the line above keeps a same-named target.
            _trTable[ShtrihError.CommandUnsupportedInMode] = Alnotor.Warehouse.CashRegisterError.CommandNotImplementedInMode;
            _trTable[ShtrihError.RAMError] = Alnotor.Warehouse.CashRegisterError.RAMError;
            _trTable[ShtrihError.PowerError] = Alnotor.Warehouse.CashRegisterError.PowerError;
            _trTable[ShtrihError.PrinterErrorGenerator] = Alnotor.Warehouse.CashRegisterError.PrinterErrorGenerator;
            _trTable[ShtrihError.PrinterErrorNoSensorSignal] = Alnotor.Warehouse.CashRegisterError.PrinterErrorNoSensorSignal;
            _trTable[ShtrihError.SoftUpdate] = Alnotor.Warehouse.CashRegisterError.SoftUpdate;
            _trTable[ShtrihError.FMUpdate] = Alnotor.Warehouse.CashRegisterError.FMUpdate;
            _trTable[ShtrihError.FieldIsReadonly] = Alnotor.Warehouse.CashRegisterError.FieldIsReadonly;
            _trTable[ShtrihError.HardwareError] = Alnotor.Warehouse.CashRegisterError.HardwareError;
            _trTable[ShtrihError.DateDoesNotMatch] = Alnotor.Warehouse.CashRegisterError.DateDoesNotMatch;
            _trTable[ShtrihError.DateInvalidFormat] = Alnotor.Warehouse.CashRegisterError.DateInvalidFormat;
            _trTable[ShtrihError.InvalidValueInLengthField] = Alnotor.Warehouse.CashRegisterError.InvalidValueInLengthField;
            _trTable[ShtrihError.ReceiptSumIntervalOverflow] = Alnotor.Warehouse.CashRegisterError.ReceiptSumIntervalOverflow;
            // Each FMConnectionErrorI2C variant maps to its own target rather than to
            // FMConnectionError, so callers can tell these cases apart after translation.
            _trTable[ShtrihError.FMConnectionErrorI2CTimeout] = Alnotor.Warehouse.CashRegisterError.FMConnectionErrorI2CTimeout;
            _trTable[ShtrihError.FMConnectionErrorI2CNAK] = Alnotor.Warehouse.CashRegisterError.FMConnectionErrorI2CNAK;
            _trTable[ShtrihError.FMConnectionErrorI2CInvalidDataFormat] = Alnotor.Warehouse.CashRegisterError.FMConnectionErrorI2CInvalidDataFormat;
            _trTable[ShtrihError.FMConnectionErrorI2CCRCError] = Alnotor.Warehouse.CashRegisterError.FMConnectionErrorI2CCRCError;
            // CashOverflow maps to CashCounterOverflow.
            _trTable[ShtrihError.CashOverflow] = Alnotor.Warehouse.CashRegisterError.CashCounterOverflow;
            _trTable[ShtrihError.ShiftSellOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftSellOverflow;
            _trTable[ShtrihError.ShiftBuyOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftBuyOverflow;
            _trTable[ShtrihError.ShiftRefundSellOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftRefundSellOverflow;
            _trTable[ShtrihError.ShiftRefundBuyOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftRefundBuyOverflow;
            // These three keys already hold the same targets from the earlier writes beside
            // UnableExecuteOperationShiftIsOpened, so these lines leave the table unchanged.
            _trTable[ShtrihError.ShiftDepositOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftDepositOverflow;
            _trTable[ShtrihError.ShiftMarkupOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftMarkupOverflow;
            _trTable[ShtrihError.ShiftDiscountOverflow] = Alnotor.Warehouse.CashRegisterError.ShiftDiscountOverflow;
            _trTable[ShtrihError.NegativeMarkupReceiptResult] = Alnotor.Warehouse.CashRegisterError.NegativeMarkupReceiptResult;
            _trTable[ShtrihError.NegativeDiscountReceiptResult] = Alnotor.Warehouse.CashRegisterError.NegativeDiscountReceiptResult;
            _trTable[ShtrihError.ZeroRecieptSum] = Alnotor.Warehouse.CashRegisterError.ZeroRecieptSum;
            // NotFiscalized maps to DeviceIsNotFiscalized.
            _trTable[ShtrihError.NotFiscalized] = Alnotor.Warehouse.CashRegisterError.DeviceIsNotFiscalized;
            _trTable[ShtrihError.FieldValueGraterThenInSettings] = Alnotor.Warehouse.CashRegisterError.FieldValueGraterThenInSettings;
            _trTable[ShtrihError.PrintingFieldOverflow] = Alnotor.Warehouse.CashRegisterError.PrintingFieldOverflow;
            _trTable[ShtrihError.FieldsIntersection] = Alnotor.Warehouse.CashRegisterError.FieldsIntersection;
            // RAMRestoreOK is an ordinary entry with its own target. It is separate from the OK
            // entry at the top, so it does not translate to CashRegisterError.OK.
            _trTable[ShtrihError.RAMRestoreOK] = Alnotor.Warehouse.CashRegisterError.RAMRestoreOK;
            _trTable[ShtrihError.ReceiptOperatonCountExceeded] = Alnotor.Warehouse.CashRegisterError.ReceiptOperatonCountExceeded;
            // EKLZUnknownError maps to its own same-named target, not to
            // CashRegisterError.Unknown. No entry in this table targets Unknown, so Unknown only
            // comes from the fallback in TranslateError.
            _trTable[ShtrihError.EKLZUnknownError] = Alnotor.Warehouse.CashRegisterError.EKLZUnknownError;
            _trTable[ShtrihError.ExecuteZReport] = Alnotor.Warehouse.CashRegisterError.ExecuteZReport;
            _trTable[ShtrihError.IncorrectAction] = Alnotor.Warehouse.CashRegisterError.IncorrectAction;
            _trTable[ShtrihError.WareNotFound] = Alnotor.Warehouse.CashRegisterError.WareNotFound;
            _trTable[ShtrihError.InvalidDataInWareRecord] = Alnotor.Warehouse.CashRegisterError.InvalidDataInWareRecord;
            _trTable[ShtrihError.InvalidSizeOfFileBaseOrWareRegister] = Alnotor.Warehouse.CashRegisterError.InvalidSizeOfFileBaseOrWareRegister;
            _trTable[ShtrihError.EKLZConnectionError] = Alnotor.Warehouse.CashRegisterError.EKLZConnectionError;
            _trTable[ShtrihError.EKLZAnsent] = Alnotor.Warehouse.CashRegisterError.EKLZAnsent;
            _trTable[ShtrihError.EKLZInvalidParameter] = Alnotor.Warehouse.CashRegisterError.EKLZInvalidParameter;
            _trTable[ShtrihError.EKLZInvalidState] = Alnotor.Warehouse.CashRegisterError.EKLZInvalidState;
            _trTable[ShtrihError.EKLZCorruption] = Alnotor.Warehouse.CashRegisterError.EKLZCorruption;
            _trTable[ShtrihError.EKLCCheckSumCorruption] = Alnotor.Warehouse.CashRegisterError.EKLCCheckSumCorruption;
            _trTable[ShtrihError.EKLZTLE] = Alnotor.Warehouse.CashRegisterError.EKLZTLE;
            _trTable[ShtrihError.EKLZOverflow] = Alnotor.Warehouse.CashRegisterError.EKLZOverflow;
            _trTable[ShtrihError.EKLZInvalidDateTime] = Alnotor.Warehouse.CashRegisterError.EKLZInvalidDateTime;
            _trTable[ShtrihError.EKLZNoRequestedData] = Alnotor.Warehouse.CashRegisterError.EKLZNoRequestedData;
            _trTable[ShtrihError.EKLZOverflowNegativeDocuemntSum] = Alnotor.Warehouse.CashRegisterError.EKLZOverflowNegativeDocuemntSum;
            _trTable[ShtrihError.EKLZInvalidDataReceived] = Alnotor.Warehouse.CashRegisterError.EKLZInvalidDataReceived;
            _trTable[ShtrihError.EKLZQuantityOverflow] = Alnotor.Warehouse.CashRegisterError.EKLZQuantityOverflow;
            _trTable[ShtrihError.EKLZSumOverflow] = Alnotor.Warehouse.CashRegisterError.EKLZSumOverflow;
            _trTable[ShtrihError.EKLZAlreadyActivated] = Alnotor.Warehouse.CashRegisterError.EKLZAlreadyActivated;
            _trTable[ShtrihError.FiscalizationCorrupted] = Alnotor.Warehouse.CashRegisterError.FiscalizationCorrupted;
            _trTable[ShtrihError.HardwareNumberCorrupted] = Alnotor.Warehouse.CashRegisterError.HardwareNumberCorrupted;
            _trTable[ShtrihError.EKLZActivationCorrupted] = Alnotor.Warehouse.CashRegisterError.EKLZActivationCorrupted;
            _trTable[ShtrihError.ShiftSumsAreAbsentInStorage] = Alnotor.Warehouse.CashRegisterError.ShiftSumsAreAbsentInStorage;
            _trTable[ShtrihError.LastRecordShiftSumNotWrited] = Alnotor.Warehouse.CashRegisterError.LastRecordShiftSumNotWrited;
            _trTable[ShtrihError.DataStructureSignatureVersionNotCorrespondToSoftVersion] = Alnotor.Warehouse.CashRegisterError.DataStructureSignatureVersionNotCorrespondToSoftVersion;
            _trTable[ShtrihError.StorageStructureCorruption] = Alnotor.Warehouse.CashRegisterError.StorageStructureCorruption;
            _trTable[ShtrihError.CurrentDateTimeLessEKLZDateTime] = Alnotor.Warehouse.CashRegisterError.CurrentDateTimeLessEKLZDateTime;
            _trTable[ShtrihError.CurrentDateTimeLessLastFiscalizationRecord] = Alnotor.Warehouse.CashRegisterError.CurrentDateTimeLessLastFiscalizationRecord;
            _trTable[ShtrihError.CurrentDateLessLastShiftSumRecord] = Alnotor.Warehouse.CashRegisterError.CurrentDateLessLastShiftSumRecord;
            _trTable[ShtrihError.CommandUnsupportedInCurrentState] = Alnotor.Warehouse.CashRegisterError.CommandUnsupportedInCurrentState;
            _trTable[ShtrihError.UnableInitStorage] = Alnotor.Warehouse.CashRegisterError.UnableInitStorage;
            // CheckDatetime maps to CheckDateTime; the two names differ only in the case of one
            // letter.
            _trTable[ShtrihError.CheckDatetime] = Alnotor.Warehouse.CashRegisterError.CheckDateTime;
            _trTable[ShtrihError.EKLZCannotStopZReport] = Alnotor.Warehouse.CashRegisterError.EKLZCannotStopZReport;
            _trTable[ShtrihError.PowerSupplyVoltageOverflow] = Alnotor.Warehouse.CashRegisterError.PowerSupplyVoltageOverflow;
            _trTable[ShtrihError.ReceiptSummDiffersFromEKLZReceiptSum] = Alnotor.Warehouse.CashRegisterError.ReceiptSummDiffersFromEKLZReceiptSum;
            _trTable[ShtrihError.ShiftNumbersDiffers] = Alnotor.Warehouse.CashRegisterError.ShiftNumbersDiffers;
            _trTable[ShtrihError.BedDocumentBufferIsEmpty] = Alnotor.Warehouse.CashRegisterError.BedDocumentBufferIsEmpty;
            _trTable[ShtrihError.BedDocuemntIsAbsent] = Alnotor.Warehouse.CashRegisterError.BedDocuemntIsAbsent;
            _trTable[ShtrihError.FieldIsReadOnlyInCurrentState] = Alnotor.Warehouse.CashRegisterError.FieldIsReadOnlyInCurrentState;
            _trTable[ShtrihError.PrinterConnectionErrorNoImpulse] = Alnotor.Warehouse.CashRegisterError.PrinterConnectionErrorNoImpulse;
            _trTable[ShtrihError.PrinterHeadOverheat] = Alnotor.Warehouse.CashRegisterError.PrinterHeadOverheat;
            _trTable[ShtrihError.TemperatureOverflow] = Alnotor.Warehouse.CashRegisterError.TemperatureOverflow;
            _trTable[ShtrihError.InvalidReceiptSubSum] = Alnotor.Warehouse.CashRegisterError.InvalidReceiptSubSum;
            _trTable[ShtrihError.EKLZShiftAlreadyClosed] = Alnotor.Warehouse.CashRegisterError.EKLZShiftAlreadyClosed;
            _trTable[ShtrihError.ContactCTO] = Alnotor.Warehouse.CashRegisterError.ContactCTO;
            _trTable[ShtrihError.FreeRAMOrROWExceeded] = Alnotor.Warehouse.CashRegisterError.FreeRAMOrROWExceeded;
            // Like ShtrihError.InvalidDate, this code translates to CashRegisterError.InvalidDate,
            // so a caller holding the result cannot tell which of the two the device reported.
            _trTable[ShtrihError.InvalidDateSetDate] = Alnotor.Warehouse.CashRegisterError.InvalidDate;
            _trTable[ShtrihError.CTReportHasNotPrinted] = Alnotor.Warehouse.CashRegisterError.CTReportHasNotPrinted;
            // NoDataInBuffer maps to NoDataInDeviceBuffer, which is distinct from the NoData and
            // NoRequestData targets.
            _trTable[ShtrihError.NoDataInBuffer] = Alnotor.Warehouse.CashRegisterError.NoDataInDeviceBuffer;
            _trTable[ShtrihError.CriticalErrorWhileUploading] = Alnotor.Warehouse.CashRegisterError.CriticalErrorWhileUploading;
            // The bill acceptor codes from here to the end each map to a same-named target.
            _trTable[ShtrihError.BillAcceptorConnectionError] = Alnotor.Warehouse.CashRegisterError.BillAcceptorConnectionError;
            _trTable[ShtrihError.BillAcceptorBusy] = Alnotor.Warehouse.CashRegisterError.BillAcceptorBusy;
            _trTable[ShtrihError.ReceiptSumDiffersFormBillAcceptorSum] = Alnotor.Warehouse.CashRegisterError.ReceiptSumDiffersFormBillAcceptorSum;
            _trTable[ShtrihError.BillAcceptorError] = Alnotor.Warehouse.CashRegisterError.BillAcceptorError;           
            // This is the last entry. Any ShtrihError member not assigned in this method
            // translates to Unknown, so a newly added device code needs its own line here to be
            // reported as itself.
            _trTable[ShtrihError.BillAcceptorResultNotNull] = Alnotor.Warehouse.CashRegisterError.BillAcceptorResultNotNull;

        }



    }
}
