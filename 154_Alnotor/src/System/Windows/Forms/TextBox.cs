/*
 * Wraps a CompactForms text box view, backed by an EditText, in WinForms TextBox members.
 * Construction hooks eight native events, and each private handler calls a protected virtual On*
 * method. OnKeyDown and OnLostFocus raise this class's public events; the rest are empty hooks for
 * subclasses to override. Text, alignment and selection pass through to the native box, while
 * font, padding, single-line and gravity settings act on the view as an EditText, and Dispose
 * unhooks events before the base class may free the view.
 */
using System;
using System.Drawing;
using Android.Widget;

using Alnotor.Drawing;

using Alnotor.CompactForms;

using Android.Views;


namespace System.Windows.Forms
{
	public class TextBox : TextBoxBase
	{
		public TextBox()
		{

		}
		
		public TextBox(bool ownview)
			: base(ownview)
		{

		}

	}

	public class TextBoxBase : Control
    {
		public TextBoxBase()
			: base(new Alnotor.CompactForms.TextBox(Alnotor.Common.Context), false)
		{
			_connectEvents();
		}

		public TextBoxBase(bool ownview)
			: base(new Alnotor.CompactForms.TextBox(Alnotor.Common.Context), ownview)
		{
			_connectEvents();
		}

		public TextBoxBase(Android.Content.Context context)
			: base(new Alnotor.CompactForms.TextBox(context), false)
		{
			_connectEvents();
		}

		public override void Dispose()
		{
			// Once base Dispose has freed an owned view, View is null, so a repeated call skips
			// unhooking instead of dereferencing null.
			if (InternalTextBox != null)
				_disconnectEvents();
			base.Dispose();
		}

		/// <summary>
		/// Must subscribe exactly the handlers that _disconnectEvents removes, so the two lists
		/// have to change together.
		/// </summary>
		private void _connectEvents()
		{
			((TextView)InternalTextBox.EditText).TextChanged += InternalTextBox_TextChanged;
			InternalTextBox.KeyDown += InternalTextBox_KeyDown;
			InternalTextBox.LostFocus += InternalTextBox_LostFocus;
			InternalTextBox.SelectionChanged += InternalTextBox_SelectionChanged;
			InternalTextBox.GotFocus += InternalTextBox_GotFocus;
			InternalTextBox.MouseDown += InternalTextBox_MouseDown;
			InternalTextBox.MouseUp += InternalTextBox_MouseUp;
			InternalTextBox.MouseMove += InternalTextBox_MouseMove;
		}

		private void _disconnectEvents()
		{
			((TextView)InternalTextBox.EditText).TextChanged -= InternalTextBox_TextChanged;
			InternalTextBox.KeyDown -= InternalTextBox_KeyDown;
			InternalTextBox.LostFocus -= InternalTextBox_LostFocus;
			InternalTextBox.SelectionChanged -= InternalTextBox_SelectionChanged;
			InternalTextBox.GotFocus -= InternalTextBox_GotFocus;
			InternalTextBox.MouseDown -= InternalTextBox_MouseDown;
			InternalTextBox.MouseUp -= InternalTextBox_MouseUp;
			InternalTextBox.MouseMove -= InternalTextBox_MouseMove;
		}

		protected Alnotor.CompactForms.TextBox InternalTextBox
		{
			get { return View as Alnotor.CompactForms.TextBox; }
		}

		private bool _singleLine;
		/// <summary>
		/// Expects the view to be an EditText; the flag is stored only after the view has accepted
		/// the setting.
		/// </summary>
		public bool SingleLine
		{
			get { return _singleLine; }
			set
			{
				var editText = View as EditText;
				editText.SetSingleLine(value);
				_singleLine = value;
			}
		}

		public HorizontalAlignment TextAlign
		{
			get { return InternalTextBox.TextAlign; }
			set { InternalTextBox.TextAlign = value; }
		}

		public virtual string Text
		{
			get { return InternalTextBox.Text; }
			set { InternalTextBox.Text = value; }
		}

		public override Alnotor.CompactForms.Font Font
		{
			set
			{
				// Compares against the old font before it is replaced. The typeface is rebuilt
				// only when the name or style changes, while the size is always applied in pixels.
				// Example: going from size 12 to 14 in the same family keeps the typeface and only
				// calls SetTextSize.
				bool isNewSize = Font.Name != value.Name || Font.Style != value.Style;
				base.Font = value;
				var editText = View as EditText;
				if (isNewSize)
				{
					var typeface = Android.Graphics.Typeface.Create(value.Name, value.Style);
					editText.SetTypeface(typeface, value.Style);
				}
				editText.SetTextSize(Android.Util.ComplexUnitType.Px, value.SizeInPx);
			}
		}

		public bool IncludeFontPaddings
		{
			get
			{
				return (View as EditText).IncludeFontPadding;
			}
			set
			{
				(View as EditText).SetIncludeFontPadding(value);
			}
		}

		public int PaddingLeft => (View as EditText).PaddingLeft;

		public int PaddingTop => (View as EditText).PaddingTop;

		public int PaddingRight => (View as EditText).PaddingRight;

		public int PaddingBottom => (View as EditText).PaddingBottom;

		

		public void SetCenterVerticaly(bool center)
		{
			var editText = View as EditText;
			// Only the CenterVertical bits are set or cleared; other gravity flags on the view are
			// kept.
			if (center)
				editText.Gravity |= GravityFlags.CenterVertical;
			else
				editText.Gravity &= ~GravityFlags.CenterVertical;
		}
		
		public int SelectionStart
		{
			get { return InternalTextBox.SelectionStart; }
			set { InternalTextBox.SelectionStart = value; }
		}

		public int SelectionLength
		{
			get
			{
				return InternalTextBox.SelectionLength;
			}
			set
			{
				// The new selection runs from the current start; with start 2 and value 3, this
				// calls SetSelection(2, 5).
				InternalTextBox.SetSelection(InternalTextBox.SelectionStart, InternalTextBox.SelectionStart + value);
			}
		}
		
		public System.Drawing.Rectangle Bounds
		{
			// Built from Left and Top, which read the layout margins when present.
			get { return new System.Drawing.Rectangle(Left, Top, Width, Height); }
		}

		public bool Focused
		{
			get
			{
				return (View as EditText).IsFocused;
			}
		}
		private void InternalTextBox_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
		{
			OnTextChanged(e);
		}

		private void InternalTextBox_KeyDown(object sender, Android.Views.View.KeyEventArgs e)
		{
			// Android key codes with no WinForms mapping come back as Keys.None and are dropped
			// here. Any Handled value set by subscribers is not passed back to the native event.
			System.Windows.Forms.Keys krc = e.KeyCode.ToWinFormsKey();

			if (krc == System.Windows.Forms.Keys.None)
				return;

			OnKeyDown(new System.Windows.Forms.KeyEventArgs
			{
				KeyCode = krc
			});
		}

		private void InternalTextBox_LostFocus(object sender, EventArgs e)
		{
			OnLostFocus(e);
		}

		private void InternalTextBox_SelectionChanged(object sender, Alnotor.CompactForms.SelectionChangedEventArgs ea)
		{
			OnSelectionChanged(ea);
		}

		private void InternalTextBox_GotFocus(object sender, EventArgs e)
		{
			OnGotFocus(e);
		}

		private void InternalTextBox_MouseMove(MouseEventArgs e)
		{
			OnMouseMove(e);
		}

		private void InternalTextBox_MouseUp(MouseEventArgs e)
		{
			OnMouseUp(e);
		}

		private void InternalTextBox_MouseDown(MouseEventArgs e)
		{
			OnMouseDown(e);
		}

		/// <summary>
		/// Empty hooks like this one do nothing unless a subclass overrides them.
		/// </summary>
		protected virtual void OnTextChanged(EventArgs e)
		{

		}

		protected virtual void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			// Raises KeyDown with this wrapper as sender.
			if (KeyDown != null)
				KeyDown(this, e);
		}

		protected virtual void OnLostFocus(EventArgs e)
		{
			if(LostFocus != null)
				LostFocus(this, e);
		}

		protected virtual void OnSelectionChanged(EventArgs ea)
		{
		}

		protected virtual void OnGotFocus(EventArgs ea)
		{ 
		}

		protected virtual void OnMouseMove(MouseEventArgs e)
		{
		}

		protected virtual void OnMouseUp(MouseEventArgs e)
		{
		}

		protected virtual void OnMouseDown(MouseEventArgs e)
		{
		}

		public event EventHandler LostFocus;
        public event EventHandler Leave;
		public event KeyEventHandler KeyDown;
	}

}
