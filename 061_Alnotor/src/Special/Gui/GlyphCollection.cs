using System.Collections.ObjectModel;

namespace Special.Gui
{
	public delegate void GlyphEventHandler(object sender, GlyphEventArgs e);

	/// <summary>
	/// A glyph added to or removed from a glyph collection. Written from its callers.
	/// </summary>
	public class GlyphEventArgs : System.EventArgs
	{
		public GlyphEventArgs(Glyph glyph)
		{
			Glyph = glyph;
		}

		public Glyph Glyph { get; private set; }
	}

	/// <summary>
	/// An ordered list of glyphs (a glyph's children, a transformation group's glyphs), first drawn first, that tells
	/// when a glyph comes and goes. Written from its callers.
	/// </summary>
	public class GlyphCollection : Collection<Glyph>
	{
		public event GlyphEventHandler Added;
		public event GlyphEventHandler Removed;

		protected override void InsertItem(int index, Glyph item)
		{
			base.InsertItem(index, item);
			if (Added != null)
				Added(this, new GlyphEventArgs(item));
		}

		protected override void RemoveItem(int index)
		{
			Glyph item = this[index];
			base.RemoveItem(index);
			if (Removed != null)
				Removed(this, new GlyphEventArgs(item));
		}
	}
}
