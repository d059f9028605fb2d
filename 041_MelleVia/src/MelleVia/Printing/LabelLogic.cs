/*
 * Declares a plugin contract notified with a printed label and its tag, plus printer error
 * numbers.
 */
using System.Windows.Forms;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using MelleVia.Printing.zxing;

namespace MelleVia.Printing
{
    /// <summary>
    /// Плагин печатальщика
    /// </summary>
	public interface IPrintingPlugin
	{
        void OnPrinted(RFIDLabel label, RfidTag tag);

        string PluginName { get; }
		string PluginDescription { get; }
	}

	public enum SatoErrorNumber
	{
		/// <summary>
		/// None is -1 so it stays apart from Online at zero; the other numbers leave gaps such as
		/// 2.
		/// </summary>
		None = -1,
		Online = 0, Offline = 1,
        Memmory = 3,
        HeadOpen = 13,
        PaperEnd = 14,
        RibbonEnd = 15
	}
}
