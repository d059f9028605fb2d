/*
 * Settings for a CashRegister subclass: the base URL, login, password and unique cashbox number.
 * It also holds label template file names for receipts, ZX reports, print strings, shift totals,
 * deposits, payouts and slips. Every member is a plain read-write property over a private field,
 * with no validation and no overrides.
 */
namespace Alnotor.Warehouse
{
	public class WebKassa : CashRegister
	{
		#region Private fields

		/// <summary>
		/// The base URL has a built-in default; setting BaseURL replaces it entirely.
		/// </summary>
		private string _baseURL = "http://devkkm.webkassa.kz/api/";
		/// <summary>
		/// Login, password and cashbox number have no initializer and stay null until assigned. In
		/// contrast, each template name below starts with a fixed .lbl file name.
		/// </summary>
		private string _login;
		private string _password;
		private string _uniqueCashboxNumber;
		private string _receiptTemplateFileName = "CashRegisterReceipt.lbl";
		/// <summary>
		/// This field is exposed through the ZXReportTemplateFileName property.
		/// </summary>
		private string _ZXReportTemplateFileName = "CashRegisterZXReport.lbl";
		private string _printStringTemplateFileName = "CashRegisterPrintString.lbl";
		private string _shiftTotalTemplateFileName = "CashRegisterShiftTotal.lbl";
		private string _depositTemplateFileName = "CashRegisterDeposit.lbl";
		private string _payoutTemplateFileName = "CashRegisterPayout.lbl";
		private string _slipTemplateFileName = "CashRegisterSlip.lbl";
		#endregion

		#region Public Properties

		public string Login
		{
			get { return _login; }
			set { _login = value; }
		}

		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		public string BaseURL
		{
			get { return _baseURL; }
			set { _baseURL = value; }
		}

		public string UniqueCashboxNumber
		{
			get { return _uniqueCashboxNumber; }
			set { _uniqueCashboxNumber = value; }
		}

		public string ReceiptTeplateFileName
		{
			get { return _receiptTemplateFileName; }
			set { _receiptTemplateFileName = value; }
		}

		public string ZXReportTemplateFileName
		{
			get { return _ZXReportTemplateFileName; }
			set { _ZXReportTemplateFileName = value; }
		}

		public string PrintStringTemplateFileName
		{
			get { return _printStringTemplateFileName; }
			set { _printStringTemplateFileName = value; }
		}

		public string ShiftTotalTemplateFileName
		{
			get { return _shiftTotalTemplateFileName; }
			set { _shiftTotalTemplateFileName = value; }
		}

		public string DepositTemplateFileName
		{
			get { return _depositTemplateFileName; }
			set { _depositTemplateFileName = value; }
		}

		public string PayoutTemplateFileName
		{
			get { return _payoutTemplateFileName; }
			set { _payoutTemplateFileName = value; }
		}

		public string SlipTemplateFileName
		{
			get { return _slipTemplateFileName; }
			set { _slipTemplateFileName = value; }
		}
		#endregion
	}
}
