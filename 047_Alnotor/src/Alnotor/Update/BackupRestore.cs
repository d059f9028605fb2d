using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.Update
{
	/// <summary>
	/// Резервная копия папки в zip (комментарий архива: "версия\r\nкомментарий") и распаковка zip
	/// (резервной копии или обновления) в папку
	/// </summary>
	public class BackupRestore
	{
		public enum Operation
		{
			Backup,
			Restore,
		}

		public delegate void ProgressHandler(BackupRestore backupRestore, string strFileName);

		private readonly Operation _operation;
		private readonly string _strComment;
		private string _strPath;
		private List<string> _files = new List<string>();

		public BackupRestore(Operation operation, string strComment)
		{
			_operation = operation;
			_strComment = strComment;
			ExcludedFiles = new List<string>();
		}

		public ProgressHandler OnProgress;

		/// <summary>
		/// Имена (в нижнем регистре) файлов и папок верхнего уровня, которые пропускаются
		/// </summary>
		public List<string> ExcludedFiles { get; private set; }

		public int TotalFilesCount { get { return _files.Count; } }
		public int CurrentFileIndex { get; private set; }

		/// <summary>
		/// Backup: папка, с которой делается копия; Restore: zip-файл
		/// </summary>
		public void Prepare(string strPath)
		{
			_strPath = strPath;
			_files.Clear();
			CurrentFileIndex = 0;
			if (_operation == Operation.Backup)
			{
				if (Directory.Exists(strPath))
					_files = Directory.GetFiles(strPath, "*", SearchOption.AllDirectories).ToList();
			}
			else if (File.Exists(strPath))
			{
				using (var zip = new ZipFile(strPath))
					_files = zip.Cast<ZipEntry>().Where(x => x.IsFile).Select(x => x.Name).ToList();
			}
		}

		private bool IsExcluded(string strRelativePath)
		{
			string first = strRelativePath.Split('/', '\\')[0].ToLowerInvariant();
			return ExcludedFiles.Contains(first);
		}

		private void Progress(string strFileName)
		{
			CurrentFileIndex++;
			if (OnProgress != null)
				OnProgress(this, strFileName);
		}

		public void Backup(string strFolder, string strFileName)
		{
			Directory.CreateDirectory(strFolder);
			using (var zip = new ZipOutputStream(File.Create(Path.Combine(strFolder, strFileName))))
			{
				zip.SetComment(_strComment ?? "");
				foreach (var file in _files)
				{
					string name = file.Substring(_strPath.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
					if (!IsExcluded(name))
					{
						zip.PutNextEntry(new ZipEntry(ZipEntry.CleanName(name)) { DateTime = File.GetLastWriteTime(file) });
						using (var s = File.OpenRead(file))
							s.CopyTo(zip);
						zip.CloseEntry();
					}
					Progress(file);
				}
			}
		}

		public void Restore(string strFolder)
		{
			using (var zip = new ZipFile(_strPath))
			{
				foreach (ZipEntry entry in zip)
				{
					if (!entry.IsFile)
						continue;
					if (!IsExcluded(entry.Name))
					{
						string dest = Path.Combine(strFolder, entry.Name.Replace('/', Path.DirectorySeparatorChar));
						Directory.CreateDirectory(Path.GetDirectoryName(dest));
						if (File.Exists(dest))
							File.SetAttributes(dest, FileAttributes.Normal);
						using (var input = zip.GetInputStream(entry))
						using (var output = File.Create(dest))
							input.CopyTo(output);
					}
					Progress(entry.Name);
				}
			}
		}
	}
}
