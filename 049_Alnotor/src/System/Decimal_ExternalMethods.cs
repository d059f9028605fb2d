/*
 * Culture-aware currency helpers. ParseExact reads a decimal by walking the input and a simple
 * format pattern side by side, and ToString formats a value with optional truncation instead of
 * rounding. Both map "RUB" and "USD" to a fixed pattern with the ru-RU or en-US culture, and in
 * both '$' stands for the provider's currency symbol.
 */
using System;
using System.Globalization;

namespace System
{
	public static class Decimal_ExternalMethods
	{
		private static CultureInfo ruCulture = CultureInfo.GetCultureInfo("ru-RU");
		private static CultureInfo usCulture = CultureInfo.GetCultureInfo("en-US");

		public static Boolean ParseExact(String s, String format, IFormatProvider provider, ref Decimal result)
		{
			if (format == "RUB")
			{
				format = "0.00$";
				provider = ruCulture;
			}
			else if (format == "USD")
			{
				format = "$0.00";
				provider = usCulture;
			}

			char decSep;
			if (provider is CultureInfo)
				decSep = (provider as CultureInfo).NumberFormat.CurrencyDecimalSeparator[0];
			else
				decSep = '.';

			String currSym;
			if (provider is CultureInfo)
				currSym = (provider as CultureInfo).NumberFormat.CurrencySymbol;
			else
				currSym = "$";

			// Empty input parses as zero and succeeds; an empty format falls back to
			// Decimal.Parse, which throws on bad input.
			if (s == null || s.Length == 0)
			{
				result = new Decimal(0);
				return true;
			}

			if (format == null || format.Length == 0)
			{
				result = Decimal.Parse(s);
				return true;
			}

			int whole = 0;
			int tail = 0;
			int k = 1;  // division value for the tail
			bool haveDec = false;
			int i = 0;   // Value pos
			int j = 0;   // Format pos

			// Once the format is used up, formatChar is '\0' and any remaining character fails.
			// For "$12.5" with "$0.00" in en-US: '$' matches, the first '0' (followed by '.')
			// takes "12", '.' sets haveDec, and the last '0' takes "5" with k=10, giving 12.5.
			while (i < s.Length)
			{
				char formatChar = (j < format.Length) ? format[j] : '\0';
				if (formatChar == '$')
				{
					// Format currency simbol
					j++;
					// Matches as much of the symbol as the input holds; a missing symbol does not
					// fail the parse.
					foreach (char ch in currSym)
					{
						if (i == s.Length)
							break;

						if (s[i] != ch)
							break;
						i++;
					}
					continue;

				}

				if (Char.IsDigit(s[i]))
				{
					// Source char is digit

					if (formatChar == '.' && haveDec)
					{
						j++;
						continue;
					}

					bool isFormatFmt = formatChar == '0' || formatChar == '#';
					if (isFormatFmt)
					{
						// Format char is format
						bool isNextFormatFmt = j + 1 < format.Length && (format[j + 1] == '0' || format[j + 1] == '#');
						bool isNextFixDec = j + 1 < format.Length && format[j + 1] == '.';
						bool isNextFixDigit = j + 1 < format.Length && Char.IsDigit(format[j + 1]);

						// Takes a whole run of digits unless the next format character is another
						// placeholder or a literal digit, in which case it takes exactly one
						// digit.
						do
						{
							if (haveDec)
							{
								tail = tail * 10 + (int)(s[i] - '0');
								k *= 10;
							}
							else
								whole = whole * 10 + (int)(s[i] - '0');
							i++;
						}
						while (i < s.Length && Char.IsDigit(s[i]) && !isNextFormatFmt && (isNextFixDec || !isNextFixDigit));
						j++;
					}
					else
					{
						if (s[i] == formatChar)
						{
							i++;
							j++;
						}
						else
							return false;
					}
				}
				else
				{
					if (s[i] == decSep)
					{
						// Source char is decimal separator
						if (formatChar != '.')
							return false;
						haveDec = true;
						i++;
						j++;
						continue;
					}
					if (s[i] == formatChar)
					{
						i++;
						j++;
					}
					else
						return false;
				}
			}

			// Format characters left unmatched at the end are ignored, so "12" against "0.00"
			// gives 12.
			result = (Decimal)whole + (Decimal)tail / k;
			return true;
		}

		public static string ToString(this decimal d, string format, IFormatProvider provider, bool roundFractions)
		{
			if (format == null)
				return d.ToString(provider);

			if (format == "RUB")
			{
				format = "0.00$";
				provider = ruCulture;
			}
			else if (format == "USD")
			{
				format = "$0.00";
				provider = usCulture;
			}

			string res;

			if (roundFractions)
				res = d.ToString(format, provider);
			else
			{
				// Truncation counts the fraction zeros up to the last '0'. "0.00" gives c=2 and
				// x=100, so 3.456 becomes 3 + floor(45.6)/100 = 3.45 rather than the rounded 3.46.
				int c = 0;
				int dp = format.IndexOf('.');
				if (dp >= 0)
				{
					int last = format.LastIndexOf('0');
					for (int j = dp + 1; j < last; j++)
						if (format[j] == '0') c++;
					c++;
				}

				decimal x = (decimal)Math.Pow(10, c);

				decimal ip = Math.Floor(d);
				decimal fp = Math.Floor((d - ip) * x);

				res = (ip + fp / x).ToString(format, provider);
			}

			if (res.IndexOf('$') == -1)
				return res;

			if ((provider as CultureInfo) == null)
				return res;

			// A custom format writes '$' out literally, and here it is replaced with the culture's
			// currency symbol.
			return res.Replace("$", (provider as CultureInfo).NumberFormat.CurrencySymbol);
		}

	}
}
