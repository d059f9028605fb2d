/*
 * Breaks a string into lines no wider than a given length, preferring word boundaries and cutting
 * long words. SplitString returns the input unchanged when it already fits and otherwise calls
 * GetLines. The overload with maxCount keeps only the first maxCount lines and appends "..." to
 * the last one kept. GetLines walks the words once, holding a pending line in one and deciding for
 * each word whether to append it, start a new line or split it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor;

namespace System
{
    /// <summary>
    /// Split for compact framework
    /// </summary>
    static class Split
    {
        public static string[] SplitString(string income, int length)
        {
            var res = new string[1];
            res[0] = income;
            // An empty string, a length of 0 or a string within the length comes back as one
            // element; a null string with a nonzero length throws on income.Length.
            if (income=="" || length==0 || income.Length <= length)
                return res;
            res = GetLines(income, length);
            return res;
        }

        public static string[] SplitString(string income, int length, int maxCount)
        {
            string[] temp = SplitString(income, length);
            if (temp.Length > maxCount)
            {
                string[] result = new string[maxCount];
                for (int i = 0; i < maxCount; i++)
                {
                    result[i] = temp[i];
                }
                // "..." is added after the width check, so this line can be three characters
                // longer than length.
                result[maxCount - 1] = temp[maxCount - 1] + "...";
                return result;
            }
            else
                return temp;
        }

        private static string[] GetLines(string income, int length)
        {
            string[] words = new string[1];
            words[0] = income;
            var toReturn = new List<string>();
            // Splitting on single spaces keeps empty tokens from runs of spaces; the loop below
            // drops only tokens made of one whitespace character.
            var strings = income.Split(' ');
            var newStrings = new List<string>();
            int c = 0;
            for (int k = 0; k < strings.Length; k++)
            {
                if (strings[k].Length == 1 && char.IsWhiteSpace(strings[k][0]))
                    continue;
                newStrings.Add(strings[k]);
                c += strings[k].Length;
            }
            strings = newStrings.ToArray();
            newStrings.Clear();
            var count = c;
            string one = "";
            int j = 0;
            int i = 0;
            while (j < count && i < strings.Length)
            {
                    if (one != "")
                    {
                        if (one.Length > length)
                        {
                            toReturn.Add(one.Substring(0, length));
                            j += length;
                            one = one.Substring(length, one.Length - length);
                        }
                        else
                        {
                            // The pending line takes more text only if at least three columns
                            // remain after a joining space; otherwise it is emitted as it is.
                            if ((length - (one.Length + 1)) >= 3)
                            {
                                // A word longer than 6 characters that fills the remaining space
                                // is cut to fill this line exactly: with length 10, "aa
                                // bbbbbbbbbbbbbb cc" gives "aa bbbbbbb", then the 7 leftover b's,
                                // then "cc".
                                if (strings[i].Length >= (length - (one.Length + 1)) && strings[i].Length > 6)
                                {
                                    toReturn.Add(one + " " + strings[i].Substring(0, length - (one.Length + 1)));
                                    one = strings[i].Substring(length - one.Length - 1, strings[i].Length - (length - one.Length - 1));
                                    i++;
                                    j += one.Length + (length - one.Length);
                                    continue;
                                }
                                if (strings[i].Length >= (length - one.Length))
                                {
                                    toReturn.Add(one);
                                    one = strings[i];
                                    i++;
                                    j += one.Length;
                                    continue;
                                }
                                // Otherwise the word joins the pending line: with length 10, "ab
                                // cd ef gh" builds "ab cd ef" and emits it once fewer than three
                                // columns remain.
                                one = one + " " + strings[i];
                                i++;
                            }
                            else
                            {
                                toReturn.Add(one);
                                one = "";
                                j += one.Length;
                            }
                        }
                    }
                    else
                    {
                        if (strings[i].Length > length)
                        {
                            toReturn.Add(strings[i].Substring(0, length));
                            j += length;
                            one = strings[i].Substring(length, strings[i].Length - length);
                            i++;
                        }
                        else
                        {
                            // A word that leaves four or more free columns is held so later words
                            // can join it; a tighter word becomes a line by itself.
                            if (((length - strings[i].Length) >= 4))
                            {
                                one = strings[i];
                                i++;
                                continue;
                            } 
                            toReturn.Add(strings[i]);
                            j += strings[i].Length;
                            i++;
                            one = "";

                        }
                    }
                
        }
            if (one != "")
            {
                if (one.Length > length)
                {
                    // Leftover text longer than length is emitted in pieces of that length,
                    // followed by a shorter final piece.
                    for (int centi = 0; centi < one.Length; )
                    {
                        if ((one.Length - centi) > length)
                        {
                            toReturn.Add(one.Substring(centi, length));
                            centi += length;
                        }
                        else
                        {
                            toReturn.Add(one.Substring(centi, (one.Length - centi)));
                            // At least one full piece was taken before this branch, so centi is at
                            // least length; this step moves it to one.Length or beyond, which ends
                            // the loop.
                            centi += one.Length - length;
                        }
                        
                    }
                }
                else
                    toReturn.Add(one);
            }
            words = toReturn.ToArray();
            return words;
        }
    }
}
