using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik {

	/// <summary>
	/// Represents XlS Converts
	/// </summary>
	public interface IXlsDocumentConverter {
		/// <summary>
		/// Connector with backend software
		/// </summary>
		DataStorage Connector { set; }
		/// <summary>
		/// Converts pending Document downloading (export) data
		/// </summary>
		void ConvertDocument(string downloadConvertFolder, string downloadTemplatesFolder, Document doc);

		/// <summary>
		/// Converts an object for downloading (export)
		/// </summary>
		/// <param name="downloadConvertFolder"></param>
		/// <param name="downloadTemplatesFolder"></param>
		/// <param name="obj"></param>
		/// <param name="shortfileNameNoExt"></param>
		void ConvertObject(
			string downloadConvertFolder,
			string downloadTemplatesFolder,
			object obj,
			string shortfileNameNoExt
		);
	}
}
