/*
 * Holds the settings for one cash-register operation as a COM-visible Action. The settings cover
 * the operation kind, the item line (text, quantity, price, tax, sum, discount), the payment
 * split, agent and bank-agent details, slip and template printing, correction-receipt data,
 * receipt header and footer, buyer and ware data, and the target register. Every member is a plain
 * property over a private field, with no validation, conversion or links between members. Callers
 * may set them in any order, and each value reads back exactly as stored. Every property except
 * OperationType (an enum) and CloseCheck (a bool) is a string, and the class itself neither parses
 * nor runs anything.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>Провести операцию на кассе.</summary>
	/// <group>Торговля</group>
	[Guid("80E79ED4-75E3-4629-AC82-1127584AC667")]
	[ProgId("Alnotor.Warehouse.CRAction")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class CRAction : Action
	{



		/// <summary>
		/// Null until assigned, as is every field here that has no initializer.
		/// </summary>
		public string TextAfterOpenCheck
		{
			get { return _textAfterOpenCheck; }
			set { _textAfterOpenCheck = value; }
		}
		private string _textAfterOpenCheck;
		
		public string ActionData
		{
			get { return actionData; }
			set { actionData = value; }
		}
		private string actionData;

		/// <summary>
		/// The field has no initializer, so an unset operation type reads as the enum's zero value.
		/// </summary>
		public CROperationType OperationType
		{
			get { return operationType; }
			set { operationType = value; }
		}
		private CROperationType operationType;
		
		public string OperationText
		{
			get { return operationText; }
			set { operationText = value; }
		}
		private string operationText;

		/// <summary>
		/// Quantity and price are kept as raw text. A value such as "1,5" or "1.5" is stored
		/// unchanged, and its reading, separator included, is left to whoever consumes it.
		/// </summary>
		public string OperationQuantity
		{
			get { return operationQuantity; }
			set { operationQuantity = value; }
		}
		private string operationQuantity;

		public string OperationPrice
		{
			get { return operationPrice; }
			set { operationPrice = value; }
		}


		private string operationPrice;

		/// <summary>
		/// The Editor attribute names the designer's string editor by assembly-qualified type name.
		/// The design-time assembly is looked up only when the property is edited, so this class
		/// needs no compile-time reference to it.
		/// </summary>
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string OperationTaxRate
		{
			get { return _operationTaxRate; }
			set { _operationTaxRate = value; }
		}

		/// <summary>
		/// Starts as an empty string rather than null, so it can be read without a null check; the
		/// same holds for the next two fields.
		/// </summary>
		private string _operationTaxRate = "";

		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string OperationDoNotPrint
		{
			get { return _operationDoNotPrint; }
			set { _operationDoNotPrint = value; }
		}

		private string _operationDoNotPrint = "";

		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string OperationBuyerNotifyAddress
		{
			get { return _operationBuyerNotifyAddress; }
			set { _operationBuyerNotifyAddress = value; }
		}

		private string _operationBuyerNotifyAddress = "";


		public string OperationSection
		{
			get { return operationSection; }
			set { operationSection = value; }
		}
		private string operationSection;

		/// <summary>
		/// DebuggerStepThrough makes the debugger step over these accessors instead of into them;
		/// run-time behaviour is unchanged.
		/// </summary>
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof (UITypeEditor))]
		public string DocumentNumber
		{
			[DebuggerStepThrough]
			get { return documentNumber; }
			[DebuggerStepThrough]
			set { documentNumber = value; }
		}
		private string documentNumber;
		
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ReceiptData
		{
			get { return receiptData; }
			set { receiptData = value; }
		}
		private string receiptData;
		
		public string CashIn
		{
			get { return cashIn; }
			set { cashIn = value; }
		}
		private string cashIn;
		
		/// <summary>
		/// Defaults to false. CloseCheckText is a separate field and is not tied to this flag here.
		/// </summary>
		public bool CloseCheck
		{
			get { return closeCheck; }
			set { closeCheck = value; }
		}
		private bool closeCheck;
		public string CloseCheckText
		{
			get
			{
				return closeCheckText;
			}
			set
			{
				closeCheckText = value;
			}
		}
		private string closeCheckText;
		
		public string PlaceOfPayment
		{
			get { return placeOfPayment; }
			set { placeOfPayment = value; }
		}
		private string placeOfPayment;
		
		public string ErrorDirection
		{
			get { return errorDirection; }
			set { errorDirection = value; }
		}
		private string errorDirection;
		
		public string ErrorCashDirection
		{
			get { return errorCashDirection; }
			set { errorCashDirection = value; }
		}
		private string errorCashDirection;

		public string ErrorCRNotSelected
		{
			get { return errorCRNotSelected; }
			set { errorCRNotSelected = value; }
		}
		private string errorCRNotSelected;

		public string ErrorCRSettingsNotSelected
		{
			[DebuggerStepThrough]
			get { return errorCRSettingsNotSelected; }
			[DebuggerStepThrough]
			set { errorCRSettingsNotSelected = value; }
		}

		/// <summary>
		/// Starts empty, whereas ErrorCRNotSelected and the other error fields above start null.
		/// </summary>
		private string errorCRSettingsNotSelected = "";

		public string Register
		{
            get { return register; }
            set { register = value; }
		}
		private string register;

		public string RegisterSettings
		{
            get { return registerSettings; }
            set { registerSettings = value; }
		}
		private string registerSettings;

		public string Value
		{
			// Inside a getter there is no value parameter, so this returns the field.
			get { return value; }
			// In a setter the implicit value parameter hides the field of the same name. The this.
			// prefix is what reaches the field; a bare value = value would just assign the
			// parameter to itself and leave the field null.
			set { this.value = value; }
		}
		private string value;

		public string PositionSum
		{
			get { return _positionSum; }
			set { _positionSum = value; }
		}
		private string _positionSum;

		public string PositionDiscount
		{
			get { return _positionDiscount; }
			set { _positionDiscount = value; }
		}
		private string _positionDiscount;

		public string PositionType
		{
			get { return _positionType; }
			set { _positionType = value; }
		}
		/// <summary>
		/// Position type, payment type and the three sums below start empty rather than null,
		/// unlike PositionSum and PositionDiscount.
		/// </summary>
		private string _positionType = string.Empty;

		public string PositionPaymentType
		{
			get { return _positionPaymentType; }
			set { _positionPaymentType = value; }
		}
		private string _positionPaymentType = string.Empty;

		public string PrepaymentSum
		{
			get { return _prepaymentSum; }
			set { _prepaymentSum = value; }
		}
		private string _prepaymentSum = string.Empty;

		public string CreditSum
		{
			get { return _creditSum; }
			set { _creditSum = value; }
		}
		private string _creditSum = string.Empty;

		public string AnotherSum
		{
			get { return _anotherSum; }
			set { _anotherSum = value; }
		}
		private string _anotherSum = string.Empty;

		/// <summary>
		/// The agent and bank-agent fields below have no initializers, so each reads null until
		/// set.
		/// </summary>
		public string PayAgentFee
		{
			get { return _payAgentFee; }
			set { _payAgentFee = value; }
		}
		private string _payAgentFee;
		public string PayAgentPhone
		{
			get { return _payAgentPhone; }
			set { _payAgentPhone = value; }
		}
		private string _payAgentPhone;
		public string PaySubAgentPhone
		{
			get { return _paySubAgentPhone; }
			set { _paySubAgentPhone = value; }
		}
		private string _paySubAgentPhone;
		public string PayRecvOperatorPhone
		{
			get { return _payRecvOperatorPhone; }
			set { _payRecvOperatorPhone = value; }
		}
		private string _payRecvOperatorPhone;

		public string PayBankAgentFee
		{
			get { return _payBankAgentFee; }
			set { _payBankAgentFee = value; }
		}
		private string _payBankAgentFee;
		public string PayBankAgentTransmitOperatorINN
		{
			get { return _payBankAgentTransmitOperatorINN; }
			set { _payBankAgentTransmitOperatorINN = value; }
		}
		private string _payBankAgentTransmitOperatorINN;
		public string PayBankAgentTransmitOperatorName
		{
			get { return _payBankAgentTransmitOperatorName; }
			set { _payBankAgentTransmitOperatorName = value; }
		}
		private string _payBankAgentTransmitOperatorName;
		public string PayBankAgentOperationName
		{
			get { return _payBankAgentOperationName; }
			set { _payBankAgentOperationName = value; }
		}
		private string _payBankAgentOperationName;
		public string PayBankSubAgentOperationName
		{
			get { return _payBankSubAgentOperationName; }
			set { _payBankSubAgentOperationName = value; }
		}
		private string _payBankSubAgentOperationName;
		public string PayBankAgentPhone
		{
			get { return _payBankAgentPhone; }
			set { _payBankAgentPhone = value; }
		}
		private string _payBankAgentPhone;
		public string PayBankSubAgentPhone
		{
			get { return _payBankSubAgentPhone; }
			set { _payBankSubAgentPhone = value; }
		}
		private string _payBankSubAgentPhone;
		public string PayBankAgentTransmitOperatorPhone
		{
			get { return _payBankAgentTransmitOperatorPhone; }
			set { _payBankAgentTransmitOperatorPhone = value; }
		}
		private string _payBankAgentTransmitOperatorPhone;
		public string PayBankAgentTransmitOperatorAddress
		{
			get { return _payBankAgentTransmitOperatorAddress; }
			set { _payBankAgentTransmitOperatorAddress = value; }
		}
		private string _payBankAgentTransmitOperatorAddress;

		public string ElectronicMoney
		{
			get { return electronicMoney; }
			set { electronicMoney = value; }
		}
		private string electronicMoney;

		public string PrintSlip
		{
			get { return _printSlip; }
			set { _printSlip = value; }
		}
		/// <summary>
		/// Enum ToString on a named member yields its name, so the default stored here is the text
		/// PrintAfterRegister, not its numeric value.
		/// </summary>
		private string _printSlip = PrintSlipType.PrintAfterRegister.ToString();

		public string PrintSlipCount
		{
			get
			{
				return _printSlipCount;
			}
			set
			{
				_printSlipCount = value;
			}
		}
		/// <summary>
		/// The default slip count is the string "2". Nothing here checks that a later value is a
		/// number or positive.
		/// </summary>
		private string _printSlipCount = "2";

		public string PrintTemplateName
		{
			get { return printTemplateName; }
			set { printTemplateName = value; }
		}
		private string printTemplateName;
		
		public string PrintTemplateCount
		{
			get
			{
				return _printTemplateCount;
			}
			set
			{
				_printTemplateCount = value;
			}
		}
		/// <summary>
		/// The default template count is the string "1", with the same lack of checks as
		/// PrintSlipCount.
		/// </summary>
		private string _printTemplateCount = "1";

		public string CorrectionReceiptName
		{
			get { return _correctionReceiptName; }
			set { _correctionReceiptName = value; }
		}
		private string _correctionReceiptName;

		public string CorrectionReceiptSourceDocDate
		{
			get { return _correctionReceiptSourceDocDate; }
			set { _correctionReceiptSourceDocDate = value; }
		}
		private string _correctionReceiptSourceDocDate;

		public string CorrectionReceiptSourceDocNumber
		{
			get { return _correctionReceiptSourceDocNumber; }
			set { _correctionReceiptSourceDocNumber = value; }
		}
		private string _correctionReceiptSourceDocNumber;

		public string CorrectionReceiptType
		{
			get { return _correctionReceiptType; }
			set { _correctionReceiptType = value; }
		}

		private string _correctionReceiptType;

		[LocalizedName("HeaderText", "")]
		[Summary("Рекламный текст (заголовок чека)", "")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string HeaderText
		{
			get
			{
				return _headerText;
			}
			set
			{
				// The string == compares by value, and nothing else runs when the value changes.
				// Assigning an equal string, or null over null, therefore leaves the field as it
				// was, the same result as a plain assignment. The guarded setters below behave
				// alike.
				if (_headerText != value)
				{
					_headerText = value;
				}
			}
		}
		private string _headerText;

		[LocalizedName("FooterText", "")]
		[Summary("Клише (подвал чека)", "")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FooterText
		{
			get
			{
				return _footerText;
			}
			set
			{
				if (_footerText != value)
				{
					_footerText = value;
				}
			}
		}
		private string _footerText;

		[LocalizedName("ClientName", "")]
		[Summary("Наименование покупателя(клиента)", "")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ClientName
		{
			get
			{
				return _clientName;
			}
			set
			{
				if (_clientName != value)
				{
					_clientName = value;
				}
			}
		}
		private string _clientName;

		[LocalizedName("ClientINN", "")]
		[Summary("ИНН покупателя(клиента)", "")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ClientINN
		{
			get
			{
				return _clientINN;
			}
			set
			{
				if (_clientINN != value)
				{
					_clientINN = value;
				}
			}
		}
		private string _clientINN;

		[LocalizedName("WareMadeIn", "")]
		[Summary("Сведения о стране происхождения товара(при осуществлении расчетов за товар)", "")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string WareMadeIn
		{
			get
			{
				return _wareMadeIn;
			}
			set
			{
				if (_wareMadeIn != value)
				{
					_wareMadeIn = value;
				}
			}
		}
		private string _wareMadeIn;

		[LocalizedName("ExciseSum", "")]
		[Summary("Сумма акциза(если применимо)", "")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ExciseSum
		{
			get
			{
				return _exciseSum;
			}
			set
			{
				if (_exciseSum != value)
				{
					_exciseSum = value;
				}
			}
		}
		private string _exciseSum;

		[LocalizedName("WareDeclarationNumber", "")]
		[Summary("Сумма акциза(если применимо)", "")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string WareDeclarationNumber
		{
			get
			{
				return _wareDeclarationNumber;
			}
			set
			{
				if (_wareDeclarationNumber != value)
				{
					_wareDeclarationNumber = value;
				}
			}
		}
		private string _wareDeclarationNumber;

		[LocalizedName("WareCode", "")]
		[Summary("Код товара", "")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string WareCode
		{
			get { return _wareCode; }
			set
			{
				if (_wareCode != value)
				{
					_wareCode = value;
				}
			}
		}

		/// <summary>
		/// Null until set, like the other guarded fields from HeaderText on.
		/// </summary>
		private string _wareCode;
	}
}
