using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace Alnotor.CompactForms
{


    #region class RTFDoc
    public class RTFDoc
    {
        #region Nested class Node
        private class Node
        {
            public Node()
            {
                // Color.Empty marks a run with no color, written as \cf0.
                this.Color = Color.Empty;
            }
            public String Data { get; set; }
            public Color Color { get; set; }
        }
        #endregion
        #region Variables
        private List<Node> _nodes = new List<Node>();
        private Dictionary<Color, int> _colors = new Dictionary<Color, int>();
        #endregion
        #region Properties
        public HorizontalAlignment Align { get; set; }
        #endregion
        #region Public methods
        public void Add(string text)
        {
            this._nodes.Add(
                new Node() { Data = text }
            );
        }
        public void Add(string text, Color color)
        {
            this._nodes.Add(
                new Node() { Data = text, Color = color }
            );
        }
        public string GetDocString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"{\rtf1");
            _appendColorTable(sb);
            sb.Append(@"{\pard");
            // Left and any other alignment write nothing, leaving the RTF default.
            _appendAlign(sb);
            _appendTexts(sb);
            sb.Append(@"\par}");

            sb.Append(@"}");
            return sb.ToString();
        }
        #endregion
        #region Private methods
        private void _appendAlign(StringBuilder sb)
        {
            switch (this.Align)
            {
                case HorizontalAlignment.Right:
                    sb.Append(@"\qr");
                    break;
                case HorizontalAlignment.Center:
                    sb.Append(@"\qc");
                    break;
            }
        }
        private void _appendColorTable(StringBuilder sb)
        {
            // Cleared so that repeated calls, after further Add calls, number the colors from 1
            // again.
            this._colors.Clear();
            // The leading ";" is the empty entry 0, so the first real color is index 1, matching
            // Count + 1.
            sb.Append(@"{\colortbl ;");
            foreach (var node in this._nodes)
                this._appendColorTableEntry(sb, node.Color);
            sb.Append(@"}");
        }
        private void _appendColorTableEntry(StringBuilder sb, Color color)
        {
            if (color == Color.Empty)
                return;
            // Each color gets its index once, in order of first use, starting at 1. An entry is
            // written only at the first use of each color, so indexes match the table.
            if (this._colors.ContainsKey(color))
                return;
            this._colors.Add(color, this._colors.Count + 1);
            sb.Append(@"\red");
            sb.Append(color.R);
            sb.Append(@"\green");
            sb.Append(color.G);
            sb.Append(@"\blue");
            sb.Append(color.B);
            sb.Append(@";");
        }
        private void _appendTexts(StringBuilder sb)
        {
            foreach (var node in this._nodes)
            {
                if (node.Color == Color.Empty)
                    sb.Append(@"\cf0");
                else
                {
                    sb.Append(@"\cf");
                    // Every non-empty run color was added in the table pass, so the lookup finds
                    // it.
                    sb.Append(this._colors[node.Color]);
                }
                this._appendString(sb, node.Data);
            }
        }
        private void _appendString(StringBuilder sb, string str)
        {
            // A run added with null text makes the foreach throw NullReferenceException.
            foreach (char c in str)
                this._appendChar(sb, c);
        }
        private void _appendChar(StringBuilder sb, char c)
        {
            sb.Append(@"\u");
            sb.Append((int)c);
            sb.Append(@"\?");
        }

        #endregion
    }
    #endregion
}
