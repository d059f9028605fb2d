using Alnotor.Warehouse.Compact;

namespace Alnotor.Printing.Commands
{
	/// <summary>
	/// Shares the Alnotor.Printing.Commands namespace with the language-specific command classes.
	/// </summary>
	public class Common
	{
		public static string PrintDatamatrix(int offsetX, int offsetY, float mod, string data)
		{
			return "";
		}
	}
}
