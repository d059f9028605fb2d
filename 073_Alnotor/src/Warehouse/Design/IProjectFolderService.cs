using System.Collections.Generic;

namespace Alnotor.Warehouse.Design
{
	/// <summary>The folder that holds the files of the document types or of the operations.</summary>
	internal interface IProjectFolderService
	{
		string BaseDirectory { get; }
		List<DirDocTypesOrOperationsNode> GetNodes();
	}

	/// <summary>Which files a folder service holds.</summary>
	internal enum TypeActivities
	{
		DocumentTypes,
		Operations,
		TestOperations
	}
}
