/*
 * Defines three settings-only actions derived from Action: one for opening a shift, one for a
 * single register operation with its receipt, payment, agent and printing details, and one for a
 * date-range report. None of them holds logic beyond constructors. Every property is a get/set
 * over a private field, and the defaults come from field initializers. The component-model
 * attributes name their editor and converter types by assembly-qualified string, so those design
 * types are resolved only when a designer or property grid asks for them, and this assembly needs
 * no compile-time reference to them. Most values, including counts, sums and dates, are kept as
 * strings exactly as set.
 */
using MultiLang;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Holds the settings for the shift-opening step: one flag, three error references and the two
    /// register strings. The class is internal, so only this assembly can create it, and
    /// ComVisible(false) keeps the type hidden from COM. Its display-group arguments are the same
    /// as those on the other two classes in this file.
    /// </summary>
    [ml_DisplayTypeName("BMG4uA-842", "POS: shift opening"), ml_DisplayGroup("BMG4ow-839", "POS")]
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class CROpenShiftAction : Action
    {
        /// <summary>
        /// Stored as a plain bool that defaults to false. The BooleanTypeConverter is named only by
        /// string and is tied to how the value is converted for editing at design time; the stored
        /// field stays a bool.
        /// </summary>
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool AutoOpenShift { get { return autoOpenShift; } set { autoOpenShift = value; } }
        /// <summary>
        /// The Error* strings are chosen through the action-reference editor and converter. The
        /// class stores each one as plain text that starts as an empty string, so an unset
        /// reference reads as "" rather than null.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorDirection { get { return errorDirection; } set { errorDirection = value; } }
        /// <summary>
        /// Same pattern as ErrorDirection: any text is accepted, null included, and no check is
        /// made that it refers to anything.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorCRNotSelected { get { return errorCRNotSelected; } set { errorCRNotSelected = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorCRSettingsNotSelected { get { return errorCRSettingsNotSelected; } set { errorCRSettingsNotSelected = value; } }

        /// <summary>
        /// Register and RegisterSettings use the generic string editor. Like the error strings,
        /// they start as "" and accept any text without validation.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Register { get { return register; } set { register = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string RegisterSettings { get { return registerSettings; } set { registerSettings = value; } }
        private bool autoOpenShift;
        private string errorDirection = "";
        private string errorCRNotSelected = "";
        private string errorCRSettingsNotSelected = "";
        private string register = "";
        private string registerSettings = "";

        /// <summary>
        /// Only calls Action's parameterless constructor, as an implicit constructor would.
        /// Instance field initializers run before the base constructor call, so every string here
        /// is already "" while Action's constructor executes.
        /// </summary>
        public CROpenShiftAction() : base() { }
    }

    /// <summary>
    /// Carries every setting of one register operation: the item line (code, text, quantity, price,
    /// tax rate, section), payment sums, agent and bank-agent details, slip and template printing,
    /// correction-receipt data, and receipt header, footer and client fields. Unlike the two
    /// internal classes in this file, it is public. Apart from OperationType and CloseCheck, every
    /// setting is a string, so numbers and dates reach this object as text and stay unparsed here.
    /// </summary>
    [ml_DisplayTypeName("BMG4oQ-838", "POS: operation"), ml_DisplayGroup("BMG4ow-839", "POS")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CRAction : Action
    {
        /// <summary>
        /// The backing field has no initializer, so WareCode is null until it is first set.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string WareCode
        {
            get { return _wareCode; }
            set
            {
                // String != compares content, not references. Setting an equal string therefore
                // leaves the old instance in place, and the stored text after any set always
                // equals what was passed.
                if (_wareCode != value)
                {
                    _wareCode = value;                 
                }
            }
        }
        /// <summary>
        /// TextAfterOpenCheck, ActionData, DocumentNumber and ReceiptData have no initializer and
        /// read null until set. OperationText and the other operation strings start as "".
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string TextAfterOpenCheck { get { return _textAfterOpenCheck; } set { _textAfterOpenCheck = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ActionData { get { return actionData; } set { actionData = value; } }
        /// <summary>
        /// This is the only enum-typed setting. It defaults to CROperationType.Sale, so a freshly
        /// created action is a sale unless it is changed.
        /// </summary>
        public CROperationType OperationType { get { return operationType; } set { operationType = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string OperationText { get { return operationText; } set { operationText = value; } }
        /// <summary>
        /// Quantity, price and tax rate are kept as free text. A quantity typed as "1.5" stays the
        /// string "1.5", and nothing here checks that it is a number.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string OperationQuantity { get { return operationQuantity; } set { operationQuantity = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string OperationTaxRate { get { return _operationTaxRate; } set { _operationTaxRate = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string DocumentNumber { get { return documentNumber; } set { documentNumber = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ReceiptData { get { return receiptData; } set { receiptData = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string OperationDoNotPrint { get { return _operationDoNotPrint; } set { _operationDoNotPrint = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string OperationBuyerNotifyAddress { get { return _operationBuyerNotifyAddress; } set { _operationBuyerNotifyAddress = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string OperationPrice { get { return operationPrice; } set { operationPrice = value; } }                
        /// <summary>
        /// OperationSection defaults to the string "0" rather than "", so an untouched action
        /// carries section "0".
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string OperationSection { get { return operationSection; } set { operationSection = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string CashIn { get { return cashIn; } set { cashIn = value; } }
        /// <summary>
        /// CloseCheck defaults to false. CloseCheckText and PlaceOfPayment start as empty strings.
        /// </summary>
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool CloseCheck { get { return closeCheck; } set { closeCheck = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string CloseCheckText { get { return closeCheckText; } set { closeCheckText = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PlaceOfPayment { get { return placeOfPayment; } set { placeOfPayment = value; } }
        /// <summary>
        /// This class has four error references: the three it shares with the other two classes
        /// plus ErrorCashDirection. All four default to "".
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorDirection { get { return errorDirection; } set { errorDirection = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorCashDirection { get { return errorCashDirection; } set { errorCashDirection = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorCRNotSelected { get { return errorCRNotSelected; } set { errorCRNotSelected = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorCRSettingsNotSelected { get { return errorCRSettingsNotSelected; } set { errorCRSettingsNotSelected = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Register { get { return register; } set { register = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string RegisterSettings { get { return registerSettings; } set { registerSettings = value; } }
        /// <summary>
        /// The backing field is also called value, so the setter must write this.value. In a setter
        /// a bare value is the implicit parameter, and assigning to it would leave the field
        /// untouched. A getter has no such parameter, so there value means the field.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Value { get { return value; } set { this.value = value; } }
        /// <summary>
        /// PositionSum and PositionDiscount start as null. PositionType, PositionPaymentType and
        /// the three sum fields below start as string.Empty.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PositionSum { get { return _positionSum; } set { _positionSum = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PositionDiscount { get { return _positionDiscount; } set { _positionDiscount = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PositionType
        {
            get { return _positionType; }
            // This setter assigns without the equality guard used by the properties further down.
            // The stored text ends up the same either way.
            set
            {
                _positionType = value;
                                
            }
        }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PositionPaymentType
        {
            get { return _positionPaymentType; }
            set
            {
                _positionPaymentType = value;
                          
            }
        }
        /// <summary>
        /// PrepaymentSum, CreditSum and AnotherSum default to string.Empty, so an unset sum reads
        /// as "" rather than null.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PrepaymentSum { get { return _prepaymentSum; } set { _prepaymentSum = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string CreditSum { get { return _creditSum; } set { _creditSum = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string AnotherSum { get { return _anotherSum; } set { _anotherSum = value; } }
        /// <summary>
        /// The Pay* agent and bank-agent settings (fees, phones, INN, names, operator address) are
        /// plain strings with no initializer. Each reads null until set, and nothing here checks
        /// its format or length.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PayAgentFee { get { return _payAgentFee; } set { _payAgentFee = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PayAgentPhone { get { return _payAgentPhone; } set { _payAgentPhone = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PaySubAgentPhone { get { return _paySubAgentPhone; } set { _paySubAgentPhone = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PayRecvOperatorPhone { get { return _payRecvOperatorPhone; } set { _payRecvOperatorPhone = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PayBankAgentFee { get { return _payBankAgentFee; } set { _payBankAgentFee = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PayBankAgentTransmitOperatorINN { get { return _payBankAgentTransmitOperatorINN; } set { _payBankAgentTransmitOperatorINN = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PayBankAgentTransmitOperatorName { get { return _payBankAgentTransmitOperatorName; } set { _payBankAgentTransmitOperatorName = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PayBankAgentOperationName { get { return _payBankAgentOperationName; } set { _payBankAgentOperationName = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PayBankSubAgentOperationName { get { return _payBankSubAgentOperationName; } set { _payBankSubAgentOperationName = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PayBankAgentPhone { get { return _payBankAgentPhone; } set { _payBankAgentPhone = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PayBankSubAgentPhone { get { return _payBankSubAgentPhone; } set { _payBankSubAgentPhone = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PayBankAgentTransmitOperatorPhone { get { return _payBankAgentTransmitOperatorPhone; } set { _payBankAgentTransmitOperatorPhone = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PayBankAgentTransmitOperatorAddress { get { return _payBankAgentTransmitOperatorAddress; } set { _payBankAgentTransmitOperatorAddress = value; } }

        /// <summary>
        /// Uses expression-bodied accessors, which behave the same as the block-bodied ones around
        /// it. The field also starts as null.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ElectronicMoney { get => electronicMoney; set => electronicMoney = value; }
        /// <summary>
        /// The list-item attribute names PrintSlipType, and the default in _printSlip is a member
        /// of that enum turned into its name with ToString. The property therefore stores the
        /// enum's name as text, not the enum value.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [Alnotor.Common.StringEditorListItemProvider(typeof(PrintSlipType)), System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.StringLocalConverter, Alnotor.ZalvaVik.Design")]
        public string PrintSlip { get { return _printSlip; } set { _printSlip = value; } }
        /// <summary>
        /// PrintSlipCount defaults to "2" and PrintTemplateCount to "1". Both are text, so a count
        /// arrives as, for example, the string "2" and is not parsed here.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PrintSlipCount { get { return _printSlipCount; } set { _printSlipCount = value; } }
        /// <summary>
        /// PrintTemplateName has no initializer and reads null until set.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PrintTemplateName { get { return printTemplateName; } set { printTemplateName = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PrintTemplateCount { get { return _printTemplateCount; } set { _printTemplateCount = value; } }
        /// <summary>
        /// CorrectionReceiptName and the two source-document fields below have no initializer, so
        /// all three are null on a new action.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string CorrectionReceiptName { get { return _correctionReceiptName; } set { _correctionReceiptName = value; } }

        /// <summary>
        /// Дата документа основания для чека коррекции
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string CorrectionReceiptSourceDocDate { get { return _correctionReceiptSourceDocDate; } set { _correctionReceiptSourceDocDate = value; } }

        /// <summary>
        /// Номер документа основания для чека коррекции
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string CorrectionReceiptSourceDocNumber { get { return _correctionReceiptSourceDocNumber; } set { _correctionReceiptSourceDocNumber = value; } }
        /// <summary>
        /// Works like PrintSlip: the list-item attribute names CRCorrectionType, and the default is
        /// CRCorrectionType.Own turned into its name with ToString.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [Alnotor.Common.StringEditorListItemProvider(typeof(CRCorrectionType)), System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.StringLocalConverter, Alnotor.ZalvaVik.Design")]
        public string CorrectionReceiptType { get { return _correctionReceiptType; } set { _correctionReceiptType = value; } }
        /// <summary>
        /// HeaderText through WareDeclarationNumber share one pattern: the setter writes only when
        /// the new text differs by content, and each backing field starts as null.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string HeaderText
        {
            get { return _headerText; }
            set
            {
                if (_headerText != value)
                {
                    _headerText = value;
                }
            }
        }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string FooterText
        {
            get { return _footerText; }
            set
            {
                if (_footerText != value)
                {
                    _footerText = value;
                }
            }
        }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ClientName
        {
            get { return _clientName; }
            set
            {
                if (_clientName != value)
                {
                    _clientName = value;
                }
            }
        }
        /// <summary>
        /// ClientINN is held as a string, so leading zeros in a value such as "0012345678" are
        /// kept. No digit or length check is made.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ClientINN
        {
            get { return _clientINN; }
            set
            {
                if (_clientINN != value)
                {
                    _clientINN = value;
                }
            }
        }
        /// <summary>
        /// Same guarded pattern as ClientName; the value is any text and null until set.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string WareMadeIn
        {
            get { return _wareMadeIn; }
            set
            {
                if (_wareMadeIn != value)
                {
                    _wareMadeIn = value;
                }
            }
        }
        /// <summary>
        /// ExciseSum is text like the other sums, but it starts as null rather than string.Empty.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ExciseSum
        {
            get { return _exciseSum; }
            set
            {
                if (_exciseSum != value)
                {
                    _exciseSum = value;
                }
            }
        }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string WareDeclarationNumber
        {
            get { return _wareDeclarationNumber; }
            set
            {
                if (_wareDeclarationNumber != value)
                {
                    _wareDeclarationNumber = value;
                }
            }
        }                

        /// <summary>
        /// Backing fields without an initializer start as null; those with one start as the text
        /// shown. An untouched action therefore holds both null and "" for settings that were never
        /// set.
        /// </summary>
        private string _wareCode;
        private string _textAfterOpenCheck;
        private string actionData;
        private string _operationTaxRate;
        private CROperationType operationType = CROperationType.Sale;
        private string operationText = "";
        private string operationQuantity = "";
        private string _operationDoNotPrint = "";
        private string _operationBuyerNotifyAddress = "";
        private string operationPrice = "";
        private string documentNumber;
        private string receiptData;
        private string operationSection = "0";
        private string cashIn;
        private bool closeCheck = false;
        private string closeCheckText = "";
        private string placeOfPayment = "";
        private string errorDirection = "";
        private string errorCashDirection = "";
        private string errorCRNotSelected = "";
        private string errorCRSettingsNotSelected = "";
        private string register = "";
        private string registerSettings = "";
        /// <summary>
        /// This field is named value, which is why the Value setter has to write this.value.
        /// </summary>
        private string value = "";
        private string _positionSum;
        private string _positionDiscount;
        private string _positionType = string.Empty;
        private string _positionPaymentType = string.Empty;
        private string _prepaymentSum = string.Empty;
        private string _creditSum = string.Empty;
        private string _anotherSum = string.Empty;
        private string _payAgentFee;
        private string _payAgentPhone;
        private string _paySubAgentPhone;
        private string _payRecvOperatorPhone;
        private string _payBankAgentFee;
        private string _payBankAgentTransmitOperatorINN;
        private string _payBankAgentTransmitOperatorName;
        private string _payBankAgentOperationName;
        private string _payBankSubAgentOperationName;
        private string _payBankAgentPhone;
        private string _payBankSubAgentPhone;
        private string _payBankAgentTransmitOperatorPhone;
        private string _payBankAgentTransmitOperatorAddress;
        private string electronicMoney;
        private string printTemplateName;
        /// <summary>
        /// Calls only Action's parameterless constructor. All field initializers, including those
        /// declared after this constructor, run before the base call, so defaults such as
        /// _printSlip and _printSlipCount are set wherever they appear in the class.
        /// </summary>
        public CRAction() : base() { }
        /// <summary>
        /// Holds the name text of PrintSlipType.PrintAfterRegister produced by ToString, matching
        /// the string form the PrintSlip property works with.
        /// </summary>
        string _printSlip = PrintSlipType.PrintAfterRegister.ToString();
        /// <summary>
        /// Both counts are stored as text, here "2" slips and "1" template copy by default.
        /// </summary>
        string _printSlipCount = "2";
        string _printTemplateCount = "1";
        string _correctionReceiptName;
        string _correctionReceiptSourceDocDate;
        string _correctionReceiptSourceDocNumber;
        string _headerText;
        string _footerText;
        string _clientName;
        string _clientINN;
        string _wareMadeIn;
        string _exciseSum;
        string _wareDeclarationNumber;

        /// <summary>
        /// The default correction type is the name text of CRCorrectionType.Own, in the same string
        /// form as the PrintSlip default.
        /// </summary>
        string _correctionReceiptType = CRCorrectionType.Own.ToString();
    }

    /// <summary>
    /// Holds the settings for a report over a date range: the usual three error references and two
    /// register strings, two flags and two dates. It is internal and hidden from COM, like the
    /// shift-opening class.
    /// </summary>
    [ml_DisplayTypeName("BMG4vg-843", "POS printing: report by dates"), ml_DisplayGroup("BMG4ow-839", "POS")]
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class CRPrintByDate : Action
    {
        /// <summary>
        /// The error references default to "" and are chosen through the action-reference editor,
        /// as in the other two classes.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorDirection { get { return errorDirection; } set { errorDirection = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorCRNotSelected { get { return errorCRNotSelected; } set { errorCRNotSelected = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorCRSettingsNotSelected { get { return errorCRSettingsNotSelected; } set { errorCRSettingsNotSelected = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Register { get { return register; } set { register = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string RegisterSettings { get { return registerSettings; } set { registerSettings = value; } }
        /// <summary>
        /// FullReport and BySectionOrShift are plain bools that default to false.
        /// </summary>
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool FullReport { get { return fullReport; } set { fullReport = value; } }
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool BySectionOrShift { get { return bySectionOrShift; } set { bySectionOrShift = value; } }
        /// <summary>
        /// DateFrom and DateTo are free text with no initializer, so both are null until set. No
        /// date format is checked here, and no order between the two dates is enforced.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string DateFrom { get { return dateFrom; } set { dateFrom = value; } }
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string DateTo { get { return dateTo; } set { dateTo = value; } }
        /// <summary>
        /// The error and register strings below start as "", like those of the shift-opening class.
        /// The two dates and two flags keep the language defaults of null and false.
        /// </summary>
        private bool fullReport;
        private bool bySectionOrShift;
        private string dateFrom;
        private string dateTo;
        private string errorDirection = "";
        private string errorCRNotSelected = "";
        private string errorCRSettingsNotSelected = "";
        private string register = "";
        private string registerSettings = "";
        /// <summary>
        /// Only calls Action's parameterless constructor, after the field initializers above have
        /// already set their defaults.
        /// </summary>
        public CRPrintByDate() : base() { }
    }
}
