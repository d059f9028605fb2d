using System.Runtime.InteropServices;
using System.Text;

namespace Alnotor
{
	/// <summary>
	/// Written from its callers (in no part: the Symbol drivers, 081, 134 and 146, tell a Symbol terminal by its OEM
	/// string): the platform's facts about the terminal that System.Environment lacks on Windows CE.
	/// </summary>
	internal static class Environment
	{
		private const int SPI_GETOEMINFO = 258;

		[DllImport("coredll.dll", CharSet = CharSet.Unicode)]
		private static extern int SystemParametersInfo(int uiAction, int uiParam, StringBuilder pvParam, int fWinIni);

		/// <summary>The terminal maker's OEM string (empty when the platform gives none).</summary>
		public static string OemInfo
		{
			get
			{
				StringBuilder oemInfo = new StringBuilder(128);
				return SystemParametersInfo(SPI_GETOEMINFO, oemInfo.Capacity * 2, oemInfo, 0) != 0 ? oemInfo.ToString() : "";
			}
		}
	}
}
