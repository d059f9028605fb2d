/*
 * Defines the request packet sent to the pinpad, plus the small JSON types and code tables it and
 * AnswerPacket use. PacketSerializer skips nulls and default values when serializing, so unset
 * fields are left out of the JSON entirely. That includes an ERN of 0, a zero Currency or a null
 * TransactionMode.
 */
using System;
using Newtonsoft.Json;

namespace Alnotor.Compact.Core.AzurPOS.TTKProtocol
{
    public class ClientPacket
    {
        [JsonProperty("message_id")]
        public string MessageId { get; set; }
        [JsonProperty("ecr")]
        public string ECR { get; set; }
        [JsonProperty("ern")]
        public long ERN { get; set; }
        [JsonProperty("transaction_amount")]
        public long TransactionAmount { get; set; }
        [JsonProperty("transaction_mode")]
        public TransactionMode TransactionMode { get; set; }
        [JsonProperty("pan")]
        public string PAN { get; set; }
        [JsonProperty("invoice_number")]
        public string InvoiceNumber { get; set; }
        [JsonProperty("authorization_id")]
        public string AuthorizationId { get; set; }
        [JsonProperty("rrn")]
        public string RRN { get; set; }
        /// <summary>
        /// Takes one of the SVR_* codes below. AzurPinpad sets it only together with MessageId SRV.
        /// </summary>
        [JsonProperty("srv_subfunction")]
        public string SRV { get; set; }
        [JsonProperty("currency")]
        public int Currency { get; set; }
        [JsonProperty("interface_language")]
        public string Language { get; set; }
        [JsonProperty("local_time")]
        public string LocalTime { get; set; }
        [JsonProperty("host_config")]
        public string Host { get; set; }

        public const string SVR_CHECK_SUMS = "2";
        public const string SVR_TEST_TERMINAL = "3";
        public const string SVR_TEST_BANK_HOST = "4";
        public const string SVR_CLEAR_HOST_KEYS = "7";
        public const string SVR_SYNC_JOURNAL = "8";
        public const string SVR_CALL_MENU = "C";
        public const string SVR_UPDATE_SOFT = "D";
        public const string SVR_AUTH = "E";

        public void InitLocalTime()
        {
            InitLocalTime(DateTime.Now);
        }

        /// <summary>
        /// Produces a 14-character yyyyMMddHHmmss string with no separators, formatted with the
        /// current culture. The parameterless overload passes the local clock.
        /// </summary>
        public void InitLocalTime(DateTime localTime)
        {
            LocalTime = localTime.ToString("yyyyMMddHHmmss");
        }
    }

    /// <summary>
    /// Read from answers as the pos_entry_mode object; the constants are the values CardInput can
    /// hold.
    /// </summary>
    public class PosEntryMode
    {
        public const string FULL_TRACK_READ = "90";
        public const string MANUAL_PAN_ENTRY = "01";
        public const string EMV_CHIP = "05";
        public const string EMV_FALLBACK = "80";
        public const string CONTACTLESS_EMV = "07";
        public const string CONTACTLESS = "91";

        [JsonProperty("card_input")]
        public string CardInput { get; set; }

        [JsonProperty("offline")]
        public bool Offline { get; set; }
    }

    /// <summary>
    /// Serialized as a transaction_mode object. False flags are dropped by the default-value rule,
    /// but a non-null object with no flags set still appears as an empty object.
    /// </summary>
    public class TransactionMode
    {
        [JsonProperty("search_last")]
        public bool SearchLast { get; set; }
        [JsonProperty("ignore_jrn_status")]
        public bool IgnoreJRNStatus { get; set; }
        [JsonProperty("no_receipts")]
        public bool NoReceipts { get; set; }
    }

    /// <summary>
    /// Values for message_id. AzurPinpad uses SALE for purchases, REFUND for reversals and SRV for
    /// service calls.
    /// </summary>
    public static class MessageIDConst
    {
        public const string SALE = "PUR";
        public const string REFUND = "REF";
        public const string VOID = "VOI";
        public const string JRN = "JRN";
        public const string SRV = "SRV";
        public const string ABR = "ABR";
        public const string KCH = "KCH";
    }
}
