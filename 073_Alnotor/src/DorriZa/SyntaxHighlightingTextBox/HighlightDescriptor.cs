using System.Collections.Generic;
using System.Drawing;

namespace DorriZa.SyntaxHighlightingTextBox
{
	/// <summary>How a highlighted token is told: by its text as a whole word, by its start, by a part, or by its lexeme's name.</summary>
	public enum DescriptorRecognition
	{
		WholeWord,
		StartsWith,
		Contains,
		ByLexemName
	}

	/// <summary>What a highlight covers; the designer's descriptors are single words.</summary>
	public enum DescriptorType
	{
		Word
	}

	/// <summary>
	/// A token the syntax-highlighting text box draws in its own colour and font. Written from its callers
	/// (TemplateTextBox, the designer's template editors).
	/// </summary>
	public class HighlightDescriptor
	{
		public readonly string Token;
		public readonly Color Color;
		public readonly Font Font;
		public readonly DescriptorType DescriptorType;
		public readonly DescriptorRecognition DescriptorRecognition;

		public HighlightDescriptor(string token, Color color, Font font, DescriptorType descriptorType, DescriptorRecognition descriptorRecognition)
		{
			Token = token;
			Color = color;
			Font = font;
			DescriptorType = descriptorType;
			DescriptorRecognition = descriptorRecognition;
		}
	}

	/// <summary>
	/// A highlight that applies only inside the given opening tokens (none: only outside any); the flag the
	/// callers pass (always false) is not read.
	/// </summary>
	public class ContextHighlightDescriptor : HighlightDescriptor
	{
		public readonly List<string> Context;

		public ContextHighlightDescriptor(string token, Color color, Font font, DescriptorType descriptorType, DescriptorRecognition descriptorRecognition, bool useForAutoComplete = false, params string[] context)
			: base(token, color, font, descriptorType, descriptorRecognition)
		{
			Context = new List<string>(context);
		}
	}
}
