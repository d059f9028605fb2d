/*
 * Registers the print service under PrintService.DefaultServiceName to run as LocalSystem with
 * automatic start. After the base install it looks the service up by that name and starts it,
 * stopping it first if it is running. Problems are shown in message boxes rather than failing the
 * install. Before uninstall it tries to stop the service, ignoring any error, and then lets
 * removal continue. Unhandled exceptions go to the same installerrors.txt log that the service
 * uses.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.ComponentModel;
using System.ServiceProcess;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Server
{
	/// <summary>
	/// ProjectInstaller.
	/// </summary>
	[RunInstaller(true)]
	public class ProjectInstaller : Installer
	{
        /// <summary>
        /// Необходимая переменная конструктора.
		/// Necessary designer variable.
        /// </summary>
        private ServiceProcessInstaller serviceProcessInstaller;
        /// <summary>
        /// Set up in InitializeComponent with the shared service name, so the later lookups by name
        /// find the service this installer registers.
        /// </summary>
        private ServiceInstaller serviceInstaller;

        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// ProjectInstaller.
		/// </summary>
        public ProjectInstaller()
        {
			// Hooks the shared handler so that failures in the installer process are logged in the
			// same file as the service's own.
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(PrintService.CurrentDomain_UnhandledException);
            // Этот вызов обязан быть у конструктора установщика.
			// This call is required for the installer designer.
            InitializeComponent();
        }

		/// <summary>
		/// Install.
		/// </summary>
		public override void Install(IDictionary stateSaver)
		{
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(PrintService.CurrentDomain_UnhandledException);
			// We don't care about the install result, after we'll query the installed collection.
			bool returnValue = false;
			try
			{
				// Errors from the base install are swallowed; the lookup below then decides what
				// happens, and an error shows only if no service with the name exists.
				base.Install(stateSaver);
			}
			catch
			{
			}
			// returnValue is never set to true, so this block runs after every install attempt.
			if(!returnValue)
			{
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
                    MessageBox.Show("Сервис печати не найден.", "Инсталляция сервиса печати", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // A running service is stopped first, waiting up to one minute; exceptions
                    // from this stop and wait are not caught here, so they leave Install.
                    if(whService.Status == ServiceControllerStatus.Running)
                    {
                        whService.Stop();
                        whService.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
                    }
                    // Only a stopped service is started, waiting up to one minute for Running; a
                    // start failure is shown in a message box but does not fail the install.
                    if(whService.Status == ServiceControllerStatus.Stopped)
                    {
                        try
                        {
                            whService.Start();
                            whService.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 1, 0));
                        }
                        catch(Exception ex)
                        {
                            MessageBox.Show("Не удалось запустить сервис. " + ex.Message, "Инсталляция сервиса печати", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            ServiceController whService = null;
            try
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

                if(whService != null)
                {
                    // Stop is requested only when the service reports that it accepts a stop
                    // request.
                    if(whService.CanStop)
                    {
                        whService.Stop();
                        whService.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // The controller is disposed whether or not stopping worked, and any error from
                // disposal is ignored as well.
                try
                {
                    if(whService != null)
                        whService.Dispose();
                }
                catch{}
            }
            // The base step runs after the stop attempt in every case, so a service that fails to
            // stop does not block uninstalling.
            base.OnBeforeUninstall(savedState);
        }

        /// <summary>
        /// Освободить все используемые ресурсы.
		/// Clean up all used resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

#region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
		/// Required method for Designerr support - do not modify 
		/// the contents of this method with code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller = new ServiceProcessInstaller();
            this.serviceInstaller = new ServiceInstaller();
            this.serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            this.serviceProcessInstaller.Password = null;
            this.serviceProcessInstaller.Username = null;
            // serviceInstaller
            this.serviceInstaller.Description = "Печать ZalvaVik 2008";
			this.serviceInstaller.ServiceName = PrintService.DefaultServiceName;
			this.serviceInstaller.StartType = ServiceStartMode.Automatic;

			Installers.AddRange(new System.Configuration.Install.Installer[] { this.serviceProcessInstaller, this.serviceInstaller});
        }

#endregion
    }
}
