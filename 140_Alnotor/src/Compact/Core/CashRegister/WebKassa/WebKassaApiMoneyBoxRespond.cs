/*
 * Reply to a deposit or payout, holding the sum, a text timestamp, an offline flag and the cash
 * box parameters.
 */
using System;

namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public class WebKassaApiMoneyBoxRespond
    {
        decimal Sum;
        string DateTime;
        bool OfflineMode;
        WebKassaApiCashBoxParameters Cashbox;

        public decimal SumValue
        {
            get { return Sum; }
            set { Sum = value; }
        }

        public bool IsOfflineMode
        {
            get { return OfflineMode; }
            set { OfflineMode = value; }
        }

        /// <summary>
        /// Typed as System.DateTime because the field named DateTime hides the type name here; the
        /// text is parsed on every read and reformatted on every write.
        /// </summary>
        public System.DateTime DateTimeValue
        {
            get { return WebKassaRespondBase.ParseDateTime(DateTime); }
            set { DateTime = WebKassaRespondBase.FormatDateTime(value); }
        }

        public WebKassaApiCashBoxParameters CashboxValue
        {
            get { return Cashbox; }
            set { Cashbox = value; }
        }
    }
}
