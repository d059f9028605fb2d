/*
 * Manages the labels branch of the configuration tree. The root LabelsManager offers commands to
 * add text, XML or XAML labels, to add printer-model folders and to save. DirLabelsManager is one
 * such folder: it stamps its DirName on every label it adds, refuses commands while that name is
 * empty, and checks renames against its sibling folders. New folders are inserted at the index
 * findIndexForInsert returns, and every node is created, associated and saved through the
 * EnvironmentHost.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using DevExpress.XtraTreeList.Nodes;
using System.Text;
using System.Reflection;

namespace Alnotor.Warehouse.Design
{
    #region labels management

    internal class LabelsManager : EnvObjectManager
    {
        public LabelsManager(LabelTemplateCollection labels, EnvironmentHost host)
            : base(labels, host)
        {
        }

        public LabelsManager(List<LabelTemplate> labels, EnvironmentHost host, string DirName)
            : base(new LabelTemplateCollection(labels), host)
        {
        }

        public override Type[] SupportedChildTypes
        {
            get
            {
                return new Type[] { typeof(LabelTemplate) };
            }
        }

        protected override string GetAddText()
        {
            return MultiLang.TR.Translate(this, "Добавить", "label");
        }

        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            // Commands are offered only when the menu was opened on this node itself; the base
            // class still adds its own commands in every case.
            if (ReferenceEquals(contextItem, this))
            {
                commands.Add(Commands.AddLabelText);
                commands.Add(Commands.AddLabelXml);
                commands.Add(Commands.AddLabelXaml);

                // The check is on the exact type. The root labels node gets AddDir, while any
                // subclass (a folder) gets Remove instead. Saving is offered only while the host
                // is connected to a server.
                if (GetType() == typeof(LabelsManager))
                {
                    commands.Add(Commands.AddDir);
                }
                else
                {
                    commands.Add(Commands.Remove);
                }
                if (Host.ConnectedToServer)
                    commands.Add(Commands.SaveItem);
            }

            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command)
        {
            // Commands are matched by reference against the shared Commands instances; anything
            // else is passed to the base class.
            if (ReferenceEquals(command, Commands.AddLabelText))
                return AddLabel(LabelTypes.Text);
            else if (ReferenceEquals(command, Commands.AddLabelXml))
                return AddLabel(LabelTypes.Xml);
            else if (ReferenceEquals(command, Commands.AddLabelXaml))
                return AddLabel(LabelTypes.Xaml);
            else if (ReferenceEquals(command, Commands.AddDir))
                return AddDir();
            else if (ReferenceEquals(command, Commands.Remove))
                return RemoveDir();
            return base.ExecuteCommand(command);
        }

        /// <summary>
        /// The root labels node has nothing to remove, so it only reports success; DirLabelsManager
        /// overrides this to remove its own node.
        /// </summary>
        public virtual bool RemoveDir()
        {
            return true;
        }

        /// <summary>
        /// Fills TemplateCode from the XAML template embedded in this assembly, read as UTF-8. It
        /// returns false and writes a log entry when the resource is absent, so AddLabel then adds
        /// no node.
        /// </summary>
        private bool loadXamlDefaultTemplate(LabelTemplate label)
        {
            Assembly assembly = this.GetType().Assembly;
            string resName = "Alnotor.Warehouse.Com.Design.DefaultTemplate.xaml";
            Stream stream = assembly.GetManifestResourceStream(resName);
            if (stream == null)
            {
                Log.Write(String.Format("loadXamlDefaultTemplate, не найден ресурс '{0}'", resName));
                return false;
            }
            // The buffer is sized from the stream length, so the whole resource is read in one
            // call.
            stream.Position = 0;
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            stream.Close();
            label.TemplateCode = Encoding.UTF8.GetString(buffer);

            return true;
        }

        /// <summary>
        /// DirName is null for labels added at the root; DirLabelsManager passes its folder name.
        /// The host picks a name that does not clash with this node's children. An XML label gets
        /// only its type and no starting template code. The new label is added under this node and
        /// selected.
        /// </summary>
        protected bool AddLabel(LabelTypes labelType, string DirName = null)
        {
            LabelTemplate label = new LabelTemplate();
            label.Name = Host.FindNewName(MultiLang.TR.Translate(this, "Label"), "Name", ObjectNode.Nodes);
            label.DirName = DirName;

            if (labelType == LabelTypes.Text)
            {
                label.TemplateCode = MultiLang.TR.Translate(this, "Введите текст этикетки");
                label.LabelType = LabelTypes.Text;
            }
            else if (labelType == LabelTypes.Xaml)
            {
                if (!loadXamlDefaultTemplate(label))
                {
                    return false;
                }
                label.LabelType = LabelTypes.Xaml;
            }
            else if (labelType == LabelTypes.Xml)
            {
                label.LabelType = LabelTypes.Xml;
            }

            LabelManager manager = new LabelManager(label, Host);
            TreeListNode newNode = Host.AddNode(manager, ObjectNode);
            Host.SelectNewNode(newNode);

            return true;
        }
        /// <summary>
        /// Counts the children whose manager is exactly a DirLabelsManager, wherever they sit. With
        /// two folders and three labels the result is 2. AddDir moves a new folder to that index,
        /// which places it after the existing folders while the folders are the first children.
        /// </summary>
        public int findIndexForInsert()
        {
            int index = 0;
            TreeListNodes nodes = ObjectNode.Nodes;
            foreach (TreeListNode node in nodes)
            {
                IObjectManager item = Host.GetManager(node);
                if (item.GetType() == typeof(DirLabelsManager))
                {
                    index++;
                }
            }
            return index;
        }
        /// <summary>
        /// Tries the prefix followed by 1, 2, 3 and so on until no child folder has that exact
        /// DirName. If folders named prefix1 and prefix2 already exist, the result is prefix3.
        /// </summary>
        public string FindNewDirName()
        {
            string prefix = MultiLang.TR.Translate(this, "Printer Model");
            int i = 0;
            string result;
            bool exists = false;
            do
            {
                result = prefix + (++i).ToString();
                exists = false;

                foreach (TreeListNode node in ObjectNode.Nodes)
                {
                    DirLabelsManager label = node.Tag as DirLabelsManager;
                    if (label != null)
                    {
                        try
                        {
                            if (result == label.DirName)
                            {
                                exists = true;
                                break;
                            }
                        }
                        catch { }
                    }
                }
            } while (exists);

            return result;
        }
        /// <summary>
        /// The node is appended with a placeholder caption, moved to its index, and only then tied
        /// to a new folder manager. That manager starts with no labels and has an editable name.
        /// UpdateView runs after Associate has linked the manager to the node.
        /// </summary>
        protected bool AddDir()
        {
            int index = findIndexForInsert();
            string newDirName = FindNewDirName();

            TreeListNode newNode = Host.TreeList.AppendNode(new object[] { "DirNameЭтикетки" }, ObjectNode);
            LabelsManager manager = new DirLabelsManager(new List<LabelTemplate>(), Host, newDirName, true);
            Host.TreeList.SetNodeIndex(newNode, index);
            Host.Associate(manager, newNode);
            manager.UpdateView();
            return true;
        }

        public override string GetDisplayText()
        {
            return MultiLang.TR.Translate(this, "Labels");
        }

        public override string GetIconName()
        {
            return "Этикетки";
        }

        /// <summary>
        /// Saving the root node hands the whole labels set to the host, and the upload flag is
        /// passed on unchanged.
        /// </summary>
        public override bool Save(bool upload)
        {
            return Host.SaveLabels(upload);
        }
    }

    /// <summary>
    /// A printer-model folder node. Its name can be edited only when canModify is set, which AddDir
    /// does and the constructors do not by default.
    /// </summary>
    internal class DirLabelsManager : LabelsManager
    {
        private bool canModify;

        //Имя папки модели принтера
        public string DirName { get; set; }

        public DirLabelsManager(LabelTemplateCollection labels, EnvironmentHost host, string DirName, bool canModify = false)
            : base(labels, host)
        {
            this.DirName = DirName;
            this.canModify = canModify;
        }

        /// <summary>
        /// Checks every sibling folder under the same parent, ignoring letter case. This folder is
        /// one of those siblings, so a new name that differs from its current name only in letter
        /// case is reported as already existing.
        /// </summary>
        public bool DirNameExist(string dirName)
        {
            TreeListNodes nodes = ObjectNode.ParentNode.Nodes;
            foreach (TreeListNode node in nodes)
            {
                IObjectManager item = Host.GetManager(node);
                if (item.GetType() == typeof(DirLabelsManager))
                {
                    DirLabelsManager label = item as DirLabelsManager;
                    if (String.Equals(dirName, label.DirName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public DirLabelsManager(List<LabelTemplate> labels, EnvironmentHost host, string DirName, bool canModify = false)
            : base(new LabelTemplateCollection(labels), host)
        {
            this.DirName = DirName;
            this.canModify = canModify;
        }

        /// <summary>
        /// Every command, including those the base class would handle, is refused with a message
        /// while DirName is null or empty. Remove is not matched here; it reaches the base class,
        /// which calls the RemoveDir override.
        /// </summary>
        public override bool ExecuteCommand(Command command)
        {
            if (String.IsNullOrEmpty(DirName))
            {
                MessageBox.Show(String.Format(MultiLang.TR.Translate(this, "Для папки не задано имя"), new object[] { }));
                return false;
            }
            if (ReferenceEquals(command, Commands.AddLabelText))
                return AddLabel(LabelTypes.Text, DirName);
            else if (ReferenceEquals(command, Commands.AddLabelXml))
                return AddLabel(LabelTypes.Xml, DirName);
            else if (ReferenceEquals(command, Commands.AddLabelXaml))
                return AddLabel(LabelTypes.Xaml, DirName);
            else if (ReferenceEquals(command, Commands.AddDir))
                return AddDir();
            return base.ExecuteCommand(command);
        }

        public override string GetDisplayText()
        {
            return DirName;
        }

        public override bool NameEditable { get { return canModify; } }

        public override string GetName()
        {
            return DirName;
        }

        /// <summary>
        /// The same name is accepted with no change. An empty or duplicate name is rejected with a
        /// message. Otherwise the name is stored, the host is told of the change and the node is
        /// redrawn.
        /// </summary>
        public override bool SetName(string name, string oldName)
        {
            if (name == oldName)
                return true;

            if (String.IsNullOrEmpty(name))
            {
                MessageBox.Show(MultiLang.TR.Translate(this, "Нельзя записать папку с пустым именем"));
                return false;
            }
            if (DirNameExist(name))
            {
                MessageBox.Show(String.Format(MultiLang.TR.Translate(this, "Папка с именем '{0}' уже существует"), name));
                return false;
            }
            DirName = name;
            Host.NotifyChanged(this);
            UpdateView();
            return true;
        }

        protected override string GetSaveItemText()
        {
            return "Dir " + DirName;
        }

        /// <summary>
        /// Removes this folder's node from the tree through the host.
        /// </summary>
        public override bool RemoveDir()
        {
            Host.RemoveNode(ObjectNode);
            return true;
        }

        /// <summary>
        /// Saves only this folder, passing the host its manager, node and name.
        /// </summary>
        public override bool Save(bool upload)
        {
            return Host.SaveDirLabels(this, ObjectNode, DirName, upload);
        }
    }

    #endregion
}
