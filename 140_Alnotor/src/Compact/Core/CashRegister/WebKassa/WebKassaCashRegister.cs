/*
 * Adapts an online fiscal cash-register service, reached through WebKassaApi, to the base
 * CashRegister contract, and prints every resulting document through the base class's template
 * printers. A check is built in memory: OpenCheck starts a request, the Sale, Purchase and refund
 * overrides add positions through RegisterPosition, and CloseCheck attaches payments, sends the
 * request, keeps the response and prints the receipt unless paper output was turned off. Each call
 * that reaches the service first runs InitializeApi, which logs in once and caches an X report
 * whose cashbox and taxpayer identity fields are copied onto receipts and cash-in/cash-out slips.
 * SetParams must run before use; it loads credentials, the service address and the cashbox number,
 * and clears per-check and login state.
 */
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.FiscalDataObjects;
using Alnotor.Warehouse.MSCashRegister.WebKassa;
using System;

namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
	public class WebKassaCashRegister : Alnotor.Warehouse.Compact.CashRegister
	{
		/// <summary>
		/// One client serves all calls; SetParams sets its BaseUri and CashBoxUniqueNumber, while
		/// login success is tracked separately in _authComplete.
		/// </summary>
		WebKassaApi _api = new WebKassaApi();
		/// <summary>
		/// Created by OpenCheck, or lazily by RegisterPosition if no check was opened; it is kept
		/// after CloseCheck so PrintDocumentByNumber can rebuild the same receipt.
		/// </summary>
		WebKassaApiCheckRequest _currentCheck;     //Текущий чек (заполняется по мере использования функций класса)
		/// <summary>
		/// Null until CloseCheck succeeds; OpenCheck and SetParams reset it, which also disables
		/// reprinting of the previous check.
		/// </summary>
		WebKassaApiCheckRespond _currentCheckRespond; //Результат регистрации чека
		/// <summary>
		/// Holds the number parsed from the last registered check; SetParams sets it to -1 so no
		/// requested number can match before a check is closed.
		/// </summary>
		long _lastDocNumber = 0;

		/// <summary>
		/// VAT percentage treated as already included in the price: it drives the tax amount in
		/// RegisterPosition and the "12%" label in CreateReceiptPosition.
		/// </summary>
		decimal _defaultVAT = 12m;

		/// <summary>
		/// Описывает значение параметра "Не выводить чек на бумагу" для последней операции с чеком
		/// </summary>
		bool _lastDoNotPrintCheckValue = false;

		/// <summary>
		/// Supplies template file names, login data and the service address; SetParams replaces it.
		/// </summary>
		Alnotor.Warehouse.WebKassa _currentSettings = new Warehouse.WebKassa();

		//Settings:
		string _login, _password;
		/// <summary>
		/// Becomes true only after a successful Authorize in InitializeApi and is reset by
		/// SetParams, so changed credentials cause a new login.
		/// </summary>
		bool _authComplete = false;


		/// <summary>
		/// Filled by the first X report in InitializeZXInfo and then reused; only its identity
		/// fields (cashbox IN/RN/SN, taxpayer IN and name) are read, so its shift figures are not
		/// kept current.
		/// </summary>
		WebKassaApiZXRespond _zxInfo; //Можем сохранять некоторую информацию из получаемых результатов - например, где был зарегистрирован текущий чек ККМ

		public WebKassaCashRegister()
            : base()
        {

        }

		public override bool CanPrintOwnSlipTemplate
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The slip template is the same file that PrintString uses.
		/// </summary>
		protected override string OwnSlipTemplateFileName
		{
			get
			{
                return this._currentSettings.PrintStringTemplateFileName;
			}
		}

		/// <summary>
		/// Reports success without any call to the service.
		/// </summary>
		public override bool OpenShift()
		{
			return true;
		}

		/// <summary>
		/// Clearing the response here means PrintDocumentByNumber refuses to reprint once a new
		/// check has begun; the buyer address later appears on the receipt as CustomerAddress.
		/// </summary>
		protected override bool OpenCheck(OpenCheckParameters openCheckParameters)
        {
			_lastDoNotPrintCheckValue = openCheckParameters.DontPrintOnPaper;
			_currentCheck = CreateCheckRequest(openCheckParameters.DocType);
			_currentCheck.CustomerEmailValue = openCheckParameters.BuyerAddress;
			_currentCheckRespond = null;
			return true;
		}

		/// <summary>
		/// These four overrides only choose the DocType; it takes effect only when RegisterPosition
		/// has to create the check itself, because OpenCheck has already fixed the operation type
		/// otherwise.
		/// </summary>
		protected override bool Sale(CashRegPositionArgs args)
		{
			return RegisterPosition(DocType.Sale, args.Name, args.Barcode, args.Price, args.Quantity, args.Section, args.TaxRate);
		}

		protected override bool Purchase(CashRegPositionArgs args)
		{
			return RegisterPosition(DocType.Buy, args.Name, "", args.Price, args.Quantity, args.Section, args.TaxRate);
		}

		protected override bool RefundSale(CashRegPositionArgs args)
		{
			return RegisterPosition(DocType.RefundSale, args.Name, "", args.Price, args.Quantity, args.Section, args.TaxRate);
		}

		protected override bool RefundPurchase(CashRegPositionArgs args)
		{
			return RegisterPosition(DocType.RefundBuy, args.Name, "", args.Price, args.Quantity, args.Section, args.TaxRate);
		}		

		/// <summary>
		/// Needs a check request from OpenCheck or RegisterPosition. Only four of the amounts
		/// become payments, each added only when greater than zero: cash as Cash, bank as
		/// CreditCard, payment 2 as Credit, payment 3 as Tare.
		/// </summary>
		protected override bool CloseCheck(string strText, double dblCash, double dblSum, double bankPaymentSumm, double dblPayment2, double dblPayment3, double dblPayment4, double dblDiscount, byte bSection, double dblPrepayment, double dblCredit, double dblAnotherSum)
		{
			if (!InitializeApi())
				return false;

			if (dblCash > 0)
				_currentCheck.AddPayment(new WebKassaApiPaymentType { PaymentTypeValue = PaymentType.Cash, SumValue = Convert.ToDecimal(dblCash) });
			if (bankPaymentSumm > 0)
				_currentCheck.AddPayment(new WebKassaApiPaymentType { PaymentTypeValue = PaymentType.CreditCard, SumValue = Convert.ToDecimal(bankPaymentSumm) });
			if (dblPayment2 > 0)
				_currentCheck.AddPayment(new WebKassaApiPaymentType { PaymentTypeValue = PaymentType.Credit, SumValue = Convert.ToDecimal(dblPayment2) });
			if (dblPayment3 > 0)
				_currentCheck.AddPayment(new WebKassaApiPaymentType { PaymentTypeValue = PaymentType.Tare, SumValue = Convert.ToDecimal(dblPayment3) });

			// Clears any earlier error so a successful call leaves no stale error behind.
			ResetError();
			// On success the response is stored in the field, which PrintDocumentByNumber relies
			// on.
			if (!_api.Check(_currentCheck, out _currentCheckRespond))
			{
				SetLastError(_api.LastError, _api.LastErrorDescription);
				return false;
			}

			// The service's check number must be a plain integer string; long.Parse throws
			// otherwise.
			_lastDocNumber = long.Parse(_currentCheckRespond.CheckNumberValue);

			//Если используем рекомендации по одноэтапному режиму: 
			if (_lastDoNotPrintCheckValue == true)
				return true; //Отказываемся от печати чека

			// The receipt combines request data (positions, payments, buyer address) with response
			// data (cashbox numbers, check number, shift).
			Receipt rcpt = CreateReceiptData(_currentCheck, _currentCheckRespond);
			return PrintReceiptTemplate(_currentSettings.ReceiptTeplateFileName, rcpt);
		}

		/// <summary>
		/// Returns the value held by this instance; it does not query the service.
		/// </summary>
		public override bool GetLastDocumentNumber(out long documentNumber)
		{
			documentNumber = _lastDocNumber;
			return true;
		}

		/// <summary>
		/// Closes the shift on the service, then prints the returned figures as a Z report using
		/// the same template file that XReport uses.
		/// </summary>
		protected override bool CloseShiftInt()
		{
			if (!InitializeApi())
				return false;

			WebKassaApiZXRespond zxResp = null;
			ResetError();
			if (!_api.CloseShift(out zxResp))
			{
				SetLastError(_api.LastError, _api.LastErrorDescription);
				return false;
			}

			ZXReport zxReport = CreateZXReport(zxResp);
			return PrintZXReportTemplate(_currentSettings.ZXReportTemplateFileName, zxReport);
		}

		public override bool Beep()
		{
			return true;
		}

		/// <summary>
		/// Left-aligned text; the overload below centres it. Both use the PrintString template.
		/// </summary>
		public override bool PrintString(string strText)
		{
			return PrintStringTemplate(_currentSettings.PrintStringTemplateFileName, strText, Drawing.ContentAlignment.MiddleLeft);
		}

		public override bool PrintString(string strText, bool fCenter)
		{
			return PrintStringTemplate(_currentSettings.PrintStringTemplateFileName, strText, Drawing.ContentAlignment.MiddleCenter);
		}

        public override bool CheckDevice()
        {
			return true;
        }

        /// <summary>
        /// Builds the status from a fresh X report. The session is always reported as open. If the
        /// shift has no close time (DateTime.MinValue), its end is start plus 24 hours: a shift
        /// started at 09:00 ends at 09:00 the next day. Otherwise the end is the report time plus
        /// 24 hours.
        /// </summary>
        public override bool GetCommonStatus(CRCommonStatus status)
		{
			if (!InitializeApi())
				return false;

			WebKassaApiZXRespond respond = null;
			ResetError();
			if (!_api.XReport(out respond))
			{
				SetLastError(_api.LastError, _api.LastErrorDescription);
				return false;
			}

			status.CurrentTime = respond.ReportOnValue;

			status.IsSessionOpened = true;

			if (respond.CloseOnValue == DateTime.MinValue)
				status.SessionEndTime = respond.StartOnValue.AddHours(24.0);
			else
				status.SessionEndTime = status.CurrentTime.AddHours(24.0);

			status.SessionNumber = respond.ShiftNumberValue;
			status.SumInBox = Convert.ToDouble(respond.SumInCashBoxValue);

			status.ResetError();
			return true;
		}

		/// <summary>
		/// Returns Unknown when the status request fails, OpenedShift24 when the status reports an
		/// expired session, and OpenedShift otherwise; a closed shift is never returned.
		/// </summary>
		public override Warehouse.Compact.CashRegister.ShiftMode GetState()
		{
			CRCommonStatus status = new CRCommonStatus();
			if (!GetCommonStatus(status))
				return Warehouse.Compact.CashRegister.ShiftMode.Unknown;

			if (status.IsSessionExpired)
				return Warehouse.Compact.CashRegister.ShiftMode.OpenedShift24;

			return Warehouse.Compact.CashRegister.ShiftMode.OpenedShift;
		}

		/// <summary>
		/// The amount is converted to decimal before sending; the printed slip takes its sum and
		/// time from the response and its identity fields from the cached X report.
		/// </summary>
		public override bool Deposit(double dblSum)
		{
			if (!InitializeApi())
				return false;

			ResetError();
			WebKassaApiMoneyBoxRespond respond = null;
			if (!_api.Deposit(Convert.ToDecimal(dblSum), out respond))
			{
				SetLastError(_api.LastError, _api.LastErrorDescription);
				return false;
			}

			CashboxMoney info = CreateCashboxMoneyInfo(respond);
			return PrintCashboxMoneyTemplate(_currentSettings.DepositTemplateFileName, info);
		}

		/// <summary>
		/// Same flow as Deposit, printed with the payout template.
		/// </summary>
		public override bool Payout(double dblSum)
		{
			if (!InitializeApi())
				return false;

			ResetError();
			WebKassaApiMoneyBoxRespond respond = null;
			if (!_api.Payout(Convert.ToDecimal(dblSum), out respond))
			{
				SetLastError(_api.LastError, _api.LastErrorDescription);
				return false;
			}
			CashboxMoney info = CreateCashboxMoneyInfo(respond);
			return PrintCashboxMoneyTemplate(_currentSettings.PayoutTemplateFileName, info);
		}

		/// <summary>
		/// Fetches the control-tape records for the given shift and prints them as shift totals.
		/// </summary>
		public override bool PrintShiftTotal(short sShift)
		{
			if (!InitializeApi())
				return false;

			WebKassaApiControlTapeRespond[] resp = null;

			ResetError();
			if (!this._api.GetReportByShiftNumber(sShift, out resp))
			{
				SetLastError(_api.LastError, _api.LastErrorDescription);
				return false;
			}

			PrintShiftTotalByRespond(resp);
			return true;
		}

		/// <summary>
		/// Fetches control-tape records for the date range and prints them through the same
		/// shift-total path as PrintShiftTotal.
		/// </summary>
		public override bool PrintByDate(DateTime dateFrom, DateTime dateTo, bool fFullReport, bool fByShift)
		{
			if (!InitializeApi())
				return false;

			WebKassaApiControlTapeRespond[] resp = null;

			ResetError();
			if (!this._api.GetReportByPeriod(dateFrom, dateTo, out resp))
			{
				SetLastError(_api.LastError, _api.LastErrorDescription);
				return false;
			}

			PrintShiftTotalByRespond(resp);
			return true;
		}

		/// <summary>
		/// Unlike GetCommonStatus, this prints the X report; it does not refresh the cached
		/// _zxInfo.
		/// </summary>
		public override bool XReport()
		{
			if (!InitializeApi())
				return false;

			WebKassaApiZXRespond resp = null;
			ResetError();
			if (!this._api.XReport(out resp))
			{
				SetLastError(_api.LastError, _api.LastErrorDescription);
				return false;
			}

			Warehouse.Compact.FiscalDataObjects.ZXReport zxReport = CreateZXReport(resp);
			return PrintZXReportTemplate(_currentSettings.ZXReportTemplateFileName, zxReport);
		}

		/// <summary>
		/// Makes no API call and changes no state; the pending request remains until the next
		/// OpenCheck replaces it.
		/// </summary>
		public override bool CancelCheck()
		{
			return true;
		}

		public override bool ContinuePrint()
		{
			return true;
		}

		/// <summary>
		/// If the settings are not of this service's type, the cast stores null and the method
		/// returns true without touching any other state.
		/// </summary>
		public override bool SetParams(Warehouse.ICashRegister icr)
		{
			_currentSettings = icr as Alnotor.Warehouse.WebKassa;
			if (_currentSettings == null)
				return true;
			_currentCheck = null;
			_currentCheckRespond = null;
			_lastDocNumber = -1;
			_authComplete = false;

			_login = _currentSettings.Login;
			_password = _currentSettings.Password;

			_api.BaseUri = _currentSettings.BaseURL;

			// Compared before assignment so the cached identity survives when the cashbox is
			// unchanged; a different cashbox makes the next InitializeApi fetch a new X report.
			if (_api.CashBoxUniqueNumber != _currentSettings.UniqueCashboxNumber)
				_zxInfo = null;
			_api.CashBoxUniqueNumber = _currentSettings.UniqueCashboxNumber;
			return true;
		}

		public override Warehouse.ZReport GetZReport()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Only the most recently closed check can be reprinted. For example, after check 57
		/// closes, 57 reprints, while 56, or 57 after a new OpenCheck, fails with
		/// OnlyLastDocumentPrintAllowed.
		/// </summary>
		public override bool PrintDocumentByNumber(long number)
		{
			if (_lastDocNumber != number || _currentCheck == null || _currentCheckRespond == null)
			{
				SetLastError(Warehouse.CashRegisterError.OnlyLastDocumentPrintAllowed);
				return false;
			}
			
			Receipt rcpt = CreateReceiptData(_currentCheck, _currentCheckRespond);
			return PrintReceiptTemplate(_currentSettings.ReceiptTeplateFileName, rcpt);
		}

		#region Worker methods

		#region Common stuff

		/// <summary>
		/// Identity fields are filled only when the X report is cached; sum and date come from the
		/// deposit or payout response.
		/// </summary>
		CashboxMoney CreateCashboxMoneyInfo(WebKassaApiMoneyBoxRespond resp)
		{
			CashboxMoney res = new CashboxMoney();

			if (_zxInfo != null)
			{
				res.CashboxIN = _zxInfo.CashboxINValue.ToString();
				res.CashboxRN = _zxInfo.CashboxRNValue;
				res.CashboxSN = _zxInfo.CashboxSNValue;
				res.TaxPayerIN = _zxInfo.TaxPayerINValue;
				res.TaxPayerName = _zxInfo.TaxPayerNameValue;
			}

			res.Sum = resp.SumValue;
			res.Date = resp.DateTimeValue;

			return res;
		}

		/// <summary>
		/// Maps the service's numeric code to the register's error set by casting it to Error. If
		/// translation throws, the error is logged and falls back to Unknown, with the description
		/// prefixed by the code, e.g. 7 and "x" become "7:x".
		/// </summary>
		void SetLastError(int errorCode, string errorDescription)
		{
			try
			{
				_lastError = ErrorStaticUtils.TranslateError((Error)errorCode);
				_lastExtErrorDescription = errorDescription;
			}
			catch (Exception ex)
			{
				Log.Write("WebKassa.SetLastError", ex);
				_lastError = Warehouse.CashRegisterError.Unknown;
				_lastExtErrorDescription = string.Format("{0}:{1}", errorCode, errorDescription);
			}
		}

		/// <summary>
		/// The result decides whether RegisterPosition computes a tax amount.
		/// </summary>
		TaxType GetTaxType(Warehouse.Compact.CRTaxRate taxRate)
		{
			switch (taxRate)
			{
				// The default-rate request maps to VAT here, as does every rate other than
				// explicit no-tax; all are treated as VAT at _defaultVAT.
				case Warehouse.Compact.CRTaxRate.ApplyDefaultRate:
					return TaxType.VAT;

				case Warehouse.Compact.CRTaxRate.NoTaxes:
					return TaxType.No;

				case Warehouse.Compact.CRTaxRate.Twelve:
					return TaxType.VAT;

				default:
					return TaxType.VAT;
			}
		}

		/// <summary>
		/// Only Buy and the two refund types get their own operation; Sale, Unknown and every RC
		/// variant are sent as a sale.
		/// </summary>
		OperationType GetOperationType(DocType docType)
		{
			switch (docType)
			{
				case DocType.Buy:
					return OperationType.Buy;

				case DocType.RefundSale:
					return OperationType.RefundSale;

				case DocType.RefundBuy:
					return OperationType.RefundBuy;

				case DocType.Unknown:
				case DocType.Sale:
				case DocType.RCSale:
				case DocType.RCBuy:
				case DocType.RCRefundSale:
				case DocType.RCRefundBuy:
				default:
					return OperationType.Sale;
			}
		}

		/// <summary>
		/// Positions and payments are added later; rounding is per position.
		/// </summary>
		WebKassaApiCheckRequest CreateCheckRequest(DocType docType)
		{
			WebKassaApiCheckRequest resp = new WebKassaApiCheckRequest();

			resp.OperationTypeValue = GetOperationType(docType);
			resp.RoundTypeValue = RoundType.Position;

			return resp;
		}

		/// <summary>
		/// Skips work once login and the identity cache both exist. A failed login leaves
		/// _authComplete false, so the next call tries again; a successful login is not repeated if
		/// only the X report failed.
		/// </summary>
		bool InitializeApi()
		{
			if (_authComplete && _zxInfo != null)
				return true;

			ResetError();
			//Проверку авторизации и учета можно сделать по-другому - эти проверки можно сделать при установке параметров. Но будут ограничения - на 1 кассе нельзя будет держать 2 разных корпоративных аккаунта.
			if (!_authComplete)
				_authComplete = _api.Authorize(_login, _password);

			if (!_authComplete)
			{
				SetLastError(_api.LastError, _api.LastErrorDescription);
				return false;
			}

			if (_zxInfo == null && !InitializeZXInfo())
				return false;

			return true;
		}

		/// <summary>
		/// The X report is written straight into the cached field.
		/// </summary>
		bool InitializeZXInfo()
		{
			if (_zxInfo != null)
				return true;

			if (!_api.XReport(out _zxInfo))
			{
				SetLastError(_api.LastError, _api.LastErrorDescription);
				return false;
			}

			return true;
		}

		/// <summary>
		/// If no check is open, one is created with this position's docType, and later positions
		/// cannot change it. The barcode is not placed on the position. VAT is extracted from the
		/// VAT-inclusive line total: qty 2 at 56 gives 112 × 12 / 112 = 12.00; qty 1 at 100 gives
		/// 1200 / 112 = 10.714…, rounded to 10.71. Decimal Math.Round sends exact midpoints to the
		/// even digit.
		/// </summary>
		bool RegisterPosition(Warehouse.Compact.CashRegister.DocType docType, string strText, string strBarcode, double dblPrice, double dblQuantity, byte bSection, Warehouse.Compact.CRTaxRate taxRate)
		{
			if (_currentCheck == null)
				_currentCheck = CreateCheckRequest(docType);

			WebKassaApiPositionType pos = new WebKassaApiPositionType();
			pos.Quantity = Convert.ToDecimal(dblQuantity);
            pos.PositionPrice = Convert.ToDecimal(dblPrice);
            pos.TaxTypeValue = GetTaxType(taxRate);
			pos.PosName = strText;
            // The section byte is sent as its decimal text, e.g. 3 becomes "3".
            pos.Section = bSection.ToString();
			if (pos.TaxTypeValue == TaxType.VAT)
			{
				pos.TaxValue = Math.Round(((pos.Quantity * pos.PositionPrice) * this._defaultVAT) / (100 + this._defaultVAT), 2);
			}
			_currentCheck.AddPosition(pos);
			return true;
		}

		#endregion

		#region Control tape

		/// <summary>
		/// A null or empty list prints nothing and counts as success; otherwise one element is
		/// produced per record, in the same order.
		/// </summary>
		bool PrintShiftTotalByRespond(WebKassaApiControlTapeRespond[] resp)
		{
			if (resp == null || resp.Length == 0)
				return true;

			ShiftTotalElement[] shiftTotals = new ShiftTotalElement[resp.Length];
			for (int i = 0; i < shiftTotals.Length; i++)
				shiftTotals[i] = CreateShitTotalElement(resp[i]);

			return PrintShiftTotalTemplate(_currentSettings.ShiftTotalTemplateFileName, shiftTotals);
		}

		#endregion

		#region Receipt

		/// <summary>
		/// Cashbox numbers are written both to the nested Cashbox object and to the flat fields,
		/// presumably for templates that read either form. Positions and payments come from the
		/// request rather than the response.
		/// </summary>
		Receipt CreateReceiptData(WebKassaApiCheckRequest req, WebKassaApiCheckRespond resp)
		{
			Receipt rcpt = new Receipt();

			rcpt.Cashbox.UniqueNumber = resp.CashboxValue.UniqueNumberValue;
			rcpt.Cashbox.IdentityNumber = resp.CashboxValue.IdentityNumberValue;
			rcpt.Cashbox.RegistrationNumber = resp.CashboxValue.RegistrationNumberValue;

			rcpt.CashboxIN = resp.CashboxValue.IdentityNumberValue;
			rcpt.CashboxRN = resp.CashboxValue.RegistrationNumberValue;
			rcpt.CashboxSN = resp.CashboxValue.UniqueNumberValue;

			rcpt.CheckNumber = resp.CheckNumberValue;
			rcpt.CheckOrderNumber = resp.CheckOrderNumberValue;
			rcpt.DateTime = resp.DateTimeValue;
			rcpt.IsOfflineMode = resp.IsOfflineMode;
			rcpt.ShiftNumber = resp.ShiftNumberValue;

			rcpt.CustomerAddress = req.CustomerEmailValue;

			rcpt.OperationTypeName = GetOperationTypeName(req.OperationTypeValue);
			rcpt.RoundTypeName = GetRoundTypeName(req.RoundTypeValue);

            // Requests built by CreateCheckRequest carry only the four values handled there, so
            // the throwing default is not reached for them.
            rcpt.ReceiptType = GetReceiptTypeInt(req.OperationTypeValue);

            for (int i = 0; i < req.PositionCount; i++)
				rcpt.Positions.Add(CreateReceiptPosition(req.GetPosition(i)));

			for (int i = 0; i < req.PaymentCount; i++)
				rcpt.Payments.Add(CreateReceiptPayment(req.GetPayment(i)));

			if (_zxInfo != null)
			{
				rcpt.TaxPayerIN = _zxInfo.TaxPayerINValue;
				rcpt.TaxPayerName = _zxInfo.TaxPayerNameValue;
			}

			return rcpt;
		}

        private ReceiptType GetReceiptTypeInt(OperationType operationType)
        {
            switch (operationType)
            {
				case OperationType.Buy:
					return ReceiptType.Buy;
				case OperationType.RefundBuy:
					return ReceiptType.RefundBuy;
				case OperationType.Sale:
					return ReceiptType.Sale;
				case OperationType.RefundSale:
					return ReceiptType.RefundSale;
				default:
					throw new CRException("Unknown webkassa operation");
			}
        }

        /// <summary>
        /// Names are localized through LR.Get, with a generic text for unlisted types.
        /// </summary>
        string GetOperationTypeName(OperationType operType)
		{
			switch (operType)
			{
				case OperationType.Buy:
					return LR.Get("Purchase");

				case OperationType.RefundBuy:
					return LR.Get("Refund of the purchase");

				case OperationType.Sale:
					return LR.Get("Sale");

				case OperationType.RefundSale:
					return LR.Get("Return of sale");

				default:
					return LR.Get("Unknown type of operation");
			}
		}
		/// <summary>
		/// Localized label for the rounding mode; CreateCheckRequest always sets per-position
		/// rounding.
		/// </summary>
		string GetRoundTypeName(RoundType rt)
		{
			switch (rt)
			{
				case RoundType.No:
					return LR.Get("Without rounding");

				case RoundType.Sum:
					return LR.Get("For the amount of");

				case RoundType.Position:
					return LR.Get("To the position");

				default:
					return LR.Get("Unknown rounding type");
			}
		}

		/// <summary>
		/// Every taxed position is labelled with _defaultVAT, e.g. "12%", and classified as VAT12,
		/// matching the single rate that RegisterPosition applies.
		/// </summary>
		Position CreateReceiptPosition(WebKassaApiPositionType pos)
		{
			Position res = new Position();

			res.Quantity = pos.Quantity;
			res.Discount = pos.DiscountValue;
			res.DiscountDeleted = pos.IsDiscountDeleted;
			res.Markup = pos.MarkupValue;
			res.MarkupDeleted = pos.IsMarkupDeleted;
			res.PositionName = pos.PosName;
			res.Price = pos.PositionPrice;
			res.Section = pos.Section;
			res.Storno = pos.Storno;
			res.Tax = pos.TaxValue;
			
			if (pos.TaxTypeValue == TaxType.No)
				res.TaxName = LR.Get("Without VAT");
			else
				res.TaxName = _defaultVAT.ToString() + "%";

			res.TaxType = GetKnownTaxType(pos.TaxTypeValue);

			return res;
		}

		KnownTaxType GetKnownTaxType(TaxType taxType)
		{
			switch (taxType)
			{
				case TaxType.No:
					return KnownTaxType.NONE;

				default:
					return KnownTaxType.VAT12;
			}
		}


		/// <summary>
		/// Payment names come from the same mapping used for report totals by type.
		/// </summary>
		Payment CreateReceiptPayment(WebKassaApiPaymentType payment)
		{
			Payment res = new Payment();
			res.PaymentName = GetPaymentTypeName(payment.PaymentTypeValue);
			res.Sum = payment.SumValue;
			return res;
		}

		/// <summary>
		/// An unlisted payment type yields an empty name rather than a placeholder.
		/// </summary>
		string GetPaymentTypeName(PaymentType pt)
		{
			switch (pt)
			{
				case PaymentType.Cash:
					return LR.Get("In cash");

				case PaymentType.CreditCard:
					return LR.Get("By bank card");

				case PaymentType.Credit:
					return LR.Get("Credit");

				case PaymentType.Tare:
					return LR.Get("Tara");

				default:
					return "";
			}
		}

		#endregion

		#region Shifttotals

		/// <summary>
		/// Copies the control-tape record field for field.
		/// </summary>
		ShiftTotalElement CreateShitTotalElement(WebKassaApiControlTapeRespond r)
		{
			ShiftTotalElement ste = new ShiftTotalElement();

			ste.Date = r.DateValue;
			ste.EmployeeCode = r.EmployeeCodeValue;
			ste.IsOffline = r.IsOfflineValue;
			ste.Number = r.NumberValue;
			ste.OperationTypeText = r.OperationTypeTextValue;
			ste.ShiftNumber = r.ShiftNumberValue;
			ste.Sum = r.SumValue;

			return ste;
		}


		#endregion

		#region ZXReport

		/// <summary>
		/// Scalar fields are copied directly; each operation section and non-nullable sum is
		/// converted only when the service returned it, so missing sections leave the report's
		/// defaults in place.
		/// </summary>
		Warehouse.Compact.FiscalDataObjects.ZXReport CreateZXReport(WebKassaApiZXRespond resp)
		{
			Warehouse.Compact.FiscalDataObjects.ZXReport zxRep = new Warehouse.Compact.FiscalDataObjects.ZXReport();

			zxRep.CashboxIN = resp.CashboxINValue;
			zxRep.CashboxRN = resp.CashboxRNValue;
			zxRep.CashboxSN = resp.CashboxSNValue;
			zxRep.CashierCode = resp.CashierCodeValue;
			zxRep.CloseOn = resp.CloseOnValue;
			zxRep.ControlSum = resp.ControlSumValue;
			zxRep.DocumentCount = resp.DocumentCountValue;
			zxRep.IsOfflineMode = resp.IsOfflineMode;
			zxRep.PutMoneySum = resp.PutMoneySumValue;
			zxRep.ReportNumber = resp.ReportNumberValue;
			zxRep.ReportOn = resp.ReportOnValue;
			zxRep.ShiftNumber = resp.ShiftNumberValue;
			zxRep.StartOn = resp.StartOnValue;
			zxRep.SumInCashBox = resp.SumInCashBoxValue;
			zxRep.TakeMoneySum = resp.TakeMoneySumValue;
			zxRep.TaxPayerIN = resp.TaxPayerINValue;
			zxRep.TaxPayerName = resp.TaxPayerNameValue;
			zxRep.TaxPayerVAT = resp.TaxPayerVATValue;
			zxRep.TaxPayerVATNumber = resp.TaxPayerVATNumberValue;
			zxRep.TaxPayerVATSeria = resp.TaxPayerVATSeriaValue;


			if (resp.BuyValue != null)
				zxRep.Buy = CreateOperationSummary(resp.BuyValue);
			if (resp.SellValue != null)
				zxRep.Sell = CreateOperationSummary(resp.SellValue);
			if (resp.ReturnSellValue != null)
				zxRep.ReturnSell = CreateOperationSummary(resp.ReturnSellValue);
			if (resp.ReturnBuyValue != null)
				zxRep.ReturnBuy = CreateOperationSummary(resp.ReturnBuyValue);

			if (resp.StartNonNullableValue != null)
				zxRep.StartNonNullableSum = CreateNonNullableSumm(resp.StartNonNullableValue);
			if (resp.EndNonNullableValue != null)
				zxRep.EndNonNullableSum = CreateNonNullableSumm(resp.EndNonNullableValue);

			return zxRep;
		}

		/// <summary>
		/// Per-type payment totals are copied in index order.
		/// </summary>
		OperationSummary CreateOperationSummary(WebKassaApiOperationTypeSummaryApiModel s)
		{
			OperationSummary r = new Warehouse.Compact.FiscalDataObjects.OperationSummary();
			r.Change = s.ChangeValue;
			r.Count = s.CountValue;
			r.Discount = s.DiscountValue;
			r.Markup = s.MarkupValue;
			r.Taken = s.TakenValue;
			r.VAT = s.VATValue;

			for (int i = 0; i < s.PaymentsByTypesApiModelCount; i++)
				r.PaymentsByType.Add(CreatePaymentByType(s.GetPaymentsByTypesApiModel(i)));

			return r;
		}

		/// <summary>
		/// The payment type is kept both as its integer value and as a localized name.
		/// </summary>
		PaymentByType CreatePaymentByType(WebKassaApiPaymentsByTypesApiModel p)
		{
			PaymentByType r = new PaymentByType();

			r.PaymentType = (int)p.PaymentTypeValue;
			r.Sum = p.SumValue;
			r.PaymentTypeName = GetPaymentTypeName(p.PaymentTypeValue);

			return r;
		}

		/// <summary>
		/// Copies the four cumulative totals unchanged.
		/// </summary>
		NonNullableSum CreateNonNullableSumm(WebKassaApiNonNullableType s)
		{
			NonNullableSum r = new Warehouse.Compact.FiscalDataObjects.NonNullableSum();

			r.Buy = s.BuyValue;
			r.ReturnBuy = s.ReturnBuyValue;
			r.ReturnSell = s.ReturnSellValue;
			r.Sell = s.SellValue;

			return r;
		}
		#endregion
		#endregion

		#region OE

		public override bool ReadTable(byte bTable, short sRow, byte bField, out byte[] bAnswer)
		{
			throw new NotImplementedException();
		}

		public override bool WriteTable(byte bTable, short sRow, byte bField, byte[] bValue)
		{
			throw new NotImplementedException();
		}

		public override bool GetTableStruct(byte bTable, out byte[] bAnswer)
		{
			throw new NotImplementedException();
		}
		public override bool GetFieldStruct(byte bTable, short sRow, byte bField, out byte[] bAnswer)
		{
			throw new NotImplementedException();
		}

		public override bool GetDateTime(out DateTime dateTime)
		{
			throw new NotImplementedException();
		}

		public override bool SetTime(DateTime dateTime)
		{
			throw new NotImplementedException();
		}

		public override bool SetDate(DateTime dateTime)
		{
			throw new NotImplementedException();
		}

		public override bool PrintByShift(short sShiftFrom, short sShiftTo, bool fFullReport, bool fByShift)
		{
			throw new NotImplementedException();
		}

		public override bool Reversal(string strText, double dblPrice, double dblQuantity, byte bSection, CRTaxRate taxRate)
		{
			throw new NotImplementedException();
		}
		public override bool PrintOFDStatus()
		{
			throw new NotImplementedException();
		}


		#endregion

		#region for supporting Compact.dll

		public override bool GetLastReceiptInfo(FiscalDataObjects.Receipt result)
		{
			throw new NotImplementedException();
		}

		public override bool GetXReportData(FiscalDataObjects.ZXReport result)
		{
			throw new NotImplementedException();
		}

		public override bool GetOFDStatus(CROFDStatus status)
		{
			throw new NotImplementedException();
		}

		public override bool PrintTotalCalcStatusReciept()
		{
			throw new NotImplementedException();
		}

		public override bool WritePayAgentProps(CRPayAgentProps props)
		{
			throw new NotImplementedException();
		}

		public override bool WritePayBankAgentProps(CRPayBankAgentProps props)
		{
			throw new NotImplementedException();
		}

		public override bool WriteCorrectionReceiptParams(CRCorrectionReceiptParams p)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region ReceiptPrintController members

		/// <summary>
		/// Header-line count changes are not supported, so both methods record NotImplemenetedInMS
		/// and return false.
		/// </summary>
		public override bool SetClisheStringsCount(byte count)
		{
			SetLastError(Warehouse.CashRegisterError.NotImplemenetedInMS);
			return false;
		}

		public override bool RestoreClisheStringsCount()
		{
			SetLastError(Warehouse.CashRegisterError.NotImplemenetedInMS);
			return false;
		}

		/// <summary>
		/// Reports no fixed character width.
		/// </summary>
		public override int CharLineWidth
        {
			get
            {
				return 0;

			}
        }
		#endregion

		/// <summary>
		/// Needs no admin-dependent setup and reports success.
		/// </summary>
		protected override bool InitializeAdminDependedParamsInt()
		{
			return true;
		}
	}
}
