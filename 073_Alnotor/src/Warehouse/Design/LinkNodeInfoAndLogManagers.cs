/*
 * LinkNodeInfo describes one arrow drawn for an ActionDirection between tree nodes. From the
 * direction's name and the rows of its ends it derives the arrow's colour, caption, error state
 * and vertical direction. When retargeted, it records an undo step in the owning EnvironmentTree
 * before changing the direction. LogBaseManager shows a log in a LogTextForm page that is created
 * on the first Edit and forgotten when disposed. It can also mail the log through MAPI or save it
 * to a file. Its subclasses supply the text, and the two main managers add log nodes under
 * themselves.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraTreeList;
using System.Windows.Forms;
using System.Media;
using Special.CommonClasses;
using System.Drawing;
using DevExpress.XtraTreeList.Nodes;
using System.Xml.Serialization;
using System.IO;

namespace Alnotor.Warehouse.Design
{
    #region Classes for representation of links

    /// <summary>
    /// Holds an arrow's source and target nodes, flags telling whether each end is in a group, an
    /// index, and any extra targets.
    /// </summary>
    internal class LinkNodeInfo
    {
        internal int index;

        ActionDirection direction;
        public TreeListNode sourceNode;
        public TreeListNode targetNode;
        public bool sourceInGroup;
        public bool targetInGroup;
        public List<TreeListNode> targets = new List<TreeListNode>();

        protected LinkNodeInfo() { }

        /// <summary>
        /// A null direction is rejected with an ArgumentException.
        /// </summary>
        public LinkNodeInfo(ActionDirection direction, int index)
        {
            if (direction == null)
                throw new ArgumentException(MultiLang.TR.Translate(this, "Стрелка LinkNodeInfo.direction не может быть null."));
            this.direction = direction;
            this.index = index;
        }

        public ActionDirection Direction
        {
            get
            {
                return direction;
            }
        }

        /// <summary>
        /// True as soon as the extra targets list holds any node; targetNode alone does not make an
        /// arrow multi-target.
        /// </summary>
        public bool MultiTarget
        {
            get
            {
                if (targets.Count > 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Directions whose name passes IsUndoName or IsBackName may point to several nodes or have
        /// no single target.
        /// </summary>
        public bool CanBeMultiTarget
        {
            get
            {
                if (Direction.Direction.IsUndoName() || Direction.Direction.IsBackName())
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Compares the visible row indexes of the two ends. With the source at row 3 and the
        /// target at row 7, 3 - 7 = -4, so the result is true. Equal rows give false. A missing end
        /// counts as downward.
        /// </summary>
        public bool DownDirection
        {
            get
            {
                if (sourceNode == null || targetNode == null)
                    return true;

                if (sourceNode.TreeList.GetVisibleIndexByNode(sourceNode) -
                    targetNode.TreeList.GetVisibleIndexByNode(targetNode) < 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// An arrow is an error only when its direction has a name, its target is missing or equals
        /// the source, and it is not an undo or back kind.
        /// </summary>
        public bool IsError
        {
            get
            {
                if (!String.IsNullOrEmpty(Direction.Direction))
                {
                    if (targetNode == null || targetNode == sourceNode)
                    {
                        if (CanBeMultiTarget)
                            return false;
                        else
                            return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Colours are chosen in order: gray for undo, dark slate gray for back, orange red for an
        /// error, and otherwise the direction's base colour.
        /// </summary>
        public Color Color
        {
            get
            {
                if (CanBeMultiTarget)
                {
                    if (Direction.Direction.IsUndoName())
                        return Color.Gray;
                    else
                        return Color.DarkSlateGray;
                }
                else if (IsError)
                    return Color.OrangeRed;

                return Direction.BaseColor;
            }
        }

        /// <summary>
        /// A caption of 16 or more characters is cut to its first 12 plus "...". A 20-character
        /// caption becomes 15 characters, while an empty caption or one under 16 is returned as is.
        /// </summary>
        public string Text
        {
            get
            {
                string s = "";

                if (Direction.Direction.IsUndoName())
                    s = String.Format(MultiLang.TR.Translate(this, "отмена (по {0})"), Direction.Alias);
                else if (Direction.Direction.IsBackName())
                    s = String.Format(MultiLang.TR.Translate(this, "возврат (по {0})"), Direction.Alias);
                else
                    s = Direction.Alias;

                if (String.IsNullOrEmpty(s) || s.Length < 16)
                    return s;
                return s.Substring(0, 12) + "...";
            }
        }

        /// <summary>
        /// The undo step is recorded before the direction changes, and only when the source node
        /// belongs to an EnvironmentTree. Otherwise the target changes with no undo entry.
        /// </summary>
        public virtual void SetNewTarget(string targetName)
        {
            if (Direction != null)
            {
                EnvironmentTree tree = sourceNode?.TreeList as EnvironmentTree;
                if (tree != null)
                {
                    var host = tree.EnvironmentHost;
                    tree.undoRedo.AddSetNewDirection(host, direction, targetName);
                }

                Direction.SetNewTarget(targetName);
            }
        }
    }
    #endregion

    #region Logs
    /// <summary>
    /// One client log, fetched from the connector by its file name, which also serves as its
    /// caption.
    /// </summary>
    internal class ClientLogManager : LogBaseManager
    {
        string logFileName;

        public ClientLogManager(StorageConnector connector, EnvironmentHost envHost, string logFileName)
            : base(connector, envHost)
        {
            this.logFileName = logFileName;
        }

        public string LogFileName
        {
            get { return logFileName; }
        }

        public override string GetLogInternal()
        {
            return connector.GetClientLog(logFileName);
        }

        public override string GetDisplayText()
        {
            return GetLogFileName();
        }

        public override string GetLogFileName()
        {
            return logFileName;
        }
    }

    internal class ClientLogsMainManager : EnvObjectManager
    {
        StorageConnector connector;

        public ClientLogsMainManager(StorageConnector connector, EnvironmentHost host)
            : base(new Object(), host)
        {
            this.connector = connector;
        }

        /// <summary>
        /// The children are cleared first, so repeated calls rebuild the list. A null list leaves
        /// the node empty. Errors are logged and not rethrown, and nodes added before a failure
        /// stay in the tree.
        /// </summary>
        public void CollectClientLogs()
        {
            try
            {
                ObjectNode.Nodes.Clear();
                StringCollection logsNames = connector.GetClientLogNames();
                if (logsNames == null)
                    return;
                foreach (string logName in logsNames)
                    Host.AddNode(new ClientLogManager(connector, Host, logName), ObjectNode);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        public void Add(string logName)
        {
            Host.AddNode(new ClientLogManager(connector, Host, logName), ObjectNode);
        }

        public override string GetDisplayText()
        {
            return MultiLang.TR.Translate(this, "Клиентские логи");
        }

        public override string GetIconName()
        {
            return "Вся среда";
        }
    }

    internal class ClientDiagnosticsMainManager : EnvObjectManager
    {
        StorageConnector connector;

        public ClientDiagnosticsMainManager(StorageConnector connector, EnvironmentHost host)
            : base(new Object(), host)
        {
            this.connector = connector;           
        }

        public void Add(string logName)
        {
            Host.AddNode(new ClientDiagnosticsManager(connector, Host, logName), ObjectNode);
        }

        public override string GetDisplayText()
        {
            return MultiLang.TR.Translate(this, "Отчеты профилирования");
        }

        public override string GetIconName()
        {
            return "Вся среда";
        }

        /// <summary>
        /// Reports the change as handled without calling the base class.
        /// </summary>
        public override bool OnChanged()
        {
            return true;
        }
    }

    /// <summary>
    /// The storage connector's own log. Its fixed file name is used for the form and for the mail
    /// attachment.
    /// </summary>
    internal class ComLogManager : LogBaseManager
    {
        public ComLogManager(StorageConnector connector, EnvironmentHost envHost)
            : base(connector, envHost)
        {
        }

        public override string GetLogInternal()
        {
            return connector.GetStorageConnectorLog();
        }

        public override string GetDisplayText()
        {
            return MultiLang.TR.Translate(this, "Лог COM объекта");
        }

        public override string GetLogFileName()
        {
            return "com_errors.log";
        }
    }

    internal abstract class LogBaseManager : EnvObjectManager
    {
        protected StorageConnector connector;
        protected LogTextForm form;

        public LogBaseManager(StorageConnector connector, EnvironmentHost envHost)
            : base(new Object(), envHost)
        {
            this.connector = connector;
        }

        /// <summary>
        /// Disposing the form clears the field, so the next Edit builds a new form.
        /// </summary>
        protected virtual void InitForm()
        {
            form = new LogTextForm(this);
            form.Text = GetDisplayText();
            form.LogFileName = GetLogFileName();
            form.Disposed += new EventHandler(form_Disposed);
        }

        /// <summary>
        /// Stays null until Edit has created the form.
        /// </summary>
        public override Control EditControl
        {
            get
            {
                return form;
            }
        }

        public override string GetIconName()
        {
            return "Документы";
        }

        public virtual string GetLogFileName()
        {
            return "log.txt";
        }

        /// <summary>
        /// Shows a wait cursor while fetching. On failure it logs the error, shows a message and
        /// returns an empty string; the finally block restores the cursor in every case.
        /// </summary>
        public virtual string GetLog()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                return GetLogInternal();
            }
            catch (Exception e)
            {
                Log.Write(e);
                Cursor.Current = Cursors.Default;
                MessageBox.Show(String.Format(MultiLang.TR.Translate(this, "Не удалось загрузить лог..log. {0}"), e.Message),
                    MultiLang.TR.Translate(this, "ZalvaVik - Панель управления"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public virtual string GetLogInternal()
        {
            return "";
        }

        /// <summary>
        /// Only Edit is added here. The menu text of the shared MailLogs command is rewritten on
        /// each call to name this log, cut to 15 characters plus "...".
        /// </summary>
        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            commands.Add(Commands.Edit);
            string name = GetDisplayText();
            if (name.Length > 15)
                name = name.Substring(0, 15) + "...";
            Commands.MailLogs.MenuText = String.Format(MultiLang.TR.Translate(this, "Отправить {0}"), name);
            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command)
        {
            if (ReferenceEquals(command, Commands.Edit))
                return Edit();
            else if (ReferenceEquals(command, Commands.MailLogs))
                return SendMail();
            return base.ExecuteCommand(command);
        }

        /// <summary>
        /// Calls GetLogInternal directly, so there is no wait cursor or message, and a null log
        /// throws. With checkSize set and MaxLogSize above zero, only the last MaxLogSize * 1024
        /// characters are kept; for example, 64 keeps 65536 characters. The file is overwritten
        /// line by line.
        /// </summary>
        private void SaveLog(String path, bool checkSize)
        {
            string log = GetLogInternal();
            if (log == null)
                throw new InvalidOperationException(String.Format(MultiLang.TR.Translate(this, "Лог \"{0}\" не получен."), GetDisplayText()));
            if (checkSize && Settings.CurrentSettings.MaxLogSize > 0)
            {
                int max = Settings.CurrentSettings.MaxLogSize * 1024;
                if (log.Length > max)
                    log = log.Substring(log.Length - max);
            }
            String[] strings = log.Split('\n');
            using (StreamWriter sw = new StreamWriter(path, false))
            {
                foreach (string line in strings)
                    sw.WriteLine(line);
            }
        }

        /// <summary>
        /// Without a mail client the user is offered a save dialog instead, and declining at either
        /// step still returns true. With a mail client the log is written to the temp folder under
        /// its file name and attached to a message to SendLogsEmail. Exceptions from SaveLog are
        /// not caught here.
        /// </summary>
        private bool SendMail()
        {
            bool isMailClientInstalled = Alnotor.Warehouse.Design.SendFileTo.MAPI.IsMailClientInstalled();
            string tempFilePath;
            string fileName = GetLogFileName();
            if (!isMailClientInstalled)
            {
                if (MessageBox.Show(MultiLang.TR.Translate(this, "Почтовый клиент не установлен! Сохранить лог в файл?"), MultiLang.TR.Translate(this, "ZalvaVik - Панель управления"), MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.No)

                    return true;
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.FileName = fileName;
                if (dlg.ShowDialog() == DialogResult.OK)
                    tempFilePath = dlg.FileName;
                else
                    return true;
            }
            else
            {
                string path = System.IO.Path.GetTempPath();
                tempFilePath = Path.Combine(path, fileName);
            }

            SaveLog(tempFilePath, true);

            if (isMailClientInstalled)
            {
                Alnotor.Warehouse.Design.SendFileTo.MAPI mapi = new Alnotor.Warehouse.Design.SendFileTo.MAPI();
                mapi.AddAttachment(tempFilePath);
                mapi.AddRecipientTo(Settings.CurrentSettings.SendLogsEmail);
                mapi.SendMailPopup("ZalvaVik " + GetDisplayText(), "");
            }
            return true;
        }

        /// <summary>
        /// The first call creates and shows the form. Later calls show the existing page and ask it
        /// to reload the log.
        /// </summary>
        private bool Edit()
        {
            bool isNew = false;
            if (form == null)
            {
                InitForm();
                isNew = true;
            }
            Host.ShowPage(form);
            if (!isNew)
                form.RefreshLog();

            return true;
        }

        void form_Disposed(object sender, EventArgs e)
        {
            form = null;
        }
    }
    #endregion
}
