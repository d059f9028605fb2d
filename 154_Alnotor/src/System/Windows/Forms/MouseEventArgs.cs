// The Android forms' mouse (touch) arguments, under the WinForms name, moved out of 154's System/Windows/Forms/TextBox.cs
// (the Android build's text box, which stays out with the other replacements of framework types): the Android text box
// (InnerTextBox) hands a touch to its handlers in them, and they answer whether they took it. Built in
// Alnotor.Compact.Android only, where it takes precedence over WinForms' MouseEventArgs (CS0436).
namespace System.Windows.Forms
{
	public class MouseEventArgs
	{
		public bool TouchEventResult { get; set; }
		public bool Handled { get; set; }
		public int X { get; set; }
		public int Y { get; set; }
	}
}
