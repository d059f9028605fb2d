/*
 * Builds a CDATA text block by joining the non-null constructor arguments in order, and a null
 * array gives empty text. Empty text counts as whitespace, and formatted output wraps the text
 * unchanged in CDATA("...").
 */
using System;
using System.Linq;
using System.Text;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
	public class CDATA : TextBlock
	{
		readonly string text;

		public CDATA(object[] args)
			: base(TextBlockType.CDATA)
		{
			if (args == null)
				text = String.Empty;
			else
			{
				var sb = new StringBuilder();

				foreach (var v in args)
				{
					if (v != null)
						sb.Append(v);
				}
				text = sb.ToString();
			}
		}

		public override bool IsWhitespace
		{
			get { return string.IsNullOrEmpty(text); }
		}

		public override string DisplayedText
		{
			get
			{
				return text;
			}
		}

		public override void ToFormattedString(StringBuilder sb, bool templated)
		{
			sb.Append("CDATA(\"" + DisplayedText + "\")");
		}
	}
}
