/*
 * Provides a window that edits the serverPort value in a config file beside the executable and
 * controls the Windows service named by PrintService.DefaultServiceName. The constructor builds
 * the controls, loads the port and shows the service state. FillStatus runs again after every
 * button action and on every activation, so the buttons follow the live status. The Start, Stop
 * and Restart handlers use the controller cached in whService, while the Save handler looks the
 * service up again itself. Minimizing the window and clicking the tray icon hide and show it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ServiceProcess;
using System.IO;

using Special.Configuration;

namespace Alnotor.Warehouse.Server
{
	/// <summary>
	/// Конфигуратор сервера печати
	/// </summary>
	public class ConfigForm : System.Windows.Forms.Form
	{
		ConfigurationFile serviceConfig;
		
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox portBox;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox statusBox;
		private System.Windows.Forms.Button stopButton;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.Button startButton;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button restartButton;
		private System.Windows.Forms.NotifyIcon notifyIcon;

		/// <summary>
		/// Stays null until FillStatus finds a service with the matching name; while it is null,
		/// each FillStatus call repeats the search.
		/// </summary>
		ServiceController whService = null;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Конструктор формы.
		/// </summary>
		public ConfigForm()
		{
			// Order matters: the controls must exist before localization sets their texts, and
			// portBox must exist before LoadConfig fills it.
			InitializeComponent();
			InitializeLocalization();
			LoadConfig();
			FillStatus();
		}

		private void InitializeLocalization()
		{
			this.Text = "Конфигурация печати 1С Драйвер ПРОФ";
			notifyIcon.Text = "Печать Драйвер 1С ПРОФ";
			Icon = LocalizationResources.GetIcon("iconAdmin.ico");
		}

		private void LoadConfig()
		{
			string configFilename = System.IO.Path.Combine(Application.StartupPath, "Alnotor.PrintServer.exe.config");
			serviceConfig = new ConfigurationFile(configFilename);

			string v = serviceConfig.AppSettings["serverPort"];
			// An empty setting falls back to 9510, the same default the service uses in OnStart;
			// either way this replaces the designer's initial "8010".
			if(v == "") v = "9510";
			portBox.Text = v;
		}

		private bool SaveConfig()
		{
			int val = 0;
			// Only parseability is checked; int.TryParse with default styles accepts surrounding
			// spaces, so " 9510 " is saved as "9510", and a saved 0 makes the service use 9510.
			if(int.TryParse(portBox.Text, out val))
			{
				serviceConfig.AppSettings["serverPort"] = val.ToString();
			}
			else
			{
				MessageBox.Show("Неверно задан порт сервера.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			serviceConfig.SaveDocument();
			return true;
		}


		// Private
		private void FillStatus()
		{
			if(whService == null)
			{
				ServiceController[] servhandles = ServiceController.GetServices();
				foreach(ServiceController sc in servhandles)
				{
					if(sc.ServiceName == PrintService.DefaultServiceName)
					{
						whService = sc;
						break;
					}
				}
			}
			
			if(whService == null)
			{
				// With no service the whole state group is disabled, so none of its buttons can
				// act on a null controller.
				statusBox.Enabled = false;
				return;
			}

			statusBox.Enabled = true;
			whService.Refresh();

			// Only Running counts as on; any other state, such as StartPending, shows as off with
			// just the start button enabled.
			if(whService.Status == System.ServiceProcess.ServiceControllerStatus.Running)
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


		// Private
		private void button1_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show("Сохранение настроек потребует перезапуска сервера. Продолжить?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No) 
				return;

			try
			{
				// Disabling the form blocks clicks during the blocking waits below; the finally
				// block re-enables it and refreshes the status on every exit, including the early
				// returns.
				Enabled = false;

				if(!SaveConfig())
				{
					MessageBox.Show("Не удалось сохранить настройки.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				ServiceController whService = null;
				ServiceController[] servhandles = ServiceController.GetServices();
				foreach(ServiceController sc in servhandles)
				{
					if(sc.ServiceName == PrintService.DefaultServiceName)
					{
						whService = sc;
						break;
					}
				}

				if(whService == null)
				{
					MessageBox.Show("Сервер печати 1С Драйвер ПРОФ не найден.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					// A stopped service is left stopped; the handler returns without starting it.
					if(whService.Status == ServiceControllerStatus.Stopped)
						return;

					// A running service is stopped first, waiting up to one minute; if the stop
					// fails it is reported, but the start below is still attempted.
					if(whService.Status == ServiceControllerStatus.Running)
					{
						try
						{
							whService.Stop();
							whService.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
						}
						catch(Exception ex)
						{
							MessageBox.Show("Не удалось остановить сервер. " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}

					try
					{
						whService.Start();
						// The start wait is ten seconds; a slower start raises a timeout that is
						// reported as a start failure.
						whService.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 10));
					}
					catch(Exception ex)
					{
						MessageBox.Show("Не удалось запустить сервер. " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			finally
			{
				Enabled = true;
				FillStatus();
			}
		}

		private void stopButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				Enabled = false;
				if(whService == null)
					return;

				whService.Refresh();
				if(whService.Status == ServiceControllerStatus.Running)
				{
					try
					{
						whService.Stop();
						whService.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
					}
					catch(Exception ex)
					{
						MessageBox.Show("Не удалось остановить сервер. " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
		/// Acts only when the service is Stopped, waiting up to a minute for Running; a service in
		/// a pending state is left alone.
		/// </summary>
		private void startButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				Enabled = false;
				if(whService == null)
					return;

				whService.Refresh();
				if(whService.Status == ServiceControllerStatus.Stopped)
				{
					try
					{
						whService.Start();
						whService.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 1, 0));
					}
					catch(Exception ex)
					{
						MessageBox.Show("Не удалось запустить сервер. " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
		/// Can only be clicked through statusBox, which FillStatus enables only after whService has
		/// been found; Start is called whatever the stop step did.
		/// </summary>
		private void restartButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				Enabled = false;
				whService.Refresh();
				if(whService.Status == ServiceControllerStatus.Running)
				{
					try
					{
						whService.Stop();
						whService.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
					}
					catch(Exception ex)
					{
						MessageBox.Show("Не удалось остановить сервер. " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}

				try
				{
					whService.Start();
					whService.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 10));
				}
				catch(Exception ex)
				{
					MessageBox.Show("Не удалось запустить сервер. " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			finally
			{
				Enabled = true;
				FillStatus();
			}
		}

		private void notifyIcon_Click(object sender, System.EventArgs e)
		{
			if(Visible == false)
			{
				Visible = true;
				WindowState = FormWindowState.Normal;
				Activate();
			}
			else
				Visible = false;
		}

		/// <summary>
		/// Losing activation while minimized hides the window so that it lives only in the tray.
		/// </summary>
		protected override void OnDeactivate(System.EventArgs e)
		{
			if(WindowState == FormWindowState.Minimized)
			{
				base.OnDeactivate(e);
				Visible = false;
			}
		}

		protected override void OnActivated(System.EventArgs e)
		{
			base.OnActivated(e);
			FillStatus();
		}

		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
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
		/// The texts and icons set here are later overwritten by InitializeLocalization.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
			this.label1 = new System.Windows.Forms.Label();
			this.portBox = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.statusBox = new System.Windows.Forms.GroupBox();
			this.restartButton = new System.Windows.Forms.Button();
			this.stopButton = new System.Windows.Forms.Button();
			this.statusLabel = new System.Windows.Forms.Label();
			this.startButton = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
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
			this.portBox.Text = "8010";
			this.portBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(317, 13);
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
			this.groupBox1.Location = new System.Drawing.Point(8, 67);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(397, 47);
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
			// notifyIcon
			// 
			this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
			this.notifyIcon.Text = "Печать ZalvaVik";
			this.notifyIcon.Visible = true;
			this.notifyIcon.Click += new System.EventHandler(this.notifyIcon_Click);
			// 
			// ConfigForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(417, 126);
			this.Controls.Add(this.statusBox);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "ConfigForm";
			this.Text = "Конфигурация печати ZalvaVik 2008";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.statusBox.ResumeLayout(false);
			this.statusBox.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
