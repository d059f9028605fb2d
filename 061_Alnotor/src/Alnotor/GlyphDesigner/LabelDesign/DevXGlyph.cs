using System.Drawing;
using System.IO;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Special.Gui;

namespace Alnotor.GlyphDesigner.LabelDesign
{
	/// <summary>
	/// The base of the label glyphs over a report control (DevXLabelGlyph, TableGlyph). Written from its callers:
	/// the report control it shows (made by the glyph kind, sized with the glyph, saved to and loaded from a stream, drawn
	/// when it draws itself), the lock that every glyph's
	/// drawing takes, the marker of a bound object not found and the border drawing.
	/// </summary>
	public class DevXGlyph : Glyph, INotFoundObjectProvider
	{
		public static readonly object LockForRender = new object();

		NotFoundObject notFoundObject;

		public DevXGlyph()
		{
			XrControl = CreateXRControl();
		}

		public XRControl XrControl { get; set; }

		protected virtual XRControl CreateXRControl()
		{
			return null;
		}

		public NotFoundObject NotFoundObject
		{
			get { return notFoundObject; }
			set
			{
				notFoundObject = value;
				OnSetNotFoundObject(value);
			}
		}

		public void Save(Stream stream)
		{
			DevExpress.XtraReports.Serialization.XRSerializer.Save(XrControl, stream);
		}

		public virtual void Load(Stream stream)
		{
			XrControl = DevExpress.XtraReports.Serialization.XRSerializer.Load(stream);
		}

		/// <summary>
		/// A control that draws itself (IPageControl: the table) is drawn on the surface's graphics.
		/// </summary>
		protected override void Render(RenderingPaintEventArgs e)
		{
			base.Render(e);
			var control = XrControl as IPageControl;
			var g = e.Surface.RealSurface as Graphics;
			if (control != null && g != null)
				control.DrawGraphics(g);
		}

		protected virtual void OnSetNotFoundObject(NotFoundObject notFoundObject)
		{
		}

		protected override void OnBoundsChanged(bool locationChanged, bool sizeChanged, BoundsChangedEventArgs e)
		{
			if (sizeChanged && XrControl != null)
				XrControl.Size = Size;
			base.OnBoundsChanged(locationChanged, sizeChanged, e);
		}

		/// <summary>
		/// Draws the given sides of the rectangle with a line of the given width, kept inside the rectangle.
		/// </summary>
		protected void DrawBorder(Graphics g, RectangleF rect, Brush brush, int width, BorderSide borders)
		{
			if (borders == BorderSide.None || width == 0)
				return;
			float half = width / 2f;
			using (Pen pen = new Pen(brush, width))
			{
				if ((borders & BorderSide.Top) != 0)
					g.DrawLine(pen, rect.Left, rect.Top + half, rect.Right, rect.Top + half);
				if ((borders & BorderSide.Bottom) != 0)
					g.DrawLine(pen, rect.Left, rect.Bottom - half, rect.Right, rect.Bottom - half);
				if ((borders & BorderSide.Left) != 0)
					g.DrawLine(pen, rect.Left + half, rect.Top, rect.Left + half, rect.Bottom);
				if ((borders & BorderSide.Right) != 0)
					g.DrawLine(pen, rect.Right - half, rect.Top, rect.Right - half, rect.Bottom);
			}
		}
	}
}
