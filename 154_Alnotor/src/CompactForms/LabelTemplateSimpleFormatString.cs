/*
 * Builds one fixed-width text line from nodes aligned left, center or right. Initialize joins each
 * alignment group's text, takes the largest font attributes over all nodes, and lays the three
 * runs into a char array whose length is the line width divided by the font width. If the runs do
 * not fit, they are simply joined. Fill-flagged groups repeat their own text over the free cells
 * beside them. RefreshStringToDoubleWidth only rewrites an already built ResultString, so it must
 * follow Initialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Descripbes composite label string with elements in different aligment modes.
    /// </summary>
    public class LabelTemplateSimpleFormatString : ICollection<LabelTemplateSimpleFormatNode>
    {
        /// <summary>
        /// Nodes in insertion order; within one alignment group this order is the order their text
        /// is joined in.
        /// </summary>
        private LabelTemplateSimpleFormatNodeList _fields = new LabelTemplateSimpleFormatNodeList();
        /// <summary>
        /// Empty until Initialize runs; replaced by Initialize and again by
        /// RefreshStringToDoubleWidth.
        /// </summary>
        private string _resultString = "";

        #region public props

        public int NodeCount => _fields.Count;
        public string ResultString               => _resultString;

        /// <summary>
        /// Aggregates over all nodes, set by Initialize; all stay zero while the collection is
        /// empty or before the first Initialize.
        /// </summary>
        private int _fontSize                       = 0;
        private int _fontType                       = 0;
        private int _fontWidth                      = 0;
        private int _fontBrightness                 = 0;
        
        public int FontSize                         => _fontSize;
        public int FontType                         => _fontType;
        public int FontWidth                        => _fontWidth;
        public int FontBrightness                   => _fontBrightness;
        
        #endregion 

        /// <summary>
        /// normalCharCount is the line width in normal-width characters.
        /// </summary>
        public void Initialize(int normalCharCount)
            => _initialize(normalCharCount);

        /// <summary>
        /// Acts only when the aggregated width is 2. It puts prefix before every character, so "ab"
        /// with prefix '~' becomes "~a~b". It then drops the width to 1, so a second call does
        /// nothing.
        /// </summary>
        public void RefreshStringToDoubleWidth(char prefix)
        {
            if (FontWidth != 2)
                return;

            _fontWidth = 1;
            StringBuilder builder = new StringBuilder();
            string result = ResultString;
            for (int i = 0; i < result.Length; ++i)
            {
                char c = result[i];
                builder.Append(prefix).Append(c);
            }
            _resultString = builder.ToString();
        }

        #region private

        private void _initialize(int normalCharCount)
        {
            StringBuilder leftBuilder = new StringBuilder();
            StringBuilder rightBuilder = new StringBuilder();
            StringBuilder centerBuilder = new StringBuilder();
            // Reset so a repeated Initialize does not keep maxima from an earlier set of nodes.
            _fontSize = 0;
            _fontType = 0;
            _fontWidth = 0;
            _fontBrightness = 0;

            bool fillleft = false;
            bool fillcenter = false;
            bool fillright = false;

            // A null node in the list throws here, because Add stores whatever it is given.
            foreach (LabelTemplateSimpleFormatNode node in _fields)
            {
                this._fontSize = Math.Max(this.FontSize, node.FontSize);
                _fontType = Math.Max(_fontType, node.FontType);
                _fontWidth = Math.Max(_fontWidth, node.FontWidth);
                _fontBrightness = Math.Max(_fontBrightness, node.FontBrightness);

                // Nodes with any other ContentAlignment still raise the font maxima, but their
                // text is dropped.
                switch (node.Align)
                {
                    case ContentAlignment.TopLeft:
                        leftBuilder.Append(node.Data);
                        // One fill-flagged node is enough to make its whole group fillable.
                        fillleft |= node.FillString;
                        break;
                    case ContentAlignment.TopCenter:
                        centerBuilder.Append(node.Data);
                        fillcenter |= node.FillString;
                        break;
                    case ContentAlignment.TopRight:
                        rightBuilder.Append(node.Data);
                        fillright |= node.FillString;
                        break;
                }
            }

            // The width is capped at 2. Example: 32 normal characters at width 2 leaves 16 cells.
            // A width of 0, as with no nodes, leaves the count unchanged.
            _fontWidth = Math.Min(2, _fontWidth);
            int curCharCount = normalCharCount;
            if (_fontWidth > 0)
                curCharCount /= _fontWidth;

            // On overflow no padding or filling happens, and the result may be longer than the
            // line.
            if (leftBuilder.Length + rightBuilder.Length + centerBuilder.Length > curCharCount)
            {
                _resultString = leftBuilder.ToString() + centerBuilder.ToString() + rightBuilder.ToString();
            }
            else
            {
                // Right is passed before center to match the parameter order. An empty collection
                // reaches here and yields a line of curCharCount spaces.
                _initResultString(curCharCount, leftBuilder.ToString(), rightBuilder.ToString(), centerBuilder.ToString(), fillleft, fillright, fillcenter);
            }
        }

        /// <summary>
        /// Holds a single '\0', which marks a still-free cell, so fills write only into cells
        /// nothing has claimed yet; it is only read here.
        /// </summary>
        private static char[] _fill_chars = new char[1];

        private void _initResultString(int charCount, string leftString, string rightString, string centerString, bool fillleft, bool fillright, bool fillcenter)
        {
            // New cells are '\0', the free marker, until the final pass below turns the remaining
            // ones into spaces.
            char[] arr = new char[charCount];
            for (int i = 0; i < leftString.Length; ++i)
                arr[i] = leftString[i];
            // Copied from the end backwards so the right text ends exactly on the last cell.
            for (int i = 0; i < rightString.Length; ++i)
                arr[arr.Length - 1 - i] = rightString[rightString.Length - 1 - i];
            // Example: 20 cells with "Sum" on the left, "100" on the right and "." in the center
            // gives centerSpace 14 and centerBegin 3 + 13/2 = 9.
            _fillCenter(arr, leftString, rightString, centerString);

            // Repeats the left text forward from the first cell after it and stops at the first
            // occupied cell. Because this fill runs first, with an empty center it takes the whole
            // gap up to the right text.
            if (fillleft && leftString.Length > 0)
            {
                int leftlen = leftString.Length;
                _fillArr(arr, leftlen, arr.Length - 1, leftString, true, _fill_chars);
            }

            if (fillright && rightString.Length > 0)
            {
                // Runs backwards from the cell just before the right text, writing the pattern
                // from its first character. "ab" therefore reads "...ba" followed by the right
                // text. It stops immediately if the left fill already reached it.
                _fillArr(arr, arr.Length - 1 - rightString.Length, 0, rightString, true, _fill_chars);
            }

            if (fillcenter && centerString.Length > 0)
            {

                // Recomputes the same center position as _fillCenter. Then it fills outward,
                // backwards from just before the center and forwards from just after it, each
                // stopping at the first occupied cell. In the example above, cells 3–8 and 10–16
                // become dots: "Sum..............100".
                int centerSpace = arr.Length - leftString.Length - rightString.Length;
                int centerBegin = leftString.Length + (centerSpace - centerString.Length) / 2;
                _fillArr(arr, centerBegin - 1, 0, centerString, true, _fill_chars);
                _fillArr(arr, centerBegin + centerString.Length, arr.Length - 1, centerString, true, _fill_chars);
            }

            // Every cell still free becomes a space.
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == 0)
                    arr[i] = ' ';
            }

            _resultString = new string(arr);
        }

        /// <summary>
        /// Centers within the gap between the left and right text; integer division puts an odd
        /// leftover cell on the right. The overflow check in _initialize guarantees the gap is at
        /// least as long as the center text.
        /// </summary>
        private void _fillCenter(char[] arr, string leftPartString, string rightPartString, string centerPartString)
        {
            int centerSpace = arr.Length - leftPartString.Length - rightPartString.Length;
            int centerBegin = leftPartString.Length + (centerSpace - centerPartString.Length) / 2;
            // Passing null fillchars overwrites without checking, and no repeat means a single
            // copy is written.
            _fillArr(arr, centerBegin, arr.Length - 1, centerPartString, false, null);
        }

        /// <summary>
        /// Writes fillPattern from startArrPos toward endArrPos inclusive, going forward or
        /// backward by their order. With repeat it wraps back to the pattern's first character;
        /// without repeat it stops after one copy. An empty pattern or a start outside the array
        /// writes nothing.
        /// </summary>
        private int _fillArr(char[] arr, int startArrPos, int endArrPos, string fillPattern, bool repeatFillString, char[] fillchars)
        {
            if (string.IsNullOrEmpty(fillPattern))
                return 0;
            if (startArrPos < 0 || startArrPos >= arr.Length)
                return 0;

            int strPos = 0;
            int fillCount = 0;

            int step = 1;
            if (endArrPos < startArrPos)
                step = -1;

            for (int i = startArrPos; (step > 0 ? i <= endArrPos : i >= endArrPos); i += step)
            {
                // Checked before writing: a cell holding anything not in fillchars ends the fill.
                if (fillchars != null && Array.IndexOf(fillchars, arr[i]) < 0)
                    break;

                arr[i] = fillPattern[strPos];

                strPos++;
                if (strPos >= fillPattern.Length)
                {
                    if (!repeatFillString)
                        break;
                    strPos = 0;
                }
                fillCount++;
            }
            return fillCount;
        }

        #endregion

        #region ICollection implementation

        public bool IsReadOnly
        {
            get { return false; }
        }

        public int Count
        {
            get { return _fields.Count; }
        }

        /// <summary>
        /// The factory methods' collection initializers rely on this Add. Nodes are stored without
        /// checks.
        /// </summary>
        public void Add(LabelTemplateSimpleFormatNode node)
        {
            _fields.Add(node);
        }

        public void Clear()
        {
            _fields.Clear();
        }

        public System.Collections.Generic.IEnumerator<LabelTemplateSimpleFormatNode> GetEnumerator()
        {
            return _fields.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _fields.GetEnumerator();
        }

        public bool Contains(LabelTemplateSimpleFormatNode item)
        {
            return _fields.Contains(item);
        }

        public void CopyTo(LabelTemplateSimpleFormatNode[]  array, int arrayIndex)
        {
            _fields.CopyTo(array, arrayIndex);
        }

        public bool Remove(LabelTemplateSimpleFormatNode item)
        {
            return _fields.Remove(item);
        }

        #endregion

        /// <summary>
        /// Field name on the left, value on the right, and the filler repeated across the gap
        /// between them. The dotted example above is this layout.
        /// </summary>
        public static LabelTemplateSimpleFormatString CreateSampleTableTypeString(string fieldName, string filler, string value)
        {
            return new LabelTemplateSimpleFormatString()
            {
                new LabelTemplateSimpleFormatNode() {Data = fieldName, Align = ContentAlignment.TopLeft},
                new LabelTemplateSimpleFormatNode() {Data = filler, Align = ContentAlignment.TopCenter, FillString = true},
                new LabelTemplateSimpleFormatNode() {Data = value, Align = ContentAlignment.TopRight},
            };
        }

        /// <summary>
        /// The single node keeps the default TopLeft alignment. Its text plus the left fill covers
        /// the whole line, so "*" at width 10 gives ten stars.
        /// </summary>
        public static LabelTemplateSimpleFormatString CreateFillString(string fillValue)
        {
            return new LabelTemplateSimpleFormatString()
            {
                new LabelTemplateSimpleFormatNode() {Data = fillValue, FillString = true},
            };
        }

        /// <summary>
        /// No node is fill-flagged, so the gaps stay spaces. Example: width 20, "**" and a
        /// 10-character value give centerBegin 2 + (16 − 10) / 2 = 5.
        /// </summary>
        public static LabelTemplateSimpleFormatString CreateCenteredString(string padPart, string value)
        {
            return new LabelTemplateSimpleFormatString()
            {
                new LabelTemplateSimpleFormatNode() {Data = padPart, Align = ContentAlignment.TopLeft},
                new LabelTemplateSimpleFormatNode() {Data = value, Align = ContentAlignment.TopCenter},
                new LabelTemplateSimpleFormatNode() {Data = padPart, Align = ContentAlignment.TopRight},
            };
        }

        /// <summary>
        /// The empty instance in this list produces a line of spaces after Initialize. Texts go
        /// through LR.Get.
        /// </summary>
        public static IEnumerable<LabelTemplateSimpleFormatString> CreateSampleLabel()
        {
            return new List<LabelTemplateSimpleFormatString>()
            {
                CreateFillString("*"),
                CreateCenteredString("**", LR.Get("This is a test receipt")),
                CreateFillString("*"),
                new LabelTemplateSimpleFormatString(),
                CreateSampleTableTypeString(LR.Get("Sum"), ".", LR.Get("100 RUB.")),
            };
        }
    }

    /// <summary>
    /// Defaults: TopLeft, size 1, width 1, type and brightness 0, no fill. Data starts null, and
    /// StringBuilder.Append adds nothing for null.
    /// </summary>
    public class LabelTemplateSimpleFormatNode
    {
        private System.Drawing.ContentAlignment _align = ContentAlignment.TopLeft;
        private int _fontSize = 1;
        private int _fontType = 0;
        private int _fontWidth = 1;
        private int _brightness = 0;
        private bool _fillString = false;
        private string _data;

        public ContentAlignment Align
        {
            get { return _align; }
            set { _align = value; }
        }

        public int FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        public int FontWidth
        {
            get { return _fontWidth; }
            set { _fontWidth = value; }
        }


        public string Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public int FontType
        {
            get { return _fontType; }
            set { _fontType = value; }
        }

        public int FontBrightness
        {
            get { return _brightness; }
            set { _brightness = value; }
        }

        public bool FillString
        {
            get { return _fillString; }
            set { _fillString = value; }
        }
    }

    /// <summary>
    /// A named List type with no members of its own.
    /// </summary>
    public class LabelTemplateSimpleFormatNodeList : List<LabelTemplateSimpleFormatNode>
    {
    }
}
