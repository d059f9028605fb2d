namespace Alnotor.Warehouse
{
	/// <summary>
	/// Where label templates are read from (BaseRuntimeContext.LabelsStorage).
	/// </summary>
	public interface ILabelsStorage
	{
		/// <summary>
		/// The text of a label template: "name.raw", else "name.lbl", in the printer's label folder.
		/// </summary>
		string LoadLabelTemplate(string templateName, string printerLabelDir);
	}
}
