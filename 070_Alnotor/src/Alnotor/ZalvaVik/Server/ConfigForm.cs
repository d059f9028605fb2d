/*
 * A small Windows Forms tool that edits two config files and controls the installed Windows
 * service whose name is WarehouseService.DefaultServiceName. The service's own config file holds
 * the port, and the Web.config beside it holds the printing and logging settings. The constructor
 * loads both files into the controls and then reads the service status. Saving validates the port,
 * writes both files and restarts a running service, while the status buttons start, stop or
 * restart it. Each button handler disables the form during its one-minute waits, then re-enables
 * it and calls FillStatus in a finally block. The form hides into its tray icon when it is
 * minimized.
 */
using Special.Configuration;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Alnotor.ZalvaVik.Server
{
	public class ConfigForm : Form
	{
		/// <summary>
		/// Cached controller for the service, set by FillStatus on the first successful lookup and
		/// used by the start, stop and restart buttons. It stays null while no service of that name
		/// is installed, and FillStatus then disables the status group.
		/// </summary>
		private System.ServiceProcess.ServiceController whService = null;
		/// <summary>
		/// Both documents are loaded once in LoadConfig and kept, so SaveConfig writes into the
		/// same instances. The port lives in serviceConfig and the printing and logging flags in
		/// webConfig.
		/// </summary>
		ConfigurationFile serviceConfig;
		ConfigurationFile webConfig;
		private Label label1;
		private TextBox portBox;
		private CheckBox processMessagesBox;
		private Label label2;
		private TextBox printPathBox;
		private CheckBox directPrintBox;
		private Button button1;
		private GroupBox groupBox1;
		private GroupBox statusBox;
		private Button stopButton;
		private Label statusLabel;
		private Button startButton;
		private Label label3;
		private Button restartButton;
		private NotifyIcon notifyIcon1;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The order matters: InitializeComponent must create the controls before
		/// InitializeLocalization and LoadConfig write into them.
		/// </summary>
		public ConfigForm()
		{
			InitializeComponent();
			InitializeLocalization();
			LoadConfig();
			FillStatus();
		}

		/// <summary>
		/// Replaces the designer's window title and tray tooltip with these texts and loads the
		/// window icon through LocalizationResources.
		/// </summary>
		private void InitializeLocalization()
		{
			Text = "Конфигурация сервера 1С Драйвер ПРОФ";
			notifyIcon1.Text = "Сервер Драйвер 1С ПРОФ";

			this.Icon = LocalizationResources.GetIcon("iconAdmin.ico");
		}


		private void LoadConfig()
		{
			string path = Path.Combine(Application.StartupPath, "Alnotor.ZalvaVik.Server.exe.config");
			serviceConfig = new ConfigurationFile(path);

			string webPath = Path.Combine(Application.StartupPath, "Web.config");
			webConfig = new ConfigurationFile(webPath);

			// An empty setting falls back to port 9500, which is the same default the service
			// keeps when it finds no valid port.
			string val = serviceConfig.AppSettings["serverPort"];
			if (val == "") val = "9500";
			portBox.Text = val;

			// bool.TryParse sets boolVal to false when parsing fails. A missing or malformed value
			// therefore unchecks the box, and the first result never carries over into the second
			// parse.
			bool boolVal = false;
			bool.TryParse(webConfig.AppSettings["processMessages"], out boolVal);
			processMessagesBox.Checked = boolVal;

			bool.TryParse(webConfig.AppSettings["directPrint"], out boolVal);
			directPrintBox.Checked = boolVal;


			// настройки печати ---
			val = webConfig.AppSettings["printingServiceUrl"];
			// An empty value is replaced by a default printing-service address on localhost port
			// 9510.
			if (val == "") val = "http://localhost:9510/PrintingService.asmx";
			printPathBox.Text = val;
		}

		/// <summary>
		/// Returns false without changing either document when the port text is not an integer.
		/// Only after the port passes are the web settings copied in and both files saved, service
		/// file first.
		/// </summary>
		private bool SaveConfig()
		{
			int intVal = 0;
			// Int32.TryParse accepts surrounding spaces and a sign, and the value is written back
			// through ToString, so " +9600 " is stored as "9600". Text such as "abc" fails and
			// shows an error.
			bool intOk = Int32.TryParse(portBox.Text, out intVal);
			if (intOk)
			{
				serviceConfig.AppSettings["serverPort"] = intVal.ToString();
			}
			else
			{
				MessageBox.Show("Неверно задан порт сервера.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			webConfig.AppSettings["printingServiceUrl"] = printPathBox.Text;
			webConfig.AppSettings["directPrint"] = directPrintBox.Checked.ToString();
			webConfig.AppSettings["processMessages"] = processMessagesBox.Checked.ToString();

			serviceConfig.SaveDocument();
			webConfig.SaveDocument();
			return true;
		}

		/// <summary>
		/// Searches the installed services by name only until the service is found, then keeps that
		/// controller. Refresh is needed because a ServiceController caches Status. Running enables
		/// stop and restart; any other status, including pending ones, shows the stopped text and
		/// enables start.
		/// </summary>
		private void FillStatus()
		{
			if (whService == null)
			{
				System.ServiceProcess.ServiceController[] services = System.ServiceProcess.ServiceController.GetServices();
				foreach (System.ServiceProcess.ServiceController curS in services)
				{
					if (curS.ServiceName == WarehouseService.DefaultServiceName)
					{
						whService = curS;
						break;
					}
				}
			}

			if (whService == null)
			{
				statusBox.Enabled = false;
			}
			else
			{
				statusBox.Enabled = true;
				whService.Refresh();
				if (whService.Status == System.ServiceProcess.ServiceControllerStatus.Running)
				{
					statusLabel.Text = "Включен";
					startButton.Enabled = false;
					stopButton.Enabled = true;
					restartButton.Enabled = true;
				}
				else
				{
					statusLabel.Text = "Выключен";
					stopButton.Enabled = false;
					startButton.Enabled = true;
					restartButton.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Declining the prompt returns before the form is disabled. This handler enumerates a
		/// fresh controller instead of using the field. A stopped service stays stopped after
		/// saving, and a running one is stopped, waited on for up to one minute and then started.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			DialogResult dr = MessageBox.Show("Сохранение настроек потребует перезапуска сервера. Продолжить?",
				Text, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
			if (dr == DialogResult.No) return;

			try
			{
				// Disabling the form blocks further clicks while the synchronous waits below run
				// on the UI thread.
				Enabled = false;
				bool ok = this.SaveConfig();
				if (!ok)
				{
					MessageBox.Show("Не удалось сохранить настройки.",
						Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				System.ServiceProcess.ServiceController whService = null;
				System.ServiceProcess.ServiceController[] services = System.ServiceProcess.ServiceController.GetServices();
				foreach (System.ServiceProcess.ServiceController cur in services)
				{
					if (cur.ServiceName == WarehouseService.DefaultServiceName)
					{
						whService = cur;
						break;
					}
				}

				if (whService == null)
				{
					MessageBox.Show(WarehouseService.DefaultServiceName + " не найден.",
						Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// The controller comes straight from GetServices, so its Status is current without
				// a Refresh.
				if (whService.Status == System.ServiceProcess.ServiceControllerStatus.Stopped) return; // если сервис остановлен админом, то не трогаем его

				if (whService.Status == System.ServiceProcess.ServiceControllerStatus.Running)
				{
					try
					{
						whService.Stop();
						whService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
					}
					catch (Exception ex)
					{
						MessageBox.Show("Не удалось остановить сервер. " + ex.Message,
							Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}

				// Reached for Running and for pending states, even when the stop above failed.
				// Errors from Start or WaitForStatus, including the one-minute timeout, are caught
				// and shown.
				try
				{
					whService.Start();
					whService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, new TimeSpan(0, 1, 0));
				}
				catch (Exception ex)
				{
					MessageBox.Show("Не удалось запустить сервер. " + ex.Message,
						Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			finally
			{
				// The finally block also runs after the early returns above, so the form is
				// re-enabled and the status redrawn on every path.
				Enabled = true;
				FillStatus();
			}
		}

		/// <summary>
		/// Acts only when the service is Running after Refresh; in any other state the handler just
		/// redraws the status.
		/// </summary>
		private void stopButton_Click(object sender, EventArgs e)
		{
			try
			{
				Enabled = false;
				if (whService == null) return;
				whService.Refresh();
				if (whService.Status == System.ServiceProcess.ServiceControllerStatus.Running)
				{
					try
					{
						whService.Stop();
						whService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
					}
					catch (Exception ex)
					{
						MessageBox.Show("Не удалось остановить сервер. " + ex.Message,
							Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			finally
			{
				Enabled = true;
				FillStatus();
			}
		}

		/// <summary>
		/// Mirrors the stop handler: it starts the service only when it is Stopped and waits up to
		/// one minute for Running.
		/// </summary>
		private void startButton_Click(object sender, EventArgs e)
		{
			try
			{
				Enabled = false;
				if (whService == null) return;
				whService.Refresh();
				if (whService.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
				{
					try
					{
						whService.Start();
						whService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, new TimeSpan(0, 1, 0));
					}
					catch (Exception ex)
					{
						MessageBox.Show("Не удалось запустить сервер. " + ex.Message,
							Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			finally
			{
				Enabled = true;
				FillStatus();
			}
		}

		/// <summary>
		/// Stops a running service first, then always attempts a start. A failed stop is reported,
		/// and the start still runs.
		/// </summary>
		private void restartButton_Click(object sender, EventArgs e)
		{
			try
			{
				Enabled = false;
				whService.Refresh();
				if (whService.Status == System.ServiceProcess.ServiceControllerStatus.Running)
				{
					try
					{
						whService.Stop();
						whService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
					}
					catch (Exception ex)
					{
						MessageBox.Show("Не удалось остановить сервер. " + ex.Message,
							Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				try
				{
					whService.Start();
					whService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, new TimeSpan(0, 1, 0));
				}
				catch (Exception ex)
				{
					MessageBox.Show("Не удалось запустить сервер. " + ex.Message,
						Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			finally
			{
				Enabled = true;
				FillStatus();
			}
		}

		/// <summary>
		/// A tray click toggles the window: a hidden form is shown, restored from minimized and
		/// brought to the front, and a visible one is hidden.
		/// </summary>
		private void notifyIcon1_Click(object sender, EventArgs e)
		{
			if (!Visible)
			{
				Visible = true;
				this.WindowState = FormWindowState.Normal;
				this.Activate();
			}
			else
				Visible = false;
		}

		/// <summary>
		/// Losing focus while minimized hides the form so that only the tray icon remains;
		/// notifyIcon1_Click brings it back.
		/// </summary>
		protected override void OnDeactivate(EventArgs e)
		{
			if (this.WindowState == FormWindowState.Minimized)
			{
				base.OnDeactivate(e);
				this.Visible = false;
			}
		}

		/// <summary>
		/// Every activation redraws the status, so changes made elsewhere, such as from the command
		/// line, show up.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			FillStatus();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
			this.label1 = new System.Windows.Forms.Label();
			this.portBox = new System.Windows.Forms.TextBox();
			this.processMessagesBox = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.printPathBox = new System.Windows.Forms.TextBox();
			this.directPrintBox = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.statusBox = new System.Windows.Forms.GroupBox();
			this.restartButton = new System.Windows.Forms.Button();
			this.stopButton = new System.Windows.Forms.Button();
			this.statusLabel = new System.Windows.Forms.Label();
			this.startButton = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.groupBox1.SuspendLayout();
			this.statusBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Порт сервера:";
			// 
			// portBox
			// 
			this.portBox.Location = new System.Drawing.Point(92, 13);
			this.portBox.Name = "portBox";
			this.portBox.Size = new System.Drawing.Size(100, 20);
			this.portBox.TabIndex = 1;
			this.portBox.Text = "8000";
			this.portBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// processMessagesBox
			// 
			this.processMessagesBox.Location = new System.Drawing.Point(5, 39);
			this.processMessagesBox.Name = "processMessagesBox";
			this.processMessagesBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.processMessagesBox.Size = new System.Drawing.Size(187, 24);
			this.processMessagesBox.TabIndex = 2;
			this.processMessagesBox.Text = "Вести лог вызовов";
			this.processMessagesBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.processMessagesBox.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 66);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(124, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Путь к сервису печати:";
			// 
			// printPathBox
			// 
			this.printPathBox.Location = new System.Drawing.Point(9, 82);
			this.printPathBox.Name = "printPathBox";
			this.printPathBox.Size = new System.Drawing.Size(382, 20);
			this.printPathBox.TabIndex = 4;
			// 
			// directPrintBox
			// 
			this.directPrintBox.Location = new System.Drawing.Point(9, 108);
			this.directPrintBox.Name = "directPrintBox";
			this.directPrintBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.directPrintBox.Size = new System.Drawing.Size(187, 24);
			this.directPrintBox.TabIndex = 5;
			this.directPrintBox.Text = "Прямая печать";
			this.directPrintBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.directPrintBox.UseVisualStyleBackColor = true;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(317, 136);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(74, 23);
			this.button1.TabIndex = 6;
			this.button1.Text = "Сохранить";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Controls.Add(this.portBox);
			this.groupBox1.Controls.Add(this.directPrintBox);
			this.groupBox1.Controls.Add(this.processMessagesBox);
			this.groupBox1.Controls.Add(this.printPathBox);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(8, 67);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(397, 165);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Настройки";
			// 
			// statusBox
			// 
			this.statusBox.Controls.Add(this.restartButton);
			this.statusBox.Controls.Add(this.stopButton);
			this.statusBox.Controls.Add(this.statusLabel);
			this.statusBox.Controls.Add(this.startButton);
			this.statusBox.Controls.Add(this.label3);
			this.statusBox.Location = new System.Drawing.Point(8, 12);
			this.statusBox.Name = "statusBox";
			this.statusBox.Size = new System.Drawing.Size(397, 49);
			this.statusBox.TabIndex = 8;
			this.statusBox.TabStop = false;
			this.statusBox.Text = "Состояние";
			// 
			// restartButton
			// 
			this.restartButton.Location = new System.Drawing.Point(152, 15);
			this.restartButton.Name = "restartButton";
			this.restartButton.Size = new System.Drawing.Size(77, 23);
			this.restartButton.TabIndex = 4;
			this.restartButton.Text = "Перезапуск";
			this.restartButton.UseVisualStyleBackColor = true;
			this.restartButton.Click += new System.EventHandler(this.restartButton_Click);
			// 
			// stopButton
			// 
			this.stopButton.Location = new System.Drawing.Point(235, 15);
			this.stopButton.Name = "stopButton";
			this.stopButton.Size = new System.Drawing.Size(75, 23);
			this.stopButton.TabIndex = 3;
			this.stopButton.Text = "Остановить";
			this.stopButton.UseVisualStyleBackColor = true;
			this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
			// 
			// statusLabel
			// 
			this.statusLabel.AutoSize = true;
			this.statusLabel.Location = new System.Drawing.Point(79, 20);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(59, 13);
			this.statusLabel.TabIndex = 2;
			this.statusLabel.Text = "Выключен";
			// 
			// startButton
			// 
			this.startButton.Location = new System.Drawing.Point(316, 15);
			this.startButton.Name = "startButton";
			this.startButton.Size = new System.Drawing.Size(75, 23);
			this.startButton.TabIndex = 1;
			this.startButton.Text = "Запустить";
			this.startButton.UseVisualStyleBackColor = true;
			this.startButton.Click += new System.EventHandler(this.startButton_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(9, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "Состояние:";
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "Сервер ZalvaVik";
			this.notifyIcon1.Visible = true;
			this.notifyIcon1.Click += new System.EventHandler(this.notifyIcon1_Click);
			// 
			// ConfigForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(417, 246);
			this.Controls.Add(this.statusBox);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "ConfigForm";
			this.Text = "Конфигурация сервера ZalvaVik 2008";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.statusBox.ResumeLayout(false);
			this.statusBox.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

	}
}
