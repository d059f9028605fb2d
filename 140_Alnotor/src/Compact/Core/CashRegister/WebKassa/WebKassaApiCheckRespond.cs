/*
 * Reply to a Check call, holding the check number and order number, an offline flag, a timestamp,
 * the cash box parameters and the shift number.
 */
using System;

namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public class WebKassaApiCheckRespond
    {
        string CheckNumber;
        int CheckOrderNumber;
        bool OfflineMode;
        /// <summary>
        /// The timestamp is kept as text. DateTimeValue parses it with
        /// WebKassaRespondBase.ParseDateTime on each read and formats it with FormatDateTime on
        /// each write.
        /// </summary>
        string DateTime;
        WebKassaApiCashBoxParameters Cashbox;
        long ShiftNumber;

        public string CheckNumberValue
        {
            get { return CheckNumber; }
            set { CheckNumber = value; }
        }

        public int CheckOrderNumberValue
        {
            get { return CheckOrderNumber; }
            set { CheckOrderNumber = value; }
        }

        public bool IsOfflineMode
        {
            get { return OfflineMode; }
            set { OfflineMode = value; }
        }

        /// <summary>
        /// Written as System.DateTime because, inside this class, the name DateTime refers to the
        /// string field.
        /// </summary>
        public System.DateTime DateTimeValue
        {
            get
            {
                return WebKassaRespondBase.ParseDateTime(DateTime);
            }
            set
            {
                var str = WebKassaRespondBase.FormatDateTime(value);
                DateTime = str;
            }
        }

        public WebKassaApiCashBoxParameters CashboxValue
        {
            get { return Cashbox;  }
        }

        public long ShiftNumberValue
        {
            get { return ShiftNumber; }
            set { ShiftNumber = value; }
        }
    }
}
