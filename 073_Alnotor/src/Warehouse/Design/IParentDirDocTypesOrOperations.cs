using System;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The manager of the document types' or the operations' branch, as the folder logic
	/// (DirDocTypesOrOperationsManager, its undo and paste) sees it. Written from its callers.
	/// </summary>
	internal interface IParentDirDocTypesOrOperations
	{
		EnvironmentHost Host { get; }
		EnvObjectManager ParentManager { get; }
		System.Collections.IList DocTypesOrOperations { get; }
		ActivityManager CreateIActivityManager(TreeListNode parentNode);
		ActivityManager CreateIActivityManager(IActivity activity);
		void AddNewIActivity(IActivity activity);
		System.Collections.IList CreateCollectionBase();
		IProjectFolderService GetProjectFolderService();
		void LinkActivity(IActivity activity, TreeListNode docNode);
		Comparison<DirDocTypesOrOperationsNode> ComparisonNodes { get; }
	}
}
