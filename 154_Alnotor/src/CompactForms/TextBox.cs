namespace Alnotor.CompactForms
{
	/// <summary>
	/// The forms' text box: the WinForms text box with the error mark the forms draw a red border around
	/// (FormControl.OnPaint), and the value it edits, of the type ValueType gives (the base of MaskedTextBox). Written
	/// from its callers.
	/// </summary>
	public class TextBox : System.Windows.Forms.TextBox
	{
		private bool contentError;

		public bool ContentError
		{
			get { return contentError; }
			set
			{
				contentError = value;
				if (Parent != null)
					Parent.Invalidate();
			}
		}

		public virtual System.TypeCode ValueType { get; set; }

		/// <summary>
		/// Whether the user edited the text since it was last set.
		/// </summary>
		public bool Changed { get; set; }

		/// <summary>
		/// The text as a value of ValueType (null when empty); a value set shows as its text.
		/// </summary>
		public virtual object Value
		{
			get
			{
				if (string.IsNullOrEmpty(Text))
					return null;
				return ValueType == System.TypeCode.Empty || ValueType == System.TypeCode.Object
					? Text : System.Convert.ChangeType(Text, ValueType, System.Globalization.CultureInfo.CurrentCulture);
			}
			set { Text = System.Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture); }
		}

		protected bool IsNumericValueType()
		{
			return ValueType >= System.TypeCode.SByte && ValueType <= System.TypeCode.Decimal;
		}

		/// <summary>
		/// The mask of a .NET date format: a digit slot ('0') for each letter of a date part, the rest as written
		/// ("dd/MM/yyyy" gives "00/00/0000").
		/// </summary>
		protected static string ConvertMaskDateTimeFormat(string format)
		{
			System.Text.StringBuilder mask = new System.Text.StringBuilder(format.Length);
			foreach (char c in format)
				mask.Append("dMyHhmsf".IndexOf(c) >= 0 ? '0' : c);
			return mask.ToString();
		}

		protected override void OnTextChanged(System.EventArgs e)
		{
			if (Focused)
				Changed = true;
			base.OnTextChanged(e);
		}
	}
}
