/*
 * Plain data holders for fiscal cash-register documents: cashbox identity, per-payment-method day
 * subtotals, operation summaries split by payment method, receipt positions and payments, shift
 * money lines, and shift reports. Most members are simple get/set pairs over private fields. The
 * few computed members derive totals live from the lists their objects own, so adding to a list at
 * once changes TotalSum, PositionSum, PaymentSum, Change and the tax sums. Receipt builds its
 * QR-code text from its own date, position sum, numbers and receipt type. PaymentByType falls back
 * to a description attribute on the PaymentType enum for its display name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using Alnotor.Compact.Common;

namespace Alnotor.Warehouse.Compact.FiscalDataObjects
{
    #region Общие объекты



    /// <summary>
    /// Holds three number strings for a cashbox; Receipt creates one instance per receipt and
    /// exposes it read-only through Receipt.Cashbox, though these properties stay settable.
    /// </summary>
    public class CashboxInfo
    {
        public string UniqueNumber
        {
            get { return _uniqueNumber; }
            set { _uniqueNumber = value; }
        }

        public string RegistrationNumber
        {
            get { return _registrationNumber; }
            set { _registrationNumber = value; }
        }

        public string IdentityNumber
        {
            get { return _identityNumber; }
            set { _identityNumber = value; }
        }


        string _uniqueNumber;
        string _registrationNumber;
        string _identityNumber;
    }

    /// <summary>
    /// Carries a taxpayer and cashbox identity together with one amount and its timestamp; strings
    /// start null, Sum at zero and Date at default(DateTime) until assigned.
    /// </summary>
    public class CashboxMoney
    {
        public string TaxPayerName
        {
            get { return _taxPayerName; }
            set { _taxPayerName = value; }
        }

        public string TaxPayerIN
        {
            get { return _taxPayerIN; }
            set { _taxPayerIN = value; }
        }

        public string CashboxSN
        {
            get { return _cashboxSN; }
            set { _cashboxSN = value; }
        }

        public string CashboxIN
        {
            get { return _cashboxIN; }
            set { _cashboxIN = value; }
        }

        public string CashboxRN
        {
            get { return _cashboxRN; }
            set { _cashboxRN = value; }
        }

        public decimal Sum
        {
            get { return _sum; }
            set { _sum = value; }
        }

        public DateTime Date
        {
            get { return _dateTime; }
            set { _dateTime = value; }
        }


        string _taxPayerName;
        string _taxPayerIN;
        string _cashboxSN;
        string _cashboxIN;
        string _cashboxRN;
        decimal _sum;
        DateTime _dateTime;
    }
    #endregion

    #region Объекты, связанные с ZX-отчетом

    /// <summary>
    /// "Подытог" за день в разрезе метода платежа
    /// </summary>
    public class NonNullableSum
    {
        public decimal Sell
        {
            get { return _sell; }
            set { _sell = value; }
        }

        public decimal Buy
        {
            get { return _buy; }
            set { _buy = value; }
        }

        public decimal ReturnSell
        {
            get { return _returnSell; }
            set { _returnSell = value; }
        }

        public decimal ReturnBuy
        {
            get { return _returnBuy; }
            set { _returnBuy = value; }
        }

        public PaymentType PaymentType
        {
            get { return _paymentType; }
            set
            {
                _paymentType = value;
            }
        }


        decimal _sell;
        decimal _buy;
        decimal _returnSell;
        decimal _returnBuy;
        /// <summary>
        /// Starts as PaymentType.Unknown, so a subtotal added without a method set is found only by
        /// ZXReport.GetNonNullableSum(PaymentType.Unknown).
        /// </summary>
        PaymentType _paymentType = PaymentType.Unknown;
    }

    /// <summary>
    /// Adds no members beyond List&lt;T&gt;; lookups by payment method go through
    /// ZXReport.GetNonNullableSum.
    /// </summary>
    public class NonNullableSumList : List<NonNullableSum>
    {
    }

    /// <summary>
    /// Операция с одной единой разбивкой по методам расчетов
    /// </summary>
    public class OperationSummary
    {
        /// <summary>
        /// Read-only reference to the list created with the summary; callers cannot swap the list
        /// but may add to it or clear it directly, and TotalSum and GetPaymentByType then see those
        /// changes.
        /// </summary>
        public PaymentTypeList PaymentsByType
        {
            get { return _paymentsByType; }
        }

        public decimal Discount
        {
            get { return _discount; }
            set { _discount = value; }
        }

        public decimal Markup
        {
            get { return _markup; }
            set { _markup = value; }
        }

        public decimal Taken
        {
            get { return _taken; }
            set { _taken = value; }
        }

        public decimal Change
        {
            get { return _change; }
            set { _change = value; }
        }

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        public decimal VAT
        {
            get { return _VAT; }
            set { _VAT = value; }
        }

        /// <summary>
        /// Recomputed on each read by adding every PaymentByType.Sum; Discount, Markup, Taken,
        /// Change and VAT are not part of it. Payments of 300 and 200 give 500, and an empty list
        /// gives 0.
        /// </summary>
        public decimal TotalSum
        {
            get
            {
                decimal result = 0;
                foreach (PaymentByType payment in _paymentsByType)
                {
                    result += payment.Sum;
                }
                return result;
            }
        }

        /// <summary>
        /// Appends without checking for an existing entry of the same payment method, so duplicates
        /// are kept and both count in TotalSum.
        /// </summary>
        public void AddPaymentByType(PaymentByType pbt)
        {
            _paymentsByType.Add(pbt);
        }

        /// <summary>
        /// Linear search on FiscalPaymentType, not on the int PaymentType; returns the first match
        /// in insertion order, or null when none matches, so callers must check for null.
        /// </summary>
        public PaymentByType GetPaymentByType(PaymentType pt)
        {
            foreach (PaymentByType result in _paymentsByType)
            {
                if (result.FiscalPaymentType == pt)
                    return result;
            }
            return null;
        }

        PaymentTypeList _paymentsByType = new PaymentTypeList();
        decimal _discount;
        decimal _markup;
        decimal _taken;
        decimal _change;
        int _count;
        decimal _VAT;
    }

    /// <summary>
    /// One payment line of a receipt: the amount counted by Receipt.PaymentSum and a display name
    /// that nothing here interprets.
    /// </summary>
    public class Payment
    {
        public decimal Sum
        {
            get { return _sum; }
            set { _sum = value; }
        }

        public string PaymentName
        {
            get { return _paymentName; }
            set { _paymentName = value; }
        }

        decimal _sum;
        string _paymentName;
    }

    public class PaymentList : List<Payment>
    {
    }

    /// <summary>
    /// Сумма, поделенная по методам оплат
    /// </summary>
    public class PaymentByType
    {
        public decimal Sum
        {
            get { return _sum; }
            set { _sum = value; }
        }

        /// <summary>
        /// Integer mirror of the payment method. Setting FiscalPaymentType also sets this value to
        /// the enum's integer, but setting this property directly leaves FiscalPaymentType
        /// unchanged.
        /// </summary>
        public int PaymentType
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// An explicitly set name wins; a null or empty name falls back to the
        /// SimpleDescriptionAttribute text of FiscalPaymentType, which is itself "" when the enum
        /// member has no such attribute.
        /// </summary>
        public string PaymentTypeName
        {
            get
            {
                if (!string.IsNullOrEmpty(_typeName))
                    return _typeName;

                return PaymentTypeEnumHelper.GetPaymentTypeName(this.FiscalPaymentType);
            }
            set { _typeName = value; }
        }

        public PaymentType FiscalPaymentType
        {
            get { return _fiscalPaymentType; }
            set
            {
                // Both fields are written together so PaymentType reads back the same method as an
                // integer.
                _fiscalPaymentType = value;
                _type = (int)value;
            }
        }

        decimal _sum;
        int _type;
        string _typeName;
        /// <summary>
        /// Defaults to Unknown, while _type stays 0 until FiscalPaymentType or PaymentType is
        /// assigned, because a field initializer does not run the setter.
        /// </summary>
        PaymentType _fiscalPaymentType = FiscalDataObjects.PaymentType.Unknown;
    }

    public class PaymentTypeList : List<PaymentByType>
    {
    }

    public static class PaymentTypeEnumHelper
    {
        /// <summary>
        /// Extension method that reads the display text attached to an enum member. It looks the
        /// member up by name through reflection, takes the first SimpleDescriptionAttribute
        /// declared directly on it (inherit is false) and returns its Description. Every miss along
        /// the way yields "" rather than null or an exception.
        /// </summary>
        public static string GetPaymentTypeName(this PaymentType paymentType)
        {
            // ToString gives the member name for a defined value; an undefined value, such as an
            // out-of-range cast, prints as digits, GetMember then finds nothing and the method
            // returns "".
            MemberInfo[] memInfo = paymentType.GetType().GetMember(paymentType.ToString());

            if (memInfo == null || memInfo.Length == 0)
                return "";

            object[] attribs = memInfo[0].GetCustomAttributes(typeof(SimpleDescriptionAttribute), false);

            if (attribs == null || attribs.Length == 0)
                return "";

            SimpleDescriptionAttribute editAttrib = attribs[0] as SimpleDescriptionAttribute;

            if (editAttrib == null)
                return "";

            // Returns Description as stored, which may itself be null or empty.
            return editAttrib.Description;
        }
    }
    #endregion

    #region Объекты, связанные с чеком

    /// <summary>
    /// Позиция в чеке
    /// </summary>
    public class Position
    {
        public decimal Quantity
        {
            get { return _count; }
            set { _count = value; }
        }

        public decimal Price
        {
            get { return _price; }
            set { _price = value; }
        }

        public decimal Tax
        {
            get { return _tax; }
            set { _tax = value; }
        }

        public string TaxName
        {
            get { return _taxName; }
            set { _taxName = value; }
        }

        public KnownTaxType TaxType
        {
            get { return _taxType; }
            set { _taxType = value; }
        }

        public string PositionName
        {
            get { return _positionName; }
            set { _positionName = value; }
        }
        public decimal? Discount
        {
            get { return _discount; }
            set { _discount = value; }
        }

        public decimal? Markup
        {
            get { return _markup; }
            set { _markup = value; }
        }

        public string Section
        {
            get { return _sectionCode; }
            set { _sectionCode = value; }
        }

        public bool? Storno
        {
            get { return _IsStorno; }
            set { _IsStorno = value; }
        }

        public bool? MarkupDeleted
        {
            get { return _markupDeleted; }
            set { _markupDeleted = value; }
        }

        public bool? DiscountDeleted
        {
            get { return _discountDeleted; }
            set { _discountDeleted = value; }
        }

        /// <summary>
        /// An assigned sum is returned as is and no longer follows Quantity or Price; otherwise the
        /// sum is computed on each read, e.g. Quantity 2.5 and Price 40 give 100.0. Discount and
        /// Markup do not enter this value.
        /// </summary>
        public decimal Sum
        {
            get
            {
                if (_sum.HasValue)
                    return _sum.Value;

                return this.Quantity * this.Price;
            }
            set { _sum = value; }
        }

        public int MarkResult
        { get; set; }
        public string MarkCode
        { get; set; }
        public int MarkPosition
        { get; set; }
        decimal _count;
        decimal _price;
        decimal _tax;
        string _taxName;
        KnownTaxType _taxType;
        string _positionName;
        decimal? _discount;
        decimal? _markup;
        string _sectionCode;
        bool? _IsStorno;
        bool? _markupDeleted;
        bool? _discountDeleted;
        /// <summary>
        /// Null until Sum is set; the setter takes a non-nullable decimal, so once set the field
        /// cannot be returned to the computed mode through the property.
        /// </summary>
        decimal? _sum;

        /// <summary>
        /// Maps a CRTaxRate to the KnownTaxType of the matching name; for the seven listed rates it
        /// is the exact inverse of GetCRTaxFromKnown, so those values survive a round trip.
        /// </summary>
        public static KnownTaxType GetKnowTaxFromCR(CRTaxRate crRate)
        {
            switch (crRate)
            {
                case CRTaxRate.No:
                    return KnownTaxType.NONE;

                case CRTaxRate.Zero:
                    return KnownTaxType.VAT0;

                case CRTaxRate.Ten:
                    return KnownTaxType.VAT10;

                case CRTaxRate.Eighteen:
                    return KnownTaxType.VAT18;

                case CRTaxRate.TenHundreedTen:
                    return KnownTaxType.VAT110;

                case CRTaxRate.EighteenHundreedEighteen:
                    return KnownTaxType.VAT118;

                case CRTaxRate.Twelve:
                    return KnownTaxType.VAT12;

                // An unlisted rate raises an assertion in debug builds; in release builds
                // Debug.Assert is compiled out and the rate silently becomes VAT0.
                default:
                    System.Diagnostics.Debug.Assert(false, "Неизвестная ставка НДС - необходимо исправить логику работы");
                    return KnownTaxType.VAT0;
            }
        }

        /// <summary>
        /// Reverse of GetKnowTaxFromCR for the same seven pairs.
        /// </summary>
        public static CRTaxRate GetCRTaxFromKnown(KnownTaxType taxType)
        {
            switch (taxType)
            {
                case KnownTaxType.VAT10:
                    return CRTaxRate.Ten;

                case KnownTaxType.VAT18:
                    return CRTaxRate.Eighteen;

                case KnownTaxType.VAT110:
                    return CRTaxRate.TenHundreedTen;

                case KnownTaxType.VAT118:
                    return CRTaxRate.EighteenHundreedEighteen;

                case KnownTaxType.VAT0:
                    return CRTaxRate.Zero;

                case KnownTaxType.NONE:
                    return CRTaxRate.No;

                case KnownTaxType.VAT12:
                    return CRTaxRate.Twelve;

                // Unlisted tax types become CRTaxRate.Zero without any assertion, unlike the
                // opposite mapping.
                default:
                    return CRTaxRate.Zero;
            }
        }
    }


    /// <summary>
    /// Список позиций чека
    /// </summary>
    public class PositionList : List<Position>
    {
        /// <summary>
        /// Adds the stored Tax amount of every position whose TaxType equals taxType; Tax is not
        /// recomputed from Price or Sum. Two VAT10 positions with Tax 9.09 and 1.82 give 10.91, and
        /// a type with no positions gives 0.
        /// </summary>
        public decimal GetTaxSum(KnownTaxType taxType)
        {
            decimal result = 0;
            foreach (Position position in this)
            {
                if (position.TaxType == taxType)
                {
                    result += position.Tax;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Чек
    /// </summary>
    public class Receipt
    {
        public string CheckNumber
        {
            get { return _checkNumber; }
            set { _checkNumber = value; }
        }

        public int CheckOrderNumber
        {
            get { return _checkOrderNumber; }
            set { _checkOrderNumber = value; }
        }

        public bool IsOfflineMode
        {
            get { return _OfflineMode; }
            set { _OfflineMode = value; }
        }
        public DateTime DateTime
        {
            get { return _dateTime; }
            set
            {
                DateTime dt = value;
                _dateTime = dt;
            }
        }

        /// <summary>
        /// Created with the receipt and cannot be replaced; its numbers are separate from the
        /// CashboxSN, CashboxIN and CashboxRN strings on this class, and setting one set does not
        /// update the other.
        /// </summary>
        public CashboxInfo Cashbox
        {
            get { return _cashbox; }
        }

        public long ShiftNumber
        {
            get { return _shiftNumber; }
            set { _shiftNumber = value; }
        }

        /// <summary>
        /// Exposes the internal PositionList as IList, so callers add positions directly;
        /// PositionSum, QRCode and the PositionSumVAT properties read it live.
        /// </summary>
        public IList<Position> Positions
        {
            get { return _positions; }
        }

        /// <summary>
        /// Returns the list object itself, so PaymentSum and Change follow whatever callers add to
        /// it.
        /// </summary>
        public IList<Payment> Payments
        {
            get { return _payments; }
        }

        public string CustomerAddress
        {
            get { return _customerAddress; }
            set { _customerAddress = value; }
        }

        public string OperationTypeName
        {
            get { return _operationTypeName; }
            set { _operationTypeName = value; }
        }

        public string RoundTypeName
        {
            get { return _roundTypeName; }
            set { _roundTypeName = value; }
        }

        /// <summary>
        /// Sum of Position.Sum over all positions, each being either its assigned sum or Quantity
        /// times Price; an empty receipt gives 0.
        /// </summary>
        public decimal PositionSum
        {
            get
            {
                decimal result = 0;
                foreach (Position position in _positions)
                {
                    result += position.Sum;
                }
                return result;
            }
        }

        public decimal PaymentSum
        {
            get
            {
                decimal result = 0;
                foreach (Payment payment in _payments)
                {
                    result += payment.Sum;
                }
                return result;
            }

        }

        /// <summary>
        /// Change due: payments minus positions when payments exceed them, else 0. Positions of 100
        /// and payments of 150 give 50; payments of 80 give 0 rather than -20.
        /// </summary>
        public decimal Change
        {
            get
            {
                decimal positionSum = this.PositionSum;
                decimal paymentSum = this.PaymentSum;

                // Equality is covered too, so an exactly paid receipt reports 0.
                if (positionSum >= paymentSum)
                    return 0;

                return paymentSum - positionSum;
            }
        }


        public string TaxPayerName
        {
            get { return _taxPayerName; }
            set { _taxPayerName = value; }
        }

        public string TaxPayerIN
        {
            get { return _taxPayerIN; }
            set { _taxPayerIN = value; }
        }

        public string CashboxSN
        {
            get { return _cashboxSN; }
            set { _cashboxSN = value; }
        }

        public string CashboxIN
        {
            get { return _cashboxIN; }
            set { _cashboxIN = value; }
        }

        public string CashboxRN
        {
            get { return _cashboxRN; }
            set { _cashboxRN = value; }
        }

        public string FSNumber
        {
            get { return _FSNumber; }
            set { _FSNumber = value; }
        }

        public string OFDName
        {
            get { return _OFDName; }
            set { _OFDName = value; }
        }

        public string OFDWebsite
        {
            get { return _OFDWebsite; }
            set { _OFDWebsite = value; }
        }

        public string FNSWebsite
        {
            get { return _FNSWebsite; }
            set { _FNSWebsite = value; }
        }

        public string FP
        {
            get { return _FP; }
            set { _FP = value; }
        }

        /// <summary>
        /// Rebuilt on every read from current values, with PositionSum as the amount and
        /// CheckNumber as the document number, so changes to positions or numbers show up without a
        /// refresh step.
        /// </summary>
        public string QRCode
        {
            get { return CreateQRCode(this.DateTime, this.PositionSum, this.FSNumber, this.CheckNumber, this.FP, this.ReceiptType); }
        }

        public ReceiptType ReceiptType
        {
            get { return _receiptType; }
            set { _receiptType = value; }
        }

        public string Address
        { get; set; }

        public bool IsHardware
        {
            get { return _isHardware; }
            set { _isHardware = value; }
        }

        public bool IsFirmwareActual
        {
            get { return _isFirmwareActual; }
            set { _isFirmwareActual = value; }
        }

        public bool IsMarkingCodeError
        {
            get { return _isMarkingCodeError; }
            set { _isMarkingCodeError = value; }
        }

        /// <summary>
        /// Delegates to PositionList.GetTaxSum; the six properties below differ only in the tax
        /// type passed.
        /// </summary>
        public decimal PositionSumVAT18
        {
            get { return _positions.GetTaxSum(KnownTaxType.VAT18); }
        }

        public decimal PositionSumVAT10
        {
            get { return _positions.GetTaxSum(KnownTaxType.VAT10); }
        }

        public decimal PositionSumVAT118
        {
            get { return _positions.GetTaxSum(KnownTaxType.VAT118); }
        }

        public decimal PositionSumVAT110
        {
            get { return _positions.GetTaxSum(KnownTaxType.VAT110); }
        }

        public decimal PositionSumVAT0
        {
            get { return _positions.GetTaxSum(KnownTaxType.VAT0); }
        }

        public decimal PositionSumVATNone
        {
            get { return _positions.GetTaxSum(KnownTaxType.NONE); }
        }

        public decimal PositionSumVAT12
        {
            get { return _positions.GetTaxSum(KnownTaxType.VAT12); }
        }

        #region "Вспомогательный метод"

        /// <summary>
        /// Создание QR-кода для чека
        /// </summary>
        /// <param name="date">Дата чека</param>
        /// <param name="receiptSum">Сумма чека</param>
        /// <param name="fnNumber">Номер ФН</param>
        /// <param name="fdNumber">Номер чека</param>
        /// <param name="fp">Фискальный признак</param>
        /// <param name="receiptType">Тип чека</param>
        public static string CreateQRCode(DateTime date, decimal receiptSum, string fnNumber, string fdNumber, string fp, ReceiptType receiptType)
        {
            // Builds key=value pairs joined by "&" in the fixed order t, s, fn, i, fp, n. A null
            // string argument appends nothing, leaving its key with an empty value.
            StringBuilder sb = new StringBuilder();
            // The year is appended without padding while month and day use D2, so month 3 and day
            // 5 become "03" and "05", giving YYYYMMDD for four-digit years.
            sb.Append("t=").Append(date.Year).Append(date.Month.ToString("D2")).Append(date.Day.ToString("D2"));
            // Time follows a literal T as HHmmss taken from the 24-hour Hour property, e.g.
            // 9:07:05 becomes "T090705"; fractional seconds are dropped.
            sb.Append("T").Append(date.Hour.ToString("D2")).Append(date.Minute.ToString("D2")).Append(date.Second.ToString("D2"));

            // Math.Round on decimal rounds to even at the midpoint: 12.345 gives 12.34 and 12.355
            // gives 12.36. The number is appended with invariant culture formatting.
            sb.Append("&s=").Append(Math.Round(receiptSum, 2).ToString(CultureInfo.InvariantCulture));
            // These three values are appended verbatim, without escaping or trimming.
            sb.Append("&fn=").Append(fnNumber);
            sb.Append("&i=").Append(fdNumber);
            sb.Append("&fp=").Append(fp);
            sb.Append("&n=");

            // The four listed receipt types map to codes 1 to 4; any other ReceiptType value
            // leaves the string ending in "&n=" with no code.
            switch (receiptType)
            {
                case ReceiptType.Sale:
                    sb.Append("1");
                    break;
                case ReceiptType.Buy:
                    sb.Append("2");
                    break;
                case ReceiptType.RefundSale:
                    sb.Append("3");
                    break;
                case ReceiptType.RefundBuy:
                    sb.Append("4");
                    break;
            }

            return sb.ToString();
        }

        #endregion

        /// <summary>
        /// Created eagerly with the receipt, so Cashbox, Positions and Payments are not null on a
        /// fresh instance and the computed sums work at once.
        /// </summary>
        CashboxInfo _cashbox = new CashboxInfo();
        PositionList _positions = new PositionList();
        PaymentList _payments = new PaymentList();
        ReceiptType _receiptType;
        string _checkNumber;
        int _checkOrderNumber;
        bool _OfflineMode;
        DateTime _dateTime;
        long _shiftNumber;
        string _customerAddress;
        string _operationTypeName;
        string _roundTypeName;
        string _taxPayerName;
        string _taxPayerIN;
        string _cashboxSN;
        string _cashboxIN;
        string _cashboxRN;
        string _FSNumber;
        string _OFDName;
        string _OFDWebsite;
        string _FNSWebsite;
        string _FP;
        bool _isHardware;
        bool _isFirmwareActual;
        bool _isMarkingCodeError;
    }

    /// <summary>
    /// Строчка в операции с деньгами
    /// </summary>
    public class ShiftTotalElement
    {
        public string OperationTypeText
        {
            get { return _operationTypeText; }
            set { _operationTypeText = value; }
        }

        public decimal Sum
        {
            get { return _sum; }
            set { _sum = value; }
        }

        public long ShiftNumber
        {
            get { return _shiftNumber; }
            set { _shiftNumber = value; }
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public long EmployeeCode
        {
            get { return _employeeCode; }
            set { _employeeCode = value; }
        }

        public string Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public bool IsOffline
        {
            get { return _isOffline; }
            set { _isOffline = value; }
        }

        string _operationTypeText;
        decimal _sum;
        long _shiftNumber;
        DateTime _date;
        long _employeeCode;
        string _number;
        bool _isOffline;
    }
    #endregion

    #region Объекты, связанные с X и Z-отчетами
    /// <summary>
    /// Shift report model: identity and timing fields, four OperationSummary objects for sell, buy
    /// and their returns, start and end NonNullableSum totals, and a list of per-payment-method
    /// subtotals. Totals such as TotalIncomeSum, TotalOutcomeSum and Proceeds are stored as set,
    /// not computed from the summaries.
    /// </summary>
    public class ZXReport
    {
        public int ReportNumber
        {
            get { return _reportNumber; }
            set { _reportNumber = value; }
        }

        public string TaxPayerName
        {
            get { return _taxPayerName; }
            set { _taxPayerName = value; }
        }

        public string TaxPayerIN
        {
            get { return _taxPayerIN; }
            set { _taxPayerIN = value; }
        }

        public bool TaxPayerVAT
        {
            get { return _taxPayerVAT; }
            set { _taxPayerVAT = value; }
        }

        public string TaxPayerVATSeria
        {
            get { return _taxPayerVATSeria; }
            set { _taxPayerVATSeria = value; }
        }

        public string TaxPayerVATNumber
        {
            get { return _taxPayerVATNumber; }
            set { _taxPayerVATNumber = value; }
        }

        public string CashboxSN
        {
            get { return _cashboxSN; }
            set { _cashboxSN = value; }
        }

        /// <summary>
        /// Stored as a long here, while Receipt and CashboxMoney keep CashboxIN as a string.
        /// </summary>
        public long CashboxIN
        {
            get { return _cashboxIN; }
            set { _cashboxIN = value; }
        }

        public string CashboxRN
        {
            get { return _cashboxRN; }
            set { _cashboxRN = value; }
        }

        public DateTime StartOn
        {
            get { return _startOn; }
            set { _startOn = value; }
        }

        public DateTime ReportOn
        {
            get { return _reportOn; }
            set { _reportOn = value; }
        }

        public DateTime CloseOn
        {
            get { return _closeOn; }
            set { _closeOn = value; }
        }

        public int CashierCode
        {
            get { return _cashierCode; }
            set { _cashierCode = value; }
        }

        public int ShiftNumber
        {
            get { return _shiftNumber; }
            set { _shiftNumber = value; }
        }

        public int DocumentCount
        {
            get { return _documentCount; }
            set { _documentCount = value; }
        }

        public decimal PutMoneySum
        {
            get { return _putMoneySum; }
            set { _putMoneySum = value; }
        }

        public decimal TakeMoneySum
        {
            get { return _takeMoneySum; }
            set { _takeMoneySum = value; }
        }

        public long ControlSum
        {
            get { return _controlSum; }
            set { _controlSum = value; }
        }

        public bool IsOfflineMode
        {
            get { return _offlineMode; }
            set { _offlineMode = value; }
        }

        public decimal SumInCashBox
        {
            get { return _sumInCashbox; }
            set { _sumInCashbox = value; }
        }

        /// <summary>
        /// Продажа в чеке прихода
        /// </summary>
        public OperationSummary Sell
        {
            // The four summaries start as empty instances, but their setters accept any value,
            // including null, so readers cannot assume non-null after an assignment.
            get { return _sell; }
            set { _sell = value; }
        }

        /// <summary>
        /// Покупка в чеке прихода
        /// </summary>
        public OperationSummary Buy
        {
            get { return _buy; }
            set { _buy = value; }
        }

        /// <summary>
        /// Продажа в чеке возврата
        /// </summary>
        public OperationSummary ReturnSell
        {
            get { return _returnSell; }
            set { _returnSell = value; }
        }

        /// <summary>
        /// Покупка в чеке возврата
        /// </summary>
        public OperationSummary ReturnBuy
        {
            get { return _returnBuy; }
            set { _returnBuy = value; }
        }

        /// <summary>
        /// Состояние нефискальных сумм на начало дня
        /// </summary>
        public NonNullableSum StartNonNullableSum
        {
            get { return _startNonNullable; }
            set { _startNonNullable = value; }
        }

        /// <summary>
        /// Состояние нефискальных сумм на конец дня
        /// </summary>
        public NonNullableSum EndNonNullableSum
        {
            get { return _endNonNullable; }
            set { _endNonNullable = value; }
        }

        /// <summary>
        /// Read-only reference to the subtotal list; items arrive through AddNonNullbaleSum or by
        /// adding to the list directly.
        /// </summary>
        public NonNullableSumList NonNullableSumsByPayment
        {
            get { return _nonNullableSumsByPayment; }
        }

        public decimal TotalIncomeSum
        {
            get { return _totalIncomeSum; }
            set { _totalIncomeSum = value; }
        }

        public decimal TotalOutcomeSum
        {
            get { return _totalOutcomeSum; }
            set { _totalOutcomeSum = value; }
        }

        public decimal Proceeds
        {
            get { return _proceeds; }
            set { _proceeds = value; }
        }

        /// <summary>
        /// Добавляет "подытог" по разделу оплаты
        /// </summary>
        public void AddNonNullbaleSum(NonNullableSum sum)
        {
            // Appends without checking for an existing subtotal of the same payment method;
            // GetNonNullableSum then returns only the first one.
            _nonNullableSumsByPayment.Add(sum);
        }

        /// <summary>
        /// Возвращает "подытог" по разделу оплаты
        /// </summary>
        public NonNullableSum GetNonNullableSum(PaymentType pt)
        {
            // Returns the first subtotal with a matching PaymentType in insertion order, or null
            // when none matches; subtotals left at the default Unknown match only
            // PaymentType.Unknown.
            foreach (NonNullableSum result in _nonNullableSumsByPayment)
            {
                if (result.PaymentType == pt)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Created eagerly, so Sell, Buy, the two returns, the start and end sums and the subtotal
        /// list are usable on a new report without null checks.
        /// </summary>
        OperationSummary _sell = new OperationSummary();
        OperationSummary _buy = new OperationSummary();
        OperationSummary _returnSell = new OperationSummary();
        OperationSummary _returnBuy = new OperationSummary();
        NonNullableSum _startNonNullable = new NonNullableSum();
        NonNullableSum _endNonNullable = new NonNullableSum();
        NonNullableSumList _nonNullableSumsByPayment = new NonNullableSumList();
        int _reportNumber;
        string _taxPayerName;
        string _taxPayerIN;
        bool _taxPayerVAT;
        string _taxPayerVATSeria;
        string _taxPayerVATNumber;
        string _cashboxSN;
        long _cashboxIN;
        string _cashboxRN;
        DateTime _startOn;
        DateTime _reportOn;
        DateTime _closeOn;
        int _cashierCode;
        int _shiftNumber;
        int _documentCount;
        decimal _putMoneySum;
        decimal _takeMoneySum;
        long _controlSum;
        bool _offlineMode;
        decimal _sumInCashbox;
        decimal _totalIncomeSum;
        decimal _totalOutcomeSum;
        decimal _proceeds;
    }

    #endregion
}
