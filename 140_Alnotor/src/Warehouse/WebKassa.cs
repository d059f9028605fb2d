/*
 * Holds the settings of a CashRegister subtype: service credentials, the base address of its API,
 * a unique cashbox number, and the label template file names for receipts, Z/X reports, printed
 * strings, shift totals, deposits, payouts and slips. Each property is a plain accessor over its
 * backing field with no validation or trimming, so null, empty or duplicate values are stored
 * exactly as given.
 */
using Alnotor.Warehouse.Compact.FiscalDataObjects;
using Alnotor.Diagnostics;
using Alnotor.Warehouse.Compact;
using Alnotor.Parsing;

namespace Alnotor.Warehouse
{
    public class WebKassa:CashRegister
    {
        /// <summary>
        /// No initializer, so Login stays null until assigned; the same holds for Password and
        /// UniqueCashboxNumber.
        /// </summary>
        string _login;
        public string Login
        {
            get
            {
                return _login;
            }
            set
            {
                _login = value;
            }
        }

        string _password;
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        /// <summary>
        /// Has a built-in default; assigning BaseURL replaces it, and the value is kept exactly as
        /// set, including any trailing slash.
        /// </summary>
        private string _baseURL = "http://devkkm.webkassa.kz/api/";
        public string BaseURL
        {
            get
            {
                return _baseURL;
            }
            set
            {
                _baseURL = value;
            }
        }

        string _uniqueCashboxNumber;
        public string UniqueCashboxNumber
        {
            get
            {
                return _uniqueCashboxNumber;
            }
            set
            {
                _uniqueCashboxNumber = value;
            }
        }

        /// <summary>
        /// Template names default to bare file names with no directory part, so whatever opens them
        /// decides the folder they are looked up in.
        /// </summary>
        string _receiptTemplateFileName = "CashRegisterReceipt.lbl";
        /// <summary>
        /// Callers reach this field through ReceiptTeplateFileName, spelled exactly as written
        /// here.
        /// </summary>
        public string ReceiptTeplateFileName
        {
            get { return _receiptTemplateFileName; }
            set { _receiptTemplateFileName = value; }
        }

        string _ZXReportTemplateFileName = "CashRegisterZXReport.lbl";
        public string ZXReportTemplateFileName
        {
            get { return _ZXReportTemplateFileName; }
            set { _ZXReportTemplateFileName = value; }
        }

        string _printStringTemplateFileName = "CashRegisterPrintString.lbl";
        public string PrintStringTemplateFileName
        {
            get { return _printStringTemplateFileName; }
            set { _printStringTemplateFileName = value; }
        }

        string _shiftTotalTemplateFileName = "CashRegisterShiftTotal.lbl";
        public string ShiftTotalTemplateFileName
        {
            get { return _shiftTotalTemplateFileName; }
            set { _shiftTotalTemplateFileName = value; }
        }

        string _depositTemplateFileName = "CashRegisterDeposit.lbl";
        public string DepositTemplateFileName
        {
            get { return _depositTemplateFileName; }
            set { _depositTemplateFileName = value; }
        }

        string _payoutTemplateFileName = "CashRegisterPayout.lbl";
        public string PayoutTemplateFileName
        {
            get { return _payoutTemplateFileName; }
            set { _payoutTemplateFileName = value; }
        }

        string _slipTemplateFileName = "CashRegisterSlip.lbl";
        public string SlipTemplateFileName
        {
            get { return _slipTemplateFileName; }
            set { _slipTemplateFileName = value; }
        }
    }
}
