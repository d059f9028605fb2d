using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Alnotor.CompactForms
{
	public class HTMLLayoutStorage
	{
		private static string path = "";

		/// <summary>
		/// Set path to folder with html layout files
		/// </summary>
		/// <param name="layoutsPath">path to layout files</param>
		public static void Initialize(string layoutsPath)
		{
			// Changing the folder empties the cache so layouts load from the new location.
			if (path != layoutsPath)
			{
				path = layoutsPath;
				ClearCache();
			}
		}

		/// <summary>
		/// Clear layout files cache
		/// </summary>
		public static void ClearCache()
		{
			lock (_storageMap)
				_storageMap.Clear();
		}

		/// <summary>
		/// get static layout file content. layout - layout name, includid sub-path
		/// HTMLLayouts.dll must be referred as resource 
		/// </summary>
		/// <param name="layout"></param>
		/// <returns></returns>
		public static string GetLayout(string layout)
		{
			return GetLayoutInternal(layout + ".html");
		}

		/// <summary>
		/// Get static assembled inplace content if exists
		/// </summary>
		/// <param name="layout"></param>
		/// <returns></returns>
		public static string GetXmlLayout(string layout)
		{
			return GetLayoutInternal(layout + ".xml");
		}

		/// <summary>
		/// Get Css for layout
		/// </summary>
		/// <param name="layout"></param>
		/// <returns></returns>
		public static string GetLayoutCss(string layout)
		{
			return GetLayoutInternal(layout + ".css");
		}

		/// <summary>
		/// Results, including empty ones for missing or failed loads, are cached under the name
		/// with extension until ClearCache.
		/// </summary>
		private static string GetLayoutInternal(string layoutName)
		{
			if (String.IsNullOrEmpty(layoutName))
				return "";

			lock (_storageMap)
			{
				if (_storageMap.ContainsKey(layoutName))
					return _storageMap[layoutName];

				string result = LoadLayout(layoutName);
				
				_storageMap[layoutName] = result;
				return result;
			}
		}

		private static Dictionary<string, string> _storageMap = new Dictionary<string, string>();

		private static string LoadLayout(string layoutName)
		{
			try
			{
				if (String.IsNullOrEmpty(layoutName))
					return "";

				// A file in the configured folder takes precedence over the embedded resource of
				// the same name.
				if (!String.IsNullOrEmpty(path) && Directory.Exists(path))
				{
					// если путь указан - то ищем файл в каталоге
					string filePath = Path.Combine(path, layoutName);
					if (File.Exists(filePath))
						return File.ReadAllText(filePath, Encoding.UTF8);
				}

				// ищем в ресурсах
				using (Stream stream = Assembly.GetAssembly(typeof(HTMLLayoutStorage)).GetManifestResourceStream(
					"Alnotor.CompactForms.HTMLLayouts." + layoutName))
				{
					if (stream == null)
						return "";

					if (stream.Length <= 0)
						return "";

					// A single Read is assumed to fill the buffer; a UTF-8 byte order mark is left
					// in the decoded string.
					byte[] data = new byte[stream.Length];
					stream.Read(data, 0, data.Length);
					return Encoding.UTF8.GetString(data);
				}
			}
			catch (Exception ex)
			{
				Log.Write("GetLayoutInternal", ex);
				return "";
			}
		}
		private static int GetFirstFileDataIndexWithoutBOM(byte[] data)
		{
			if (data.Length < 3)
				return 0;

			if (data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
				return 3;

			return 0; 
		}
	}
}
