/*
 * Parses a small tag markup into a tree of TextBlock nodes, each holding text, style flags (bold,
 * italic, underline, hr), a font size and a color, with children kept in a TextBlockCollection.
 * Parse finds the next opening tag and adds any text before it as a plain child. It then parses
 * the tag's content recursively up to its closing tag, or to the end of the range if none is
 * found; a self-closing tag becomes a single-space child. ParseAttributes turns the tag name and
 * attributes into style. Adding a block to a collection sets its Parent to the collection's owner,
 * which Color uses for inheritance.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Drawing;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Summary description for TextBlock.
	/// </summary>
	public class TextBlock
	{		
		private TextBlock parent;
		private string text;
		private bool bold;
		private bool italic;
		private bool underline;
		private bool newline;
		private bool hr;
		private float size;
		private string name;
		private Color color;
		private TextBlockCollection textBlocks = new TextBlockCollection();
		
		static Color emptyColor = new Color();
		/// <summary>
		/// Captures a node name (no whitespace or slash) followed by any number of attr="value"
		/// pairs; because the pair group repeats, all pairs are kept as captures of the attr and
		/// value groups.
		/// </summary>
		static Regex nodeRegex = new Regex(@"\s*(?<node>[^\s/]+)(\s+(?<attr>[\w\d_]+)\s*=\s*\""(?<value>[^\""]*)\"")*");

		public TextBlock()
		{
			textBlocks.InternalSetOwner(this);
		}
		public TextBlock(string text)
		{
			this.text = text;
			textBlocks.InternalSetOwner(this);
		}
		public int GetCharsCount()
		{
			// Sums this block's own text with every descendant's, recursively.
			int result = text == null ? 0 : text.Length;
			foreach(TextBlock tb in textBlocks)
				result += tb.GetCharsCount();
			return result;
		}

		public TextBlock Parent
		{
			get {return parent;}
		}
		internal void InternalSetParent(TextBlock parent)
		{
			this.parent = parent;
		}

		public string Text
		{
			get {return text == null ? "" : text;}
			// Empty strings are stored as null so both cases count as "no text".
			set {text = value == null || value.Length == 0 ? null : value;}
		}
		public bool Bold
		{
			get {return bold;}
			set {bold = value;}
		}
		public bool Italic
		{
			get{return italic;}
			set{italic = value;}
		}
		public bool Underline
		{
			get {return underline;}
			set {underline = value;}
		}
		public bool Newline
		{
			get {return newline;}
			set {newline = value;}
		}
		public bool Hr
		{
			get {return hr;}
			set {hr = value;}
		}
		public float Size
		{
			get{return size;}
			set{size = value;}
		}
		public string Name
		{
			get {return name;}
			set {name = value;}
		}
		public Color Color
		{
			// An unset color falls back to the parent's, walking up the chain; an unset root
			// returns the default Color.
			get {return color.Equals(emptyColor) && parent != null ? parent.Color : color;}
			set {color = value;}
		}
		public bool IsSpecial
		{
			get {return hr;}
		}

		public TextBlockCollection TextBlocks
		{
			get {return textBlocks;}
		}

		public static TextBlock Parse(string str)
		{
			return Parse(str, true);
		}
		public static TextBlock Parse(string str, bool trim)
		{
			TextBlock tb = Parse(str, 0, str.Length);
			if (trim) tb.Trim();
			return tb;
		}
		/// <summary>
		/// Parses the slice from index1 (inclusive) to index2 (exclusive). Example
		/// "a&lt;b&gt;x&lt;/b&gt;c" over 0..10: "a" is added, "&lt;/b&gt;" is found at 5, so
		/// final=9, Parse(4,5) gives a bold "x", and "c" is added after the loop.
		/// </summary>
		private static TextBlock Parse(string str, int index1, int index2)
		{
			int start = -1;
			int end = -1;

			// Positions where "<" begins "</" are skipped, so a stray closing tag stays plain
			// text.
			start = IndexOf(str, "<", index1, "</");
			if (start != -1) end = str.IndexOf(">", start);

			if (start == -1 || end == -1 || start > index2 || end > index2)
				return new TextBlock(str.Substring(index1, index2 - index1)); //no tags

			TextBlock result = new TextBlock();
			
			int closeTagPos = -1;
			int final = -1;
			string part = null;
			string nodeName = null;
			while (true)
			{
				part = str.Substring(start+1, end-start-1).Trim();
				bool needClose = false;
				string firstPartOfPart = string.Empty;
				Match match = nodeRegex.Match(part);
				if (match.Success)
				{
					Group group = match.Groups["node"];
					if (group != null) firstPartOfPart = group.ToString();
				}else
					firstPartOfPart = part.Trim();

				// A tag ending in "/", such as "<hr/>", has no content or closing tag.
				if (part.EndsWith("/")) needClose = true;
				if (start > index1)
					result.TextBlocks.Add(new TextBlock(str.Substring(index1, start-index1)));
				TextBlock child;
				if (needClose)
				{
					child = new TextBlock(" ");
					ParseAttributes(child, firstPartOfPart, match);
					result.TextBlocks.Add(child);
					final = end+1;
				}
				else
				{
					nodeName = "</"+firstPartOfPart+">";

					// Takes the first closing tag of that name after this tag, without counting
					// nested tags of the same name.
					closeTagPos = str.IndexOf(nodeName, end+1);
					final = closeTagPos + nodeName.Length;

					if (closeTagPos != -1 && final <= index2)
					{
						child = Parse(str, end+1, closeTagPos);
						ParseAttributes(child, firstPartOfPart, match);
						result.TextBlocks.Add(child);
					}
					else
					{
						// An unclosed tag swallows the rest of the range, so parsing of this level
						// stops here.
						child = Parse(str, end+1, index2);
						ParseAttributes(child, firstPartOfPart, match);
						result.TextBlocks.Add(child);
						final = index2;
						break;
					}
				}
				
				index1 = final;

				start = IndexOf(str, "<", final, "</");
				if (start != -1) end = str.IndexOf(">", start);
				else break;
				if (end == -1 || start > index2 || end > index2) break;
			}//while
			// Adds any text left after the last tag.
			if (final < index2)	result.TextBlocks.Add(new TextBlock(str.Substring(final, index2-final)));
			
			return result;
		}

		private static void ParseAttributes(TextBlock textBlock, string nodeName, Match match)
		{
			// Every tagged block starts black, so tagged blocks never inherit a color from their
			// parent.
			textBlock.color = Color.Black;
			if (match.Success && match.Groups.Count > 3)
			{
				string attrName = null, attrValue = null;
				Group group = match.Groups["node"];
				if (group != null) nodeName = group.ToString();

				// Each attr capture pairs with the value capture at the same index.
				Group attrs = match.Groups["attr"], values = match.Groups["value"];
				for (int i = 0; i < attrs.Captures.Count && i < values.Captures.Count; i++)
				{
					attrName = attrs.Captures[i].ToString();
					attrValue = values.Captures[i].ToString();
					// "color" is accepted on any tag, case-insensitively; "size" only on font and
					// parsed with the invariant culture. Values that fail to convert are ignored.
					if (attrName.ToLower() == "color")
					{
						try {textBlock.color = (Color)new System.Drawing.ColorConverter().ConvertFromString(attrValue);}
						catch {}
					}
					else if (nodeName == "font")
					{
						if (attrName == "size")
						{
							try {textBlock.size = float.Parse(attrValue, CultureInfo.InvariantCulture);}
							catch {}
						}
					}
				}
			}

			// Tag names other than b, i, u, hr and font are tried as a color name, so a tag like
			// "<red>" colors its content; unknown names leave it black.
			if (nodeName == "b") textBlock.bold = true;
			else if (nodeName == "i") textBlock.italic = true;
			else if (nodeName == "u") textBlock.underline = true;
			else if (nodeName == "hr") textBlock.hr = true;
			else if (nodeName != "font")
			{
				try {textBlock.color = (Color)new System.Drawing.ColorConverter().ConvertFromString(nodeName);}
				catch {}
			}
		}
		/// <summary>
		/// Returns the first toFind at or after startIndex whose position does not also begin
		/// notToFind, or -1.
		/// </summary>
		private static int IndexOf(string str, string toFind, int startIndex, string notToFind)
		{
			int pos1, pos2;
			while (true)
			{
				pos1 = str.IndexOf(toFind, startIndex);
				pos2 = str.IndexOf(notToFind, startIndex);
				if (pos1 != -1 && pos1 == pos2) startIndex = pos2+1;
				else break;
			}//while
			return pos1;
		}

		public void Trim()
		{
			TrimStart();
			TrimEnd();
		}

		/// <summary>
		/// Returns true when nothing visible remains at the start, so the caller goes on to trim
		/// the next sibling. A leading hr is cleared and counts as blank.
		/// </summary>
		public bool TrimStart()
		{
			if (hr){hr = false; return true;}
			if (text != null)
			{
				text = text.TrimStart();
				if (text.Length > 0) return false;
			}
			int i;
			// Children are trimmed left to right until one still has content.
			for (i = 0; i < textBlocks.Count; i++)
				if (!textBlocks[i].TrimStart()) break;

			// Emptied children are not removed, so any child makes this report non-empty.
			if (textBlocks.Count > 0)return false;
			if (text == null) return true;
			return text.Length == 0;
		}
		public bool TrimEnd()
		{
			if (hr){hr = false; return true;}
			if (text != null)
			{
				text = text.TrimEnd();
				if (text.Length > 0) return false;
			}

			int i;
			// Mirrors TrimStart, trimming children from the last one backwards.
			for (i = textBlocks.Count-1; i >= 0; i--)
				if (!textBlocks[i].TrimEnd()) break;

			if (textBlocks.Count > 0) return false;
			if (hr) return true;
			if (text == null) return true;
			return text.Length == 0;
		}
	}

	/// <summary>
	/// Holds only TextBlock items, and each inserted block gets this collection's owner as its
	/// parent. Replacing an item by index throws NotSupportedException.
	/// </summary>
	public class TextBlockCollection : CollectionBase
	{
		private TextBlock owner;

		public TextBlockCollection(){}
		public TextBlockCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			foreach (object o in collection) OnValidate(o);
			InnerList.AddRange(collection);

			foreach (TextBlock tb in this)
				tb.InternalSetParent(owner);
		}
		internal void InternalSetOwner(TextBlock owner)
		{
			this.owner = owner;
		}

		protected override void OnValidate(Object element)
		{
			// Rejects null and non-TextBlock items before they enter the list.
			if (element == null ||
				!typeof(TextBlock).IsAssignableFrom(element.GetType()))
				throw new ArgumentException(this.GetType().ToString()+" cannot contain '"+(element == null ? "<null>" : element.ToString())+"'. It can only contain objects of "+typeof(TextBlock).FullName+" type");
			base.OnValidate(element);
		}
		protected override void OnInsert(int index, object value)
		{
			TextBlock tb = value as TextBlock;
			tb.InternalSetParent(owner);
			base.OnInsert(index, value);
		}

		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
			throw new NotSupportedException();
		}

		public int Add(TextBlock textBlock)
		{
			return List.Add(textBlock);
		}
		public int IndexOf(TextBlock textBlock)
		{
			return List.IndexOf(textBlock);
		}
		public bool Contains(TextBlock textBlock)
		{
			return List.Contains(textBlock);
		}
		public void Remove(TextBlock textBlock)
		{
			List.Remove(textBlock);
		}

		public TextBlock this[int index] { get {return List[index] as TextBlock;}}
	}
}
