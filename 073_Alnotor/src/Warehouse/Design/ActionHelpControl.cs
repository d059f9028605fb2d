/*
 * Shows a help panel that draws marked-up text and, when an image is set, a picture on its right.
 * The Image setter picks a stretch mode for the picture, attaches or detaches the picture editor,
 * then recomputes the height and repaints. Text changes take the same height-then-repaint path.
 * Painting draws an optional border and lays the text beside the picture or across the full width.
 */
namespace Alnotor.Warehouse.Design
{
	using DevExpress.XtraEditors;
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Alnotor.CompactForms;

	class ActionHelpControl : UserControl
	{
		public ActionHelpControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public System.Drawing.Image Image
		{
			get { return pictureEdit1.Image; }
			set 
			{
				pictureEdit1.Image = value;
				if (value != null)
				{
					// The stretch mode depends on which image sides exceed the editor's 184x232
					// size: a 300x100 image stretches only horizontally. When neither side exceeds
					// it, the previous mode is kept.
					if (value.Width > pictureEdit1.Width && value.Height > pictureEdit1.Height)
						pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
					else if (value.Width > pictureEdit1.Width)
						pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.StretchHorizontal;
					else if (value.Height > pictureEdit1.Height)
						pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.StretchVertical;
					pictureEdit1.Parent = this;
				}
				else
				{
					// Detaching the editor removes it from the panel when there is no image.
					pictureEdit1.Parent = null;
				}
				CalcHeight();
				Invalidate();
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			CalcHeight();
			Invalidate();
		}

		/// <summary>
		/// With Autosize off, the height is left unchanged.
		/// </summary>
		private void CalcHeight()
		{
			if (!autoSize)
				return;
			// Guards calls that arrive before InitializeComponent has created the editor.
			if(pictureEdit1 == null)
				return;
			if (pictureEdit1.Image == null)
			{
				// Text is measured at the panel width minus 4, and 8 pixels of padding are added.
				var tm = TextMarkupOwn.GetTextMarkup(Text, Font, this, false);
				var sz = tm.MeasureText(Width - 4);
				Height = (int)sz.Height + 8;
			}
			else
				Height = pictureEdit1.Bottom + 16;
		}

		private void InitializeComponent()
		{
			this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureEdit1
			// 
			this.pictureEdit1.Location = new System.Drawing.Point(248, 8);
			this.pictureEdit1.Name = "pictureEdit1";
			this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.SystemColors.Info;
			this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
			this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pictureEdit1.Size = new System.Drawing.Size(184, 232);
			this.pictureEdit1.TabIndex = 0;
			// 
			// ActionHelpControl
			// 
			this.BackColor = System.Drawing.SystemColors.Info;
			this.Name = "ActionHelpControl";
			this.Size = new System.Drawing.Size(440, 264);
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The setter only gates CalcHeight and does not resize the panel by itself.
		/// </summary>
		public bool Autosize
		{
			get { return autoSize; }
			set { autoSize = value; }
		}

		public bool DrawBorder
		{
			get { return drawBorder; }
			set { drawBorder = value; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (drawBorder)
				e.Graphics.DrawRectangle(new Pen(Brushes.DarkGray, 4), 0, 0, Width, Height);
			var tm = TextMarkupOwn.GetTextMarkup(Text, Font, this, false);
			// Beside a picture the text box ends 6 pixels left of it, which is 242 pixels wide
			// with the designer layout.
			if (pictureEdit1.Image != null)
				tm.DrawText(e.Graphics, ForeColor, new Rectangle(4, 4, pictureEdit1.Left - 6, Height - 4), System.Drawing.ContentAlignment.TopLeft);
			else
				tm.DrawText(e.Graphics, ForeColor, new Rectangle(4, 4, Width - 8, Height - 4), System.Drawing.ContentAlignment.TopLeft);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			Invalidate();
		}

		DevExpress.XtraEditors.PictureEdit pictureEdit1;
		bool autoSize = true;
		bool drawBorder = true;
  }
}
