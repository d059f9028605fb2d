using System;

namespace Alnotor.Windows.Controls
{
	public class SpreadsheetPropertyChangedEventArgs : EventArgs
	{
		public SpreadsheetPropertyChangedEventArgs(SpreadsheetProperty property, int index)
		{
			Property = property;
			Index = index;
		}

		public SpreadsheetProperty Property { get; private set; }

		public int Index { get; private set; }
	}
}
