using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// A code cell's coloured RTF drawn into an image of the cell's width and of the text's height (written from its
	/// caller, RtfTextColorizer.RenderImage): a rich text box of that width lays the text out and draws itself, the
	/// selector's characters selected.
	/// </summary>
	public static class Graphics_DrawRtfText
	{
		public static Image RtfToBitmap(string rtf, Font font, int width, Color backColor, RtfSelector rtfSelector)
		{
			using (RichTextBox box = new RichTextBox())
			{
				box.BorderStyle = BorderStyle.None;
				box.ScrollBars = RichTextBoxScrollBars.None;
				box.HideSelection = false;
				box.Font = font;
				box.BackColor = backColor;
				box.Width = Math.Max(1, width);
				box.Rtf = rtf;
				if (rtfSelector != null)
					box.Select(rtfSelector.Start, rtfSelector.Length);
				box.Height = box.GetPositionFromCharIndex(box.TextLength).Y + font.Height + 2;
				Bitmap bitmap = new Bitmap(box.Width, box.Height);
				box.DrawToBitmap(bitmap, new Rectangle(0, 0, box.Width, box.Height));
				return bitmap;
			}
		}
	}
}
