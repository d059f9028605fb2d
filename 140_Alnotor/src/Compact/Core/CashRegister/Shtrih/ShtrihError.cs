/*
 * Names the one-byte result codes of the Shtrih cash register family as enum constants and
 * attaches an English text to each through SimpleDescription, the attribute imported from
 * Alnotor.Compact.Common. Values rise strictly from 0x00 to 0xE4 with no duplicates, but the range
 * has holes, so not every byte from 0 to 228 has a member. The underlying type is the default int,
 * and every value fits in one byte, so a code read as a byte casts straight to this enum. The
 * numbers carry the meaning, not the member names, so renumbering a member changes which code it
 * matches.
 */
using Alnotor.Compact.Common;

namespace Alnotor.Compact.Core.CashRegister.Shtrih
{
    /// <summary>
    /// Список кодов ошибок касс семейства Штрих
    /// </summary>
    public enum ShtrihError
    {
        /// <summary>
        /// OK is 0, which is also default(ShtrihError), so a field or array element of this type
        /// that was never assigned reads as OK; a real zero code and an unset value cannot be told
        /// apart by value alone.
        /// </summary>
        [SimpleDescription("There are no mistakes")]
        OK = 0x00,
        /// <summary>
        /// The first block runs without gaps from 0x01 to 0x0D, decimal 1 to 13, up to
        /// ShiftSumResultsOverflow.
        /// </summary>
        [SimpleDescription("The FP 1, FP 2 or clock drive is defective")]
        ErrorFM1FM2Clock = 0x01,
        [SimpleDescription("FP 1 is missing")]
        FM1Absent = 0x02,
        [SimpleDescription("There is no OP 2")]
        FM2Absent = 0x03,
        [SimpleDescription("Incorrect parameters in the command to access the OP")]
        FMInvalidParameter = 0x04,
        [SimpleDescription("No data requested")]
        NoRequestData = 0x05,
        [SimpleDescription("OP in data output mode")]
        FMInInputMode = 0x06,
        [SimpleDescription("Incorrect parameters in the command for this implementation of the OP")]
        FMInvalidParameterInCurrentImplementation = 0x07,
        [SimpleDescription("The command is not supported in this implementation of the OP")]
        FMUnsuportedCommand = 0x08,
        [SimpleDescription("Incorrect command length")]
        InvalidCommandLen = 0x09,
        /// <summary>
        /// Values are written in hex, so DataFormatIsNotBCD at 0x0A is decimal 10 and directly
        /// follows 0x09 with no hole between them.
        /// </summary>
        [SimpleDescription("The data format is not BCD")]
        DataFormatIsNotBCD = 0x0A,
        [SimpleDescription("The memory cell of the AF is faulty when recording the total")]
        FMMemoryCellCorrupted = 0x0B,
        [SimpleDescription("Overflow of the non-zero amount")]
        NonNullableSumOverflow = 0x0C,
        [SimpleDescription("Overflow of the sum of shift totals")]
        ShiftSumResultsOverflow = 0x0D,
        /// <summary>
        /// Codes 0x0E, 0x0F and 0x10 (decimal 14 to 16) have no member, so the second block starts
        /// at 0x11; casting 14 to ShtrihError still compiles and runs, but
        /// Enum.IsDefined(typeof(ShtrihError), 14) is false, ToString() returns "14" instead of a
        /// name, and no SimpleDescription is attached to it.
        /// </summary>
        [SimpleDescription("No license has been entered")]
        NoLicenseSeted = 0x11,
        [SimpleDescription("The factory number has already been entered")]
        HardwareNumberAlreadySeted = 0x12,
        [SimpleDescription("The current date is less than the date of the last entry in the OP")]
        CurrentDateLessThenInLastFMRecord = 0x13,
        [SimpleDescription("The field of shift totals of the FP is overflowing")]
        ShiftSumAreaOverflow = 0x14,
        /// <summary>
        /// ShiftOpened (0x15) and ShiftClosed (0x16) have texts close to
        /// UnableExecuteOperationShiftIsOpened (0x3C) and UnableExecuteOperationShiftIsClosed
        /// (0x3D), yet they are separate numbers; a check against one pair does not match the
        /// other.
        /// </summary>
        [SimpleDescription("The shift is already open")]
        ShiftOpened = 0x15,
        [SimpleDescription("The shift is not open")]
        ShiftClosed = 0x16,
        [SimpleDescription("The number of the first shift is greater than the number of the last shift")]
        FirstShiftNumberGreaterLastShiftNumber = 0x17,
        [SimpleDescription("The date of the first shift is greater than the date of the last shift")]
        FirstShiftDateGreaterLastShiftDate = 0x18,
        [SimpleDescription("There is no data in the FP")]
        NoDataInFM = 0x19,
        [SimpleDescription("The area of re-registration in the FP is crowded")]
        FMReregistrationAreaOverflow = 0x1A,
        [SimpleDescription("The factory number has not been entered")]
        HardwareNumberIsNotEntered = 0x1B,
        [SimpleDescription("There is a corrupted record in the specified range")]
        CorruptedRecordInCurrentInterval = 0x1C,
        [SimpleDescription("The last record of the shift totals is corrupted")]
        ShiftResultLastRecordCorrupted = 0x1D,
        [SimpleDescription("The record of fiscalization (re-registration of the KKM) was not found in the drive")]
        NoFiscalizationRecordInFM = 0x1E,
        [SimpleDescription("There is no register memory")]
        NoRegisterMemory = 0x1F,
        [SimpleDescription("Overflow of the money register when adding")]
        MoneyRegisterOverflow = 0x20,
        [SimpleDescription("The deductible amount is greater than the contents of the money register")]
        MoneyRegisterLessThenSubValue = 0x21,
        [SimpleDescription("Incorrect date")]
        InvalidDate = 0x22,
        [SimpleDescription("There is no activation record")]
        NoActivationRecord = 0x23,
        [SimpleDescription("The activation area is full")]
        ActivationAreaOverflow = 0x24,
        [SimpleDescription("There is no activation with the requested number")]
        NoActivationWithCurrentNumber = 0x25,
        /// <summary>
        /// The text for 0x26 joins two meanings with a slash, while the member name follows only
        /// the first; since the enum has just this one member for 0x26, code that receives it
        /// cannot tell the two cases apart from the value.
        /// </summary>
        [SimpleDescription("The amount deposited by the client is less than the amount of the check / There are 3 or more broken records of removable totals in the OP.")]
        CustomerPaymentSumLessReceiptSum = 0x26,
        [SimpleDescription("A sign of a mismatch of CS, s/n, re-registrations or activations.")]
        InequalityFlagCheckSum = 0x27,
        [SimpleDescription("The technological label is present in the drive")]
        TechMarkPresentStorage = 0x28,
        [SimpleDescription("There is no technological label in the drive, perhaps the drive is empty")]
        TechMarkAbsentInStorage = 0x29,
        [SimpleDescription("The actual capacity of the drive chip does not correspond to the current software version")]
        CurrentStorageCapacityDiffersToSoftVersion = 0x2A,
        [SimpleDescription("It is not possible to cancel the previous command")]
        UnableCancelLastCommand = 0x2B,
        [SimpleDescription("The cash register is reset (repeated cancellation is not possible)")]
        ClearedBox = 0x2C,
        [SimpleDescription("The amount of the check for the section is less than the amount of the reverse")]
        SectionReceiptSumLessStornoSum = 0x2D,
        [SimpleDescription("There is no money in the CCT for payment")]
        NoMoneyInBoxToPayout = 0x2E,
        [SimpleDescription("The factory number of the KKM in the OP RAM does not match the number in the drive")]
        HardwareNumberInRAMNotEqualToStorage = 0x2F,
        [SimpleDescription("The CCT is blocked, waiting for the tax inspector's password to be entered")]
        LoackedWaitingTaxInstectorPassword = 0x30,
        [SimpleDescription("The storage capacity signature does not match the current software version")]
        StorageCapacitySignatureNotCorrespondToSoftVersion = 0x31,
        [SimpleDescription("General quenching is required")]
        TotalClearRequire = 0x32,
        /// <summary>
        /// Parameter errors appear under several numbers: FMInvalidParameter 0x04, the
        /// implementation-specific 0x07 and 0x36, this member at 0x33 and EKLZInvalidParameter
        /// 0xA2; handling one of them does not cover the others.
        /// </summary>
        [SimpleDescription("Incorrect parameters in the command")]
        InvalidCommandParameters = 0x33,
        [SimpleDescription("No data available")]
        NoData = 0x34,
        [SimpleDescription("Incorrect parameter in these settings")]
        InvalidParametersDueCurrentSettings = 0x35,
        [SimpleDescription("Incorrect parameters in the command for this KKT implementation")]
        InvalidParametersBueCurrentImplementation = 0x36,
        /// <summary>
        /// Unsupported-command texts are likewise spread over 0x08, 0x37, 0x72, 0x73 and 0xBE, each
        /// a distinct member, so a caller that wants all of them must list all five.
        /// </summary>
        [SimpleDescription("The command is not supported in this KKT implementation.")]
        CommandUnsupportedInCurrentImplementation = 0x37,
        [SimpleDescription("ROM error")]
        ROMError = 0x38,
        [SimpleDescription("Internal error on CCT")]
        InternalError = 0x39,
        [SimpleDescription("Overflow of the accumulation of allowances in the shift")]
        ShiftTotalMarkupOverflow = 0x3A,
        [SimpleDescription("Accumulation overflow in the shift")]
        ShiftTotalSumOverflow = 0x3B,
        [SimpleDescription("The shift is open – the operation is impossible")]
        UnableExecuteOperationShiftIsOpened = 0x3C,
        [SimpleDescription("The shift is not open – the operation is impossible")]
        UnableExecuteOperationShiftIsClosed = 0x3D,
        [SimpleDescription("Accumulation overflow by sections in a shift")]
        ShiftTotalSectionOverflow = 0x3E,
        [SimpleDescription("Overflow of savings on discounts in the shift")]
        ShiftTotalDiscountOverflow = 0x3F,
        [SimpleDescription("Overflow of the discount range")]
        DiscountIntervalOverflow = 0x40,
        [SimpleDescription("Overflow of the cash payment range")]
        CashPaymentIntervalOverflow = 0x41,
        /// <summary>
        /// PaymentOverflow1, 2 and 3 sit at 0x42, 0x43 and 0x44, and their texts name payment types
        /// 2, 3 and 4, so each suffix is one less than the type; the shift members at 0x52 to 0x54
        /// carry the type number itself, e.g. ShiftTotalPayment2Overflow is 0x52.
        /// </summary>
        [SimpleDescription("Overflow of the payment range by type 2")]
        PaymentOverflow1 = 0x42,
        [SimpleDescription("Overflow of the payment range by type 3")]
        PaymentOverflow2 = 0x43,
        [SimpleDescription("Overflow of the payment range by type 4")]
        PaymentOverflow3 = 0x44,
        [SimpleDescription("The amount of all payment types is less than the total of the receipt")]
        PaymentSumLessReceiptSum = 0x45,
        /// <summary>
        /// A shortage of cash in the register also appears as NoMoneyInBoxToPayout at 0x2E; the two
        /// values differ, so each must be matched on its own.
        /// </summary>
        [SimpleDescription("There is not enough cash in the cash register")]
        NoCashInBox = 0x46,
        [SimpleDescription("Overflow of tax savings in the shift")]
        ShiftTotalTaxOverflow = 0x47,
        [SimpleDescription("Overflow of the total receipt")]
        ReceiptSumOverflow = 0x48,
        [SimpleDescription("The operation is not possible in an open receipt of this type")]
        UnableExecuteOperationInCurrentReceiptType = 0x49,
        [SimpleDescription("The receipt is open – the operation is impossible")]
        UnableExecuteOperationReceiptIsOpened = 0x4A,
        [SimpleDescription("The receipt buffer is full")]
        ReceiptBufferOverflow = 0x4B,
        [SimpleDescription("Overflow of tax turnover accumulation in a shift")]
        ShiftTotalTaxSumOverflow = 0x4C,
        [SimpleDescription("The amount deposited by non-cash payment is greater than the amount of the receipt")]
        NonCashPaymentSumGreaterReceiptSum = 0x4D,
        /// <summary>
        /// Shift24 is 0x4E, decimal 78; the 24 in its name is the hour limit from its text, not
        /// part of the value.
        /// </summary>
        [SimpleDescription("The shift has exceeded 24 hours")]
        Shift24 = 0x4E,
        [SimpleDescription("Invalid password")]
        InvalidPassword = 0x4F,
        [SimpleDescription("The results of the previous command are being printed")]
        PreviousCommandPrinting = 0x50,
        [SimpleDescription("Overflow of cash savings in the shift")]
        ShiftTotalCashOverflow = 0x51,
        [SimpleDescription("Overflow of savings by type of payment 2 per shift")]
        ShiftTotalPayment2Overflow = 0x52,
        [SimpleDescription("Overflow of savings by type of payment 3 per shift")]
        ShiftTotalPayment3Overflow = 0x53,
        [SimpleDescription("Overflow of savings by type of payment 4 per shift")]
        ShiftTotalPayment4Overflow = 0x54,
        [SimpleDescription("The receipt is closed – the operation is impossible")]
        UnableExecuteOperationReceiptIsClosed = 0x55,
        [SimpleDescription("There is no document to repeat")]
        NoDocumentToReply = 0x56,
        [SimpleDescription("ECCLES: the number of closed shifts does not match the FP")]
        EKLSShiftCountDiffersFromFM = 0x57,
        [SimpleDescription("Waiting for the print continuation command")]
        WaitingContinuePrintingCommand = 0x58,
        [SimpleDescription("The document was opened by another operator")]
        DocumentIsOpenedByAnotherUser = 0x59,
        [SimpleDescription("The discount exceeds the savings in the receipt")]
        DiscountGreaterReceiptSum = 0x5A,
        [SimpleDescription("Overflow of the allowance range")]
        MarkupIntervalOverflow = 0x5B,
        /// <summary>
        /// Supply texts are spread over 0x5C here, 0x6A, 0x75 and 0xC2, so no single member stands
        /// for every power-related code.
        /// </summary>
        [SimpleDescription("The voltage is lowered to 24V")]
        Voltage24Reduced = 0x5C,
        [SimpleDescription("The table is not defined")]
        TableIsUndefined = 0x5D,
        [SimpleDescription("Invalid operation")]
        InvalidOperation = 0x5E,
        [SimpleDescription("Negative check result")]
        NegativeReceiptSum = 0x5F,
        [SimpleDescription("Overflow during multiplication")]
        MultiplicationOverflow = 0x60,
        [SimpleDescription("Price range overflow")]
        PriceIntervalOverflow = 0x61,
        [SimpleDescription("Overflow of the quantity range")]
        QuantityIntervalOverflow = 0x62,
        [SimpleDescription("Department range overflow")]
        SectionIntervalOverflow = 0x63,
        [SimpleDescription("There is no AF")]
        FMAbsent = 0x64,
        [SimpleDescription("There is not enough money in the section")]
        NoMoneyInSection = 0x65,
        [SimpleDescription("Overflow of money in the section")]
        SectionMoneyOveflow = 0x66,
        [SimpleDescription("Communication error with the OP")]
        FMConnectionError = 0x67,
        [SimpleDescription("There is not enough money for tax turnover")]
        TaxTrunNoMoney = 0x68,
        [SimpleDescription("Overflow of money on tax turnover")]
        TaxTrunMoneyOverflow = 0x69,
        [SimpleDescription("Power error at the time of the I2C response")]
        PowerErrorWhileI2CAnswer = 0x6A,
        /// <summary>
        /// Printer-related texts appear at 0x6B, 0x6C, 0x71, 0x76, 0x77, 0xC8 and 0xC9, not in one
        /// contiguous run, so range checks cannot pick them out.
        /// </summary>
        [SimpleDescription("There is no receipt tape")]
        NoPaper = 0x6B,
        [SimpleDescription("There is no control tape")]
        NoCT = 0x6C,
        [SimpleDescription("There is not enough money for tax")]
        NoMoneyByTax = 0x6D,
        [SimpleDescription("Overflowing of tax money")]
        MoneyByTaxOverflow = 0x6E,
        [SimpleDescription("Overflow on payment in a shift")]
        ShiftPayoutOverflow = 0x6F,
        [SimpleDescription("OP Overflow")]
        FMOverflow = 0x70,
        [SimpleDescription("The cutoff error")]
        CutterError = 0x71,
        [SimpleDescription("The command is not supported in this sub-mode")]
        CommandUnsupportedInSubMode = 0x72,
        [SimpleDescription("The command is not supported in this mode")]
        CommandUnsupportedInMode = 0x73,
        [SimpleDescription("RAM error")]
        RAMError = 0x74,
        [SimpleDescription("Power error")]
        PowerError = 0x75,
        [SimpleDescription("Printer error: no pulses from the tachogenerator")]
        PrinterErrorGenerator = 0x76,
        [SimpleDescription("Printer error: no signal from sensors")]
        PrinterErrorNoSensorSignal = 0x77,
        [SimpleDescription("Software Replacement")]
        SoftUpdate = 0x78,
        [SimpleDescription("FP Replacement")]
        FMUpdate = 0x79,
        [SimpleDescription("The field is not editable")]
        FieldIsReadonly = 0x7A,
        [SimpleDescription("Hardware error")]
        HardwareError = 0x7B,
        [SimpleDescription("The date does not match")]
        DateDoesNotMatch = 0x7C,
        [SimpleDescription("Invalid date format")]
        DateInvalidFormat = 0x7D,
        [SimpleDescription("Invalid value in the length field")]
        InvalidValueInLengthField = 0x7E,
        [SimpleDescription("Overflow of the check total range")]
        ReceiptSumIntervalOverflow = 0x7F,
        /// <summary>
        /// 0x80 to 0x83 each give a cause for a link failure in their texts, while
        /// FMConnectionError at 0x67 gives none; code that handles only 0x67 will not see these
        /// four.
        /// </summary>
        [SimpleDescription("Communication error with the AF (I2C timeout with the controller exceeded)")]
        FMConnectionErrorI2CTimeout = 0x80,
        [SimpleDescription("Communication error with the AF (the controller is missing!? (received NAK over I2C) or received an incomplete frame from the UART controller)")]
        FMConnectionErrorI2CNAK = 0x81,
        [SimpleDescription("Communication error with the AF (incorrect data format in the I2C frame)")]
        FMConnectionErrorI2CInvalidDataFormat = 0x82,
        [SimpleDescription("Communication error with the AF (invalid checksum of the transmitted frame over I2C)")]
        FMConnectionErrorI2CCRCError = 0x83,
        [SimpleDescription("Cash overflow")]
        CashOverflow = 0x84,
        [SimpleDescription("Overflow of sales in the shift")]
        ShiftSellOverflow = 0x85,
        [SimpleDescription("Overflow on shift purchases")]
        ShiftBuyOverflow = 0x86,
        [SimpleDescription("Overflow on sales returns in the shift")]
        ShiftRefundSellOverflow = 0x87,
        [SimpleDescription("Overflow on refunds of purchases in the shift")]
        ShiftRefundBuyOverflow = 0x88,
        [SimpleDescription("Overflow by making changes in the shift")]
        ShiftDepositOverflow = 0x89,
        [SimpleDescription("Overflow due to surcharges in the receipt")]
        ShiftMarkupOverflow = 0x8A,
        [SimpleDescription("Overflow on discounts in the receipt")]
        ShiftDiscountOverflow = 0x8B,
        [SimpleDescription("The negative result of the surcharge in the receipt")]
        NegativeMarkupReceiptResult = 0x8C,
        [SimpleDescription("The negative result of the discount in the receipt")]
        NegativeDiscountReceiptResult = 0x8D,
        [SimpleDescription("Zero total of the receipt")]
        ZeroRecieptSum = 0x8E,
        [SimpleDescription("The cash register is not fiscalized")]
        NotFiscalized = 0x8F,
        [SimpleDescription("The field exceeds the size set in the settings")]
        FieldValueGraterThenInSettings = 0x90,
        [SimpleDescription("Going beyond the border of the print field with these font settings")]
        PrintingFieldOverflow = 0x91,
        [SimpleDescription("Overlaying fields")]
        FieldsIntersection = 0x92,
        /// <summary>
        /// RAMRestoreOK is 0x93, not zero, so a test that compares only against OK treats this
        /// value as a non-OK result despite its text.
        /// </summary>
        [SimpleDescription("The RAM recovery was successful")]
        RAMRestoreOK = 0x93,
        [SimpleDescription("The limit of transactions in the receipt has been reached")]
        ReceiptOperatonCountExceeded = 0x94,
        [SimpleDescription("Unknown ECCLES error")]
        EKLZUnknownError = 0x95,
        /// <summary>
        /// ExecuteZReport at 0x96, decimal 150, closes the run that started at 0x11; 0x97 to 0x9A,
        /// decimal 151 to 154, have no member.
        /// </summary>
        [SimpleDescription("Perform a daily report with cancellation")]
        ExecuteZReport = 0x96,
        [SimpleDescription("Incorrect action")]
        IncorrectAction = 0x9B,
        [SimpleDescription("The product was not found by code in the product database")]
        WareNotFound = 0x9C,
        [SimpleDescription("Incorrect data in the product record in the product database")]
        InvalidDataInWareRecord = 0x9D,
        [SimpleDescription("Invalid file size of the database or product registers")]
        InvalidSizeOfFileBaseOrWareRegister = 0x9E,
        /// <summary>
        /// 0x9F, decimal 159, has no member, so this block starts at 0xA0 and runs without gaps to
        /// 0xAA.
        /// </summary>
        [SimpleDescription("Communication error with ECCLES")]
        EKLZConnectionError = 0xA0,
        [SimpleDescription("ECCLES is missing")]
        EKLZAnsent = 0xA1,
        [SimpleDescription("ECCLES: Incorrect format or command parameter")]
        EKLZInvalidParameter = 0xA2,
        [SimpleDescription("Incorrect ECL status")]
        EKLZInvalidState = 0xA3,
        [SimpleDescription("ECCLES accident")]
        EKLZCorruption = 0xA4,
        [SimpleDescription("The accident of the COP as part of the ECLS")]
        EKLCCheckSumCorruption = 0xA5,
        [SimpleDescription("The ECCLES time resource has been exhausted")]
        EKLZTLE = 0xA6,
        [SimpleDescription("ECCLES is full")]
        EKLZOverflow = 0xA7,
        [SimpleDescription("ECCLES: Incorrect date and time")]
        EKLZInvalidDateTime = 0xA8,
        [SimpleDescription("ECCLES: No data requested")]
        EKLZNoRequestedData = 0xA9,
        [SimpleDescription("ECLS overflow (negative document result)")]
        EKLZOverflowNegativeDocuemntSum = 0xAA,
        /// <summary>
        /// 0xAB to 0xAE, decimal 171 to 174, have no member; the run resumes here at 0xAF and goes
        /// on to 0xB2.
        /// </summary>
        [SimpleDescription("Incorrect values of the received data from ECLS")]
        EKLZInvalidDataReceived = 0xAF,
        [SimpleDescription("ECCLES: Overflow in the quantity parameter")]
        EKLZQuantityOverflow = 0xB0,
        [SimpleDescription("ECCLES: Overflow in the sum parameter")]
        EKLZSumOverflow = 0xB1,
        [SimpleDescription("ECCLES: Already activated")]
        EKLZAlreadyActivated = 0xB2,
        /// <summary>
        /// 0xB3, decimal 179, has no member; from 0xB4 the values run without gaps to 0xD1.
        /// </summary>
        [SimpleDescription("The found record of fiscalization (registration of KKM) is damaged")]
        FiscalizationCorrupted = 0xB4,
        [SimpleDescription("The record of the KKM factory number is damaged")]
        HardwareNumberCorrupted = 0xB5,
        [SimpleDescription("The ECCLES activation record found is corrupted")]
        EKLZActivationCorrupted = 0xB6,
        [SimpleDescription("Records of removable totals were not found in the drive")]
        ShiftSumsAreAbsentInStorage = 0xB7,
        [SimpleDescription("The last record of the shift totals is not recorded")]
        LastRecordShiftSumNotWrited = 0xB8,
        [SimpleDescription("The signature of the data structure version in the drive does not match the current software version")]
        DataStructureSignatureVersionNotCorrespondToSoftVersion = 0xB9,
        [SimpleDescription("The drive structure is damaged")]
        StorageStructureCorruption = 0xBA,
        [SimpleDescription("The current date+time is less than the date+time of the last ECCLES activation record")]
        CurrentDateTimeLessEKLZDateTime = 0xBB,
        [SimpleDescription("The current date+time is less than the date+time of the last fiscalization record (KKM re-registration)")]
        CurrentDateTimeLessLastFiscalizationRecord = 0xBC,
        [SimpleDescription("The current date is less than the date of the last record of the shift total")]
        CurrentDateLessLastShiftSumRecord = 0xBD,
        [SimpleDescription("The command is not supported in its current state")]
        CommandUnsupportedInCurrentState = 0xBE,
        [SimpleDescription("Initialization of the drive is not possible")]
        UnableInitStorage = 0xBF,
        [SimpleDescription("Date and time control (confirm the date and time)")]
        CheckDatetime = 0xC0,
        [SimpleDescription("ECCLES: the daily report with cancellation cannot be interrupted")]
        EKLZCannotStopZReport = 0xC1,
        [SimpleDescription("Excess voltage in the power supply")]
        PowerSupplyVoltageOverflow = 0xC2,
        [SimpleDescription("The discrepancy between the results of the check and the ECCLES")]
        ReceiptSummDiffersFromEKLZReceiptSum = 0xC3,
        [SimpleDescription("Mismatch of shift numbers")]
        ShiftNumbersDiffers = 0xC4,
        [SimpleDescription("The buffer of the backing document is empty")]
        BedDocumentBufferIsEmpty = 0xC5,
        [SimpleDescription("There is no supporting document")]
        BedDocuemntIsAbsent = 0xC6,
        [SimpleDescription("The field is not editable in this mode")]
        FieldIsReadOnlyInCurrentState = 0xC7,
        [SimpleDescription("There is no connection to the printer or there are no pulses from the sensor")]
        PrinterConnectionErrorNoImpulse = 0xC8,
        [SimpleDescription("Overheating of the print head")]
        PrinterHeadOverheat = 0xC9,
        [SimpleDescription("Temperature outside the operating conditions")]
        TemperatureOverflow = 0xCA,
        [SimpleDescription("Incorrect receipt summary")]
        InvalidReceiptSubSum = 0xCB,
        [SimpleDescription("The shift at ECCLES is already closed")]
        EKLZShiftAlreadyClosed = 0xCC,
        /// <summary>
        /// The 10H in this text is a command number written in hex, 0x10 or decimal 16; it is not a
        /// member of this enum, and 0x10 has no member here.
        /// </summary>
        [SimpleDescription("Contact the CTO: the ECCLES archive integrity test failed, the ECCLES error code can be requested with the command 10H")]
        ContactCTO = 0xCD,
        [SimpleDescription("The limit of the minimum free amount of RAM or ROM per KKM has been exhausted")]
        FreeRAMOrROWExceeded = 0xCE,
        [SimpleDescription("Incorrect date (Has the clock been reset? Set the date!)")]
        InvalidDateSetDate = 0xCF,
        [SimpleDescription("The report on the control tape has not been printed!")]
        CTReportHasNotPrinted = 0xD0,
        [SimpleDescription("There is no data in the buffer")]
        NoDataInBuffer = 0xD1,
        /// <summary>
        /// 0xD2 to 0xD4, decimal 210 to 212, have no member, so this value stands alone between
        /// 0xD1 and 0xE0; ERRxx is kept in the text as written.
        /// </summary>
        [SimpleDescription("Critical error loading ERRxx")]
        CriticalErrorWhileUploading = 0xD5,
        /// <summary>
        /// 0xD6 to 0xDF, decimal 214 to 223, have no member; the last block runs from 0xE0 to 0xE4,
        /// and 0xE4, decimal 228, is the highest value, so any byte from 229 to 255 also has no
        /// member.
        /// </summary>
        [SimpleDescription("Communication error with the bill acceptor")]
        BillAcceptorConnectionError = 0xE0,
        [SimpleDescription("The bill acceptor is busy")]
        BillAcceptorBusy = 0xE1,
        [SimpleDescription("The total of the receipt does not correspond to the total of the bill acceptor")]
        ReceiptSumDiffersFormBillAcceptorSum = 0xE2,
        [SimpleDescription("Bill acceptor error")]
        BillAcceptorError = 0xE3,
        [SimpleDescription("The result of the bill acceptor is not zero")]
        BillAcceptorResultNotNull = 0xE4,
    }
}
