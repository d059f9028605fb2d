/*
 * A text block for a line break: it is whitespace, displays and serializes as "\n", and has a
 * transparent foreground so nothing visible is drawn. Its width defaults to 1.0.
 */
using System.Collections.Generic;
using System.Text;
using Android.Graphics;

namespace Alnotor.CompactForms
{
	public class NewLineBlock : TextBlock
	{
		public NewLineBlock()
			: base(TextBlockType.NewLine)
		{
		}

		private float _flWidth = 1.0f;

		public float Width 
		{ 
			get { return _flWidth; } 
			set { _flWidth = value; } 
		}
        public override Android.Graphics.Color ForegroundColor
        {
            get { return Android.Graphics.Color.Transparent; }
        }

        public override string DisplayedText
        {
            get { return "\n"; }
        }

	    public override bool IsWhitespace
	    {
	        get { return true; }
	    }

		/// <summary>
		/// Pushes the info built by the parameterless GetInfo instead of a type-specific info.
		/// </summary>
		public override void GetInfo(ref Stack<TextBlockInfo> stackInfos)
		{
			TextBlockInfo tbi = GetInfo();
			stackInfos.Push(tbi);
		}

		public override void ToFormattedString(StringBuilder sb, bool templated)
		{
			sb.Append('\n');
		}
	}
}
