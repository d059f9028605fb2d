using System;

namespace Alnotor.Marcyronia
{
    /// <summary>
    /// Класс для получения кода и сообщения об ошибках
    /// </summary>
    public class ErrorMessageGetter
    {
        /// <summary>
        /// Метод разбора текста ошибки и возврата человекочитаемого представления кода и прочей информации об ошибке
        /// </summary>
        /// <param name="messageBody">Текст ошибки, от которого необходимо отделить код и приписку</param>
        /// <returns></returns>
        public static string GetMessage(string messageBody)
        {
            //Если текст для разбора ошибки не передали, то возвращаем такое же значение   
            if (string.IsNullOrEmpty(messageBody))
                return messageBody;


            // The first pass replaces messageBody, so the second pass parses the rewritten text;
            // an error_message reply ends as plain text with a trailing dot unless that text is
            // itself JSON.
            try
            {
                // Any parse failure is swallowed and the text passes through unchanged, so
                // non-JSON bodies come back as they were.
                var errorResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorMessageResponse>(messageBody);
                if (errorResponse != null && errorResponse.ErrorMessage != null && !String.IsNullOrEmpty(errorResponse.ErrorMessage))
                    messageBody = errorResponse.ErrorMessage + ".";
            }
            catch
            {
            }

            try
            {
                // Only a reply whose Error object has a non-empty Description is rewritten; Code
                // shows as 0 when the reply omits it.
                var errorResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorMessageResponseSecurity>(messageBody);

                if (errorResponse != null && errorResponse.Error != null && !String.IsNullOrEmpty(errorResponse.Error.Description))
                    messageBody = $"Code: {errorResponse.Error.Code}. {errorResponse.Error.Description}.";
            }
            catch
            {
            }
            return messageBody;
        }
    }
    /// <summary>
    /// Shape of a reply that carries only an error_message field.
    /// </summary>
    public class ErrorMessageResponse
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "error_message")]
        public string ErrorMessage { get; set; }
    }
    /// <summary>
    /// Shape of a task-style reply with a nested Error object.
    /// </summary>
    public class ErrorMessageResponseSecurity
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Id")]
        public string Id { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "TaskType")]
        public string TaskType { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "Response")]
        public string Response { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "State")]
        public string State { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "Error")]
        public ErrorMessageResponseSecurityError Error { get; set; }
    }
    public class ErrorMessageResponseSecurityError
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Code")]
        public int Code { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "Description")]
        public string Description { get; set; }
    }
}
