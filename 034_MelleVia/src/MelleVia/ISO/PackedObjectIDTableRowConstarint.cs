/*
 * Parses and applies length and character-set constraints for rows of the ID Packed Object table,
 * grouped by AI. Parse splits a format string by '/' into one segment per AI. Each segment becomes
 * a ConstraintNodeList of tokens such as "6n" or "1*20an". ConstraintNodeList.Match then cuts the
 * input string node by node from its start. Each node checks length and characters and returns its
 * piece, and leftover data after the last existing node throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MelleVia.ISO
{
    /// <summary>
    /// Ограничения на данные строк таблицы ID Packed object, сгруппированные по AI.
    /// </summary>
    public class PackedObjectIDTableRowConstarint
    {
        /// <summary>
        /// Pairs an AI (or AI prefix) with its list of constraints.
        /// </summary>
        private class HoldNode
        {
            public string Ai { get; set; }
            public ConstraintNodeList List { get; set; }
        }

        public enum ConstraintCharset
        {
            /// <summary>0 .. 9</summary>
            Numeric,
            /// <summary>[0..9] + [A..Z]</summary>
            AlphaNumeric,
        }

        /// <summary>
        /// Требования к данным строки таблицы (ID Fields)
        /// </summary>
        public class ConstraintNode
        {
            private const string ALPHANUMERIC_STR = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            private const string NUMERIC_STR = "0123456789";

            /// <summary>
            /// Matches at the start of the token only, as optional "min*", then max, then "an" or
            /// "n". "1*20an" gives min 1, max 20, alphanumeric; "6n" gives a fixed 6 digits.
            /// </summary>
            private static Regex _minmaxExpr = new Regex(@"^((?<mincount>\d+)\*)?\s*(?<maxcount>\d+)\s*(?<charset>(an)|(n))");
            
            private bool _exists;
            private int _minLen;
            private int _maxLen;            
            private ConstraintCharset _charset;

            /// <summary>
            /// A new node does not exist yet; it is numeric with zero lengths until Parse fills it.
            /// </summary>
            public ConstraintNode()
            {
                this.Exists = false;
                this.MinLen = default(int);
                this.MaxLen = default(int);
                this.Charset = ConstraintCharset.Numeric;

            }

            public bool Exists { get { return _exists; } set { _exists = value; } }
            public int MinLen { get { return _minLen; } set { _minLen = value; } }
            public int MaxLen { get { return _maxLen; } set { _maxLen = value; } }
            public ConstraintCharset Charset { get { return _charset; } set { _charset = value; } }

            /// <summary>
            /// Allows only digits, or digits and upper-case Latin letters; lower-case letters are
            /// rejected.
            /// </summary>
            private bool _checkChar(char c)
            {
                switch (Charset)
                {
                    case ConstraintCharset.Numeric:
                        return NUMERIC_STR.IndexOf(c) >= 0;
                    case ConstraintCharset.AlphaNumeric:
                        return ALPHANUMERIC_STR.IndexOf(c) >= 0;
                }

                throw new Exception("Unsuported charset");
            }

            /// <summary>
            /// Проверяет входную строку и возвращает данные с её начала (не более MaxLen символов),
            /// убирая их из входной строки.
            /// </summary>
            /// <param name="s"></param>
            /// <returns></returns>
            public string CheckAndCut(ref string s)
            {
                // A node that does not exist returns the whole remainder and consumes nothing, so
                // later nodes still see the same string.
                if (!Exists)
                    return s;

                // For example, with MinLen 6, the input "123" throws.
                if (s.Length < MinLen)
                    throw new Exception(string.Format(LR.Get("Неверная длина строки '{0}' данных для кодирования."), s));

                // len is at most MaxLen; the rest of s is left for the following nodes.
                int len = Math.Min(s.Length, MaxLen);

                for (int i = 0; i < len; i++)
                    if (!_checkChar(s[i]))
                        throw new Exception(string.Format(LR.Get("Недопустимый символ '{0}' в данных для кодирования."), s[i]));

                var holdS = s.Substring(0, len);

                s = s.Substring(len);

                return holdS;
            }

            /// <summary>
            /// Builds one node from one token.
            /// </summary>
            public static ConstraintNode Parse(string s)
            {
                ConstraintNode retVal = new ConstraintNode();

                Match m = _minmaxExpr.Match(s);
                // A token that does not match the pattern gives a node with Exists false.
                if (!m.Success)
                    return retVal;

                retVal.Exists = true;

                if (m.Groups["charset"].Value == "an")
                    retVal.Charset = ConstraintCharset.AlphaNumeric;
                else
                    retVal.Charset = ConstraintCharset.Numeric;

                retVal.MaxLen = int.Parse(m.Groups["maxcount"].Value);

                // With no "min*" part, MinLen equals MaxLen, so the field has a fixed length.
                if (m.Groups["mincount"].Success)
                    retVal.MinLen = int.Parse(m.Groups["mincount"].Value);
                else
                    retVal.MinLen = retVal.MaxLen;

                return retVal;
            }
        }

        public class ConstraintNodeList
        {
            private List<ConstraintNode> _list = new List<ConstraintNode>();

            public int Count { get { return _list.Count; } }

            public void Add(ConstraintNode node)
            {
                _list.Add(node);
            }

            /// <summary>
            /// Проводит попытки сопоставления данных всем требованиям в списке.
            /// 
            /// В итоге - возвращается списком сопоставленные данные.
            /// </summary>
            /// <param name="s"></param>
            /// <returns></returns>
            public List<string> Match(string s)
            {
                List<string> retVal = new List<string>();

                foreach (var item in _list)
                {
                    var subS = item.CheckAndCut(ref s);
                    retVal.Add(subS);
                }

                // Data left over after the last node is longer than the constraints allow.
                if (s.Length > 0 && _list.Count > 0 && _list[_list.Count - 1].Exists)
                    throw new Exception(string.Format(LR.Get("Неверная длина строки '{0}' данных для кодирования."), s));

                return retVal;
            }

            public ConstraintNode this[int idx]
            {
                get { return _list[idx]; }
                set { _list[idx] = value; }
            }

            /// <summary>
            /// Parentheses become spaces, so "(6n)(1*20an)" splits into "6n" and "1*20an". Empty
            /// pieces from repeated spaces are skipped.
            /// </summary>
            public static ConstraintNodeList Parse(string s)
            {
                ConstraintNodeList retVal = new ConstraintNodeList();

                foreach (var item in s.Replace('(', ' ').Replace(')', ' ').Trim().Split(' '))
                {
                    if (string.IsNullOrEmpty(item))
                        continue;

                    ConstraintNode lvl = ConstraintNode.Parse(item);

                    retVal.Add(lvl);
                }

                return retVal;

            }
        }

        private List<HoldNode> _nodes = new List<HoldNode>();

        /// <summary>
        /// False until at least one AI has a constraint list, for example after parsing an empty
        /// format string.
        /// </summary>
        public bool IsExists { get { return ConstraintCount > 0; } }

        /// <summary>
        /// Количество описанных ограничений
        /// </summary>
        public int ConstraintCount { get { return _nodes.Count; } }

        /// <summary>
        /// Добавить или изменить AI.
        /// 
        /// Изменяется первый обработчик, AI которого начинается с заданного префикса.
        /// </summary>
        /// <param name="aiPrefix"></param>
        /// <param name="constraintList"></param>
        public void SetContraint(string aiPrefix, ConstraintNodeList constraintList)
        {
            // Matches by StartsWith on the stored AI and replaces the list of the first match
            // only. With no match, a new entry with Ai = aiPrefix is appended, which keeps the
            // insertion order.
            for (int i = 0; i < _nodes.Count; i++)
            {
                if (_nodes[i].Ai.StartsWith(aiPrefix))
                {
                    _nodes[i].List = constraintList;
                    return;
                }
            }

            _nodes.Add(new HoldNode() { Ai = aiPrefix, List = constraintList });
        }

        /// <summary>
        /// Вернуть ограничения для конкретного AI. Поле Ai начинается с указанных в параметре данных.
        /// 
        /// Если ограничений для данного AI нет, то вернётся null
        /// </summary>
        /// <param name="aiPrefix"></param>
        /// <returns></returns>
        public ConstraintNodeList GetConstraint(string aiPrefix)
        {
            // Uses the same StartsWith rule as SetContraint, and the first match in insertion
            // order wins.
            foreach (var node in _nodes)
            {
                if (node.Ai.StartsWith(aiPrefix))
                    return node.List;
            }

            return null;
        }

        /// <summary>
        /// Вернуть ограничения для конкретного индекса в списке ограничений
        /// </summary>
        /// <param name="aiIndex"></param>
        /// <returns></returns>
        public ConstraintNodeList GetConstraint(int aiIndex)
        {
            // Out-of-range indices return null. Indices count stored entries, not positions in the
            // aiList given to Parse.
            if (aiIndex < 0 || aiIndex >= _nodes.Count)
                return null;

            return _nodes[aiIndex].List;
        }

        public static PackedObjectIDTableRowConstarint Parse(List<string> aiList, string formatString)
        {
            PackedObjectIDTableRowConstarint retVal = new PackedObjectIDTableRowConstarint();

            if (string.IsNullOrEmpty(formatString))
                return retVal;

            formatString = formatString.Trim();

            string[] splitFormatString = formatString.Split('/');
            // The format string must have exactly one '/'-separated segment per AI; otherwise it
            // throws.
            if (splitFormatString.Length != aiList.Count)
                throw new Exception("Внутренняя ошибка. Таблица ID Packed object задана неверно.");

            for (int i = 0; i < splitFormatString.Length; i++)
            {
                // An empty segment adds no entry, so GetConstraint returns null for that AI, and
                // later entries shift down in index order.
                if (string.IsNullOrEmpty(splitFormatString[i]))
                    continue;

                ConstraintNodeList nl = ConstraintNodeList.Parse(splitFormatString[i]);

                retVal.SetContraint(aiList[i], nl);
            }

            return retVal;
        }
    }
}
