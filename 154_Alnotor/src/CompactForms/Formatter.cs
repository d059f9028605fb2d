/*
 * Turns values into display strings and, when demo flags are set, swaps some real values for a
 * placeholder text. Format picks a path by the value's type. Null or blank values give "". Strings
 * go to FormatString, which handles the T/E/M length codes. Dates and primitives go to
 * FormatPrimitive, which handles bool choices, numbers in words, cents and composite formats.
 * Other IFormattable values use their own ToString with the invariant culture. The demo settings
 * are static state shared by TransformToDemo and TransformToDemoStrings, which replace about half
 * of the eligible values at random.
 */
using System;
using System.ComponentModel.Design;
using System.Globalization;
using Alnotor.DataCollection;
using Alnotor.Parsing;

namespace Alnotor.CompactForms
{
	///<summary>Форматирование объектов в строковое представление.</summary>
	public class Formatter
	{
        static bool isDemo = false;
        static bool isServerHostedDemo = false;
        public static bool IsDemo
        {
            get
            {
                // IsDemo is true when any of the three flags is set. The setter writes only
                // isDemo, so setting it to false leaves the server-hosted and VirtualOp modes in
                // force.
                return isDemo || isServerHostedDemo || IsVirtualOpDemo;
            }
            set
            {
                isDemo = value;
            }
        }

        public static bool IsServerHostedDemo
        {
            get { return isServerHostedDemo; }
            set { isServerHostedDemo = value; }
        }
        public static bool IsVirtualOpDemo { get; set; }
        static bool isDemoAnyway = false;

        public static bool IsDemoAnyway
        {
            get { return isDemoAnyway; }
            set { isDemoAnyway = value; }
        }

        static string demoAnywayText = "";

        /// <summary>
        /// Задает текст для вывода вместо значения настоящих данных.
        /// </summary>
        public static string DemoAnywayText
        {
            get
            {
                // The fallback comes from LR.Get("demo") and is cached. Assigning null or "" makes
                // the next read fetch it again.
                if(string.IsNullOrEmpty(demoAnywayText))
                {
                    demoAnywayText = LR.Get("demo");
                }
                return demoAnywayText;
            }
            set { demoAnywayText = value; }
        }

        /// <summary>
        /// Zero turns off the length check in TransformToDemoStrings. Any other value keeps strings
        /// shorter than it unchanged.
        /// </summary>
        public static int DemoLinesMinLength { get; set; }

		/// <summary>
		/// Returns true for the MinValue of short, int and decimal, and for float or double NaN.
		/// Any other type, including long and null, gives false.
		/// </summary>
		public static bool IsNaN(object value)
		{
			if (value is short)
				return (short)value == short.MinValue;
			if (value is int)
				return (int)value == int.MinValue;
			if (value is float)
				return Single.IsNaN((float)value);
			if (value is double)
				return Double.IsNaN((double)value);
			if (value is decimal)
				return (decimal)value == decimal.MinValue;
			return false;
		}
        ///<summary>Метод форматирует объект в строковое представление в соответствии с заданной строкой формата.</summary>
        public static string Format(string format, object value)
        {
            return Formatter.Format(null, format, value);
        }

        /// <summary>
        /// Only non-empty strings can be replaced; every non-string comes back unchanged. A string
        /// of exactly 13 characters is kept. With DemoLinesMinLength 5, "abc" is kept, while
        /// "abcdef" goes on to the coin flip.
        /// </summary>
        public static object TransformToDemoStrings(object value)
        {
            if (value is string)
            {
                if ((value as string) == string.Empty)
                    return value;
                if ((value as string).Length == 13)
                    return value;
                if(DemoLinesMinLength != 0)
                {
                    if((value as string).Length < DemoLinesMinLength)
                        return value;
                }
            } 
            else
            {
                return value;
            }
            // Next(0, 2) yields 0 or 1, so each eligible string has an even chance of being kept.
            if (rand.Next(0, 2) == 0)
                return value;

            return DemoAnywayText;
        }

        /// <summary>
        /// Bools, null, empty strings and 13-character strings pass through. With IsDemoAnyway set,
        /// non-strings pass too, so only strings can be replaced. Otherwise a value such as int 42
        /// has an even chance of becoming the LR.Get("demo") text. DemoAnywayText is not used here.
        /// </summary>
        public static object TransformToDemo(object value)
        {
            if (value is bool)
            {
                return value;
            }

            if (value == null)
                return value;
            if (value is string)
            {
                if ((value as string) == string.Empty)
                    return value;
                if ((value as string).Length == 13)
                    return value;
            }

            if (IsDemoAnyway && !(value is string))
            {
                return value;
            }

            if (rand.Next(0, 2) == 0)
                return value;
            return LR.Get("demo");
        }

        ///<summary>Метод форматирует объект в строковое представление в соответствии с заданной строкой формата.</summary>
        public static string Format(object source, string format, object value)
        {
            return Format(source, format, value,
                          CompiledExpression.DefaultGlobalScope,
                          CompiledExpression.DefaultLocalScope);
        }
        /// <summary>
        /// Checks run in order: whitespace-only strings become "" before FormatString sees them.
        /// DateTime uses the current UI culture, while numbers use the invariant culture. An enum
        /// with an empty format skips FormatPrimitive and reaches the IFormattable branch.
        /// </summary>
        public static string Format(object source, string format, object value, IGlobalScope globalScope, ILocalScope localScope)
        {
            if (value == null)
                return "";
            if (value is string && ((String)value).Trim() == "")
                return "";

            if (value is string)
                return Formatter.FormatString(format, value as string, INVARIANT);
            if (value is DateTime)
                return Formatter.FormatPrimitive(format, value, CultureInfo.CurrentUICulture);
            // decimal is not a CLR primitive, so it is listed separately. Primitive value types
            // include bool, char, the integer types, float and double.
            if ((value is ValueType && value.GetType().IsPrimitive) || value is double || value is decimal)
            {
                return Formatter.FormatPrimitive(format, value, INVARIANT);
            }
            else if (value is System.Enum && format.Length > 0)
            {
                return Formatter.FormatPrimitive(format, value, INVARIANT);
            }
            else if (value is IFormattable)
            {
                return (value as IFormattable).ToString(format, INVARIANT);
            }
            return value.ToString();
        }

        private static readonly CultureInfo INVARIANT = CultureInfo.InvariantCulture;

        /// <summary>
        /// Shared by both demo transforms and seeded from the clock's seconds when the type is
        /// initialized.
        /// </summary>
        static Random rand = new Random(DateTime.Now.Second);

        ///<summary>Метод непосредственно производит форматирование строкового значения в соответствии с полученной строкой форматирования и объектом <see cref="IFormatProvider">форматирования</see>.</summary>
        public static string FormatString(string format, string value, IFormatProvider formatProvider)
        {
            // T or t plus digits cuts the value to that many characters; E or e also appends "…".
            // For example, "E5" on "Hello world" gives "Hello…". With no digits the value is
            // unchanged, and a non-numeric suffix makes int.Parse throw FormatException.
            if (format == null || value == null)
                return value;
            if (format.StartsWith("T") || format.StartsWith("t") ||                
                format.StartsWith("E") || format.StartsWith("e"))
            {
                var len = format.Substring(1);
                if (len.Length == 0)
                    return value;
                bool appendEllipsis = format.StartsWith("E") || format.StartsWith("e");
                int n = int.Parse(len);
                // If n is at least the length, nothing is cut and no ellipsis is added.
                if (n < value.Length)
                {
                    if (appendEllipsis)
                        return value.Substring(0, n) + "…";
                    else
                        return value.Substring(0, n);
                }
                else
                    return value;
            }
			// M keeps the head and tail around "..." so the result fits the target length. "M0"
			// gives an empty string.
			if (format.StartsWith("M") || format.StartsWith("m"))
			{
				var len = format.Substring(1);
                if (len.Length == 0)
					return value;

				int wantMaxLen = int.Parse(len);
                if (wantMaxLen == 0)
                    return string.Empty;

				// When the target equals the length, the value still gets the middle cut. For
				// example, "abcdef" with M6 becomes "ab...f", six characters.
				if (wantMaxLen > value.Length)
					return value;

				// For a target under 5 there is no room for "...", so the value is just cut to
				// the target length.
				if(wantMaxLen < 5)
				{
					return value.Substring(0, wantMaxLen);
				}

				// Reserves three characters for the "...".
				wantMaxLen -= 3;

				int firstHalf, secondHalf;
				if (wantMaxLen % 2 == 0)
                    firstHalf = secondHalf = wantMaxLen / 2;
				else
                {
					// For an odd remainder the extra character goes to the head. "abcdefghij" with
					// M8 leaves 5, split 3 and 2, giving "abc...ij".
					firstHalf = wantMaxLen/2 + 1;
					secondHalf = wantMaxLen - firstHalf;
				}
                return string.Format("{0}...{1}", value.Substring(0, firstHalf), value.Substring(value.Length - secondHalf));
			}
            return value;
        }

        ///<summary>Метод непосредственно производит форматирование значения примитивного объекта в соответствии с полученной строкой форматирования и объектом <see cref="IFormatProvider">форматирования</see>.</summary>
        public static string FormatPrimitive(string format, object value, IFormatProvider formatProvider)
        {
            // With format "Yes;No", true gives "Yes" and false gives "No". Without a top-level ';'
            // the whole format is returned for either value. A ';' inside brackets is skipped, so
            // "{a;b};c" splits at index 5.
            if (value is bool)
            {
                int index = UnbracketedIndexOf(format, ";");
                if (index != -1)
                {
                    if (true.Equals(value))
                        return format.Substring(0, index);
                    else
                        return format.Substring(index + 1);
                }
                else if (value is bool) 
                    return format;
            }
            // A leading w or W renders the number in words through NumByWords. No suffix or f/F
            // passes true or false to NumPhrase. Negative values make Convert.ToUInt64 throw. An
            // unknown suffix falls back to IFormattable with a null provider.
            if (format.Length > 0 && char.ToLower(format[0]) == 'w')
            {
                char end = format[0];
                var datatype = format.Substring(1);
                string result;
                if (datatype.Length == 0)
                    result = NumByWords.NumPhrase(Convert.ToUInt64(value), true);
                else if (string.Compare(datatype, "f", true) == 0)
                    result = NumByWords.NumPhrase(Convert.ToUInt64(value), false);
                else if (datatype == "RUR")
                {
                    var v = Convertion.ToDouble(value);
                    // Uppercase RUR and USD pass false for whole values, for example 12.0, and
                    // true otherwise, for example 12.5. Lowercase rur and usd always pass true.
                    if (v == Math.Floor(v))
                        result = NumByWords.RurPhrase((decimal)v, false);
                    else
                        result = NumByWords.RurPhrase((decimal)v, true);
                }
                else if (datatype == "rur")
                    result = NumByWords.RurPhrase(Convert.ToDecimal(value), true);
                else if (datatype == "USD")
                {
                    var v = Convertion.ToDouble(value);
                    if (v == Math.Floor(v))
                        result = NumByWords.UsdPhrase((decimal)v, false);
                    else
                        result = NumByWords.UsdPhrase((decimal)v, true);
                }
                else if (datatype == "usd")
                    result = NumByWords.UsdPhrase(Convert.ToDecimal(value), true);
                else
                    return ((IFormattable)value).ToString(format, null);
                // A lowercase 'w' lowercases the first letter of the phrase; 'W' keeps it as
                // produced.
                if (end == 'W' || result.Length == 0)
                    return result;
                else
                    return Char.ToLower(result[0]) + result.Substring(1);
            }
            else  if (format == "RURc")
            {
                // Gives only the fraction scaled to two digits, as a plain int. 12.05 yields "5",
                // not "05".
                return Formatter.GetFract(Convertion.ToDouble(value), 2).ToString();
            }
            else if (format == "USDc")
            {
                return Formatter.GetFract(Convertion.ToDouble(value), 2).ToString();
            }
            else if (UnbracketedIndexOf(format, "{0") != -1)
            {
                // The format is used as a composite format, for example "{0:N2} kg".
                return string.Format(formatProvider, format, value);
            }
            else                
                return ((IFormattable)value).ToString(format, formatProvider);
        }

        private static int UnbracketedIndexOf(string str, string substr)
        {
            return UnbracketedIndexOf(str, substr, 0);
        }

        /// <summary>
        /// Scans while tracking nesting depth for {}, () and &lt;&gt;, and counts matching
        /// characters only at depth zero. A bracket equal to the next expected search character
        /// counts as a match. Any other bracket resets the partial match. Returns the start index,
        /// for example 5 for ";" in "(a;b);c", or -1.
        /// </summary>
        private static int UnbracketedIndexOf(string str, string substr, int index)
        {
            int currsubstr = 0;
            int braces = 0; // счетчик фигурных скобок
            int parens = 0; // счетчик круглых скобок
            int angles = 0; // счетчик угловых скобок
            for (; index < str.Length; index++)
            {
                char ch = str[index];
                if (ch == '{' && substr[currsubstr] != '{')
                {
                    ++braces;
                    currsubstr = 0;
                }
                else if (ch == '(' && substr[currsubstr] != '(')
                {
                    ++parens;
                    currsubstr = 0;
                }
                else if (ch == '<' && substr[currsubstr] != '<')
                {
                    ++angles;
                    currsubstr = 0;
                }
                else if (ch == '}' && substr[currsubstr] != '}')
                {
                    --braces;
                    currsubstr = 0;
                }
                else if (ch == ')' && substr[currsubstr] != ')')
                {
                    --parens;
                    currsubstr = 0;
                }
                else if (ch == '>' && substr[currsubstr] != '>')
                {
                    --angles;
                    currsubstr = 0;
                }
                else if (braces == 0 && parens == 0 && angles == 0 && ch == substr[currsubstr])
                {
                    ++currsubstr;
                    if (currsubstr == substr.Length)
                        return index - substr.Length + 1;
                }
            }
            return -1;
        }

        ///<summary>
        ///Возвращает "дробную часть" значения. Например: 2,(35).
        ///</summary>
        public static double GetFract(Double value)
        {
            // Uses Floor, so a negative value gives a positive fraction: -2.25 yields 0.75.
            return value - Math.Floor(value);
        }

        ///<summary>
        ///Возвращает "дробную часть" значения. Например: 2,(35) = 35.
        ///</summary>
        public static int GetFract(Double value, int n)
        {
            // Rounds the fractional part of the absolute value scaled by 10^n. When rounding
            // reaches the next whole number, the result wraps to 0, for example 2.999 with n=2 gives 0.
            double scale = Math.Pow(10, n);
            return (int)(Math.Round(GetFract(Math.Abs(value)) * scale) % scale);
        }
    }

}
