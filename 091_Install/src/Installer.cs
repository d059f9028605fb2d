/*
 * Copies three startup folders inside the directory passed as the "targ" install parameter into
 * working folders, after the base install step. Install calls the recursive CopyDir once per
 * folder pair. A missing or empty parameter, or a missing source folder, ends the copy quietly,
 * and exceptions from copying are swallowed.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Configuration.Install;

namespace Install {
	[RunInstaller(true)]
	public class Installer : System.Configuration.Install.Installer {
		public Installer() {
    }

		public override void Install(IDictionary stateSaver)
		{
			base.Install(stateSaver);
			try
			{
				if (Context.Parameters.ContainsKey("targ")==false)
					return;
				var targ = Context.Parameters["targ"];
				if (targ == null || targ == "")
					return;
				//копируем папку templates
				CopyDir(System.IO.Path.Combine(targ, "StartupTemplates"), System.IO.Path.Combine(targ, "Templates"));
				//копируем папку "На терминал"
				CopyDir(System.IO.Path.Combine(targ, "StartupToPDA"), System.IO.Path.Combine(targ, "На терминал"));
				//копируем папку "Конфигурации"
				CopyDir(System.IO.Path.Combine(targ, "StartupConfigs"), System.IO.Path.Combine(targ, "Конфигурации"));
			}
			catch {
			}
		}

		private void CopyDir(string pathFrom,string pathTo)
		{
			System.IO.DirectoryInfo dinfo=new System.IO.DirectoryInfo(pathFrom);
			if(dinfo.Exists==false)
				return;
			if(System.IO.Directory.Exists(pathTo)==false)
				System.IO.Directory.CreateDirectory(pathTo);
			foreach(System.IO.FileInfo fi in dinfo.GetFiles())
			{
				try{
				string fname=System.IO.Path.Combine(pathTo,fi.Name);
				// Passing true overwrites same-named files, so a repeat install refreshes them; a
				// file that fails is skipped and the rest still copy.
				fi.CopyTo(fname,true);
				}catch{}
			}
			
			// Each subfolder recurses into the same name under pathTo, mirroring the whole tree.
			foreach(System.IO.DirectoryInfo di in dinfo.GetDirectories())
			{
				try{
				string subDir= System.IO.Path.Combine(pathTo,di.Name);
				CopyDir(di.FullName,subDir);
				}catch{}
			}
		}
	} // class Installer
} // namespace
