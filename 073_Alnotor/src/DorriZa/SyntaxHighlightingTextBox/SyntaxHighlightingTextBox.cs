using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Alnotor;
using Alnotor.Intellisense;

namespace DorriZa.SyntaxHighlightingTextBox
{
	/// <summary>
	/// The rich text box that draws its text in the colours and fonts of its highlight descriptors; a
	/// subclass (TemplateTextBox) writes the coloured text's body (ParseAndColorize). It carries the intellisense
	/// popup (the intellisense's CodeTextBox). Written from its callers.
	/// </summary>
	public abstract class SyntaxHighlightingTextBox : RichTextBox
	{
		private readonly List<HighlightDescriptor> highlightDescriptors = new List<HighlightDescriptor>();

		public List<HighlightDescriptor> HighlightDescriptors
		{
			get { return highlightDescriptors; }
		}

		/// <summary>Descriptors' tokens are compared as written, else in upper case.</summary>
		public bool CaseSensitive { get; set; }

		/// <summary>Writes the RTF body of the text into sb, adding the fonts and colours it uses to their tables.</summary>
		protected abstract void ParseAndColorize(StringBuilder sb, Hashtable fonts, Hashtable colors);

		/// <summary>The whole text is one expression (braces optional), not a template.</summary>
		public bool AllContentIsExpression { get; set; }

		/// <summary>The popup lists only the names that begin with the typed word.</summary>
		public bool FilterAutoComplete { get; set; } = true;

		/// <summary>The box only makes coloured text for others (GetCodeRtfString): no popup.</summary>
		public bool ForOnlyGetRtfText { get; set; }

		internal SizeableImageListBox IntellisenseBox { get; private set; }

		internal FormIntellisenseBox FormIntellisenseBox { get; private set; }

		internal IntellisenseManager IntellisenseManager { get; private set; }

		/// <summary>The popup is made in the box's parent once the box has one.</summary>
		protected override void OnParentChanged(System.EventArgs e)
		{
			base.OnParentChanged(e);
			if (Parent != null && FormIntellisenseBox == null && !ForOnlyGetRtfText)
			{
				FormIntellisenseBox = IntellisenseManager.CreateFormIntellisenseBox(Parent);
				IntellisenseBox = FormIntellisenseBox.IntellisenseBox;
				IntellisenseManager = new RichTexBoxIntellisenseManager(this);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (IntellisenseManager != null && IntellisenseManager.OnKeyDown(e))
				e.Handled = true;
			base.OnKeyDown(e);
		}

		/// <summary>The box takes no popup (an editor of plain text).</summary>
		public void SetNullIntellisenseManager()
		{
			IntellisenseManager = null;
		}

		/// <summary>The names the popup offers: the document type's and the templates'.</summary>
		public void LoadTypes(string docTypeName, Hashtable contentTemplates, System.Xml.XmlDocument xmlDoc, bool currentlyDebuggedAction, ForLoadDocumentData data)
		{
			if (IntellisenseManager != null)
				IntellisenseManager.LoadTypes(docTypeName, contentTemplates, xmlDoc, currentlyDebuggedAction, data);
		}

		/// <summary>The text is drawn again in its colours, the caret kept.</summary>
		public void Colorize()
		{
			int start = SelectionStart;
			Rtf = GetRtf();
			SelectionStart = start;
		}

		/// <summary>The coloured RTF of a text, as this box draws it.</summary>
		public string GetCodeRtfString(string text)
		{
			Text = text;
			return GetRtf();
		}

		private string GetRtf()
		{
			Hashtable fonts = new Hashtable();
			Hashtable colors = new Hashtable();
			fonts[Font.Name] = 0;
			colors[ForeColor] = 1;
			StringBuilder body = new StringBuilder();
			ParseAndColorize(body, fonts, colors);
			StringBuilder sb = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl");
			string[] fontNames = new string[fonts.Count];
			foreach (DictionaryEntry font in fonts)
				fontNames[(int)font.Value] = (string)font.Key;
			for (int i = 0; i < fontNames.Length; i++)
				sb.Append(@"{\f" + i + " " + fontNames[i] + ";}");
			sb.Append(@"}{\colortbl ;");
			Color[] colorList = new Color[colors.Count];
			foreach (DictionaryEntry color in colors)
				colorList[(int)color.Value - 1] = (Color)color.Key;
			foreach (Color color in colorList)
				sb.Append(@"\red" + color.R + @"\green" + color.G + @"\blue" + color.B + ";");
			sb.Append(@"}\f0\fs" + (int)(Font.SizeInPoints * 2) + @"\cf1 ");
			sb.Append(body);
			sb.Append("}");
			return sb.ToString();
		}

		/// <summary>The descriptor's colour (or the given one) and font from here on.</summary>
		protected void SetDescriptorSettings(StringBuilder sb, HighlightDescriptor hd, Hashtable colors, Hashtable fonts)
		{
			SetDescriptorSettings(sb, hd, hd.Color, colors, fonts);
		}

		protected void SetDescriptorSettings(StringBuilder sb, HighlightDescriptor hd, Color color, Hashtable colors, Hashtable fonts)
		{
			if (!colors.ContainsKey(color))
				colors[color] = colors.Count + 1;
			sb.Append(@"\cf" + colors[color]);
			if (hd != null && hd.Font != null)
			{
				if (!fonts.ContainsKey(hd.Font.Name))
					fonts[hd.Font.Name] = fonts.Count;
				sb.Append(@"\f" + fonts[hd.Font.Name]);
				if (hd.Font.Bold)
					sb.Append(@"\b");
			}
			sb.Append(" ");
		}

		/// <summary>The box's own colour and font again.</summary>
		protected void SetDefaultSettings(StringBuilder sb, Hashtable colors, Hashtable fonts)
		{
			sb.Append(@"\cf1\f0\b0 ");
		}

		protected static void AddNewLine(StringBuilder sb)
		{
			sb.Append(@"\par ");
		}
	}
}
