using System;
using System.IO;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Label templates as files: "name.raw", else "name.lbl", in the printer's label folder (the
	/// label templates folder when the printer has none). A name that leads outside the folder, or
	/// no file, gives "".
	/// </summary>
	public class DefaultLabelsStorage : ILabelsStorage
	{
		public string LoadLabelTemplate(string templateName, string printerLabelDir)
		{
			string folder = string.IsNullOrEmpty(printerLabelDir) ? PathConfiguration.LabelTemplatesPath : printerLabelDir;
			string fileName = Path.Combine(folder, templateName);
			string template = LoadText(folder, fileName + ".raw");
			if (template == "")
				template = LoadText(folder, fileName + ".lbl");
			return template;
		}

		private static string LoadText(string folder, string path)
		{
			string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
				root += Path.DirectorySeparatorChar;
			if (!Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase) || !File.Exists(path))
				return "";
			return File.ReadAllText(path);
		}
	}
}
