using System.IO;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// The label templates storage the runtime context starts with (BaseRuntimeContext.LabelsStorage): label
	/// templates as files, "name.raw", else "name.lbl", in the printer's label folder (the label templates folder
	/// when the printer has none); no file gives "".
	/// </summary>
	public class DefaultLabelsStorage : ILabelsStorage
	{
		public string LoadLabelTemplate(string templateName, string printerLabelDir)
		{
			string fileName = Path.Combine(string.IsNullOrEmpty(printerLabelDir) ? PathConfiguration.LabelTemplatesPath : printerLabelDir, templateName);
			if (File.Exists(fileName + ".raw"))
				return File.ReadAllText(fileName + ".raw");
			if (File.Exists(fileName + ".lbl"))
				return File.ReadAllText(fileName + ".lbl");
			return "";
		}
	}
}
