/*
 * Three flags sent as the transaction_mode object of ClientPacket, each serialized under its
 * snake_case JSON name.
 */
using Newtonsoft.Json;

namespace Alnotor.Compact.Core.AzurPOS.TTKProtocol
{
    public class TransactionMode
    {
        [JsonProperty("search_last")]
        public bool SearchLast { get; set; }

        [JsonProperty("ignore_jrn_status")]
        public bool IgnoreJRNStatus { get; set; }

        [JsonProperty("no_receipts")]
        public bool NoReceipts { get; set; }
    }
}
