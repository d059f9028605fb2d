/*
 * Gives a target folder a Web.config by copying the first one found among candidate folders, and
 * finds the folder above the executing assembly's directory.
 */
using System;
using System.IO;
using System.Reflection;

namespace Alnotor.Infrastructure
{
	public class WebConfigInitializer
	{
		/// <summary>
		/// Returns at once if the target already has the file, so an existing configuration is
		/// never replaced. Folders are searched in array order and only the first match is copied.
		/// If no folder has the file, the target stays without one, and any File.Copy error
		/// propagates.
		/// </summary>
		public static void Initialize(string targetFolder, string[] folders, string webConfigName = "Web.config")
		{
			string webConfigInTargetFolder = Path.Combine(targetFolder, webConfigName);
			if (File.Exists(webConfigInTargetFolder))
				return;

			foreach (string folder in folders)
			{
				string webConfigRaw = Path.Combine(folder, webConfigName);
				if (File.Exists(webConfigRaw))
				{
					File.Copy(webConfigRaw, webConfigInTargetFolder);
					break;
				}
			}
		}


		/// <summary>
		/// Takes the directory that holds the executing assembly's CodeBase and returns its parent,
		/// so C:\site\bin\x.dll gives C:\site. Throws when that directory is a drive root with no
		/// parent.
		/// </summary>
		public static string GetAssemblyWebConfigFile()
		{
            DirectoryInfo dir = Directory.GetParent(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath));
            if (dir == null)
                throw new Exception(MultiLang.TR.Translate("Wrong directory structure."));          
            return dir.FullName;
        }
	}
}
