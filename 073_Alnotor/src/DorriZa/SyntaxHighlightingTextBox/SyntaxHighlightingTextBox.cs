using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace DorriZa.SyntaxHighlightingTextBox
{
	/// <summary>
	/// The rich text box that draws its text in the colours and fonts of its highlight descriptors; a
	/// subclass (TemplateTextBox) writes the coloured text's body (ParseAndColorize). Written from its callers;
	/// begun: the descriptors and the colouring hook.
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
	}
}
