using Alnotor.Infrastructure;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Welcome
{
	/// <summary>
	/// Start page of the "1С Драйвер ТСД" and "1С Драйвер ТСД Wi-Fi" databases (the Wi-Fi ПРОФ one has
	/// MainFormProf): the driver's documentation, its processings for 1C, the 1C setup step, the licence
	/// manager and technical support, as on MainFormProf.
	/// </summary>
	public partial class MainForm : Form
	{
		private string docName = "Драйвер терминала сбора данных для «1СПредприятия» на основе ZalvaVik.pdf";

		public MainForm()
		{
			this.InitializeComponent();
			string appName = this.Instance.AppId == Apps.Driver1CWiFi.Id ? Apps.Driver1CWiFi.Name : Apps.Driver1C.Name;
			this.headerLabel.Text = string.Format("{0}: {1}", appName, this.Instance.Name);
		}

		private AppInstance Instance
		{
			get { return Program.Instance; }
		}

		private string BaseDirectory
		{
			get { return Program.BaseDirectory; }
		}

		/// <summary>
		/// As MainFormProf.OpenPage: exe paths start directly, everything else goes to explorer.exe;
		/// start failures are ignored.
		/// </summary>
		private void OpenPage(string url, string args = "")
		{
			try
			{
				ProcessStartInfo start;
				if (url.EndsWith("exe"))
				{
					start = new ProcessStartInfo(url, args);
				}
				else
				{
					if (!url.StartsWith("http"))
					{
						url = string.Concat("\"", url, "\"");
					}
					start = new ProcessStartInfo("explorer.exe", url);
				}
				Process.Start(start);
			}
			catch
			{
			}
		}

		private void driverDocLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string str = Path.Combine(this.BaseDirectory, string.Concat("Documentation\\", this.docName));
			if (File.Exists(str))
			{
				this.OpenPage(str);
			}
		}

		private void oneCfolderLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string str = Path.Combine(this.Instance.Folder, "Обработки для 1С");
			if (Directory.Exists(str))
			{
				this.OpenPage(str);
			}
		}

		private void linkSetup1C_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Setup1CForm setup1CForm = new Setup1CForm()
			{
				DocPath = Path.Combine(this.BaseDirectory, string.Concat("Documentation\\", this.docName)),
				Instance = this.Instance
			};
			setup1CForm.Initialize();
			setup1CForm.ShowDialog();
		}

		private void licenseManagerLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (!PlatformComponents.RunLicenseManager(this.Instance))
			{
				MessageBox.Show("Менеджер лицензий не установлен!", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void techSupportLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.OpenPage("http://www.vendor.example/techsupport/");
		}
	}
}
