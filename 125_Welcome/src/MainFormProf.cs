/*
 * Shows a welcome window of link labels that open documentation files, folders, web pages,
 * installers and a setup dialog. Local targets are resolved under BaseDirectory, which is the
 * current app instance's folder or the startup path when no instance is set. OpenPage starts
 * executables directly and passes anything else to explorer.exe. OnLoad hides the
 * intermediate-configuration step when its selector executable is absent. On the first activation,
 * a worker thread checks for a platform update and uses Invoke to show the result on the UI
 * thread.
 */
using Alnotor.Infrastructure;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Welcome
{
	public partial class MainFormProf : Form
	{
		private Label headerLabel;
		private LinkLabel driverDocLabel;
		private Panel panel1;
		private Panel panel2;
		private LinkLabel supportMailLabel;
		private Label label2;
		private LinkLabel techSupportLabel;
		private Label label3;
		private Label label4;
		private LinkLabel linkLabel8;
		private Label label6;
		private LinkLabel aboutAutoLabel;
		private PictureBox pictureBox1;
		private PictureBox pictureBox2;
		private LinkLabel rdpDocLink;
		private Label label7;
		private LinkLabel linkLabel1;
		private LinkLabel linkLabel2;
		private PictureBox pictureBox5;
		private PictureBox pictureBox7;
		private Label label9;
		private Label label10;
		private PictureBox pictureBox3;
		private PictureBox pictureBox8;
		private PictureBox pictureBox9;
		private PictureBox pictureBox10;
		/// <summary>
		/// Used in the email subject built from GetDriverVersion; docName is the PDF file name
		/// under the Documentation folder.
		/// </summary>
		private string productName = "Driver1C WiFi Prof";
		private string docName = "Драйвер Wi-Fi терминала сбора данных для «1СПредприятия» на основе ZalvaVik, ПРОФ.pdf";
		private Panel mainpanel;
		/// <summary>
		/// Set to false on the first activation so the update check runs only once per form,
		/// although Activated fires every time the window regains focus.
		/// </summary>
		private bool first = true;
		private Panel panel5;
        private Label labelthree;
        private Label labeltwo;
		private PictureBox pictureBox6;
		private LinkLabel linkLabel6;
		private PictureBox pictureBox4;
		private LinkLabel oneCfolderLabel;
		private Label label8;
		private Label label5;
		private LinkLabel linkSetup1C;
		private LinkLabel tsdinstallLabel;
		private Panel panelpromconf;
		private Label labelone;
		private Panel panel3;
		private Label label11;
		private LinkLabel linkLabel3;
		private PictureBox pictureBox11;
		private PictureBox pictureBox12;
		private LinkLabel linkLabel4;
		private PictureBox pictureBox13;
		private LinkLabel linkLabel5;
		private Label label12;

		public MainFormProf()
		{
			this.InitializeComponent();
			this.headerLabel.Text = "Драйвер терминала сбора данных для «1С:Предприятия», Wi-Fi ПРОФ версия";
		}
		
		/// <summary>
		/// When the selector executable is missing, the whole panel for that step is hidden and the
		/// two steps after it are renumbered 1 and 2, so the visible numbering has no gap.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			string script = Path.Combine(this.BaseDirectory, "OnlineConnection\\1CBaseSelector.exe");
			if (!File.Exists(script))
			{
				this.panelpromconf.Visible = false;
				this.labeltwo.Text = "1";
				this.labelthree.Text = "2";
			}
		}

		/// <summary>
		/// Program.Instance may be null; BaseDirectory falls back to the startup path in that case,
		/// and the handlers that dereference it directly rely on their try/catch.
		/// </summary>
		private AppInstance Instance
		{
			get
			{
				return Program.Instance;
			}
		}

		/// <summary>
		/// Prefers the instance whose id matches the command-line argument, and only then the
		/// instance registered for BaseDirectory. The collection is fetched again for the folder
		/// lookup. Any exception yields null, which callers must handle.
		/// </summary>
		private AppInstance SearchAppInstance()
		{
			AppInstance appInstance;
			try
			{
				AppsManager appsManager = new AppsManager();
				AppInstanceCollection appInstances = appsManager.GetAppInstances(true);
				if (!string.IsNullOrEmpty(Program.ArgumentsAppInstanceId))
				{
					AppInstance appInstance1 = appInstances.FindById(Program.ArgumentsAppInstanceId);
					if (appInstance1 != null)
					{
						appInstance = appInstance1;
						return appInstance;
					}
				}
				appInstance = appsManager.GetAppInstances(true).FindByFolder(this.BaseDirectory, true);
			}
			catch
			{
				return null;
			}
			return appInstance;
		}

		private string BaseDirectory
		{
			get
			{
				return (this.Instance == null ? Application.StartupPath : this.Instance.Folder);
			}
		}

		/// <summary>
		/// A path ending in "exe" runs with args. Anything else goes to explorer.exe, and args are
		/// ignored. The check is case-sensitive, so a name ending in "EXE" takes the explorer
		/// branch. Every launch error is swallowed silently.
		/// </summary>
		private void OpenPage(string url, string args = "")
		{
			try
			{
				ProcessStartInfo start = null;
				if (url.EndsWith("exe"))
				{
					start = new ProcessStartInfo(url, args);
				}
				else
				{
					// Quoting keeps paths with spaces as one argument. For example, C:\My
					// Docs\a.pdf becomes "C:\My Docs\a.pdf". The mailto string does not start with
					// http, so it is quoted too.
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

		private void techSupportLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.OpenPage("http://www.vendor.example/techsupport/", "");
		}

		private void supportMailLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Returns an empty string on failure, so the subject then ends in "v." with no number.
			string driverVersion = this.GetDriverVersion();
			string str = string.Format("mailto: support@vendor.example?subject=Вопрос по Wi-Fi ПРОФ драйверу для 1С v.{0}", driverVersion);
			this.OpenPage(str, "");
		}

		private string GetDriverVersion()
		{
			string str;
			try
			{
				// A null Instance throws here, and the catch turns that into an empty version as
				// well.
				AppDescription appDescription = this.Instance.GetAppDescription();
				str = (appDescription == null ? "" : appDescription.AppVersion.ToString());
			}
			catch
			{
				return "";
			}
			return str;
		}

		private void oneCfolderLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// This resolves against BaseDirectory, so it also works when Program.Instance is not
			// set.
			string str = Path.Combine(this.BaseDirectory, "Обработки для 1С");
			if (Directory.Exists(str))
			{
				this.OpenPage(str, "");
			}
		}

		private void driverDocLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The link does nothing when the PDF is missing. The same path is handed to
			// Setup1CForm in linkSetup1C_LinkClicked.
			string str = Path.Combine(this.BaseDirectory, string.Concat("Documentation\\", this.docName));
			if (File.Exists(str))
			{
				this.OpenPage(str, "");
			}
		}

		private void tsdinstallLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The result is false when the component cannot be run, and the user is told it is not
			// installed. The same pattern applies to the Windows client and the license manager
			// below.
			if (!PlatformComponents.RunClientInstaller(this.Instance))
			{
				MessageBox.Show("Установщик клиентского приложения на ТСД не установлен!", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void rdpDocLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string str = Path.Combine(this.BaseDirectory, "Documentation\\Модуль автоматической загрузки_выгрузки документов к драйверу Wi-Fi ПРОФ.pdf");
			if (File.Exists(str))
			{
				this.OpenPage(str, "");
			}
		}

		private void linkLabel6_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (!PlatformComponents.RunWinClient(this.Instance))
			{
				MessageBox.Show("Клиент ZalvaVik для ПК не установлен!", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (!PlatformComponents.RunLicenseManager(this.Instance))
			{
				MessageBox.Show("Менеджер лицензий не установлен!", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void linkLabel8_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string str = Path.Combine(this.BaseDirectory, "Documentation\\Операции на ТСД");
			if (Directory.Exists(str))
			{
				this.OpenPage(str, "");
			}
		}

		private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.OpenPage("http://www.vendor.example/license/driver.htm", "");
		}

		private void linkSetup1C_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The properties must be set before Initialize, which runs before the modal ShowDialog
			// call.
			Setup1CForm setup1CForm = new Setup1CForm()
			{
				DocPath = Path.Combine(this.BaseDirectory, string.Concat("Documentation\\", this.docName)),
				Instance = this.Instance
			};
			setup1CForm.Initialize();
			setup1CForm.ShowDialog();
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			if (this.first)
			{
				this.first = false;
				base.BringToFront();
				// This is a default foreground thread, so the process stays alive until the
				// network check returns.
				Thread thread = new Thread(new ThreadStart(this.CheckUpdate));
				thread.Start();
			}
		}

		private void CheckUpdate()
		{
			try
			{
				Version msiPlatformVersion = PlatformComponents.GetMsiPlatformVersion();
				// A null or empty result means no update, and a non-empty result is the new
				// version text shown to the user.
				string str = Alnotor.Infrastructure.CheckUpdate.IsUpdateAvailable("Platform", msiPlatformVersion);
				if (!string.IsNullOrEmpty(str))
				{
					// Invoke marshals the message box to the UI thread and blocks this worker
					// until the box is closed.
					this.Invoke(new ThreadStart(() =>
					{
						string str1 = string.Format("Обнаружена новая версия платформы: {0}\r\nЗайдите на сайт http://vendor.example, чтобы скачать.", str);
						MessageBox.Show(str1, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					}));
				}
			}
			catch
			{
			}
		}

		private void aboutAutoLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.OpenPage("http://www.vendor.example/sw/1c-drivers/ms-1c-wifi-driver-pro-auto.htm", "");
		}

		private void linkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Three guards run in order: settings must load, the mode must be InSameProcess, and
			// the selector must exist. Each failure shows a message and returns.
			AppInstanceSettings settings = null;
			try
			{
				// Also throws when Instance is null, which leads to the first message.
				settings = this.Instance.GetSettings();
			}
			catch
			{
                MessageBox.Show("Не удалось получить настройки базы ZalvaVik! Подключение промежуточной конфигурации невозможно!");
                return;
            }
            if (settings.Mode != AppInstanceMode.InSameProcess)
            {
                MessageBox.Show("База ZalvaVik работает без сервера! В таком режиме использование промежуточной конфигурации невозможно!");
                return;
            }
            string str = Path.Combine(this.BaseDirectory, "OnlineConnection\\1CBaseSelector.exe");
            if (File.Exists(str))
                this.OpenPage(str, "/id " + this.Instance.Id);
            else
                MessageBox.Show("Приложение для подключения промежуточной конфигурации отсутствует! " +
                    "Подключите промежуточную конфигурации вручную!");
		}

		private void linkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string str = Path.Combine(this.BaseDirectory, "Documentation\\Операции на ТСД\\Модуль коллективной работы.pdf");
			if (File.Exists(str))
			{
				this.OpenPage(str, "");
			}
		}

		private void linkLabel5_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.OpenPage("http://www.vendor.example/sw/1c-drivers/teamwork.htm", "");
		}
	}
}
