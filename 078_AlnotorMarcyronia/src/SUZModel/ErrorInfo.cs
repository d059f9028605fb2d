/*
 * Holds an error reply mapped by Newtonsoft.Json: an error message, a success flag, a list of
 * global messages and per-field errors, under the JSON names given below.
 */
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZModel
{
	public class ErrorInfo
	{
		#region JsonProperties

		[JsonProperty(PropertyName = "error")]
		public string Error { get; set; }
		[JsonProperty(PropertyName = "success")]
		public bool Success { get; set; }
		[JsonProperty(PropertyName = "globalErrors")]
		public string[] GlobalErrors { get; set; }
		[JsonProperty(PropertyName = "fieldErrors")]
		public FieldError[] FieldErrors { get; set; }

		#endregion
	}
}
