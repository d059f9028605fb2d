namespace Alnotor.Warehouse
{
	/// <summary>
	/// Where label templates are read from (BaseRuntimeContext.LabelsStorage).
	/// </summary>
	public interface ILabelsStorage
	{
		/// <summary>
		/// The text of the template, or null when there is none.
		/// </summary>
		string LoadLabelTemplate(string templateName, string printerLabelDir);
	}
}
