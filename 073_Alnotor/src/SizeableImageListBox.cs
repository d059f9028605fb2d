using System.Drawing;
using System.Windows.Forms;
using Alnotor.Intellisense;

namespace Alnotor
{
	/// <summary>
	/// The intellisense list: each item is drawn with its picture before its text; a double click confirms
	/// the selected item to the intellisense manager. Written from its callers (IntellisenseManager).
	/// </summary>
	public class SizeableImageListBox : ListBox
	{
		public SizeableImageListBox()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			ItemHeight = 18;
		}

		public IntellisenseManager IntellisenseManager { get; set; }

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0)
			{
				ImageListItem item = (ImageListItem)Items[e.Index];
				int x = e.Bounds.X;
				if (item.Image != null)
				{
					e.Graphics.DrawImage(item.Image, x, e.Bounds.Y, ItemHeight, ItemHeight);
					x += ItemHeight + 2;
				}
				TextRenderer.DrawText(e.Graphics, item.Text, e.Font, new Point(x, e.Bounds.Y + 1), e.ForeColor);
			}
			e.DrawFocusRectangle();
		}

		protected override void OnDoubleClick(System.EventArgs e)
		{
			base.OnDoubleClick(e);
			if (IntellisenseManager != null)
				IntellisenseManager.ConfirmIntellisense();
		}
	}

	/// <summary>An entry of the intellisense list: its text, its picture, and the member or comment it stands for.</summary>
	public class ImageListItem
	{
		public string Text { get; set; }
		public Image Image { get; set; }
		public object Tag { get; set; }

		public override string ToString()
		{
			return Text;
		}
	}

	/// <summary>
	/// The intellisense popup that a text box's parent holds (IntellisenseManager.CreateFormIntellisenseBox):
	/// the list, sized to its widest entry. Written from its callers.
	/// </summary>
	public class FormIntellisenseBox : UserControl
	{
		private readonly SizeableImageListBox intellisenseBox = new SizeableImageListBox();

		public FormIntellisenseBox()
		{
			Height = 150;
			intellisenseBox.Dock = DockStyle.Fill;
			Controls.Add(intellisenseBox);
		}

		public SizeableImageListBox IntellisenseBox
		{
			get { return intellisenseBox; }
		}

		public void SetIntellisenseBoxWidth()
		{
			int width = 100;
			foreach (ImageListItem item in intellisenseBox.Items)
				width = System.Math.Max(width, TextRenderer.MeasureText(item.Text, intellisenseBox.Font).Width + intellisenseBox.ItemHeight + 24);
			Width = width;
		}
	}
}
