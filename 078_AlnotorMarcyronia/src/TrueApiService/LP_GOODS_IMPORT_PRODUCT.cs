/*
 * Models one product in a goods-import document, which may nest child codes for boxes or transport
 * packaging. Null optional fields are left out of the JSON, and Parent and CurrentCode are never
 * serialized. GetItemCodes includes this node's own code, but GetItems returns only its
 * descendants.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.TrueApiService
{
    public class LP_GOODS_IMPORT_PRODUCT : ITreeNode
    {
        /// <summary>
        /// "uit_code" has no NullValueHandling, so a null CIS is written as null, unlike the
        /// optional fields.
        /// </summary>
        [JsonProperty(PropertyName = "uit_code")]
        public string CIS { get; set; }
        [JsonProperty(PropertyName = "uitu_code", NullValueHandling = NullValueHandling.Ignore)]
        public string UituCode { get; set; }
        [JsonProperty(PropertyName = "tnved_code", NullValueHandling = NullValueHandling.Ignore)]
        public string TNVED { get; set; }
        [JsonProperty(PropertyName = "vsd_number", NullValueHandling = NullValueHandling.Ignore)]
        public string VsdNumber { get; set; }
        [JsonProperty("certificate_document_data", NullValueHandling = NullValueHandling.Ignore)]
        public List<CertificateDocumentData> CertificateDocumentData { get; set; }
        /// <summary>
        /// Вложенной коды маркировки по транспортной упаковке или коробки (АК GOODS_IMPORT)
        /// </summary>
        [JsonProperty(PropertyName = "children", NullValueHandling = NullValueHandling.Ignore)]
        public List<ITreeNode> Children { get; set; }

        [JsonIgnore]
        public string Parent { get; set; }

        /// <summary>
        /// The code is CIS if it is not empty, otherwise UituCode, which may itself be null.
        /// </summary>
        [JsonIgnore]
        public string CurrentCode { get { if (!string.IsNullOrEmpty(CIS)) { return CIS; } return UituCode; } }

        public List<string> GetItemCodes()
        {
            var res = new List<string>();
            // The node's own code comes first, so a box holding two units gives [box, unit1,
            // unit2].
            res.Add(CurrentCode);
            
            if (Children != null)
            {
                foreach (dynamic item in Children)
                {
                    res.AddRange(item.GetItemCodes());
                }
            }
            return res;
        }

        public List<ITreeNode> GetItems()
        {
            // A leaf node returns an empty list, which ends the recursion.
            if (Children == null)
            {
                return new List<ITreeNode>();
            }
            var res = new List<ITreeNode>();
            foreach (dynamic item in Children)
            {
                res.Add(item);
                res.AddRange(item.GetItems());
            }
            return res;
        }
    }
}
