/*
 * Request and reply types for the control tape reports. One request selects a shift by number and
 * the other a date range. Both calls return an array of WebKassaApiControlTapeRespond entries, and
 * the dates travel as text that WebKassaRespondBase formats and parses.
 */
using System;

using CodeBetter.Json;

namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    [SerializeIncludingBase]
    public class WebKassaApiControlTapeNumberRequest
        : WebKassaApiCommonRequestBase
    {
        /// <summary>
        /// Set by GetReportByShiftNumber, which posts this request to Reports/ControlTape.
        /// </summary>
        int ShiftNumber;

        public int ShiftNumberValue
        {
            get { return ShiftNumber; }
            set { ShiftNumber = value; }
        }
    }

    [SerializeIncludingBase]
    public class WebKassaApiControlTapePeriodRequest
        : WebKassaApiCommonRequestBase
    {
        /// <summary>
        /// These fields hold formatted text. Reading DateFromValue or DateToValue parses the text
        /// back, so the round trip always goes through FormatDateTime and ParseDateTime.
        /// </summary>
        string DateFrom;
        string DateTo;

        public DateTime DateFromValue
        {
            get { return WebKassaRespondBase.ParseDateTime(DateFrom); }
            set { DateFrom = WebKassaRespondBase.FormatDateTime(value); }
        }

        public DateTime DateToValue
        {
            get { return WebKassaRespondBase.ParseDateTime(DateTo); }
            set { DateTo = WebKassaRespondBase.FormatDateTime(value); }
        }
    }

    /// <summary>
    /// One entry of the control tape; both report calls in WebKassaApi return an array of these.
    /// </summary>
    public class WebKassaApiControlTapeRespond
    {
        string OperationTypeText;
        decimal Sum;
        long ShiftNumber;
        /// <summary>
        /// Kept as text and exposed as a DateTime only through DateValue.
        /// </summary>
        string Date;
        long EmployeeCode;
        string Number;
        bool IsOffline;

        public string OperationTypeTextValue
        {
            get { return OperationTypeText; }
            set { OperationTypeText = value; }
        }

        public decimal SumValue
        {
            get { return Sum; }
            set { Sum = value; }
        }

        public long ShiftNumberValue
        {
            get { return ShiftNumber; }
            set { ShiftNumber = value; }
        }

        public DateTime DateValue
        {
            get { return WebKassaRespondBase.ParseDateTime(Date); }
            set { Date = WebKassaRespondBase.FormatDateTime(value); }
        }

        public long EmployeeCodeValue
        {
            get { return EmployeeCode; }
            set { EmployeeCode = value; }
        }

        public string NumberValue
        {
            get { return Number; }
            set { Number = value; }
        }

        public bool IsOfflineValue
        {
            get { return IsOffline; }
            set { IsOffline = value; }
        }
    }
}
