using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections.Generic;


namespace Alnotor.CompactForms {
	/// <summary>
	/// Storage for HTML layouts loaded from the embedded resources
	/// </summary>
	public class HTMLLayoutStorage {
		#region Public interface

		/// <summary>
		/// Initialize layout storage with information about path to the layouts
		/// </summary>
		/// <param name="layoutsPath">Path to the layouts</param>
		public static void Initialize(string layoutsPath) {
			// Changing the path drops every cached layout so that stale contents are never
			// returned. Passing the same path again keeps the cache.
			if(path != layoutsPath) {
				path = layoutsPath;
				ClearCache();
			}
		}
		/// <summary>
		/// Clear cache with layouts
		/// </summary>
		public static void ClearCache() {
			lock(_storageMap) {
				_storageMap.Clear();
			}
		}
		/// <summary>
		/// Get HTML-layout from the resources
		/// </summary>
		/// <param name="layout">Name of the HTML-layout without extension</param>
		/// <returns>Contents of the HTML-layout</returns>
		public static string GetLayout(string layout) {
			return GetLayoutInternal(layout + ".html");
		}
		/// <summary>
		/// Get XML-layout from the resources
		/// </summary>
		/// <param name="layout">Name of the XML-layout without extension</param>
		/// <returns>Contents of the XML-layout</returns>
		public static string GetXmlLayout(string layout) {
			return GetLayoutInternal(layout + ".xml");
		}
		/// <summary>
		/// Get CSS-file from the resources
		/// </summary>
		/// <param name="layout">Name of the CSS-file without extension</param>
		/// <returns>Contents of the CSS-file</returns>
		public static string GetLayoutCss(string layout) {
			return GetLayoutInternal(layout + ".css");
		}

		#endregion

		#region Private fields

		private static string path = "";
		private static Dictionary<string, string> _storageMap = new Dictionary<string,string>();

		#endregion

		#region Private methods

		/// <summary>
		/// Results are cached per full file name including extension, so "main.html" and "main.css"
		/// are separate entries. Empty results from failed loads are cached too and are retried
		/// only after ClearCache.
		/// </summary>
		private static string GetLayoutInternal(string layoutName) {
			if(string.IsNullOrEmpty(layoutName))
				return "";
			// Lookup and load happen under one lock, so two threads asking for the same layout
			// load it only once.
			lock(_storageMap) {
				if(_storageMap.ContainsKey(layoutName))
					return _storageMap[layoutName];
				string layout = LoadLayout(layoutName);
				_storageMap[layoutName] = layout;
				return layout;
			}
		}
		private static string LoadLayout(string layoutName) {
			try {
				if(string.IsNullOrEmpty(layoutName))
					return "";
				// загружаем из ресурсов:
				Assembly asm = typeof(HTMLLayoutStorage).Assembly;
				// Only the resource name is used here; the path given to Initialize does not take
				// part in the lookup.
				using(Stream s = asm.GetManifestResourceStream("Alnotor.HtmlRenderer.Compact.HTMLLayouts." + layoutName)) {
					if(s == null)
						return "";
					if(s.Length <= 0)
						return "";
					var data = new byte[s.Length];
					s.Read(data, 0, data.Length);

					// A UTF-8 byte order mark would otherwise be decoded as a leading U+FEFF
					// character in the returned text.
					int firstFileDataIndex = GetFirstFileDataIndexWithoutBOM(data);
					return Encoding.UTF8.GetString(data, firstFileDataIndex, data.Length - firstFileDataIndex);
				}
			} catch(Exception ex) {
				Alnotor.Log.Write("GetLayoutInternal", ex);
			}
			// Any failure is logged and yields an empty string, so callers never receive null.
			return "";
		}
		private static int GetFirstFileDataIndexWithoutBOM(byte[] data) {
			if(data.Length < 3) {
				return 0;
			}
			// Only the UTF-8 mark EF BB BF is stripped. For example, a 10-byte file starting with
			// it decodes bytes 3..9, which is 7 bytes.
			if(data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF) {
				return 3;
			}
			return 0;
		}

		#endregion
	}
}
