/*
 * Holds one error returned as JSON with code, error_message and description keys, and turns it
 * into a single line of text through GetMessage.
 */
using Newtonsoft.Json;
using System;

namespace Alnotor.Marcyronia.SUZModel
{
    public class ErrorCodeAndDescription
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        /// <summary>
        /// Сообщение об ошибке
        /// </summary>
        [JsonProperty(PropertyName = "error_message")]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Описание
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Возвращает строку с сообщением
        /// </summary>
        public string GetMessage()
        {
            // Throws only when all three fields are null or empty. If any one is set, the others
            // still appear with empty text: Code "400" alone gives "Code: 400. Error: .
            // Description: ".
            if (string.IsNullOrEmpty(this.Code) && string.IsNullOrEmpty(this.ErrorMessage) && string.IsNullOrEmpty(this.Description))
            {
                throw new ArgumentNullException();
            }

            return $"Code: {Code}. Error: {ErrorMessage}. Description: {Description}";
        }
    }
}
