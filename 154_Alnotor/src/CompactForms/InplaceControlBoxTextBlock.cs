/*
 * Sizes an inplace control box from TextMarkup.MeasureControlBox and otherwise stays inert:
 * drawing and the mouse handlers do nothing, leaving the work to the InplaceControlBoxContext it
 * creates.
 */
using System.Drawing;
using System.Windows.Forms;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Элемент текста для инплейсового вида.
	/// Бокс контрола
	/// Редактируемый
	/// </summary>
	public class InplaceControlBoxTextBlock : InplaceControlTextBlock
	{
		public override Size Measure(int width, int height, string ctrlId, InplaceContextStorage ctx, bool ignoreConstraint)
		{
			Size size = TextMarkup.MeasureControlBox(ctrlId);

			// A non-positive requested dimension takes the measured one; for example, width 0,
			// height 20 and a measured 100x30 give 100x20. When the measured size is empty, the
			// requested values are returned unchanged, even if negative.
			if (size != Size.Empty)
			{
				if (width <= 0)
					width = size.Width;

				if (height <= 0)
					height = size.Height;
			}

			return new Size(width, height);
		}

		public override IInplaceControlContext CreateControlContext(InplaceContextStorage storage)
		{
			return new InplaceControlBoxContext(storage);
		}

		public override void Draw(Graphics g, Rectangle rect, InplaceContextStorage ctx)
		{
			// nothing to do in draw
		}

		public override void OnMouseDown(object sender, MouseEventArgs ea, Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri)
		{
		}

		public override void OnMouseUp(object sender, MouseEventArgs ea, Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri)
		{
		}

		public override void OnMouseMove(object sender, MouseEventArgs ea, Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri)
		{
		}

	}
}
