/*
 * Holds a JSON answer packet, mapped field by field with Newtonsoft.Json attributes, and turns it
 * into a user-facing outcome. IsApproved looks only at the approve field, and GetErrorDescription
 * builds on it. An approved answer yields an empty string. Otherwise, a known response code is
 * translated through LR.Get, a packet with neither an approve flag nor host text gets a fixed
 * reused-ERN message, and any other case falls back to the host's visual response.
 */
using Alnotor.Compact.Core.AzurPOS.Pinpad.Protocol;
using Alnotor.Warehouse;
using Newtonsoft.Json;

namespace Alnotor.Compact.Core.AzurPOS.TTKProtocol
{

    public class AnswerPacket
    {

        [JsonProperty("message_id")] public string MessageId { get; set; }

        [JsonProperty("ecr")]                   public string ECR { get; set; }

        [JsonProperty("ern")]                   public long ERN { get; set; }

        [JsonProperty("response_code")]         public string ResponseCode { get; set; }

        [JsonProperty("transaction_amount")]    public long TransactionAmount { get; set; }

        [JsonProperty("pan")]                   public string PAN { get; set; }

        [JsonProperty("invoice_number")]        public long InvoiceNumber { get; set; }

        [JsonProperty("authorization_id")]      public string AuthorizationId { get; set; }

        [JsonProperty("date")]                  public string Date { get; set; }

        [JsonProperty("time")]                  public string Time { get; set; }

        [JsonProperty("issuer_name")]           public string IssuerName { get; set; }

        [JsonProperty("merchant_no")]           public string MerchantNo { get; set; }

        [JsonProperty("pos_entry_mode")]        public PosEntryMode POSEntry { get; set; }

        [JsonProperty("pos_condition_code")]    public string POSCondtionCode { get; set; }

        [JsonProperty("сvс")]                   public string CVC { get; set; }
        public const string CVC_PIN_ENTERED = "P";
        public const string CVC_PIN_AND_SIGNATURE = "C";

        [JsonProperty("tvr")]                   public string TVR { get; set; }

        [JsonProperty("rrn")]                   public string RRN { get; set; }

        [JsonProperty("batch_no")]              public long BatchNo { get; set; }

        [JsonProperty("terminal_id")]           public string TerminalID { get; set; }

        [JsonProperty("application_id")]        public string ApplicationID { get; set; }

        [JsonProperty("visual_host_response")]  public string VisualHostResponse { get; set; }

        [JsonProperty("approve")]               public string Approve { get; set; }

        [JsonProperty("application_label")]     public string ApplicationLabel { get; set; }

        [JsonProperty("currency")]              public string Currency { get; set; }

        [JsonProperty("decimal_point")]         public int DecimalPoint { get; set; }

        [JsonProperty("local_time")]            public string LocalTime { get; set; }

        [JsonProperty("timeout")]               public int Timeout { get; set; }

        /// <summary>
        /// Newtonsoft.Json leaves either receipt array null when its key is absent from the JSON.
        /// </summary>
        [JsonProperty("cashier_receipt")]       public TTKReceiptField[] CashierReceipt { get; set; }

        [JsonProperty("customer_reciept")]      public TTKReceiptField [] CustomerReceipt { get; set; }

        /// <summary>
        /// Общий ответ банка положительный.
        /// </summary>
        public bool IsApproved()
        {
            // The comparison with "Y" is case-sensitive, so null, "N" or a lowercase "y" all count
            // as not approved.
            return Approve == "Y";
        }


        /// <summary>
        /// Вернуть описание ошибки.
        /// Если возвращается пустая строка, значит операция прошла успешно.
        /// </summary>
        public string GetErrorDescription()
        {
            // Approval is checked before the response code, so an answer with Approve "Y" and
            // ResponseCode "FE" still yields an empty string.
            if (IsApproved()) { return ""; }

            // Only the five codes defined at the end of the class get fixed texts; for example,
            // ResponseCode "JF" with Approve "N" returns the localized reconciliation message. An
            // unknown code or a null ResponseCode falls through to the checks below.
            switch (ResponseCode)
            {
                case RESPONSE_CODE_INVALID_ERN:
                    return LR.Get("Invalid ERN number");

                case RESPONSE_CODE_INVALID_MESSAGE_FORMAT:
                    return LR.Get("Invalid message format, missing required fields");

                case RESPONSE_CODE_NEED_CHECK_SUMS:
                    return LR.Get("Reconciliation of totals required");

                case RESPONSE_CODE_NEED_JOURNAL_SYNC:
                    return LR.Get("Log synchronization required");

                case RESPONSE_CODE_NOT_SUPPORTED:
                    return LR.Get("This operation cannot be performed due to functionality limitations");
            }


            // This point is reached only for unlisted codes. When both the approve field and the
            // visual host response are missing, the answer is reported as an ERN that was already
            // used.
            if ((Approve == null) && (VisualHostResponse == null))
            {
                return LR.Get("This ERN has already been used for performing the operation. You need to clear the log.");
            }

            // Otherwise the host's own text is returned as it is, or an empty string when it is
            // null.
            return VisualHostResponse == null ? "" : VisualHostResponse;
        }


        /// <summary>
        /// These are the response codes matched by GetErrorDescription, declared as constants so
        /// they can be used as switch case labels.
        /// </summary>
        public const string RESPONSE_CODE_INVALID_ERN = "B4";
        public const string RESPONSE_CODE_NEED_JOURNAL_SYNC = "BB";
        public const string RESPONSE_CODE_INVALID_MESSAGE_FORMAT = "FE";
        public const string RESPONSE_CODE_NEED_CHECK_SUMS = "JF";
        public const string RESPONSE_CODE_NOT_SUPPORTED = "UN";
    }




}
