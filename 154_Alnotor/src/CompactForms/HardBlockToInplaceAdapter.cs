using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Адаптер для использования IHardBlock внутри элементов маркапа для инплейсового режима
	/// </summary>
	public class HardBlockToInplaceAdapter : IInplaceHardBlock
	{
		public HardBlockToInplaceAdapter(IHardBlock hb)
		{
			_hb = hb;
		}

		public virtual bool IsMeasureWithPaddings
		{
			get 
			{
				return false;
			}
		}

		public virtual bool NeedRefreshListItem
		{
			get
			{
				return false;
			}
		}

		public bool NeedAdjustCssWidth
		{
			get { return false; }
		}

		public bool NeedAdjustCssHeight
		{
			get { return false; }
		}
		
		/// <summary>
		/// A negative width or height means unconstrained and becomes int.MaxValue, while the hard
		/// block still gets the height as passed to tell it apart.
		/// </summary>
		public Size Measure(int width, int height, string ctrlId, InplaceContextStorage ctx, bool ignoreConstraint)
		{
			int originalHeight = height;

			if (width < 0) 
				width = int.MaxValue;
			if (height < 0)
				height = int.MaxValue;

			return _hb.Measure(width, height, originalHeight);
		}

		/// <summary>
		/// When the block was last drawn by another markuper its content is refreshed before
		/// drawing; the markuper is stored after drawing so the next call compares against this
		/// one.
		/// </summary>
		public void Draw(Graphics g, Rectangle rect, InplaceContextStorage ctx)
		{
			// required for kbd-like dialogs. Must be more carefull over setup this state
			// RootMarkuper - every block can be used within its own markuper instance
			// here is trick to use only one context in different form instances.
			if (_hb.RootMarkuper != null && _hb.RootMarkuper != ctx.Markuper)
			{
				_hb.RefreshContent();
			}

			_hb.Draw(g, rect);

			_hb.RootMarkuper = ctx.Markuper;
		}

		public void OnMouseDown(object sender, MouseEventArgs ea, Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri)
		{
		}

		public void OnMouseUp(object sender, MouseEventArgs ea, Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri)
		{
		}

		public void OnMouseMove(object sender, MouseEventArgs ea, Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri)
		{
		}

		public void OnMouseLeave(object sender, MouseEventArgs ea, Rectangle rect, ITextMarkup markuper, ITextMarkupGraphics gri)
		{
		}

		public void ReleasePushedState(ITextMarkupGraphics gri)
		{
		}

		private IHardBlock _hb;
	}
}
