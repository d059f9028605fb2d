using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Alnotor.Infrastructure;

namespace _1CBaseSelector
{
	/// <summary>
	/// Picks the intermediate configuration and the 1C platform to open it with, for the database given
	/// by /id (Welcome starts it from the database's OnlineConnection folder). Each subfolder of
	/// OnlineConnection is one configuration (Base): its name is the alias, its first *.epf the
	/// processing. The installed platforms are the 1cv8 folders of Program Files with a bin\1cv8.exe.
	/// The first version entry of a configuration is "Авто": the newest platform that fits its range.
	/// </summary>
	public partial class MainForm : Form
	{
		public MainForm()
		{
			this.InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			AppInstance instance = new AppsManager().FindById(Program.ArgumentsAppInstanceId);
			if (instance == null)
			{
				MessageBox.Show(string.Format("Не найдена база ZalvaVik с идентификатором '{0}'.", Program.ArgumentsAppInstanceId), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Close();
				return;
			}
			this.Text = string.Format("Подключение промежуточной конфигурации: {0}", instance.Name);
			List<OneCInstance> platforms = FindOneCInstances();
			foreach (Base item in LoadBases(Path.Combine(instance.Folder, "OnlineConnection"), platforms))
			{
				this.basesComboBox.Items.Add(item);
			}
			if (this.basesComboBox.Items.Count > 0)
			{
				this.basesComboBox.SelectedIndex = 0;
			}
		}

		internal static List<OneCInstance> FindOneCInstances()
		{
			List<OneCInstance> result = new List<OneCInstance>();
			foreach (Environment.SpecialFolder root in new[] { Environment.SpecialFolder.ProgramFiles, Environment.SpecialFolder.ProgramFilesX86 })
			{
				string dir = Path.Combine(Environment.GetFolderPath(root), "1cv8");
				if (!Directory.Exists(dir))
					continue;
				foreach (string versionDir in Directory.GetDirectories(dir))
				{
					Version version;
					string exe = Path.Combine(Path.Combine(versionDir, "bin"), "1cv8.exe");
					if (Version.TryParse(Path.GetFileName(versionDir), out version) && File.Exists(exe) && !result.Any(i => i.Version == version))
						result.Add(new OneCInstance() { Version = version, Path = exe });
				}
			}
			result.Sort((a, b) => b.Version.CompareTo(a.Version));
			return result;
		}

		internal static List<Base> LoadBases(string folder, List<OneCInstance> platforms)
		{
			List<Base> result = new List<Base>();
			if (!Directory.Exists(folder))
				return result;
			foreach (string dir in Directory.GetDirectories(folder))
			{
				string handling = Directory.GetFiles(dir, "*.epf").Select(Path.GetFileName).FirstOrDefault();
				if (handling == null)
					continue;
				Base item = new Base() { Alias = Path.GetFileName(dir), FolderName = dir, HandlingName = handling };
				ReadRange(item, Path.Combine(dir, "Base.xml"));
				Base auto = item.Copy();
				auto.AutoBase = true;
				auto.CompatibleOneCInstance = platforms.FirstOrDefault(p => Fits(item, p));
				auto.Version = auto.CompatibleOneCInstance == null ? null : auto.CompatibleOneCInstance.Version.ToString();
				item.Alternatives.Add(auto);
				foreach (OneCInstance p in platforms.Where(p => Fits(item, p)))
				{
					Base alternative = item.Copy();
					alternative.ShowVersionAsString = true;
					alternative.CompatibleOneCInstance = p;
					alternative.Version = p.Version.ToString();
					item.Alternatives.Add(alternative);
				}
				result.Add(item);
			}
			return result;
		}

		/// <summary>
		/// A configuration's Base.xml (<Base minVersion="8.2" maxVersion="8.3" description="..." />) gives the
		/// platform versions it runs on, each bound as precise as written ("8.3" takes every 8.3.x.x), and its
		/// description; without the file any platform fits.
		/// </summary>
		static void ReadRange(Base item, string file)
		{
			if (!File.Exists(file))
				return;
			System.Xml.Linq.XElement info = System.Xml.Linq.XElement.Load(file);
			item.Description = (string)info.Attribute("description");
			item.MinVersion = ParseBound((string)info.Attribute("minVersion"), 0);
			item.MaxVersion = ParseBound((string)info.Attribute("maxVersion"), int.MaxValue);
		}

		static Version ParseBound(string text, int missingPart)
		{
			if (string.IsNullOrEmpty(text))
				return null;
			List<string> parts = text.Split('.').ToList();
			while (parts.Count < 4)
				parts.Add(missingPart.ToString());
			return new Version(string.Join(".", parts));
		}

		static bool Fits(Base item, OneCInstance platform)
		{
			return (item.MinVersion == null || platform.Version >= item.MinVersion) && (item.MaxVersion == null || platform.Version <= item.MaxVersion);
		}

		private void basesComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.versionsComboBox.Items.Clear();
			Base item = this.basesComboBox.SelectedItem as Base;
			if (item == null)
				return;
			foreach (Base alternative in item.Alternatives)
			{
				this.versionsComboBox.Items.Add(alternative);
			}
			this.versionsComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Opens the chosen platform with the configuration's processing; without a platform it says so.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			Base item = this.versionsComboBox.SelectedItem as Base;
			if (item == null || item.CompatibleOneCInstance == null)
			{
				MessageBox.Show("Не найдена подходящая версия платформы «1С:Предприятие».", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			Process.Start(item.CompatibleOneCInstance.Path, string.Format("ENTERPRISE /Execute \"{0}\"", Path.Combine(item.FolderName, item.HandlingName)));
			this.Close();
		}
	}
}
