/*
 * Holds an error response with a success flag, a list of global errors and a list of field errors.
 * GetMessage joins them into one string, with global errors first and then field errors, each in
 * the order it was received.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.SUZModel
{
    public class ErrorGlobalAndField
    {
        /// <summary>
        /// Both lists start empty, so GetMessage can loop over them even when the JSON has no
        /// fieldErrors or globalErrors key.
        /// </summary>
        public ErrorGlobalAndField()
        {
            this.FieldErrors = new List<FieldError>();
            this.GlobalErrors = new List<GlobalError>();
        }

        /// <summary>
        /// Entries are appended with no separator between them, and no errors gives an empty
        /// string. Global error 1 "x" followed by field error 2 named "f" with no text gives "Code:
        /// 1. Error: x.Code: 2. Name: f.".
        /// </summary>
        public virtual string GetMessage()
        {
            string message = "";

            foreach (var ge in GlobalErrors)
            {
                message = $"{message}Code: {ge.Code}. Error: {ge.Error}.";
            }

            foreach (var fe in FieldErrors)
            {
                // Of Name and Error, only the parts that are non-empty go into the text, so each
                // field entry takes one of four shapes. Code is an int and is always written.
                if (string.IsNullOrEmpty(fe.Name) && string.IsNullOrEmpty(fe.Error))
                {
                    message = $"{message}Code: {fe.Code}.";
                }
                else
                if (string.IsNullOrEmpty(fe.Name))
                {
                    message = $"{message}Code: {fe.Code}. Error: {fe.Error}.";
                }
                else
                if (string.IsNullOrEmpty(fe.Error))
                {
                    message = $"{message}Code: {fe.Code}. Name: {fe.Name}.";
                }
                else
                {
                    message = $"{message}Code: {fe.Code}. Name: {fe.Name}. Error: {fe.Error}.";
                }
            }

            return message;
        }

        /// <summary>
        /// Статус запроса
        /// </summary>
        [JsonProperty(PropertyName = "success")]
        public bool Success { get; set; }

        /// <summary>
        /// Ошибки полей
        /// </summary>
        [JsonProperty(PropertyName = "fieldErrors")]
        public List<FieldError> FieldErrors { get; set; }

        /// <summary>
        /// Глобальные ошибки
        /// </summary>
        [JsonProperty(PropertyName = "globalErrors")]
        public List<GlobalError> GlobalErrors { get; set; }
    }

    public class FieldError
    {
        /// <summary>
        /// Свойство
        /// </summary>
        [JsonProperty(PropertyName = "fieldName")]
        public string Name { get; set; }

        /// <summary>
        /// Описание ошибки поля
        /// </summary>
        [JsonProperty(PropertyName = "fieldError")]
        public string Error { get; set; }

        /// <summary>
        /// Код ошибки поля
        /// </summary>
        [JsonProperty(PropertyName = "errorCode")]
        public int Code { get; set; }
    }

    public class GlobalError
    {
        /// <summary>
        /// Описание ошибки
        /// </summary>
        [JsonProperty(PropertyName = "error")]
        public string Error { get; set; }

        /// <summary>
        /// Код ошибки
        /// </summary>
        [JsonProperty(PropertyName = "errorCode")]
        public int Code { get; set; }
    }
}
