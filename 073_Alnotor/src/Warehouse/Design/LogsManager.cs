/*
 * Gathers the text of every log shown as a child of this manager's tree node and writes each one
 * to a file, either into a folder the user picks or into a temporary folder that is zipped and
 * attached to a new mail message. Save and MailLogs are both reached through ExecuteCommand, and
 * both go through SaveLogs, which walks the child nodes and calls SaveLog once per log. The chosen
 * save folder is kept in the shared current settings, so the folder dialog appears only while that
 * setting is empty. TrimDirZipNameTransform makes the zip store each entry under its bare name.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;


namespace Alnotor.Warehouse.Design
{
    class LogsManager : EnvObjectManager
    {
        /// <summary>
        /// Passes a fresh placeholder object to the base class, because this node groups other
        /// managers and has no data object of its own.
        /// </summary>
        public LogsManager(EnvironmentHost host)
            : base(new object(), host)
        {
        }

        public override string GetDisplayText()
        {
            return MultiLang.TR.Translate("BLIKew-1603", "Logs");
        }

        public override string GetIconName()
        {
            return "Вся среда";
        }

        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            // The MailLogs command is shared, so its menu text is changed only when the menu is
            // built for this node. With the English text the item reads "Send Logs".
            if (contextItem == this)
            {
                Commands.MailLogs.MenuText = string.Format(MultiLang.TR.Translate("BLJeCQ-2351", "Send {0}"), GetDisplayText());
            }
            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command)
        {
            if (command == Commands.SaveItem)
            {
                return Save(false);
            }
            if (command == Commands.MailLogs)
            {
                return MailLogs();
            }
            return base.ExecuteCommand(command);
        }

        public override bool Save(bool upload)
        {
            // If the folder setting is empty, the user is asked once and the choice is saved to
            // settings. If the dialog is cancelled, the folder stays empty and the check inside
            // the try reports the error.
            string logsFolder = Settings.CurrentSettings.LogsFolder;

            if (string.IsNullOrEmpty(logsFolder))
            {
                FolderBrowserDialog folder = new FolderBrowserDialog();
                folder.Description = MultiLang.TR.Translate("BLIzaw-1886", "Select a folder to save logs to:");
                folder.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                if (folder.ShowDialog() == DialogResult.OK)
                {
                    logsFolder = folder.SelectedPath;
                    Settings.CurrentSettings.LogsFolder = logsFolder;
                    Settings.SaveCurrentSettings();
                }
            }

            try
            {
                if (string.IsNullOrEmpty(logsFolder))
                {
                    throw new ApplicationException(MultiLang.TR.Translate("BLLn7g-2471", "The folder for saving logs is not selected."));
                }

                Cursor.Current = Cursors.WaitCursor;
                SaveLogs(logsFolder, false);
            }
            catch (Exception ex)
            {
                // The cursor is reset before the message box so the error dialog does not appear
                // under the wait cursor. The finally block resets it again on the success path.
                Cursor.Current = Cursors.Default;
                Log.Write(ex);
                MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJeJA-2356", "Error when saving logs. {0}"), ex.Message), MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJeIw-2355", "Logs are saved in {0}"), logsFolder), MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"));
            return true;
        }

        /// <summary>
        /// Subfolders are created as needed. Logs under a ClientLogsMainManager node go one level
        /// deeper, into a DeviceErrors subfolder. Any exception from SaveLog propagates to the
        /// caller.
        /// </summary>
        public void SaveLogs(string logsFolder, bool checkSize)
        {
            // если каталога не существует, то создаем его
            if (!Directory.Exists(logsFolder))
            {
                Directory.CreateDirectory(logsFolder);
            }

            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in ObjectNode.Nodes)
            {
                IObjectManager manager = Host.GetManager(node);
                if (manager is LogBaseManager)
                {
                    LogBaseManager logMngr = manager as LogBaseManager;
                    SaveLog(logsFolder, logMngr, checkSize);
                }
                else if (manager is ClientLogsMainManager)
                {
                    ClientLogsMainManager logClientErrorsMngr = manager as ClientLogsMainManager;
                    string logClientErrorsFolder = Path.Combine(logsFolder, "DeviceErrors");
                    if (!Directory.Exists(logClientErrorsFolder))
                    {
                        Directory.CreateDirectory(logClientErrorsFolder);
                    }

                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode subnode in logClientErrorsMngr.ObjectNode.Nodes)
                    {
                        IObjectManager manag = Host.GetManager(subnode);
                        SaveLog(logClientErrorsFolder, manag as LogBaseManager, checkSize);
                    }
                }
            }
        }

        private void SaveLog(string logFolder, LogBaseManager logMngr, bool checkSize)
        {
            // Writing with append set to false replaces any file already there with the same name.
            string logFileName = logMngr.GetLogFileName();
            string logFullName = Path.Combine(logFolder, logFileName);
            string log = logMngr.GetLogInternal();

            if (log == null)
            {
                throw new InvalidOperationException(string.Format(MultiLang.TR.Translate("BLJeIQ-2354", "The '{0}' log was not received."), GetDisplayText()));
            }

            // The limit is in kilobytes and is compared with the string length in characters. Only
            // the tail is kept. For example, with MaxLogSize 64 the limit is 65536, so a
            // 100000-character log keeps its last 65536 characters. A setting of zero or less
            // turns trimming off.
            if (checkSize && Settings.CurrentSettings.MaxLogSize > 0)
            {
                int maxSize = Settings.CurrentSettings.MaxLogSize * 1024;
                if (log.Length > maxSize)
                {
                    log = log.Substring(log.Length - maxSize);
                }
            }

            // Each piece split at '\n' is written with WriteLine, so every line in the file ends
            // with the writer's newline.
            string[] lines = log.Split('\n');
            using (StreamWriter sw = new StreamWriter(logFullName, false))
            {
                foreach (string line in lines)
                {
                    sw.WriteLine(line);
                }

            }
        }

        /// <summary>
        /// Returns true on every path shown, including when the user declines or cancels. Without a
        /// mail client, the user chooses where the zip goes. With a mail client, the zip is built
        /// inside the temporary log folder and then attached.
        /// </summary>
        public bool MailLogs()
        {
            bool mailClientExist = SendFileTo.MAPI.IsMailClientInstalled();
            // The time part uses dots because colons are not allowed in Windows file names.
            string zipFileName = string.Format("MSLogs[{0}].zip", DateTime.Now.ToString("yyyy-MM-dd HH.mm"));
            string zipFullName = null;
            if (!mailClientExist)
            {
                if (MessageBox.Show(MultiLang.TR.Translate("BLJeFw-2352", "The mail client is not installed! Save logs to a file?"), MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return true;
                }

                SaveFileDialog saveLogDialog = new SaveFileDialog();
                saveLogDialog.FileName = zipFileName;
                if (saveLogDialog.ShowDialog() == DialogResult.OK)
                {
                    zipFullName = saveLogDialog.FileName;
                }
                else
                {
                    return true;
                }
            }

            string tmpPath = Path.GetTempPath();
            string tmpLogPath = Path.Combine(tmpPath, "MS_Logs");
            // The temporary folder is cleared first so files left from an earlier run do not end
            // up in the archive. Logs are always trimmed here, because checkSize is true.
            if (Directory.Exists(tmpLogPath))
            {
                Directory.Delete(tmpLogPath, true);
            }
            SaveLogs(tmpLogPath, true);

            if (mailClientExist)
            {
                zipFullName = Path.Combine(tmpLogPath, zipFileName);
            }

            ICSharpCode.SharpZipLib.Zip.ZipFile zipFile = ICSharpCode.SharpZipLib.Zip.ZipFile.Create(zipFullName);
            zipFile.BeginUpdate();
            zipFile.NameTransform = new TrimDirZipNameTransform(tmpLogPath);
            AddDirectoryToZip(zipFile, tmpLogPath);
            // AddDirectoryToZip only adds files at the top level of a folder. This loop adds one
            // level of subfolders, such as DeviceErrors, without going deeper.
            string[] dirs = Directory.GetDirectories(tmpLogPath);
            foreach (string dir in dirs)
            {
                zipFile.AddDirectory(dir);
                AddDirectoryToZip(zipFile, dir);
            }
            // CommitUpdate writes the queued additions to disk, and the file must be closed before
            // MAPI attaches it.
            zipFile.CommitUpdate();
            zipFile.Close();

            if (mailClientExist)
            {
                SendFileTo.MAPI mapi = new SendFileTo.MAPI();
                mapi.AddAttachment(zipFullName);
                mapi.AddRecipientTo(Settings.CurrentSettings.SendLogsEmail);
                mapi.SendMailPopup(string.Format(MultiLang.TR.Translate("BLJeHA-2353", "{0}logs"), "ZalvaVik"), "");
            }
            return true;
        }

        private void AddDirectoryToZip(ICSharpCode.SharpZipLib.Zip.ZipFile z, string dirName)
        {
            string[] fileNames = Directory.GetFiles(dirName);
            foreach (string fileName in fileNames)
            {
                // When the zip is created inside the folder being archived, its own path appears
                // in the file list and is skipped.
                if (fileName != z.Name)
                {
                    z.Add(fileName);
                }
            }
        }
    }

    /// <summary>
    /// Reduces every directory and file path to its last component, so the archive holds no
    /// temporary-folder prefixes.
    /// </summary>
    class TrimDirZipNameTransform : ICSharpCode.SharpZipLib.Core.INameTransform
    {
        private string dir;
        public TrimDirZipNameTransform(string dir)
        {
            this.dir = dir;
        }
        #region INameTransform Members

        public string TransformDirectory(string name)
        {
            return Path.GetFileName(name);
        }

        public string TransformFile(string name)
        {
            return Path.GetFileName(name);
        }
        #endregion
    }
}
