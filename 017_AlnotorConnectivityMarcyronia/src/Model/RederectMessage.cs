/*
 * Carries a method call's name, its request and response payloads and its error text, mapped to
 * JSON properties of the same names.
 */
using Newtonsoft.Json;

namespace Alnotor.Connectivity.Marcyronia.Model
{
    internal class RederectMessage
    {
        [JsonProperty("Method")]
        public string Method { get; set; }

        [JsonProperty("RequestData")]
        public string RequestData { get; set; }

        [JsonProperty("ResponseData")]
        public string ResponseData
		{
			get;
			set;
		}

		/// <summary>
		/// True when ErrorMessage is non-empty. It has no setter, so it is always computed rather
		/// than read from JSON.
		/// </summary>
		public bool IsError
        {
            get
            {
                if (string.IsNullOrEmpty(ErrorMessage))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        [JsonProperty("ErrorMessage")]
        public string ErrorMessage
		{
			get;
			set;
		}
	}
}
