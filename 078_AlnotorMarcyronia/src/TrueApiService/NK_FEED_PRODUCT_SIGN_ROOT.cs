/*
 * Maps the response to a request to sign product documents. The result holds the IDs of the goods
 * that were signed and, for each good that could not be signed, its ID and a message.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    //http://api.m.honest-sign.ru/api-doc/index.html#/ProductDocument/signDocumentPost
    public class NK_FEED_PRODUCT_SIGN_ROOT
    {
        //http://api.m.honest-sign.ru/api-doc/index.html#/ProductDocument/signDocumentPost
        [JsonProperty(PropertyName = "result")]
        public NK_FEED_PRODUCT_SIGN Result { get; set; }

        [JsonProperty(PropertyName = "apiversion")]
        public int VersionAPI { get; set; }
    }

    public class NK_FEED_PRODUCT_SIGN
    {
        /// <summary>
        /// Both lists start empty, so a response that leaves out a key still gives a list that can
        /// be looped over.
        /// </summary>
        public NK_FEED_PRODUCT_SIGN()
        {
            this.Signed = new List<long>();
            this.Errors = new List<NK_FEED_PRODUCT_SIGN_ERROR>();
        }

        /// <summary>
        /// ID карточек товаров, документы по которым успешно подписаны
        /// </summary>
        [JsonProperty(PropertyName = "signed")]
        public List<long> Signed { get; set; }

        /// <summary>
        /// Has no JsonProperty name, so it binds to a JSON key matching the property name Errors;
        /// Newtonsoft ignores case when it reads such names.
        /// </summary>
        public List<NK_FEED_PRODUCT_SIGN_ERROR> Errors { get; set; }
    }

    public class NK_FEED_PRODUCT_SIGN_ERROR
    {
        /// <summary>
        /// ID карточки товара
        /// </summary>
        [JsonProperty(PropertyName = "goodId")]
        public long Id { get; set; }

        /// <summary>
        /// Сообщение об ошибке.
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
        /// <summary>
        /// Good 12 with message "denied" gives "ID: 12. denied.".
        /// </summary>
        public new string ToString()
        {
            return $"ID: {Id}. {Message}.";
        }
    }
}
