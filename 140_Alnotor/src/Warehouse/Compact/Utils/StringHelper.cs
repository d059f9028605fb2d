using System;

namespace Alnotor.Warehouse.Compact.Utils
{
	public static class StringHelper
	{
        public static string ToCamelCase(this string s)
        {
            // Strings already starting lower-case or empty are returned unchanged.
            if (String.IsNullOrEmpty(s) || !Char.IsUpper(s[0]))
            {
                return s;
            }

            char[] chars = s.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                // A single leading capital is lowered alone, so "Name" becomes "name".
                if (i == 1 && !Char.IsUpper(chars[i]))
                {
                    break;
                }

                bool hasNext = (i + 1 < chars.Length);
                // Lowers a leading run of capitals but keeps the last one before a lower-case
                // letter: "IDNumber" becomes "idNumber", "ID" becomes "id".
                if (i > 0 && hasNext && !Char.IsUpper(chars[i + 1]))
                {
                    // if the next character is not upper case, then it is not the end of the word. In this case, leave it untouched
                    break;
                }

                char lowered = Char.ToLowerInvariant(chars[i]);
                chars[i] = lowered;
            }

            return new String(chars);
        }
	}


}
