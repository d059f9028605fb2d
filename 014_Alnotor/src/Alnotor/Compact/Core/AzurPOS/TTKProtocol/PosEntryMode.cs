/*
 * Describes how a card was entered: CardInput takes one of the code constants below, and Offline
 * is a flag, both named by JsonProperty for the protocol's JSON.
 */
using Newtonsoft.Json;

namespace Alnotor.Compact.Core.AzurPOS.TTKProtocol
{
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
}
