/*
 * Keeps a bounded set of measured sizes, keyed by requested width and height, so a repeated
 * measurement request can reuse an earlier result. GetNode scans the entries in order for an exact
 * width/height match. AddNode appends until the capacity is reached, then overwrites entries in
 * round-robin order using a cursor. The list is created on the first add, so lookups before any
 * add return null. Clear empties the list and resets the cursor.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Alnotor.CompactForms
{
    public class TextMarkupMeasureCache
    {
        public TextMarkupMeasureCache(int maxNodeCount)
        {
            _maxNodeCount = maxNodeCount;
        }

        public TextMarkupMeasureNode GetNode(int width, int height)
        {
            if (_nodes == null)
            {
                return null;
            }

            foreach (var item in _nodes)
            {
                if (item.RequestWidth == width && item.RequestHeight == height)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// The key is not checked for duplicates, so adding the same width and height twice stores
        /// two entries, and GetNode returns whichever comes first in the list.
        /// </summary>
        public void AddNode(int width, int height, SizeF result)
        {
            if (Nodes.Count >= _maxNodeCount)
            {
                Nodes[_cindex].RequestWidth = width;
                Nodes[_cindex].RequestHeight = height;
                Nodes[_cindex].Result = result;
                // Example with capacity 3: after three adds the cursor is 0, so the fourth add
                // overwrites slot 0, the fifth slot 1, the sixth slot 2, and the seventh wraps
                // back to slot 0.
                _cindex = (_cindex + 1) % _maxNodeCount;
            }
            else
            {
                var newnode = new TextMarkupMeasureNode()
                {
                    RequestWidth = width,
                    RequestHeight = height,
                    Result = result,
                };
                Nodes.Add(newnode);
            }
        }

        public void Clear()
        {
            if (_nodes != null)
            {
                _nodes.Clear();
            }

            // After Clear the list grows from empty again, and overwriting restarts at slot 0 once
            // it is full.
            _cindex = 0;
        }

        private int _maxNodeCount;

        int _cindex;
        private List<TextMarkupMeasureNode> _nodes;
        private List<TextMarkupMeasureNode> Nodes
        {
            get
            {
                if (_nodes == null)
                    _nodes = new List<TextMarkupMeasureNode>(_maxNodeCount);

                return _nodes;
            }
        }
    }

    /// <summary>
    /// Holds one cached entry. Its values are settable so AddNode can reuse an existing entry in
    /// place instead of allocating a new one.
    /// </summary>
    public class TextMarkupMeasureNode
    {
        int _requestWidth;
        public int RequestWidth
        {
            get
            {
                return _requestWidth;
            }
            set
            {
                _requestWidth = value;
            }
        }

        int _requestHeight;
        public int RequestHeight
        {
            get
            {
                return _requestHeight;
            }
            set
            {
                _requestHeight = value;
            }
        }

        SizeF _result;
        public SizeF Result
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
            }
        }
    }
}
