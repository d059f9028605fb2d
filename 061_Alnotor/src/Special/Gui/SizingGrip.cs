using Special.Design;

namespace Special.Gui
{
	/// <summary>
	/// A square on a selection box's corner or edge (its Alignment) that sizes the box; it shows only where the
	/// selection rules let that side be sized, hollow when the selection is secondary. Written from its callers.
	/// </summary>
	public class SizingGrip : Glyph
	{
		public SizingGrip(System.Drawing.ContentAlignment alignment)
		{
			Alignment = alignment;
		}

		public System.Drawing.ContentAlignment Alignment { get; private set; }

		public bool Secondary { get; set; }

		public void UpdateState(SelectionRules rules)
		{
			Visible = (rules & Sides) == Sides;
		}

		/// <summary>
		/// The sides the grip moves.
		/// </summary>
		public SelectionRules Sides
		{
			get
			{
				SelectionRules sides = SelectionRules.None;
				string name = Alignment.ToString();
				if (name.StartsWith("Top"))
					sides |= SelectionRules.TopSizeable;
				if (name.StartsWith("Bottom"))
					sides |= SelectionRules.BottomSizeable;
				if (name.EndsWith("Left"))
					sides |= SelectionRules.LeftSizeable;
				if (name.EndsWith("Right"))
					sides |= SelectionRules.RightSizeable;
				return sides;
			}
		}

		protected override void Render(RenderingPaintEventArgs e)
		{
			var rect = new Special.Drawing.Rectangle(0, 0, Width - 1, Height - 1);
			if (!Secondary)
				e.Surface.FillRectangle(new Special.Drawing.Brush(System.Drawing.Color.White), rect);
			e.Surface.DrawRectangle(new Special.Drawing.Pen(System.Drawing.Color.Black, 1), rect);
		}
	}
}
