/*
 * Holds one reply from the pinpad, filled by JSON deserialization in
 * PacketSerializer.DeserializeAnswer. It turns its approval flag and response code into a success
 * test and a localized error text, which AzurPinpad throws or passes on.
 */
using Alnotor.Warehouse.Compact;
using Newtonsoft.Json;

namespace Alnotor.Compact.Core.AzurPOS.TTKProtocol
{
    public class AnswerPacket
    {
        [JsonProperty("message_id")]
        public string MessageId { get; set; }
        [JsonProperty("ecr")]
        public string ECR { get; set; }
        [JsonProperty("ern")]
        public long ERN { get; set; }
        [JsonProperty("response_code")]
        public string ResponseCode { get; set; }
        [JsonProperty("transaction_amount")]
        public long TransactionAmount { get; set; }
        [JsonProperty("pan")]
        public string PAN { get; set; }
        [JsonProperty("invoice_number")]
        public long InvoiceNumber { get; set; }
        [JsonProperty("authorization_id")]
        public string AuthorizationId { get; set; }
        [JsonProperty("date")]
        public string Date { get; set; }
        [JsonProperty("time")]
        public string Time { get; set; }
        [JsonProperty("issuer_name")]
        public string IssuerName { get; set; }
        [JsonProperty("merchant_no")]
        public string MerchantNo { get; set; }
        /// <summary>
        /// A nested JSON object rather than a plain code; its CardInput carries one of the
        /// PosEntryMode constants.
        /// </summary>
        [JsonProperty("pos_entry_mode")]
        public PosEntryMode POSEntry { get; set; }
        [JsonProperty("pos_condition_code")]
        public string POSCondtionCode { get; set; }
        [JsonProperty("сvс")]
        public string CVC { get; set; }
        [JsonProperty("tvr")]
        public string TVR { get; set; }
        [JsonProperty("rrn")]
        public string RRN { get; set; }
        [JsonProperty("batch_no")]
        public long BatchNo { get; set; }
        [JsonProperty("terminal_id")]
        public string TerminalID { get; set; }
        [JsonProperty("application_id")]
        public string ApplicationID { get; set; }
        [JsonProperty("visual_host_response")]
        public string VisualHostResponse { get; set; }
        [JsonProperty("approve")]
        public string Approve { get; set; }
        [JsonProperty("application_label")]
        public string ApplicationLabel { get; set; }
        [JsonProperty("currency")]
        public string Currency { get; set; }
        [JsonProperty("decimal_point")]
        public int DecimalPoint { get; set; }
        [JsonProperty("local_time")]
        public string LocalTime { get; set; }
        [JsonProperty("timeout")]
        public int Timeout { get; set; }

        [JsonProperty("cashier_receipt")]
        public TTKReceiptField[] CashierReceipt { get; set; }

        /// <summary>
        /// The JSON key is matched literally, so changing its spelling changes which field of the
        /// reply is read.
        /// </summary>
        [JsonProperty("customer_reciept")]
        public TTKReceiptField[] CustomerReceipt { get; set; }

        /// <summary>
        /// Compared against CVC. AzurPinpad sets RequiredSign only for CVC_PIN_AND_SIGNATURE.
        /// </summary>
        public const string CVC_PIN_ENTERED = "P";
        public const string CVC_PIN_AND_SIGNATURE = "C";


        public const string RESPONSE_CODE_INVALID_ERN = "B4";
        public const string RESPONSE_CODE_NEED_JOURNAL_SYNC = "BB";
        public const string RESPONSE_CODE_INVALID_MESSAGE_FORMAT = "FE";
        /// <summary>
        /// AzurPinpad.ServiceFunctionVerification treats JF and BB as recoverable: it runs
        /// reconciliation or journal sync and then resends. Every other code on a refused answer
        /// ends the operation.
        /// </summary>
        public const string RESPONSE_CODE_NEED_CHECK_SUMS = "JF";
        public const string RESPONSE_CODE_NOT_SUPPORTED = "UN";


        /// <summary>
        /// An exact, case-sensitive match on Y; null or any other value counts as refused.
        /// </summary>
        public bool IsApproved()
        {
            return Approve == "Y";
        }

        /// <summary>
        /// Resolves the text in this order. An approved answer gives an empty string, and a known
        /// response code gives its fixed localized message. A reply with neither Approve nor
        /// VisualHostResponse set gives the already-used-ERN message. Otherwise the result is
        /// VisualHostResponse, or an empty string when that is null. For example, Approve N with
        /// ResponseCode 05 and host text set returns that host text.
        /// </summary>
        public string GetErrorDescription()
        {
            if (IsApproved())
                return "";
            switch (ResponseCode)
            {
                case RESPONSE_CODE_INVALID_ERN:
                    return LR.Get("Неверный номер ERN");
                case RESPONSE_CODE_NEED_JOURNAL_SYNC:
                    return LR.Get("Требуется синхронизация журнала");
                case RESPONSE_CODE_INVALID_MESSAGE_FORMAT:
                    return LR.Get("Неверный формат сообщения, отсутствуют обязательные поля");
                case RESPONSE_CODE_NEED_CHECK_SUMS:
                    return LR.Get("Требуется сверка итогов");
                case RESPONSE_CODE_NOT_SUPPORTED:
                    return LR.Get("Выполнение операции невозможно из-за ограничений функциональности");
            }
            if (Approve == null && VisualHostResponse == null)
            {
                return LR.Get("Данный ERN уже использовался для проведния операции. Требуется очистка журнала.");
            }
            if (VisualHostResponse == null)
                return "";
            return VisualHostResponse;
        }


    }
}
