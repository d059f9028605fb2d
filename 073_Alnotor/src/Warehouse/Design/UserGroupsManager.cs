/*
 * Manages the user groups node, whose children are UserGroupManager nodes. While the tree list has
 * focus it handles Copy, which puts the host's selected objects into its copy buffer. It also
 * handles Add, which creates a group holding every document type and opens its edit form. A pasted
 * group gets a name that is unique among sibling groups. Saving stores users and groups together
 * through the host.
 */
using System;

using Alnotor.Warehouse;

using DevExpress.XtraTreeList.Nodes;
using MultiLang;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Менеджер пользовательских групп
    /// </summary>
    class UserGroupsManager : EnvObjectManager
    {

        public UserGroupsManager(UserGroupCollection groupList, EnvironmentHost host) : base(groupList, host)
        {
        }

        public UserGroupCollection UserGroups { get { return Object as UserGroupCollection; } }


        public override Type[] SupportedChildTypes
        {
            get
            {
                return new Type[] { typeof(UserGroup) };
            }
        }

        protected override String GetAddText()
        {
            return TR.Translate("BLI2cg-1964", "user group");
        }

        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            // Only SaveItem is added here; any other commands come from the base collection.
            if (Host.ConnectedToServer)
            {
                commands.Add(Commands.SaveItem);
            }
            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command, IObjectManager contextItem)
        {
            // Copy and Add are handled here only while the tree list has focus; otherwise, for
            // example when focus is in an edit form, the command goes to the base.
            if (Host.TreeList.Focused)
            {
                if (command == Commands.Copy)
                {
                    // The environment is linked before copying; the return value is not used here.
                    Host.LinkEnvironmentWhereChanged();
                    return Copy(contextItem);
                }
                else
                if (command == Commands.Add)
                {
                    return AddGroup();
                }
            }

            return base.ExecuteCommand(command, contextItem);
        }

        /// <summary>
        /// The argument is ignored; the objects to copy come from the host's current selection.
        /// </summary>
        bool Copy(IObjectManager om)
        {
            Host.CopyBuffer.Copy(Host, Host.SelectedObjects);
            return true;
        }

        #region Сохранение и загрузка

        public override bool Save(bool upload)
        {
            return Host.SaveUsersAndGroups(upload);
        }

        #endregion


        #region Добавление и удаление

        bool AddGroup()
        {
            UserGroup newGroup = new UserGroup();
            newGroup.Name = Host.FindNewName(TR.Translate("BLIKfw-1715", "Group"), "Name", ObjectNode.Nodes);

            // Every document type name is added, so the new group meets the rule that a group
            // needs at least one operation.
            foreach( DocumentType dt in Host.Environment.DocumentTypes )
            {
                newGroup.DocumentTypeNames.Add(dt.Name);
            }

            UserGroupManager groupManager = new UserGroupManager(newGroup, Host);
            TreeListNode groupNode = Host.AddNode(groupManager, ObjectNode);
            Host.SelectNewNode(groupNode);
            // Opens the group edit form right after the new node is selected.
            groupManager.ExecuteCommand(Commands.Edit);
            return true;
        }

        #endregion

        public override TreeListNode PasteItem(object pasteObj)
        {
            UserGroup oldGroup = pasteObj as UserGroup;

            if (oldGroup == null)
                return null;

            // On a clash, the new name is derived from the translated base word, not from the
            // pasted group's own name.
            if (!Host.IsUniqueName(oldGroup, oldGroup.Name, "Name", ObjectNode.Nodes))
            {
                oldGroup.Name = Host.FindNewName(TR.Translate("BLIKfw-1715", "Group"), "Name", ObjectNode.Nodes);
            }

            UserGroupManager manager = new UserGroupManager(oldGroup, Host);
            TreeListNode node = Host.AddNode(manager, ObjectNode);

            return node;
        }

        public override string GetDisplayText()
        {
            return TR.Translate("BLI2YA-1963", "Users and groups");
        }

        public override string GetIconName()
        {
            return "Группы пользователей";
        }
    }
}
