/*
 * Base for WebKassa responses: stores the error array, tells whether any error came back, and
 * converts dates to and from dd.MM.yyyy HH:mm:ss text.
 */
using System;
using System.Globalization;
using System.Text;

namespace Alnotor.Compact.Core.CashRegister.WebKassa
{
	public class WebKassaRespondBase
	{
		private WebKassaRespondError[] Errors;

		public WebKassaRespondError GetError(int errorIndex)
		{
			return Errors[errorIndex];
		}

		public string GetAllErrorDescription()
		{
			var b = new StringBuilder();
			for (int i = 0; i < ErrorCount; i++)
			{
				if (i > 0)
					b.Append("\r\n");
				// Produces lines such as "1Bad data(5)": the index counted from 1, then the
				// description, then the code in parentheses. Lines are separated by CRLF, with no
				// space after the number.
				b.Append(i + 1).Append(GetError(i).ErrorDescription).Append("(").Append(GetError(i).ErrorCode).Append(")");
			}
			return b.ToString();
		}

		public bool IsError { get { return Errors != null && Errors.Length != 0; } }
		public int ErrorCount { get { return Errors == null ? 0 : Errors.Length; } }

		public static DateTime ParseDateTime(string value)
		{
			// Null or empty text gives DateTime.MinValue. Any other text that does not match the
			// pattern makes ParseExact throw.
			if (string.IsNullOrEmpty(value))
				return DateTime.MinValue;
			return DateTime.ParseExact(value, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);
		}

		public static string FormatDateTime(DateTime value)
		{
			return value.ToString("dd.MM.yyyy HH:mm:ss");
		}
	}
}
