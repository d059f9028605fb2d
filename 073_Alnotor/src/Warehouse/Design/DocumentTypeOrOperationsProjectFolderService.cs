/*
 * Keeps a folder of .mslx files (document types, operations or test operations under the app's
 * main data folder) in step with the designer tree. GetServise picks the subfolder and returns
 * null when no local folder applies. GetNodes reads the folder into nested nodes, each named from
 * its file's root element. UpdateFiles lists what is on disk, lets SaveNodes create folders and
 * write new or changed activities while recording each path it keeps, then deletes anything on
 * disk that was not recorded. SaveActivity writes one activity by rebuilding its folder path from
 * its tree ancestors.
 */
using Alnotor.Infrastructure;
using DevExpress.XtraTreeList.Nodes;
using MultiLang;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Файлы с типами документов или операциями, расположенными в определённой папке
	/// </summary>
	internal class DocumentTypeOrOperationsProjectFolderService : IProjectFolderService
	{
		/// <summary>
		/// Root folder for every read, write and delete; GetNodes returns an empty list when it is
		/// null, empty or missing.
		/// </summary>
		private string baseDirectory;
		public string BaseDirectory => baseDirectory;

		public DocumentTypeOrOperationsProjectFolderService(string baseDirectory)
		{
			this.baseDirectory = baseDirectory;
		}

		/// <summary>
		/// MoveToContent skips the declaration and comments, so the attribute is read from the root
		/// element; null comes back when the root has no attributes or lacks "name".
		/// </summary>
		private static string ReadName(string fileName)
		{
			using (var reader = XmlReader.Create(fileName))
			{
				reader.MoveToContent();
				if (reader.NodeType == XmlNodeType.Element && reader.HasAttributes)
					return reader.GetAttribute("name");
			}
			return null;
		}

		/// <summary>
		/// Subfolders come first, each filled by a recursive call that attaches its list to the
		/// child through parentNode.Nodes; then this folder's .mslx files follow.
		/// </summary>
		private List<DirDocTypesOrOperationsNode> GetNodes(DirDocTypesOrOperationsNode parentNode, DirectoryInfo di)
		{
			var nodes = new List<DirDocTypesOrOperationsNode>();
			foreach (var childDir in di.GetDirectories())
			{
				var node = new DirDocTypesOrOperationsNode(childDir.Name, isDir: true);
				GetNodes(node, childDir);
				nodes.Add(node);
			}
			// Only this folder's files are taken because subfolders are handled by the recursion
			// above.
			foreach (var childFile in di.GetFiles("*.mslx", SearchOption.TopDirectoryOnly))
			{
				var name = ReadName(childFile.FullName);
				var node = new DirDocTypesOrOperationsNode(name, isDir: false);
				node.FileName = childFile.Name;
				node.FullFileName = childFile.FullName;

				nodes.Add(node);
			}
			// At the top level parentNode is null and the caller takes the returned list instead.
			if (parentNode != null)
				parentNode.Nodes = nodes;
			return nodes;
		}

		public List<DirDocTypesOrOperationsNode> GetNodes()
		{
			if (string.IsNullOrEmpty(baseDirectory))
				return new List<DirDocTypesOrOperationsNode>();

			var rootDi = new DirectoryInfo(baseDirectory);
			if (!rootDi.Exists)
				return new List<DirDocTypesOrOperationsNode>();

			return GetNodes(null, rootDi);
		}
		public void CreateDir(string dirPath)
		{
			// Path.Combine returns dirPath unchanged when it is rooted; CreateDirectory also
			// creates missing parents and does nothing if the folder exists.
			var filePath = Path.Combine(baseDirectory, dirPath);
			Directory.CreateDirectory(filePath);
		}
		public void CreateFile(string fileName)
		{
			var filePath = Path.Combine(baseDirectory, fileName);
			// File.Create truncates an existing file to empty; Dispose releases the handle so the
			// file can be opened again at once.
			File.Create(filePath).Dispose();
		}

		/// <summary>
		/// Returns true when there is no current app or no settings, or in Folder mode with
		/// RemoteServerMode set; CheckRemoteServerMode below returns the opposite for every one of
		/// these inputs.
		/// </summary>
		internal static bool IsRemoteServerMode(EnvironmentHost host)
		{
			var appisinstance = host.Connector?.GetCurrentApp();
			if (appisinstance == null)
				return true;
			var settings = appisinstance.GetSettings();
			if (settings == null || (settings.Mode == AppInstanceMode.Folder && settings.RemoteServerMode))
				return true;
			return false;
		}

		public static bool CheckRemoteServerMode(EnvironmentHost host)
		{
			var appisinstance = host.Connector?.GetCurrentApp();
			if (appisinstance == null)
				return false;
			var settings = appisinstance.GetSettings();
			if (settings == null || (settings.Mode == AppInstanceMode.Folder && settings.RemoteServerMode))
				return false;
			return true;
		}

		/// <summary>
		/// Returns null in the same cases where IsRemoteServerMode returns true, and also for
		/// compare-config hosts. For example, DocumentTypes gives MainDataFolder combined with
		/// "DocumentTypes".
		/// </summary>
		public static IProjectFolderService GetServise(EnvironmentHost host, TypeActivities typeActivities)
		{
			var appisinstance = host.Connector?.GetCurrentApp();
			if (appisinstance == null)
				return null;
			if (host is EnviropmentHostForCompareConfig)
				return null;
			var settings = appisinstance.GetSettings();
			if (settings == null || (settings.Mode == AppInstanceMode.Folder && settings.RemoteServerMode))
				return null;

			var baseDir = appisinstance.Folders.MainDataFolder;
			switch (typeActivities)
			{
				case TypeActivities.DocumentTypes:
					baseDir = Path.Combine(baseDir, "DocumentTypes");
					break;
				case TypeActivities.Operations:
					baseDir = Path.Combine(baseDir, Operation.DefaultFileDirectory);
					break;
				case TypeActivities.TestOperations:
					baseDir = Path.Combine(baseDir, Operation.DefaultTestFileDirectory);
					break;
				// Any other TypeActivities value uses the main data folder itself as the base.
				default:break;
			}
			
			return new DocumentTypeOrOperationsProjectFolderService(baseDir);
		}
		#region Сохранение
		/// <summary>
		/// Trims and adds one trailing backslash, e.g. "Ops " becomes "Ops\".
		/// </summary>
		private string GetDirName(string dirName)
		{
			var name = dirName.Trim();
			if (!name.EndsWith("\\"))
				name += "\\";
			return name;
		}
		public static string GetFileName(IActivity obj)
		{
			return IActivityHelper.GetFileName(obj);
		}

		/// <summary>
		/// Mirrors the designer tree into rootNode. Folder managers get their directory created if
		/// missing and are recursed into. Activity managers get a file named by
		/// IActivityHelper.GetFileName. Nodes with any other manager are skipped. Each kept path
		/// goes lowercased into fileNames so UpdateFiles will not delete it, and changed is set
		/// whenever something is created or written.
		/// </summary>
		private void SaveNodes(DirDocTypesOrOperationsNode rootNode, TreeListNodes nodes, EnvironmentHost host, HashSet<string> fileNames, ref bool changed)
		{
			foreach (TreeListNode node in nodes)
			{
				var tag = host.GetManager(node);
				
				if (tag is DirDocTypesOrOperationsManager)
				{
					var dir = (DirDocTypesOrOperationsManager)tag;

					var dirNode = new DirDocTypesOrOperationsNode(dir.DirName, isDir: true);
					dirNode.FullFileName = Path.Combine(rootNode.FullFileName, dir.DirName);
					// Lowercased so that the later check against disk paths ignores case.
					fileNames.Add(dirNode.FullFileName.ToLower());
					rootNode.Nodes.Add(dirNode);

					if (!Directory.Exists(dirNode.FullFileName))
					{
						var name = GetDirName(dirNode.FullFileName);
						Log.Write(string.Format(TR.Translate("BLI39w-1987", "\"Creating '{0}'"), name));
						Directory.CreateDirectory(name);
						// Existence is checked again and a failure is logged as an error; changed
						// is set either way.
						if (!Directory.Exists(name))
							Log.Write(string.Format(TR.Translate("BLI4AQ-1989", "\"The '{0}' directory has not been created"), name), Log.LogType.Error);
						changed = true;
					}

					SaveNodes(dirNode, node.Nodes, host, fileNames, ref changed);
				}
				else if (tag is ActivityManager)
				{
					var doc = ((ActivityManager)tag).Object as IActivity;
					var fileNode = new DirDocTypesOrOperationsNode(doc.Name, isDir: false);
					var fileName = IActivityHelper.GetFileName(doc);
					var fullFileName = Path.Combine(rootNode.FullFileName, fileName);
					fileNode.FileName = fileName;
					fileNode.FullFileName = fullFileName;
					// FilePath is updated even when the file is not rewritten, so SaveActivity
					// later compares against this location.
					doc.FilePath = fullFileName;
					fileNames.Add(fileNode.FullFileName.ToLower());
					// Unchanged files that already exist are not rewritten but stay recorded in
					// fileNames.
					if (!File.Exists(fullFileName) || host.IsObjectChanged(tag))
					{
						if (!File.Exists(fullFileName))
							Log.Write(string.Format(TR.Translate("BLI39w-1987", "\"Creating '{0}'"), fullFileName));
						changed = true;
						DataUtil.Serializer.Serialize(doc, fullFileName);
					}
				}
			}
		}

		/// <summary>
		/// Walks upward, pushing each folder manager's DirName, until a node whose manager supplies
		/// a folder service. For example, Root &gt; A &gt; B started at B pushes B, then A, then
		/// returns Root's service, so popping yields A then B. Returns null at the tree top or at
		/// any other manager.
		/// </summary>
		private static IProjectFolderService GetFullFileName(TreeListNode node, Stack<string> stack)
		{
			if (node == null)
				return null;
			var manager = node.Tag as ObjectManager;
			if (manager is IParentDirDocTypesOrOperations)
				return ((IParentDirDocTypesOrOperations)manager).GetProjectFolderService();
			if (manager is DirDocTypesOrOperationsManager)
			{
				var dirName = ((DirDocTypesOrOperationsManager)manager).DirName;
				stack.Push(dirName);
				return GetFullFileName(node.ParentNode, stack);
			}
			return null;
		}

		/// <summary>
		/// Depth-first search that checks a folder's own files before its subfolders. It deletes
		/// only the first .mslx whose name matches, ignoring case, then stops.
		/// </summary>
		private static bool RemoveOldFile(string baseDir, string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
				return false;
			var fileNames = Directory.GetFiles(baseDir, "*.mslx");
			foreach (var filePath in fileNames)
			{
				var name = Path.GetFileName(filePath);
				if (string.Equals(name, fileName, StringComparison.CurrentCultureIgnoreCase))
				{
					File.Delete(filePath);
					return true;
				}
			}
			var dirs = Directory.GetDirectories(baseDir);
			foreach (var dir in dirs)
				if (RemoveOldFile(dir, fileName))
					return true;
			return false;
		}

		/// <summary>
		/// Pops folder names onto baseDir, creating each missing level; a base with stack [A, B]
		/// gives base\A\B and leaves the stack empty.
		/// </summary>
		private static string GetDir(string baseDir, Stack<string> stack)
		{
			if (!Directory.Exists(baseDir))
				Directory.CreateDirectory(baseDir);
			if (stack.Count == 0)
				return baseDir;
			baseDir = Path.Combine(baseDir, stack.Pop());
			return GetDir(baseDir, stack);
		}

		/// <summary>
		/// Uri.LocalPath and GetFullPath resolve the path, and trailing separators are trimmed and
		/// letters upper-cased so two spellings of one folder compare equal, e.g. "c:\data\ops\"
		/// becomes "C:\DATA\OPS". A relative path makes the Uri constructor throw.
		/// </summary>
		public static string NormalizePath(string path)
		{
			return Path.GetFullPath(new Uri(path).LocalPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).ToUpperInvariant();
		}

		public static void SaveActivity(IActivity activity, EnvironmentHost host)
		{
			if (!CheckRemoteServerMode(host))
				return;
			// The activity's tree node; its parent is the folder it sits in, and the stack below
			// is filled by GetFullFileName and emptied by GetDir in matching order.
			var node = host.GetView(activity);
			var fileName = IActivityHelper.GetFileName(activity);

			var stack = new Stack<string>();
			var folderService = GetFullFileName(node.ParentNode, stack);	//каталог где лежит пакет
			if (folderService == null)										//может случиться в PackageView когда пакеты не смержились
				return;
			var currFileName = Path.GetFileName(activity.FilePath);
			var baseDir = GetDir(folderService.BaseDirectory, stack); //каталог где положен документ или операция
			var newFilePath = Path.Combine(baseDir, fileName);
			// The old file is removed only when the activity was saved before and its path has
			// changed, comparing without regard to case.
			if (!string.IsNullOrEmpty(activity.FilePath) && !newFilePath.Equals(activity.FilePath, StringComparison.OrdinalIgnoreCase))
			{
				if (File.Exists(activity.FilePath))
					File.Delete(activity.FilePath);
				else
					RemoveOldFile(folderService.BaseDirectory, currFileName); //у документа или операции могли измениться guid или имя,
																			  //в таком случае полагаемся на то что имя изменилось не вручную,
																			  //а автоматически программой, соответственнно разным типам документов
																			  //будут автоматически сопоставленны файлы тоже разных имен, и старое имя
																			  //нужно удалить
			}
			// The new path is stored after writing so the next save compares against it.
			DataUtil.Serializer.Serialize(activity, newFilePath);
			activity.FilePath = newFilePath;
		}

		/// <summary>
		/// Flat list in which each directory precedes its contents; directories carry their full
		/// path so UpdateFiles can delete them.
		/// </summary>
		private void GetFileNodes(List<DirDocTypesOrOperationsNode> result, DirectoryInfo di)
		{
			foreach (var childDir in di.GetDirectories())
			{
				var node = new DirDocTypesOrOperationsNode(childDir.Name, isDir: true);
				node.FileName = childDir.Name;
				node.FullFileName = childDir.FullName;
				result.Add(node);
				GetFileNodes(result, childDir);
			}
			foreach (var childFile in di.GetFiles("*.mslx", SearchOption.TopDirectoryOnly))
			{
				var node = new DirDocTypesOrOperationsNode(childFile.FullName, isDir: false);
				node.FileName = childFile.Name;
				node.FullFileName = childFile.FullName;
				result.Add(node);
			}
		}

		/// <summary>
		/// Возвращает true если есть изменения
		/// </summary>
		public bool UpdateFiles(TreeListNodes nodes, EnvironmentHost host)
		{
			bool hasChanges = false;
			try
			{
				//сначала наполним только файлами из каталога
				var fileNodes = new List<DirDocTypesOrOperationsNode>();
				// The disk is listed before SaveNodes writes anything, so only entries that
				// already existed can be deleted.
				if (Directory.Exists(baseDirectory))
				{
					var rootDi = new DirectoryInfo(baseDirectory);
					GetFileNodes(fileNodes, rootDi);
				}
				else
				{
					// A missing base folder is created so that SaveNodes has somewhere to write.
					var name = GetDirName(baseDirectory);
					Log.Write(string.Format(TR.Translate("BLI39w-1987", "\"Creating '{0}'"), name));
					Directory.CreateDirectory(name);
					if (!Directory.Exists(name))
						Log.Write(string.Format(TR.Translate("BLI4AQ-1989", "\"The '{0}' directory has not been created"), name), Log.LogType.Error);
				}

				//теперь объединим с конфигурацией с тем что сверху, и где будут заполнены вложенные сабдиректории и 
				//порядок файлов определён
				var fileNames = new HashSet<string>();
				// Child paths in SaveNodes are combined from this root's FullFileName.
				var rootNode = new DirDocTypesOrOperationsNode(baseDirectory, isDir: true);
				rootNode.FullFileName = baseDirectory;
				SaveNodes(rootNode, nodes, host, fileNames, ref hasChanges);

				//рекурсивно удалим файлы и данные, которых нет в конфигурации
				for (int i = fileNodes.Count - 1; i > -1; i--)
				{
					// Walking backwards visits a folder's contents before the folder itself, so
					// nothing is deleted after its parent was already removed recursively.
					var file = fileNodes[i];
					// Lowercased to match the set SaveNodes filled; any disk entry the tree did
					// not produce is removed, with folders deleted together with their contents.
					if (!fileNames.Contains(file.FullFileName.ToLower()))
					{
						Log.Write(string.Format(TR.Translate("BLI3_w-1988", "\"Deleting '{0}'"), file.FullFileName));
						hasChanges = true;
						if (file.IsDir)
							Directory.Delete(file.FullFileName, true);
						else
							File.Delete(file.FullFileName);
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception is logged and swallowed, and hasChanges reports only what happened
				// before the failure.
				Log.Write(ex);
			}
			return hasChanges;
		}

		#endregion
	}
}
