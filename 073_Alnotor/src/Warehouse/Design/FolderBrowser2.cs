using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The folder choice of the printer path editors (printing to images): the system's folder dialog.
	/// Written from its callers; in no part.
	/// </summary>
	internal class FolderBrowser2
	{
		public string DirectoryPath { get; private set; }

		public DialogResult ShowDialog(IWin32Window owner)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				DialogResult result = dialog.ShowDialog(owner);
				DirectoryPath = dialog.SelectedPath;
				return result;
			}
		}
	}

	/// <summary>
	/// An object of the property grid whose printer GenericPathEditor edits. Written from its caller; in no part.
	/// </summary>
	internal interface IGenericPrinterPathEditorObjectInstance
	{
		Printer GetEditPrinter();
	}
}
