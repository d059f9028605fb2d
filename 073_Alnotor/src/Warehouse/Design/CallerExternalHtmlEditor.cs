/*
 * Lets the user edit an HTML fragment in an external editor whose path comes from the Windows
 * uninstall registry entries. OpenNotePadPlus builds a page from a header, commented-out link tags
 * for the stylesheets in a folder, and the fragment as body. It writes the page and copies those
 * stylesheets into a fresh temp folder, then starts the editor and waits for it on a background
 * thread. When the editor exits, it extracts the body content, deletes the folder and passes the
 * new text to the callback, or null if nothing changed or a step failed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Alnotor.Warehouse.Design
{
	internal class CallerExternalHtmlEditor
	{
		/// <summary>
		/// The page is built in this order: top, stylesheet links, middle, fragment, bottom.
		/// </summary>
		private static string topHtml = MultiLang.TR.Translate("BLJQiA-2147", @"<!DOCTYPE html>
<html><head>
  <meta content=""text/html; charset=utf8"">
<!--Choose the one you need.css and remove the comment-->");
		private static string midlHtml =
			MultiLang.TR.Translate("BLJQiQ-2148", @"<title>Editing HTML</title>
</head>
<body>");

		private static string bottomHtml =
@"</body>                          
</html>";

		/// <summary>
		/// Compares name with each subkey name by exact, case-sensitive equality and returns the
		/// first non-null resultKey value as text. A failure on one subkey is swallowed and the
		/// scan goes on; with no match the result is empty.
		/// </summary>
		public static string FindByDisplayName(Microsoft.Win32.RegistryKey parentKey, string key, string name, string resultKey)
		{
			string[] nameList = parentKey.GetSubKeyNames();
			for (int i = 0; i < nameList.Length; i++)
			{
				try
				{
					if (nameList[i] == name)
					{
						var s = parentKey.OpenSubKey(nameList[i]);

						var x = s.GetValue(resultKey);
						if (x != null)
						{
							return x.ToString();
						}
					}
				}
				catch
				{ }
			}
			return string.Empty;
		}

		/// <summary>
		/// Searches the native Uninstall key first, then its WOW6432Node copy, and returns empty if
		/// neither gives the value.
		/// </summary>
		public static string GetExecuteFileName(string ExeName, string key, string resultKey)
		{
			Microsoft.Win32.RegistryKey parentKey;
			parentKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall");
			var fileExe = FindByDisplayName(parentKey, key, ExeName, resultKey);
			if (!string.IsNullOrEmpty(fileExe))
			{
				return fileExe;
			}
			parentKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall");
			if (parentKey == null)
				return string.Empty;
			return FindByDisplayName(parentKey, key, ExeName, resultKey);
		}

		/// <summary>
		/// Captures the text after the opening body tag up to the first "&lt;/bo" in any case, then
		/// trims it. For example "&lt;body&gt;&lt;p&gt;x&lt;/p&gt;&lt;/body&gt;" gives
		/// "&lt;p&gt;x&lt;/p&gt;"; with no body tag the result is empty.
		/// </summary>
		private static string getBodyHtml(string str)
		{
			System.Text.RegularExpressions.RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Multiline;
			string value = @"<body.*?>(?<Content>([^<]|<[^/]|</[^b]|</b[^o])*)";
			Regex reg = new Regex(value, options);
			Match m = reg.Match(str);
			if (m.Success)
			{
				System.Text.RegularExpressions.Group group = m.Groups["Content"];
				string href = group.Value;
				return href.Trim();
			}
			return "";
		}

		/// <summary>
		/// Returns one commented-out link line per .css file, for the user to enable one. It
		/// returns empty when the folder is empty or missing.
		/// </summary>
		static string GetCSS(string folder)
		{
			const string unaffected = " < !--link href = \"./{0}\" rel=\"stylesheet\" type=\"text/css\"-->";
			StringBuilder sb = new StringBuilder();
			if (string.IsNullOrEmpty(folder))
				return "";
			if (!Directory.Exists(folder))
				return "";
			DirectoryInfo dirInfo = new DirectoryInfo(folder);
			FileInfo[] files = dirInfo.GetFiles("*.css");
			try
			{
				foreach (var file in files)
				{
					sb.AppendFormat(unaffected, file.Name);
					sb.AppendLine();
				}
			}
			catch (Exception)
			{
				//do nothing
			}
			return sb.ToString();
		}

		/// <summary>
		/// Puts the stylesheets next to the edited page so relative links resolve. The first failed
		/// copy quietly stops the rest.
		/// </summary>
		static void copyCSS(string folder, string currentFolder)
		{
			if (string.IsNullOrEmpty(folder))
				return;
			if (!Directory.Exists(folder))
				return;
			DirectoryInfo dirInfo = new DirectoryInfo(folder);
			FileInfo[] files = dirInfo.GetFiles("*.css");
			try
			{
				foreach (var file in files)
				{
					File.Copy(file.FullName, Path.Combine(currentFolder, file.Name));
				}
			}
			catch (Exception)
			{
				return;
			}
		}

		/// <summary>
		/// Returns false at once when neither uninstall entry yields a DisplayIcon path, and true
		/// as soon as the worker starts; the edited text arrives only through action.
		/// </summary>
		public static bool OpenNotePadPlus(string htmlText, string folder, Action<string> action)
		{
			string resultLocation = null;
			string[] HtmlEditors = { "Notepad++", "Notepad++ Team" };
			foreach (var HtmlEditor in HtmlEditors)
			{
				var extEditorLocation = GetExecuteFileName(HtmlEditor, "Publisher", "DisplayIcon");
				if (!string.IsNullOrEmpty(extEditorLocation))
				{
					resultLocation = extEditorLocation;
					break;
				}
			}
			if (string.IsNullOrEmpty(resultLocation))
				return false;

			Thread t = new Thread(() =>
			{
				string resultHtml = null;
				StringBuilder sb = new StringBuilder(topHtml);
				sb.Append(GetCSS(folder));
				sb.Append(midlHtml);
				sb.AppendLine(htmlText);
				sb.Append(bottomHtml);
				// A GUID-named folder keeps concurrent edits apart and lets the whole folder be
				// deleted afterwards.
				string filePath = System.IO.Path.GetTempPath() + System.Guid.NewGuid().ToString();
				Directory.CreateDirectory(filePath);
				string f = Path.Combine(filePath, "EditHtml.html");
				try
				{
					File.WriteAllText(f, sb.ToString(), Encoding.UTF8);
					copyCSS(folder, filePath);
					Process p = System.Diagnostics.Process.Start(resultLocation, "-multiInst \"" + f + "\"");
					p.WaitForExit();
					string str = File.ReadAllText(f, Encoding.UTF8);
					str = getBodyHtml(str);
					// The comparison is against the untrimmed original, so a fragment with
					// trailing spaces counts as changed even if untouched.
					if (str != htmlText)
					{
						resultHtml = str;
					}
				}
				catch (Exception)
				{ }

				try
				{
					Directory.Delete(filePath, true);
				}
				catch (Exception)
				{ }
				// Runs on the worker thread in every case, failures included, with null meaning no
				// change.
				action.Invoke(resultHtml);
			});
			t.Start();
			return true;
		}
	}
}
