using System;
using System.Text;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Numbers and sums written out in Russian words, for the "w"/"W" formats of Formatter.
    /// </summary>
    public static class NumByWords
    {
        private static readonly string[] unitsMale = { "", "один", "два", "три", "четыре", "пять", "шесть", "семь", "восемь", "девять" };
        private static readonly string[] unitsFemale = { "", "одна", "две", "три", "четыре", "пять", "шесть", "семь", "восемь", "девять" };
        private static readonly string[] teens = { "десять", "одиннадцать", "двенадцать", "тринадцать", "четырнадцать", "пятнадцать", "шестнадцать", "семнадцать", "восемнадцать", "девятнадцать" };
        private static readonly string[] tens = { "", "", "двадцать", "тридцать", "сорок", "пятьдесят", "шестьдесят", "семьдесят", "восемьдесят", "девяносто" };
        private static readonly string[] hundreds = { "", "сто", "двести", "триста", "четыреста", "пятьсот", "шестьсот", "семьсот", "восемьсот", "девятьсот" };

        // one, two-four, five and more; and whether the group's units are feminine
        private static readonly string[][] groups =
        {
            new[] { "тысяча", "тысячи", "тысяч" },
            new[] { "миллион", "миллиона", "миллионов" },
            new[] { "миллиард", "миллиарда", "миллиардов" },
            new[] { "триллион", "триллиона", "триллионов" },
            new[] { "квадриллион", "квадриллиона", "квадриллионов" },
            new[] { "квинтиллион", "квинтиллиона", "квинтиллионов" }
        };

        /// <summary>
        /// The number in words, with masculine units (один, два) or feminine ones (одна, две).
        /// </summary>
        public static string NumPhrase(ulong value, bool isMale)
        {
            if (value == 0)
                return "ноль";
            int group = 0;
            string result = "";
            while (value > 0)
            {
                int triad = (int)(value % 1000);
                value /= 1000;
                if (triad != 0)
                {
                    bool male = group == 0 ? isMale : group != 1;
                    string words = TriadPhrase(triad, male);
                    if (group > 0)
                        words += " " + Plural(triad, groups[group - 1]);
                    result = words + (result.Length > 0 ? " " + result : "");
                }
                group++;
            }
            return result.Trim();
        }

        /// <summary>
        /// A sum of roubles, with its kopecks when withFraction is set.
        /// </summary>
        public static string RurPhrase(decimal value, bool withFraction)
        {
            return MoneyPhrase(value, withFraction, true, new[] { "рубль", "рубля", "рублей" }, false, new[] { "копейка", "копейки", "копеек" });
        }

        /// <summary>
        /// A sum of dollars, with its cents when withFraction is set.
        /// </summary>
        public static string UsdPhrase(decimal value, bool withFraction)
        {
            return MoneyPhrase(value, withFraction, true, new[] { "доллар", "доллара", "долларов" }, true, new[] { "цент", "цента", "центов" });
        }

        private static string MoneyPhrase(decimal value, bool withFraction, bool wholeMale, string[] wholeNames, bool fractionMale, string[] fractionNames)
        {
            value = Math.Abs(value);
            ulong whole = (ulong)Math.Floor(value);
            int fraction = (int)Math.Round((value - whole) * 100);
            if (fraction == 100)
            {
                whole++;
                fraction = 0;
            }
            string result = NumPhrase(whole, wholeMale) + " " + Plural(whole, wholeNames);
            if (withFraction)
                result += " " + fraction.ToString("00") + " " + Plural((ulong)fraction, fractionNames);
            return result;
        }

        private static string TriadPhrase(int triad, bool male)
        {
            var words = new StringBuilder(hundreds[triad / 100]);
            int rest = triad % 100;
            if (rest >= 10 && rest < 20)
                Append(words, teens[rest - 10]);
            else
            {
                Append(words, tens[rest / 10]);
                Append(words, (male ? unitsMale : unitsFemale)[rest % 10]);
            }
            return words.ToString();
        }

        private static void Append(StringBuilder words, string word)
        {
            if (word.Length == 0)
                return;
            if (words.Length > 0)
                words.Append(' ');
            words.Append(word);
        }

        private static string Plural(ulong number, string[] forms)
        {
            ulong rest100 = number % 100;
            ulong rest10 = number % 10;
            if (rest100 >= 11 && rest100 <= 19)
                return forms[2];
            if (rest10 == 1)
                return forms[0];
            if (rest10 >= 2 && rest10 <= 4)
                return forms[1];
            return forms[2];
        }

        private static string Plural(int number, string[] forms)
        {
            return Plural((ulong)number, forms);
        }
    }
}
