/*
 * Reply to both the ZReport call made by CloseShift and the XReport call in WebKassaApi. It holds
 * the report and shift numbers, the tax payer and cash box identifiers, and the start, report and
 * close times. It also holds document and money totals, four per-operation summaries and two
 * WebKassaApiNonNullableType values. Each private field is paired with a get and set property, and
 * the three time fields are stored as text and converted on access.
 */
using System;

namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public class WebKassaApiZXRespond
    {
        int ReportNumber;
        string TaxPayerName;
        string TaxPayerIN;
        /// <summary>
        /// A flag; the series and number that go with it are held in the two text fields that
        /// follow.
        /// </summary>
        bool TaxPayerVAT;
        string TaxPayerVATSeria;
        string TaxPayerVATNumber;
        /// <summary>
        /// Three separate cash box identifiers: CashboxSN and CashboxRN are text, while CashboxIN
        /// is a long.
        /// </summary>
        string CashboxSN;
        long CashboxIN;
        string CashboxRN;
        /// <summary>
        /// These three are stored as text. StartOnValue, ReportOnValue and CloseOnValue parse them
        /// through WebKassaRespondBase on each read and format them on each write, so parsing
        /// happens at the property, not in the field.
        /// </summary>
        string StartOn;
        string ReportOn;
        string CloseOn;
        int CashierCode;
        /// <summary>
        /// An int here, while WebKassaApiCheckRespond and WebKassaApiControlTapeRespond hold the
        /// shift number as a long.
        /// </summary>
        int ShiftNumber;
        int DocumentCount;
        /// <summary>
        /// Money put in and taken out. This class enforces no relation between these sums and
        /// SumInCashbox.
        /// </summary>
        decimal PutMoneySum;
        decimal TakeMoneySum;
        /// <summary>
        /// A long, unlike the decimal money sums around it.
        /// </summary>
        long ControlSum;
        bool OfflineMode;
        decimal SumInCashbox;
        /// <summary>
        /// One WebKassaApiOperationTypeSummaryApiModel for each of Sell, Buy, ReturnSell and
        /// ReturnBuy, each exposed unchanged through its own property.
        /// </summary>
        WebKassaApiOperationTypeSummaryApiModel Sell;
        WebKassaApiOperationTypeSummaryApiModel Buy;
        WebKassaApiOperationTypeSummaryApiModel ReturnSell;
        WebKassaApiOperationTypeSummaryApiModel ReturnBuy;
        /// <summary>
        /// The start and end WebKassaApiNonNullableType values, each returned and stored as is by
        /// its property.
        /// </summary>
        WebKassaApiNonNullableType StartNonNullable;
        WebKassaApiNonNullableType EndNonNullable;

        public int ReportNumberValue
        {
            get { return ReportNumber; }
            set { ReportNumber = value; }
        }

        public string TaxPayerNameValue
        {
            get { return TaxPayerName; }
            set { TaxPayerName = value; }
        }

        public string TaxPayerINValue
        {
            get { return TaxPayerIN; }
            set { TaxPayerIN = value; }
        }

        public bool TaxPayerVATValue
        {
            get { return TaxPayerVAT; }
            set { TaxPayerVAT = value; }
        }
        public string TaxPayerVATSeriaValue
        {
            get { return TaxPayerVATSeria; }
            set { TaxPayerVATSeria = value; }
        }

        public string TaxPayerVATNumberValue
        {
            get { return TaxPayerVATNumber; }
            set { TaxPayerVATNumber = value; }
        }

        public string CashboxSNValue
        {
            get { return CashboxSN; }
            set { CashboxSN = value; }
        }

        public long CashboxINValue
        {
            get { return CashboxIN; }
            set { CashboxIN = value; }
        }

        public string CashboxRNValue
        {
            get { return CashboxRN; }
            set { CashboxRN = value; }
        }
        /// <summary>
        /// The setter stores whatever text FormatDateTime produces, and the getter returns whatever
        /// ParseDateTime makes of that text.
        /// </summary>
        public DateTime StartOnValue
        {
            get { return WebKassaRespondBase.ParseDateTime(StartOn); }
            set { StartOn = WebKassaRespondBase.FormatDateTime(value); }
        }

        public DateTime ReportOnValue
        {
            get { return WebKassaRespondBase.ParseDateTime(ReportOn); }
            set { ReportOn = WebKassaRespondBase.FormatDateTime(value); }
        }

        public DateTime CloseOnValue
        {
            get { return WebKassaRespondBase.ParseDateTime(CloseOn); }
            set { CloseOn = WebKassaRespondBase.FormatDateTime(value); }
        }

        public int CashierCodeValue
        {
            get { return CashierCode; }
            set { CashierCode = value; }
        }

        public int ShiftNumberValue
        {
            get { return ShiftNumber; }
            set { ShiftNumber = value; }
        }

        public int DocumentCountValue
        {
            get { return DocumentCount; }
            set {  DocumentCount = value; }
        }

        public decimal PutMoneySumValue
        {
            get { return PutMoneySum; }
            set { PutMoneySum = value; }
        }

        public decimal TakeMoneySumValue
        {
            get { return TakeMoneySum; }
            set { TakeMoneySum = value; }
        }

        public long ControlSumValue
        {
            get { return ControlSum; }
            set { ControlSum = value; }
        }

        public bool IsOfflineMode
        {
            get { return OfflineMode; }
            set { OfflineMode = value; }
        }

        /// <summary>
        /// The property spells CashBox with a capital B, while the field it wraps is SumInCashbox.
        /// </summary>
        public decimal SumInCashBoxValue
        {
            get { return SumInCashbox; }
            set { SumInCashbox = value; }
        }

        public WebKassaApiOperationTypeSummaryApiModel SellValue
        {
            get { return Sell; }
            set { Sell = value; }
        }

        public WebKassaApiOperationTypeSummaryApiModel BuyValue
        {
            get { return Buy; }
            set { Buy = value; }
        }

        public WebKassaApiOperationTypeSummaryApiModel ReturnSellValue
        {
            get { return ReturnSell; }
            set { ReturnSell = value; }
        }

        public WebKassaApiOperationTypeSummaryApiModel ReturnBuyValue
        {
            get { return ReturnBuy; }
            set { ReturnBuy = value; }
        }

        public WebKassaApiNonNullableType StartNonNullableValue
        {
            get { return StartNonNullable; }
            set { StartNonNullable = value; }
        }

        public WebKassaApiNonNullableType EndNonNullableValue
        {
            get { return EndNonNullable; }
            set { EndNonNullable = value; }
        }
    }
}
