/*
 * Stores dotted names such as "a.b.c" as a tree, with one node per dot-separated segment, and
 * answers whether a name falls under any stored entry. Add builds a path of child nodes, Contains
 * walks that path, and Clear empties the tree recursively.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Parsing
{
    public class StopListDictNode
    {
        #region Поля

        string _name;

        Dictionary<string, StopListDictNode> _nodes = new Dictionary<string, StopListDictNode>();
        #endregion

        static char[] _splitChars = new char[] { '.' };

        #region Свойства

        public bool IsEmpty
        {
                    get { return _nodes.Count == 0; }
                }

        /// <summary>
        /// Splits on '.', then reuses or creates the child for the first segment and recurses with
        /// the rest; null or empty input is ignored.
        /// </summary>
        public void Add(string name)
        {
            if (string.IsNullOrEmpty(name))
                        return;

                    #region split

            string[] splitNames = name.Split(StopListDictNode._splitChars);
            StopListDictNode node = null;
                    // try take from dict or add
            if (_nodes.ContainsKey(splitNames[0]))
                node = _nodes[splitNames[0]];
            else
                        {
                node = new StopListDictNode() { Name = splitNames[0] };
                _nodes.Add(node.Name, node);
                        }

                    #endregion

            if (splitNames.Length == 1)
                        return;
            else
                node.Add(name.Substring(splitNames[0].Length + 1));
                }

        /// <summary>
        /// An empty name counts as contained, and a missing first segment returns false.
        /// </summary>
        public bool Contains(string name)
        {
            if (string.IsNullOrEmpty(name))
                        return true;

                    #region split

            string[] splitNames = name.Split(StopListDictNode._splitChars);
            if (!_nodes.ContainsKey(splitNames[0]))
                        return false;

            // A child with no children ends the match, so stored "a.b" makes Contains("a.b.c")
            // true: "a" is found, "b.c" recurses, and "b" is empty.
            if (splitNames.Length == 1 || _nodes[splitNames[0]].IsEmpty)
                        return true;
                    else
                return _nodes[splitNames[0]].Contains(name.Substring(splitNames[0].Length + 1));
                    #endregion
                }

        /// <summary>
        /// Children are cleared before the dictionary is dropped, and Name is reset to "".
        /// </summary>
        public void Clear()
        {
                    foreach (StopListDictNode item in this._nodes.Values)
                item.Clear();
            this._nodes.Clear();
            this.Name = "";
            }

        public string Name
        {
                    get { return  _name;  }

                    set {   _name = value; }
                }
        #endregion

        public StopListDictNode() { }

    }
}
