/*
 * Extension helpers that copy a sequence into a new List and collect file paths by walking a
 * directory tree depth-first, with the files of subdirectories listed before the files of the
 * directory that holds them.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Alnotor.Warehouse.Compact;
using System.Collections;
using Alnotor.Parsing;
using System.IO;

namespace Alnotor.Printing
{
	static class IEnumerableHelper
	{
		public static List<TSource> ToList<TSource>(this IEnumerable<TSource> source)
		{
			return new List<TSource>(source);
		}

		// private recursive call
		private static void GetAllFilesInDir(string path, string searchPattern, List<string> list)
		{
			// Recursion into every subfolder happens before this folder's own files are added; for
			// folder A holding a.txt and subfolder B holding b.txt the list becomes B\b.txt, then
			// A\a.txt.
			string[] dirs = Directory.GetDirectories(path);
			foreach (string d in dirs)
			{
				GetAllFilesInDir(d, searchPattern, list);
			}

			// searchPattern filters only file names; every subfolder is walked regardless of the
			// pattern.
			string[] files = Directory.GetFiles(path, searchPattern);
			foreach (string f in files)
			{
				list.Add(f);
			}
		}

		internal static string[] GetAllFilesInDir(string path, string searchPattern)
		{
			List<string> list = new List<string>();
			GetAllFilesInDir(path, searchPattern, list);

			return list.ToArray();
		}

		/// <summary>
		/// Files lying directly in path are skipped; in the A example only B\b.txt is returned.
		/// </summary>
		internal static string[] GetAllFilesInDirWithoutRoot(string path, string searchPattern)
		{
			List<string> list = new List<string>();
			string[] dirs = Directory.GetDirectories(path);
			foreach (string d in dirs)
			{
				GetAllFilesInDir(d, searchPattern, list);
			}

			return list.ToArray();
		}
	}
}
