/*
 * Represents one client log file as a node in the environment tree. Edit fetches the log text
 * through the StorageConnector and opens it in DiagnosticsForm. Remove is offered only when a copy
 * of the file exists on local disk under the current application's log folder, and removing
 * deletes both that file and this node. The file name given to the constructor is used unchanged
 * for display and for the connector request, and is normalised only when the local path is built.
 */
using Alnotor.Infrastructure;
using System;
using System.IO;
using System.ServiceModel;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
    class ClientDiagnosticsManager : EnvObjectManager
    {
        protected StorageConnector connector;
        private string logFileName;

        /// <summary>
        /// The base receives a fresh object as its key, so each instance has a key of its own.
        /// </summary>
        public ClientDiagnosticsManager(StorageConnector connector, EnvironmentHost envHost, string logFileName)
            : base(new Object(), envHost)
        {
            this.logFileName = logFileName;
            this.connector = connector;
        }

        public string LogFileName
        {
            get { return logFileName; }
        }



        /// <summary>
        /// Reads the log through the connector rather than from local disk, so it does not depend
        /// on GetClientErrorsPath.
        /// </summary>
        public string GetLogInternal()
        {
            return connector.GetClientLog(logFileName);
        }

        /// <summary>
        /// Возвращает путь к файлу на диске (если он есть)
        /// </summary>
        /// <returns></returns>
        private string GetClientErrorsPath()
        {
            // Null when there is no connector or no current app; every early return of null makes
            // CanRemove and RemoveLog refuse removal.
            AppInstance app = Host.Connector?.GetCurrentApp();
            if (app == null) return null;

            if (Host is EnviropmentHostForCompareConfig) return null;

            AppInstanceSettings settings = app.GetSettings();
            if (settings == null) return null;
            // Only a web-mode app in remote server mode is excluded; a web app without remote
            // server mode still gets a local path.
            if (settings.Mode == AppInstanceMode.Web)
                if (settings.RemoteServerMode) return null;

            string logFolder = Path.Combine(app.Folders.MainLogFolder, "DeviceLogs");
            // Lower-cased, and given ".log" unless it already ends in ".log" or ".msprflr"; e.g.
            // "Client" becomes "DeviceLogs\client.log" and "Trace.MSPRFLR" stays "trace.msprflr".
            string fileName = logFileName.ToLower();
            if (!fileName.EndsWith(".log") && !fileName.EndsWith(".msprflr"))
                fileName = fileName + ".log";

            string result = Path.Combine(logFolder, fileName);
            return result;
        }
        private bool CanRemove()
        {
            string errorsPath = GetClientErrorsPath();
            if (string.IsNullOrEmpty(errorsPath)) return false;
            if (!File.Exists(errorsPath)) return false;

            return true;
        }
        private bool RemoveLog()
        {
            // Repeats the CanRemove checks, because the file can disappear between collecting
            // commands and running Remove.
            string errorsPath = GetClientErrorsPath();

            if (string.IsNullOrEmpty(errorsPath)) return false;
            if (!File.Exists(errorsPath)) return false;

            try
            {
                // Notifications stay suspended while the file and the node are removed; finally
                // resumes them even when either step throws, and any exception becomes a false
                // result, leaving the node in place if Delete failed.
                Host.SuppressNotifyChanged();
                File.Delete(errorsPath);
                Host.RemoveNode(ObjectNode);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                Host.ResumeNotifyChanged();
            }
        }
        public override string GetDisplayText()
        {
            return this.GetLogFileName();
        }

        public string GetLogFileName()
        {
            return logFileName;
        }

        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            // Edit is always offered; Remove only when CanRemove finds the local file, which is
            // checked again each time commands are collected.
            commands.Add(Commands.Edit);
            if (CanRemove())
            {
                commands.Add(Commands.Remove);
            }
            string text = GetDisplayText();
            if (text.Length > 15)
            {
                text = text.Substring(0, 15) + "...";
            }
            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command)
        {
            if (command == Commands.Edit)
            {
                return Edit();
            }
            else if (command == Commands.Remove)
            {
                return RemoveLog();
            }
            return base.ExecuteCommand(command);
        }

        private bool Edit()
        {
            string text = GetLogInternal();
            DiagnosticsForm.LoadData(text, Host, logFileName);
            return true;
        }



        public override bool OnChanged()
        {
            return true;
        }
    }
}
