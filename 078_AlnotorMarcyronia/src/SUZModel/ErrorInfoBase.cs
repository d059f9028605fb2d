using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.SUZModel
{
    /// <summary>
    /// Error body of a failed SUZ call. SUZServiceBase tries the shapes in turn: code and description,
    /// global errors as objects, global errors as strings; the last resort keeps the raw text in Error.
    /// </summary>
    public class ErrorInfoBase
    {
        [JsonProperty(PropertyName = "error")]
        public string Error { get; set; }

        public virtual string GetMessage()
        {
            return Error;
        }
    }

    public class ErrorInfoCodeAndDescription : ErrorInfoBase
    {
        [JsonProperty(PropertyName = "code", Required = Required.Always)]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "error_message")]
        public string ErrorMessage { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        public override string GetMessage()
        {
            return $"Code: {Code}. Error: {ErrorMessage}. Description: {Description}";
        }
    }

    public class ErrorInfoObj : ErrorInfoBase
    {
        [JsonProperty(PropertyName = "globalErrors")]
        public List<ErrorInfoGlobalError> GlobalErrors { get; set; }

        public override string GetMessage()
        {
            string message = "";
            if (GlobalErrors != null)
                foreach (var ge in GlobalErrors)
                    message = $"{message}Code: {ge.ErrorCode}. Error: {ge.ErrorText}.";
            return message;
        }
    }

    public class ErrorInfoGlobalError
    {
        [JsonProperty(PropertyName = "error")]
        public string ErrorText { get; set; }

        [JsonProperty(PropertyName = "errorCode")]
        public int ErrorCode { get; set; }
    }

    public class ErrorInfoString : ErrorInfoBase
    {
        [JsonProperty(PropertyName = "globalErrors")]
        public List<string> GlobalErrors { get; set; }

        public override string GetMessage()
        {
            return GlobalErrors == null ? null : string.Join(" ", GlobalErrors);
        }
    }
}
