using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace MSI
{
	/// <summary>
	/// Пакет MSI: список файлов (таблица File), распаковка административной установкой (msiexec /a)
	/// и создание пустых папок пакета (таблица CreateFolder)
	/// </summary>
	public class MSI
	{
		public delegate void ProgressHandler(MSI msi, string strFileName);

		private const string MSIDBOPEN_READONLY = "0";
		private readonly string _strPath;
		private IntPtr _hDatabase;
		private List<string> _files;

		public MSI(string strPath)
		{
			_strPath = strPath;
			uint ret = Common.MsiOpenDatabase(strPath, MSIDBOPEN_READONLY, out _hDatabase);
			if (ret != 0)
				throw new Exception("MsiOpenDatabase failed: " + ret);
		}

		public ProgressHandler OnProgress;
		public int CurrentFileIndex { get; private set; }
		public int TotalFilesCount { get { return GetFiles().Count; } }

		private List<string[]> Query(string strQuery, int nFields)
		{
			var rows = new List<string[]>();
			IntPtr hView;
			uint ret = Common.MsiDatabaseOpenView(_hDatabase, strQuery, out hView);
			if (ret != 0)
				throw new Exception("MsiDatabaseOpenView failed: " + ret);
			try
			{
				ret = Common.MsiViewExecute(hView, IntPtr.Zero);
				if (ret != 0)
					throw new Exception("MsiViewExecute failed: " + ret);
				IntPtr hRecord;
				while (Common.MsiViewFetch(hView, out hRecord) == 0)
				{
					var row = new string[nFields];
					for (uint i = 0; i < nFields; i++)
						row[i] = Common.GetRecord(hRecord, i + 1);
					Common.MsiCloseHandle(hRecord);
					rows.Add(row);
				}
			}
			finally
			{
				Common.MsiViewClose(hView);
				Common.MsiCloseHandle(hView);
			}
			return rows;
		}

		/// <summary>
		/// Имена файлов пакета (длинные имена из поля FileName "короткое|длинное")
		/// </summary>
		public List<string> GetFiles()
		{
			if (_files == null)
			{
				_files = new List<string>();
				foreach (var row in Query("SELECT `FileName` FROM `File`", 1))
				{
					string name = row[0];
					int bar = name.IndexOf('|');
					_files.Add(bar >= 0 ? name.Substring(bar + 1) : name);
				}
			}
			return _files;
		}

		public void ExtractTo(string strFolder)
		{
			var pi = new ProcessStartInfo("msiexec", "/a \"" + _strPath + "\" /qn TARGETDIR=\"" + strFolder + "\"") { UseShellExecute = false, CreateNoWindow = true };
			using (var p = Process.Start(pi))
			{
				p.WaitForExit();
				if (p.ExitCode != 0)
					throw new Exception("msiexec /a " + _strPath + ": " + p.ExitCode);
			}
			CurrentFileIndex = 0;
			foreach (var file in GetFiles())
			{
				CurrentFileIndex++;
				if (OnProgress != null)
					OnProgress(this, file);
			}
		}

		/// <summary>
		/// Папки из таблицы CreateFolder (пустые папки пакета) относительно strFolder
		/// </summary>
		public void CreateFolders(string strFolder)
		{
			var dirs = new Dictionary<string, string[]>();
			foreach (var row in Query("SELECT `Directory`, `Directory_Parent`, `DefaultDir` FROM `Directory`", 3))
				dirs[row[0]] = row;
			List<string[]> folders;
			try
			{
				folders = Query("SELECT `Directory_` FROM `CreateFolder`", 1);
			}
			catch
			{
				return; // в пакете нет таблицы CreateFolder
			}
			foreach (var folder in folders)
			{
				string path = "";
				string id = folder[0];
				string[] row;
				while (dirs.TryGetValue(id, out row) && !string.IsNullOrEmpty(row[1]))
				{
					string name = row[2].Split(':')[0];
					int bar = name.IndexOf('|');
					name = bar >= 0 ? name.Substring(bar + 1) : name;
					if (name != ".")
						path = Path.Combine(name, path);
					id = row[1];
				}
				Directory.CreateDirectory(Path.Combine(strFolder, path));
			}
		}

		public void Close()
		{
			if (_hDatabase != IntPtr.Zero)
				Common.MsiCloseHandle(_hDatabase);
			_hDatabase = IntPtr.Zero;
		}
	}
}
