using System.Drawing;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// The forms' label (AdvLabel's base): the WinForms label that draws a border in BorderColor (none when
	/// Transparent), keeps LeftRightPadding beside its text and, AutoResizable, takes the height its text needs at
	/// its width. Written from the forms that use it.
	/// </summary>
	public class Label : System.Windows.Forms.Label
	{
		private bool autoResizable;

		public Color BorderColor { get; set; } = Color.Transparent;

		private Length leftRightPadding;

		/// <summary>The space left and right of the text (a percentage of the label's width, or pixels).</summary>
		public Length LeftRightPadding
		{
			get { return leftRightPadding; }
			set
			{
				leftRightPadding = value;
				int pixels = value == null ? 0 : value.ConvertToPixels(Width);
				Padding = new System.Windows.Forms.Padding(pixels, Padding.Top, pixels, Padding.Bottom);
			}
		}

		public bool AutoResizable
		{
			get { return autoResizable; }
			set { autoResizable = value; FitHeight(); }
		}

		private void FitHeight()
		{
			if (autoResizable && Height != RealHeight)
				Height = RealHeight;
		}

		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);
			FitHeight();
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			FitHeight();
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
			if (BorderColor != Color.Transparent)
				using (Pen pen = new Pen(BorderColor))
					e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
		}

		/// <summary>
		/// Sets the text only when it differs, so a caller sees from RealSize whether the label changed (ActionSession's
		/// header and footer); the text is shown as given (ActionForm's header and footer lines work the template out).
		/// </summary>
		public virtual void SetOrUpdateTemplatedText(string text)
		{
			if (Text != text)
				Text = text;
		}

		/// <summary>The text SetOrUpdateTemplatedText gave (shown as given).</summary>
		public string TextTemplate
		{
			get { return Text; }
		}

		/// <summary>
		/// The size the text needs at the label's width.
		/// </summary>
		public Size RealSize
		{
			get { return GetPreferredSize(new Size(Width, 0)); }
		}

		public int RealHeight
		{
			get { return RealSize.Height; }
		}

		/// <summary> Where the label's text ends below (SimpleQuantityAction lays its boxes out under it). </summary>
		public int RealBottom
		{
			get { return Top + RealHeight; }
		}

		/// <summary> The nearest screen (FormControl) the label is on, or null. </summary>
		public FormControl ParentForm
		{
			get
			{
				System.Windows.Forms.Control current = Parent;
				while (current != null && !(current is FormControl))
					current = current.Parent;
				return (FormControl)current;
			}
		}

		/// <summary> Takes the height given (VisualUserAction's main label fills its step's flow). </summary>
		public void SetHeight(int height)
		{
			Height = height;
		}

		/// <summary> The text is shown as given, so there is nothing to work out again. </summary>
		public void UpdateTemplatedText(bool force = false)
		{
		}

		/// <summary> The label holds no inplace controls (its text is shown as given), so none takes the focus. </summary>
		public bool FocusInplaceControl(string controlId)
		{
			return false;
		}

		/// <summary> As FocusInplaceControl: no inplace control to go on to. </summary>
		public bool FocusNextInplaceCotrol()
		{
			return false;
		}
	}
}
