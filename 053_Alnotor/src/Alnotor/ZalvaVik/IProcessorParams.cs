namespace Alnotor.ZalvaVik {

	/// <summary>
	/// Represents input parameters for processors: IDocumentExportProcessor, IDocumentImportProcessor, ITableProcessor
	/// </summary>
	public interface IProcessorParams {
		
		/// <summary>
		/// Convert folder
		/// </summary>
		string ConvertFolder { set; }
		/// <summary>
		/// Templates folder for imports/exports
		/// </summary>
		string TemplatesFolder { set; }
		/// <summary>
		/// Source file path
		/// </summary>
		string FilePath { set; }
		/// <summary>
		/// Downloading or uploading table templates
		/// </summary>
		DocumentTemplateInfo DocTemplate { set; }
	}
}
