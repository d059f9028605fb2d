using System.Collections.Generic;

namespace Alnotor.Warehouse.Design
{
	/// <summary>A form that the main window shows as a tab of its own (users, groups, units, tables, ...).</summary>
	internal interface ITabForm
	{
	}

	/// <summary>An object that offers commands for the tree's menus (ObjectManager).</summary>
	public interface ICommandHost
	{
	}

	/// <summary>An object that offers commands for the tree's menus (Manager).</summary>
	public interface ICommand
	{
	}

	/// <summary>The manager of an object of the tree (Manager).</summary>
	public interface IManager<T>
	{
		bool IsChanged { get; }
	}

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
