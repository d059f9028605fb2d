/*
 * Serves as the base for blocks whose content is a nested markup built from a template string.
 * VerifyMarkuper builds that markup lazily with the current large font for the hosting control. It
 * rebuilds the markup when the template changes or the block is measured on another control.
 * Measure, Draw and the mouse handlers all call it first and do nothing when no template is set.
 */
using System.Drawing;
using System.Windows.Forms;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Базовый класс для контейнерных блоков.
	/// </summary>
	public class InplaceContainerTextBlock : InplaceControlTextBlock
	{
		private string _template;

		public string ContainerTemplate
		{
			get { return _template; }
			set
			{
				// Dropping the built markup here makes the next VerifyMarkuper rebuild it from the
				// new template.
				if (_template != value)
				{
					_template = value;
					_mk = null;
				}
			}
		}

		protected ITextMarkup _mk;

		public override IInplaceControlContext CreateControlContext(InplaceContextStorage storage)
		{
			return null; // not needed
		}

		protected virtual bool VerifyMarkuper(InplaceContextStorage ctx)
		{
			if (string.IsNullOrEmpty(_template))
				return false;

			// The markup is also rebuilt when the cached one was made for a different control, so
			// the nested markup is always bound to the control currently hosting the block.
			if (_mk == null || _mk.MarkuperControl != ctx.MarkuperControl)
			{
				_mk = TextMarkup.Markup(_template, FormStyle.CurrentStyle.LargeFont, ctx.MarkuperControl);
			}

			return true;
		}

		public override Size Measure(int width, int height, string ctrlId, InplaceContextStorage ctx, bool ignoreConstraint)
		{
			if (!VerifyMarkuper(ctx))
				return Size.Empty;

			SizeF realSize = _mk.MeasureText(width, height);
			return new Size(RPoint.RoundSize(realSize.Width), RPoint.RoundSize(realSize.Height));
		}

		public override void Draw(Graphics g, Rectangle rect, InplaceContextStorage ctx)
		{
			if (!VerifyMarkuper(ctx))
				return;

			// The nested markup paints with black as its default text color, anchored top-left in
			// the given rectangle.
			_mk.DrawText(g, Color.Black, new RectangleF(rect.X, rect.Y, rect.Width, rect.Height), ContentAlignment.TopLeft);
		}
		
		/// <summary>
		/// Mouse events are forwarded to the nested markup with an empty rectangle, and only when
		/// that markup has an events interface.
		/// </summary>
		public override void OnMouseDown(object sender, MouseEventArgs ea, Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri)
		{
			if (!VerifyMarkuper(markuper.ContextStorage))
				return;

			// проецируем события
			if (_mk.EventsInterface != null)
				_mk.EventsInterface.OnMouseDown(sender, ea, gri, markuper, Rectangle.Empty);
		}

		public override void OnMouseUp(object sender, MouseEventArgs ea, Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri)
		{
			if (!VerifyMarkuper(markuper.ContextStorage))
				return;

			// проецируем события
			if (_mk.EventsInterface != null)
				_mk.EventsInterface.OnMouseUp(sender, ea, gri, markuper, Rectangle.Empty);
		}

		public override void OnMouseMove(object sender, MouseEventArgs ea, Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri)
		{
			if (!VerifyMarkuper(markuper.ContextStorage))
				return;

			// проецируем события
			if (_mk.EventsInterface != null)
				_mk.EventsInterface.OnMouseMove(sender, ea, gri, markuper, Rectangle.Empty);
		}

		public ITextMarkup Markuper { get { return _mk; } }
	}
}
