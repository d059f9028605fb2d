/*
 * Two tree-node managers edit server tasks. ServerTasksManager owns the ServerTasks collection: it
 * adds new tasks or pastes tasks under unique names, and saves through Host.SaveServerTasks.
 * ServerTaskManager handles one ServerTask, covering renaming, validation of Id, Name and Period,
 * and running, enabling or disabling it through Host.Connector. It also tracks whether the task is
 * known to the server yet. Tasks added or pasted here start as not on the server. Any server
 * command for such a task first asks the user to save all server tasks, and OnSaved marks the task
 * as present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraTreeList.Nodes;
using MultiLang;

namespace Alnotor.Warehouse.Design
{
    internal class ServerTasksManager : EnvObjectManager
    {
        public ServerTasksManager(ServerTasks serverTasks, EnvironmentHost host) : base(serverTasks, host) { }

        /// <summary>
        /// Returns null if the wrapped object is not a ServerTasks.
        /// </summary>
        public ServerTasks ServerTasks { get { return Object as ServerTasks; } }

        protected override string GetSaveItemText()
        {
            return TR.Translate("BLJdhA-2334", "Server tasks");
        }

        public override string GetDisplayText()
        {
            return TR.Translate("BLJdhA-2334", "Server tasks");
        }

        public override string GetIconName()
        {
            return "ServerTasks";
        }

        protected override string GetAddText()
        {
            return TR.Translate("BLJdhw-2335", "task");
        }

        public override Type[] SupportedChildTypes
        {
            get
            {
                return new Type[]
                { 
                    typeof(ServerTask),
                };
            }
        }

        /// <summary>
        /// Add is always offered, while SaveItem appears only when the host is connected to a
        /// server.
        /// </summary>
        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            commands.Add(Commands.Add);
            if (Host.ConnectedToServer)
                commands.Add(Commands.SaveItem);

            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command)
        {
            if (command == Commands.Add)
                return AddTask(new ServerTask());
            return base.ExecuteCommand(command);
        }

        /// <summary>
        /// Name and Id are both made unique among this node's children, and the Id uses an empty
        /// prefix. The manager is created with existsOnServer false, so running or toggling the
        /// task will prompt for a save. The node is added and recorded for undo before the task
        /// joins the Tasks list, and true marks the command as handled.
        /// </summary>
        private bool AddTask(ServerTask task)
        {
            task.Name = Host.FindNewName(TR.Translate("BLJdcw-2329", "Task"), "Name", ObjectNode.Nodes);
            task.Id = Host.FindNewName("", "Id", ObjectNode.Nodes);
            var taskManager = new ServerTaskManager(task, Host, false);
            TreeListNode taskNode = Host.AddNode(taskManager, ObjectNode);
            // Records the new node in the undo/redo history as a paste.
            Host.TreeList.undoRedo.AddPaste(Host, taskNode);
            ServerTasks.Tasks.Add(task);
            Host.SelectNewNode(taskNode);
            return true;
        }

        /// <summary>
        /// Only the Name is checked for a clash and regenerated here; the pasted task's Id is kept
        /// as it is.
        /// </summary>
        private TreeListNode PasteTask(ServerTask task)
        {
            if (!Host.IsUniqueName(task, task.Name, "Name", ObjectNode.Nodes))
                task.Name = Host.FindNewName(TR.Translate("BLJdcw-2329", "Task"), "Name", ObjectNode.Nodes);
            var taskManager = new ServerTaskManager(task, Host, false);
            // Guards against adding the same task instance to the list twice when it is already
            // there.
            if (!ServerTasks.Tasks.Contains(task))
                ServerTasks.Tasks.Add(task);
            return Host.AddNode(taskManager, ObjectNode);
        }

        public override TreeListNode PasteItem(object obj)
        {
            var task = obj as ServerTask;
            if (task != null)
                return PasteTask(task);
            return base.PasteItem(obj);
        }

        /// <summary>
        /// The upload flag is passed straight to the host, which saves the whole task collection.
        /// </summary>
        public override bool Save(bool upload)
        {
            return Host.SaveServerTasks(upload);
        }
    }

    internal class ServerTaskManager : EnvObjectManager
    {
        /// <summary>
        /// Defaults to true, but the constructor always overwrites it; both AddTask and PasteTask
        /// pass false.
        /// </summary>
        private bool existsOnServer = true;

        public ServerTaskManager(ServerTask task, EnvironmentHost host, bool existsOnServer) : base(task, host)
        {
            this.existsOnServer = existsOnServer;
        }

        public bool ExistsOnServer
        {
            get { return existsOnServer; }
            set { existsOnServer = value; }
        }

        public ServerTask Task { get { return Object as ServerTask; } }
        public override bool NameEditable { get { return true; } }

        public override bool CanBeCopied { get { return false; } }
        public override string GetName()
        {
            return Task.Name;
        }

        public override string GetDisplayText()
        {
            return Task.Name;
        }

        public override string GetIconName()
        {
            if (Task.Enabled)
                return "Задача-enabled";
            else
                return "Задача-disabled";
        }

        /// <summary>
        /// Exactly one of Enable or Disable is offered, depending on the task's current Enabled
        /// state.
        /// </summary>
        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            commands.Add(Commands.Up);
            commands.Add(Commands.Down);
            commands.Add(Commands.Remove);
            commands.Add(Commands.RunServerTask);
            if (Task.Enabled)
                commands.Add(Commands.DisableServerTask);
            else
                commands.Add(Commands.EnableServerTask);
            base.CollectCommands(commands, contextItem);
        }

        public override Type[] SupportedChildTypes
        {
            get { return new Type[] { }; }
        }

        /// <summary>
        /// An unchanged name returns true without validating or raising a change notification. A
        /// name that fails validation leaves Task.Name untouched and returns false.
        /// </summary>
        public override bool SetName(string name, string oldName)
        {
            if (name == oldName)
                return true;
            if (!Validate("Name", name, oldName))
                return false;
            Task.Name = name;
            Host.NotifyChanged(this);
            UpdateView();
            return true;
        }

        /// <summary>
        /// Enable, Disable and Run return true even when cancelled or failed, because those methods
        /// report errors to the user themselves.
        /// </summary>
        public override bool ExecuteCommand(Command command)
        {
            if (command == Commands.Remove)
                return Remove();
            if (command == Commands.EnableServerTask)
            {
                EnableTask();
                return true;
            }
            if (command == Commands.DisableServerTask)
            {
                DisableTask();
                return true;
            }
            if (command == Commands.RunServerTask)
            {
                RunTask();
                return true;
            }
            return base.ExecuteCommand(command);
        }

        public override void OnSaved()
        {
            base.OnSaved();
            existsOnServer = true;
        }

        /// <summary>
        /// Only removes the tree node through the host; ServerTasks.Tasks is not changed here.
        /// </summary>
        private bool Remove()
        {
            Host.RemoveNode(ObjectNode);
            return true;
        }

        /// <summary>
        /// On OK, all server tasks are saved without upload, and the task is marked as existing
        /// only if that save succeeds. Cancel or a failed save returns false, and the calling
        /// command then stops.
        /// </summary>
        private bool AskForSave()
        {
            if (MessageBox.Show(string.Format(
               TR.Translate("BLJdgA-2332", "The task '{0}' is missing on the server. Save server jobs?"),
               Task.Name),
               TR.Translate("BLJdgg-2333", "Tasks"),
               MessageBoxButtons.OKCancel,
               MessageBoxIcon.Question) == DialogResult.OK)
            {
                if (Host.SaveServerTasks(false))
                {
                    existsOnServer = true;
                    return true;
                }
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Does nothing without a connector. When the user declines the save, the return inside the
        /// try also skips the final Host.UpdateView. Exceptions from the save or the server call
        /// are logged and shown, and the view is still refreshed.
        /// </summary>
        private void RunTask()
        {
            if (Host.Connector == null)
                return;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (!existsOnServer)
                    if (!AskForSave())
                        return;
                Host.Connector.RunServerTask(Task.Id);
            }
            catch (Exception ex)
            {
                Log.Write(ex);

                // The cursor is reset before the message box so the dialog is not shown with the
                // wait cursor.
                Cursor.Current = Cursors.Default;
                MessageBox.Show(string.Format(
                    TR.Translate("BLJdcg-2328", "Error when starting the task: {0}"),
                    ex.Message),
                    TR.Translate("BLJdcw-2329", "Task"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            Host.UpdateView(this);
        }

        private void EnableTask()
        {
            if (Host.Connector == null)
                return;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (!existsOnServer)
                    if (!AskForSave())
                        return;
                // Task.Enabled changes only after the server call returns; if the call throws, the
                // local flag keeps its old value.
                Host.Connector.EnableServerTask(Task.Id);
                Task.Enabled = true;
            }
            catch (Exception ex)
            {
                Log.Write(ex);

                Cursor.Current = Cursors.Default;
                MessageBox.Show(string.Format(
                    TR.Translate("BLJdcw-2330", "Task resolution error: {0}"),
                    ex.Message),
                    TR.Translate("BLJdcw-2329", "Task"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            Host.UpdateView(this);
        }

        private void DisableTask()
        {
            if (Host.Connector == null)
                return;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (!existsOnServer)
                    if (!AskForSave())
                        return;
                // As in EnableTask, the local flag follows only a successful server call.
                Host.Connector.DisableServerTask(Task.Id);
                Task.Enabled = false;
            }
            catch (Exception ex)
            {
                Log.Write(ex);

                Cursor.Current = Cursors.Default;
                MessageBox.Show(string.Format(
                    TR.Translate("BLJddQ-2331", "Error when banning a task: {0}"),
                    ex.Message),
                    TR.Translate("BLJdcw-2329", "Task"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            Host.UpdateView(this);
        }

        /// <summary>
        /// Only Id, Name and Period are checked, and every other property passes. A non-string Id
        /// or Name becomes null through the cast and so fails the empty check. Uniqueness is tested
        /// against the nodes of this node's parent, that is, the sibling tasks. For Period, only
        /// int values are checked: 29 is rejected and 30 accepted, while a non-int value passes.
        /// </summary>
        public override bool Validate(string propertyName, object newValue, object oldValue)
        {
            var sValue = newValue as string;
            if (propertyName == "Id")
            {
                if (string.IsNullOrEmpty(sValue))
                {
                    Host.ShowBallon(ObjectNode, TR.Translate("BLJdSQ-2326", "The Id must not be empty!"));
                    return false;
                }
                if (!Host.IsUniqueName(Object, sValue, "Id", ObjectNode.ParentNode.Nodes))
                {
                    Host.ShowBallon(ObjectNode, TR.Translate("BLJaQQ-2260", "The Id must be unique!"));
                    return false;
                }
            }
            else if (propertyName == "Name")
            {
                if (string.IsNullOrEmpty(sValue))
                {
                    Host.ShowBallon(ObjectNode, TR.Translate("BLI2UA-1959", "The name should not be empty!"));
                    return false;
                }
                if (!Host.IsUniqueName(Object, sValue, "Name", ObjectNode.ParentNode.Nodes))
                {
                    Host.ShowBallon(ObjectNode, TR.Translate("BLI2UA-1960", "The name must be unique!"));
                    return false;
                }
            }
            else if (propertyName == "Period")
            {
                if (newValue is int)
                {
                    var iValue = (int)newValue;
                    if (iValue < 30)
                    {
                        Host.ShowBallon(ObjectNode, TR.Translate("BLJdXw-2327", "The period should not be less than 30 seconds!"));
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
