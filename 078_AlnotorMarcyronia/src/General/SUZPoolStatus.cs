/*
 * Status of one order line in a code pool, mapping quantity to TotalCount and left to LeftCount.
 * Emitted codes are collected separately in a list that is created only on the first add.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Alnotor.Marcyronia.Json;

namespace Alnotor.Marcyronia.General
{
    public class SUZPoolStatus
    {
        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        [JsonProperty(PropertyName = "orderLineId")]
        public string OrderLineId { get; set; }

        [JsonProperty(PropertyName = "quantity")]
        public int TotalCount { get; set; }

        [JsonProperty(PropertyName = "left")]
        public int LeftCount { get; set; }

        [JsonProperty(PropertyName = "rejectionReason")]
        public string RejectionReason { get; set; }

        [JsonProperty(PropertyName = "tnved")]
        public string TNVED { get; set; }

        [JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }

        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        [JsonIgnore]
        public bool IsReady
        {
            // Exact, case-sensitive match, so a null or differently cased status gives false.
            get { return Status == "READY"; }
        }

        List<string> _emitedCodes;

        /// <summary>
        /// The getter returns null until a code has been added. Assigning doesn't replace the list:
        /// each code in the new value is appended to what is already held, and the value must not
        /// be null or the foreach throws.
        /// </summary>
        public IList<string> EmittedCodes
        {
            get
            {
                return _emitedCodes;
            }
            set
            {
                foreach (var code in value)
                {
                    AddEmittedCode(code);
                }
            }
        }

        public void AddEmittedCode(string emittedCode)
        {
            if (_emitedCodes == null)
            {
                _emitedCodes = new List<string>();
            }
            _emitedCodes.Add(emittedCode);
        }
    }
}
