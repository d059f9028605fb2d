/*
 * Client for the WebKassa service that turns each cash register operation into a request object,
 * posts it through ServiceUtil and reports the outcome as a bool, with details in LastError and
 * LastErrorDescription. Authorize must succeed first, because it stores the token that every later
 * request carries. Each request also carries CashBoxUniqueNumber, which the caller sets. The
 * request address is BaseUri with the function name appended. Invoke is the single path to the
 * service, and it maps both service errors and thrown exceptions to the stored error code and
 * text.
 */
using System;
using System.Net.Http;

namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
    public class WebKassaApi
    {
        /// <summary>
        /// Codes this class sets itself: -1 when the call threw during serialization, transport or
        /// parsing, and -2 when the service reported anything other than exactly one error.
        /// </summary>
        public const int TRANSPORT_ERROR_CODE = -1;
        public const int COMPOUND_ERROR_CODE = -2;

        private string _baseURI;
        private string _token;
        private string _cashBoxUniqueNumber;
        /// <summary>
        /// Holds the last failure; a successful call does not reset this field or the description.
        /// </summary>
        private int _lastErrorCode;
        private string _lastErrorDescription;

        public WebKassaApi() { }

        public int LastError
        {
            get { return _lastErrorCode; }
        }

        public string LastErrorDescription
        {
            get { return _lastErrorDescription; }
        }

        /// <summary>
        /// Used as a plain prefix: GetUri appends the function name with no separator, so this
        /// value must already end with whatever separator the service paths need.
        /// </summary>
        public string BaseUri
        {
            get { return _baseURI; }
            set { _baseURI = value; }
        }

        public string CashBoxUniqueNumber
        {
            get { return _cashBoxUniqueNumber; }
            set { _cashBoxUniqueNumber = value; }
        }

        /// <summary>
        /// On success the returned token replaces the stored one; on failure any earlier token
        /// stays in place.
        /// </summary>
        public bool Authorize(string login, string password)
        {
            var req = new WebKassaApiAuthorizeRequest(login, password);

            WebKassaApiAuthorizeRespond resp;
            if (!Invoke("Authorize", req, out resp))
                return false;

            _token = resp.AuthToken;
            return true;
        }

        /// <summary>
        /// Returns true whenever Invoke succeeds, whatever bool value the service sends back in
        /// resp.
        /// </summary>
        public bool ChangeOFDToken(long ofdToken)
        {
            var req = new WebKassaApiChangeOFDTokenRequest(_token, CashBoxUniqueNumber, ofdToken);

            bool resp = false;
            if (!Invoke("CashBox/ChangeToken", req, out resp))
                return false;

            return true;
        }

        /// <summary>
        /// The token and cash box number in req are overwritten with this instance's values before
        /// sending, so the caller need not set them.
        /// </summary>
        public bool Check(WebKassaApiCheckRequest req, out WebKassaApiCheckRespond resp)
        {
            resp = null;
            req.TokenValue = _token;
            req.CashBoxUniqueNumberValue = _cashBoxUniqueNumber;
            if (!Invoke("Check", req, out resp))
                return false;

            return true;
        }

        public bool Deposit(decimal sum, out WebKassaApiMoneyBoxRespond resp)
        {
            return MoneyOperation(0, sum, out resp);
        }

        public bool Payout(decimal sum, out WebKassaApiMoneyBoxRespond resp)
        {
            return MoneyOperation(1, sum, out resp);
        }

        /// <summary>
        /// Shared by Deposit, which passes operation type 0, and Payout, which passes 1; both post
        /// to MoneyOperation with the stored token and cash box number.
        /// </summary>
        private bool MoneyOperation(int operType, decimal sum, out WebKassaApiMoneyBoxRespond resp)
        {
            var req = new WebKassaApiMoneyBoxRequest();
            req.TokenValue = _token;
            req.CashBoxUniqueNumberValue = _cashBoxUniqueNumber;
            req.OperationTypeValue = operType;
            req.SumValue = sum;
            if (!Invoke("MoneyOperation", req, out resp))
                return false;
            
            return true;
        }

        /// <summary>
        /// Posts to ZReport and gets a reply of the same type as XReport.
        /// </summary>
        public bool CloseShift(out WebKassaApiZXRespond resp)
        {
            resp = null;

            var req = new WebKassaApiCommonRequestBase();
            req.TokenValue = _token;
            req.CashBoxUniqueNumberValue = _cashBoxUniqueNumber;
            if (!Invoke("ZReport", req, out resp))
                return false;

            return true;
        }

        public bool XReport(out WebKassaApiZXRespond resp)
        {
            resp = null;

            var req = new WebKassaApiCommonRequestBase();
            req.TokenValue = _token;
            req.CashBoxUniqueNumberValue = _cashBoxUniqueNumber;
            if (!Invoke("XReport", req, out resp))
                return false;

            return true;
        }

        public bool GetReportByShiftNumber(int shiftNumber, out WebKassaApiControlTapeRespond[] resp)
        {
            resp = null;

            var req = new WebKassaApiControlTapeNumberRequest();
            req.TokenValue = _token;
            req.CashBoxUniqueNumberValue = _cashBoxUniqueNumber;
            req.ShiftNumberValue = shiftNumber;
            if (!Invoke("Reports/ControlTape", req, out resp))
                return false;

            return true;
        }

        public bool GetReportByPeriod(DateTime from, DateTime to, out WebKassaApiControlTapeRespond[] resp)
        {
            resp = null;

            var req = new WebKassaApiControlTapePeriodRequest();
            req.TokenValue = _token;
            req.CashBoxUniqueNumberValue = _cashBoxUniqueNumber;
            req.DateFromValue = from;
            req.DateToValue = to;
            if (!Invoke("Reports/ControlTapeByPeriod", req, out resp))
                return false;

            return true;
        }

        /// <summary>
        /// Sends only the token, since the cash box list request has no cash box number.
        /// </summary>
        public bool GetCashBoxList(out WebKassaApiCashBoxListRespond resp)
        {
            resp = null;

            var req = new WebKassaApiGetCashBoxListRequest();
            req.TokenValue = _token;
            if (!Invoke("Cashboxes", req, out resp))
                return false;

            return true;
        }

        private string GetUri(string functionName)
        {
            return _baseURI + functionName;
        }

        /// <summary>
        /// Post is asked for WebKassaRespondSuccess&lt;TResult&gt;. An error reply comes back as
        /// the base type, so the cast to the success type happens only after IsError is false.
        /// </summary>
        private bool Invoke<T, TResult>(string functionName, T req, out TResult result)
        {
            result = default(TResult);
            try
            {
                var resp = ServiceUtil.Instance.Post<WebKassaRespondSuccess<TResult>>(req, GetUri(functionName));
                if (resp.IsError)
                {
                    // Exactly one error yields its own code and text; any other count, zero
                    // included, yields COMPOUND_ERROR_CODE and the joined descriptions.
                    if (resp.ErrorCount == 1)
                    {
                        _lastErrorCode = resp.GetError(0).ErrorCode;
                        _lastErrorDescription = resp.GetError(0).ErrorDescription;
                    }
                    else
                    {
                        _lastErrorCode = COMPOUND_ERROR_CODE;
                        _lastErrorDescription = resp.GetAllErrorDescription();
                    }

                    return false;
                }
                else
                {
                    result = ((WebKassaRespondSuccess<TResult>)resp).GetResult();
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with the function name and recorded as
                // TRANSPORT_ERROR_CODE, and result stays at its default.
                Log.Write(string.Format("{0}.Invoke({1},...)", typeof(WebKassaApi).Name, functionName), ex);
                _lastErrorCode = TRANSPORT_ERROR_CODE;
                _lastErrorDescription = LR.Get("Error sending a command or receiving a WebKassa response.");
            }
            return false;
        }
    }
}
