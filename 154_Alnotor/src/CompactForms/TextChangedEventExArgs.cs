// The Android text box's text change arguments, moved out of InnerTextBox.netstandard.cs (the Android text box waits
// for the Android forms' mouse arguments and ViewWrapper, see the README's 154 row): BaseControl.2.cs's
// TextChangedEventHandler carries them.
using System;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Аргументы события изменения текста
	/// </summary>
	public class TextChangedEventExArgs : EventArgs
	{
		public TextChangedEventExArgs(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter)
		{
			Text = text;
			Start = start;
			LengthBefore = lengthBefore;
			LengthAfter = lengthAfter;
		}

		public Java.Lang.ICharSequence Text { get; set; }
		public int Start { get; set; }
		public int LengthBefore { get; set; }
		public int LengthAfter { get; set; }
		

	}
}
