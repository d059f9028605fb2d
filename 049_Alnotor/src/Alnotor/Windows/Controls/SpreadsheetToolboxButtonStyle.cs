/*
 * Button display modes. Default and ImageAndText share the value 0, so they compare equal.
 */
namespace Alnotor.Windows.Controls
{
	public enum SpreadsheetToolboxButtonStyle
	{
		Default = 0,
		ImageAndText = 0,
		ImageOnly = 1,
		TextOnly = 2
	}
}
