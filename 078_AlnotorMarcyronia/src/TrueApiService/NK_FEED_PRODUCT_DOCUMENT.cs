using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    //http://api.m.honest-sign.ru/api-doc/index.html#/ProductDocument/getDocument
    public class NK_FEED_PRODUCT_DOCUMENT
    {
        /// <summary>
        /// Both lists start empty so that a reply reporting only successes, or only errors, can
        /// still be iterated on both sides.
        /// </summary>
        public NK_FEED_PRODUCT_DOCUMENT()
        {
            this.Xmls = new List<NK_FEED_PRODUCT_DOCUMENT_OK>();
            this.Errors = new List<NK_FEED_PRODUCT_DOCUMENT_ERROR>();
        }

        /// <summary>
        /// Товары, документы по которым сформированы успешно
        /// </summary>
        [JsonProperty(PropertyName = "xmls")]
        public List<NK_FEED_PRODUCT_DOCUMENT_OK> Xmls { get; set; }

        /// <summary>
        /// Товары, по которым не удалось сформировать документ
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public List<NK_FEED_PRODUCT_DOCUMENT_ERROR> Errors { get; set; }
    }

    /// <summary>
    /// The JSON name "goodId" binds only to a key spelled exactly
    /// that way.
    /// </summary>
    public class NK_FEED_PRODUCT_DOCUMENT_OK
    {
        /// <summary>
        /// ID карточки товара
        /// </summary>
        [JsonProperty(PropertyName = "goodId")]
        public long Id { get; set; }

        /// <summary>
        /// Документ (base64)
        /// </summary>
        [JsonProperty(PropertyName = "xml")]
        public string Xml { get; set; }

        /// <summary>
        /// Штрихкод
        /// </summary>
        [JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }
    }

    public class NK_FEED_PRODUCT_DOCUMENT_ERROR
    {
        /// <summary>
        /// ID карточки товара
        /// </summary>
        [JsonProperty(PropertyName = "goodId")]
        public long Id { get; set; }

        /// <summary>
        /// Сообщение об ошибке
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        /// <summary>
        /// Штрихкод
        /// </summary>
        [JsonProperty(PropertyName = "gtin")]
        public string GTIN { get; set; }

        /// <summary>
        /// This hides object.ToString instead of overriding it, so it runs only when called through
        /// this type; string interpolation and a base-typed reference still get the default text.
        /// </summary>
        public new string ToString()
        {
            return $"GTIN: {GTIN}. {Message}.";
        }
    }

    /// <summary>
    /// Result is a list of document batches, each holding its own successes and errors.
    /// </summary>
    public class NK_FEED_PRODUCT_DOCUMENT_ROOT
    {
        public NK_FEED_PRODUCT_DOCUMENT_ROOT()
        {
            this.Result = new List<NK_FEED_PRODUCT_DOCUMENT>();
        }

        //http://api.m.honest-sign.ru/api-doc/index.html#/ProductDocument/getDocument
        [JsonProperty(PropertyName = "result")]
        public List<NK_FEED_PRODUCT_DOCUMENT> Result { get; set; }

        [JsonProperty(PropertyName = "apiversion")]
        public int VersionAPI { get; set; }
    }

    //http://api.m.honest-sign.ru/api-doc/index.html#/ProductDocument/signDocumentPost
    public class NK_FEED_PRODUCT_DOCUMENT_SIGN
    {
        /// <summary>
        /// ID карточки товара
        /// </summary>
        [JsonProperty(PropertyName = "goodId")]
        public long Id { get; set; }

        /// <summary>
        /// Подписанный документ в формате base64
        /// </summary>
        [JsonProperty(PropertyName = "base64Xml")]
        public string Base64Xml { get; set; }

        /// <summary>
        /// Подпись документа в формате base64
        /// </summary>
        [JsonProperty(PropertyName = "signature")]
        public string Signature { get; set; }
    }
}
