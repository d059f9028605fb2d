/*
 * One product line shared by the acceptance, shipment and circulation documents: marking codes, TN
 * VED code, description, cost and tax, certificate data, production date and a VSD number.
 */
using Alnotor.Marcyronia.Json;
using System;

namespace Alnotor.Marcyronia.General.GeneralModel.Documents
{
    public class DocumentProduct
    {

        /// <summary>
        /// The property is named CIS but maps to uit_code; the JSON name, not the property name, is
        /// what appears in the serialized text.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "uit_code")]
        public string CIS { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "uitu_code")]
        public string UituCode { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "tnved_code")]
        public string TNVED { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "product_description")]
        public string ProductDescription { get; set; }


        /// <summary>
        /// Cost and tax are strings, so no numeric parsing or rounding happens during
        /// serialization.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "product_cost")]
        public string ProductCost { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "product_tax")]
        public string ProductTax { get; set; }


        [Newtonsoft.Json.JsonProperty(PropertyName = "certificate_document")]
        public string CertificateDocument { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "certificate_document_number")]
        public string CertificateDocumentNumber { get; set; }


        /// <summary>
        /// Both dates here use the SUZ short-date converter, unlike the Unix-time dates on document
        /// headers.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "certificate_document_date")]
        [Newtonsoft.Json.JsonConverter(typeof(SUZCustomDateTimeShortConverter))]
        public DateTime? CertificateDocumentDate { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "production_date")]
        [Newtonsoft.Json.JsonConverter(typeof(SUZCustomDateTimeShortConverter))]
        public DateTime? ProductionDate { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "vsd_number")]
        public string VsdNumber { get; set; }
    }
}
