/*
 * Edits one user group node whose children are user nodes. It adds users with the next numeric id,
 * validates the group name and its document types, moves users to the new id when the group id
 * changes, and handles pasting both users and whole groups. Group details are edited in a
 * NewGroupForm created on the first Edit and kept until it is disposed. The form's Save and Cancel
 * events refresh the tree view or refill the form. New users get every warehouse of the
 * environment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections;

using Alnotor.Warehouse;

using DevExpress.XtraTreeList.Nodes;

using MultiLang;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Пользовательская группа
    /// </summary>
    class UserGroupManager : EnvObjectManager
    {
        /// <summary>
        /// Set by InitUsersForm and cleared when that form is disposed.
        /// </summary>
        UsersForm usersFrm = null;
        /// <summary>
        /// Group edit form; null until the first Edit, and null again after its Disposed handler
        /// runs.
        /// </summary>
        NewGroupForm groupForm;

        public UserGroupManager(UserGroup userGroup, EnvironmentHost host)
            : base(userGroup, host)
        {
        }

        public UserGroup UserGroup { get { return Object as UserGroup; } }
     
        /// <summary>
        /// Коллекция видимых в дереве объектов
        /// </summary>
        public override IList ContentObject
        {
            // Returns the whole Authorization.Users list, not only the users of this group.
            get
            {
                return Authorization.Users;
            }
        }

        /// <summary>
        /// These commands are offered whatever the context item is.
        /// </summary>
        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            commands.Add(Commands.AddUser);
            commands.Add(Commands.Edit);
            commands.Add(Commands.Up);
            commands.Add(Commands.Down);
            commands.Add(Commands.Remove);
            base.CollectCommands(commands, contextItem);
        }

        /// <summary>
        /// AddUser and Remove return their own results; other commands go on to the base.
        /// </summary>
        public override bool ExecuteCommand(Command command, IObjectManager contextItem)
        {
            if (command == Commands.AddUser)
            {
                return AddUser();
            }
            if (command == Commands.Remove)
            {
                return Remove();
            }
            if (command == Commands.Edit)
            {
                Edit();
            }
            return base.ExecuteCommand(command, contextItem);
        }

        public override Type[] SupportedChildTypes
        {
            get { return new Type[] { typeof(User) }; }
        }

        public override bool NameEditable { get { return false; } }
        public override bool CanBeCopied { get { return false; } }

        #region Свойства

        public override string GetName()
        {
            return this.UserGroup.Name;
        }
        /// <summary>
        /// An unchanged name succeeds at once without validation. Otherwise a valid name is stored,
        /// the change is reported, pending form edits are linked and the form is refilled before
        /// the view updates.
        /// </summary>
        public override bool SetName(string name, string oldName)
        {
            if (name == oldName)
                return true;
            if (Validate("Name", name, oldName))
            {
                UserGroup.Name = name;
                Host.NotifyChanged(this);
                Link();
                groupForm.FillForm();
                UpdateView();
                return true;
            }
            return false;
        }
        public void RemoveDocType(string typeName)
        {
            if (groupForm != null)
                groupForm?.RemoveDocType(typeName);
        }
        public void RenameDocType()
        {
            if (groupForm != null)
                groupForm?.RenameDocType();
        }
        public void AddDocTypeName(DocumentType type)
        {
            if (groupForm != null)
                groupForm?.AddDocTypeName( type );
        }
        /// <summary>
        /// When the group's Id changes, each user whose GroupId equals the old id gets the new one,
        /// so membership follows the group. For example, old "5" and new "9": every user with
        /// GroupId "5" gets "9".
        /// </summary>
        public override void PropertyChanged(string propertyName, object newValue, object oldValue)
        {
            if (propertyName == "Id")
            {
                foreach (User user in Authorization.Users)
                {
                    if (user.GroupId == (oldValue as string))
                    {
                        user.GroupId = newValue as string;
                    }
                }
            }
            base.PropertyChanged(propertyName, newValue, oldValue);
        }

        /// <summary>
        /// Each failed check shows a balloon on this node and returns false before the base check
        /// runs.
        /// </summary>
        public override bool Validate(string propertyName, object newValue, object oldValue)
        {
            if (propertyName == "Name")
            {
                String name = newValue as string;
                if (name == null || name == string.Empty)
                {
                    Host.ShowBallon(ObjectNode, TR.Translate("BLI2UA-1959", "The name should not be empty!"));
                    return false;
                }

                // Uniqueness is checked among the sibling group nodes, which are the children of
                // the parent node.
                if (!Host.IsUniqueName(UserGroup, name, "Name", ObjectNode.ParentNode.Nodes))
                {
                    Host.ShowBallon(ObjectNode,  TR.Translate("BLI2UA-1960", "The name must be unique!"));
                    return false;
                }
            }
            else
           if (propertyName == "DocumentTypes")
            {
                // The count is read from the group itself; newValue is not used for this property.
                if (UserGroup.DocumentTypeNames.Count == 0)
                {

                    Host.ShowBallon(ObjectNode, TR.Translate("BLI2hQ-1966", "The group must have at least one operation!"));
                    return false;
                }
            }

            return base.Validate(propertyName, newValue, oldValue);
        }
        #endregion

        #region Клонирование
        public override object Clone()
        {
            return base.Clone();
        }
        #endregion
        #region Пользователи

        /// <summary>
        /// Builds the new user with a numeric id, a unique name and all warehouses. It then adds
        /// the node under this group, selects it and opens its edit form.
        /// </summary>
        bool AddUser()
        {
            User newUser = new User();
          
            // Collects the user nodes of every group under the parent node, so the id and the name
            // are unique across all groups, not only within this one.
            TreeListNodes nodes = new TreeListNodes(ObjectNode.TreeList);
            foreach (TreeListNode groupNode in ObjectNode.ParentNode.Nodes)
            {
                foreach (TreeListNode childNode in groupNode.Nodes)
                    nodes.Add(childNode);
            }
            string id = "";
            int maxInt = 0;
            // Only ids that parse as int count. For example, ids "3", "7" and "abc" give a maximum
            // of 7 and a new id "8"; with no numeric ids the new id is "1".
            foreach (TreeListNode node in nodes)
            {
                if (node.Tag is UserManager)
                {
                    UserManager uManager = node.Tag as UserManager;
                    int intId;
                    if ((int.TryParse(uManager.User.Id, out intId)))
                    {
                        if (intId > maxInt)
                            maxInt = intId;
                    }

                }
            }
            maxInt++;
            id = maxInt.ToString();

            newUser.Id = id;
            newUser.Name = Host.FindNewName(TR.Translate("BLIKXw-943", "User"),
                "Name", nodes);
            // The user starts with every warehouse, which satisfies the rule that a user must have
            // at least one.
            foreach (Alnotor.Warehouse.Warehouse wh in Host.Environment.Warehouses)
            {
                newUser.WarehouseIds.Add(wh.Id);
            }


            UserManager userManager = new UserManager(newUser, Host);
            TreeListNode userNode = Host.AddNode(userManager, ObjectNode);
            Host.SelectNewNode(userNode);
            userManager.ExecuteCommand(Commands.Edit);
            return true;
        }

        /// <summary>
        /// RepairTopVisibleNodeIndex is called on the tree list before the node is removed.
        /// </summary>
        bool Remove()
        {
            Host.TreeList.RepairTopVisibleNodeIndex();
            Host.RemoveNode(ObjectNode);

            return true;
        }

        bool OpenUsersForm()
        {
            Cursor.Current = Cursors.WaitCursor;
            bool isNew = false;
            if (usersFrm == null)
            {
                InitUsersForm();
                isNew = true;
            }

            Host.ShowPage(usersFrm);
            if (!isNew)
                usersFrm.RefreshUsers();
            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Returns null without creating the form when this manager has no tree node yet.
        /// </summary>
        private Control InitUsersForm()
        {
            if (usersFrm == null)
            {
                if (ObjectNode == null)
                    return null;
                usersFrm = new UsersForm(UserGroup, this.Host);
                usersFrm.Disposed += new EventHandler(userFrm_Disposed);
            }
            return usersFrm;
        }

        /// <summary>
        /// Unhooks the handler and clears the field so that a later call creates a new form.
        /// </summary>
        private void userFrm_Disposed(object sender, EventArgs e)
        {
            usersFrm.Disposed -= new EventHandler(userFrm_Disposed);
            usersFrm = null;
        }

        #endregion


        /// <summary>
        /// A pasted group gets a fresh GUID id, so it cannot share an id with the group it was
        /// copied from.
        /// </summary>
        public override void OnPasted()
        {
            UserGroup.Id = System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// A pasted user is added under this group, and a pasted group goes beside it under the
        /// parent node; any other object returns null.
        /// </summary>
        public override TreeListNode PasteItem(object pasteObj)
        {
            User oldUser = pasteObj as User;
            if (oldUser != null)
            {
                // Name and barcode clashes among this group's user nodes are resolved by deriving
                // a new value from the old one.
                if (!Host.IsUniqueName(oldUser, oldUser.Name, "Name", ObjectNode.Nodes))
                {
                    oldUser.Name = Host.FindNewName(oldUser.Name, "Name", ObjectNode.Nodes);
                }

                if (!Host.IsUniqueName(oldUser, oldUser.Barcode, "Barcode", ObjectNode.Nodes))
                {
                    oldUser.Barcode = Host.FindNewName(oldUser.Barcode, "Barcode", ObjectNode.Nodes);
                }

                if (!Host.IsUniqueName(oldUser, oldUser.Password, "Password", ObjectNode.Nodes))
                {
                    oldUser.Barcode = oldUser.Password = MD5.CreatePassword(Guid.NewGuid().ToString()).ToString();
                }

                UserManager manager = new UserManager(oldUser, Host);
                TreeListNode node = Host.AddNode(manager, ObjectNode);

                return node;
            }
            // A pasted group's name is made unique among sibling groups, starting from its old
            // name, before the host builds its whole branch under the parent node.
            UserGroup oldGroup = pasteObj as UserGroup;
            if (oldGroup == null)
                return null;
            if (!Host.IsUniqueName(oldGroup, oldGroup.Name, "Name", ObjectNode.ParentNode.Nodes))
            {
                oldGroup.Name = Host.FindNewName(oldGroup.Name, "Name",
                    ObjectNode.ParentNode.Nodes);
            }
            TreeListNode node1 = Host.BuildUserGroupBranch(oldGroup, Host.TreeList, ObjectNode.ParentNode);
            return node1;
        }


        #region Интерфейс Formable

        /// <summary>
        /// Builds the form once, fills it and subscribes to Save, Cancel and Disposed; the Disposed
        /// handler later unsubscribes all three.
        /// </summary>
        Control InitForm()
        {
            if (groupForm == null)  
            {
                groupForm = new NewGroupForm();
                groupForm.ShowControlButtons = false;
                FillForm();
                groupForm.Save += new EventHandler(groupForm_Save);
                groupForm.Cancel += new EventHandler(groupForm_Cancel);
                groupForm.Disposed += new EventHandler(groupForm_Disposed);
            }
            return groupForm;
        }

        /// <summary>
        /// Applies pending edits only when the form exists, is not disposed and reports changes;
        /// the view then refreshes and the host is notified.
        /// </summary>
        public void Link()
        {
            if (groupForm != null && !groupForm.IsDisposed && groupForm.Changed)
            {
                groupForm.ProcessAdding(false);
                UpdateView();
                Host.NotifyChanged(this);
            }
        }

        public override string GetDisplayText()
        {
            // Counts the users in the host's whole user list whose GroupId matches this group's
            // Id. For example, three users with GroupId "2" in group "Staff" give the name Staff
            // and a count of 3.
            int userCount = Host.Users.Cast<User>().Where(u => u.GroupId == UserGroup.Id).Count();
            return string.Format(TR.Translate("BLI2dg-1965", "Group: {0}; crawlers: {1}"), UserGroup.Name, userCount);
        }

        public override string GetIconName()
        {
            return "Группа пользователей";
        }

        /// <summary>
        /// Устанавливает значения в форму
        /// </summary>
        void FillForm()
        {
            // The form gets the environment that LinkEnvironmentWhereChanged returns at fill time;
            // the host is passed as both EnvironmentHost and DesignHost.
            groupForm.AddedGroup = UserGroup;
            groupForm.Authorization = Host.Authorization;
            groupForm.Environment = Host.LinkEnvironmentWhereChanged();
            groupForm.EnvironmentHost = Host;
            groupForm.DesignHost = Host;
        }

        void groupForm_Disposed(object sender, EventArgs e)
        {
            groupForm.Save -= new EventHandler(groupForm_Save);
            groupForm.Cancel -= new EventHandler(groupForm_Cancel);
            groupForm.Disposed -= new EventHandler(groupForm_Disposed);
            groupForm = null;
        }

        /// <summary>
        /// The form works on the group object itself, so saving only refreshes the view and flags
        /// the change.
        /// </summary>
        void groupForm_Save(object sender, EventArgs e)
        {
            UpdateView();
            Host.NotifyChanged(this);
        }
        /// <summary>
        /// Cancel refills the form from the group, which replaces any unsaved input shown in it.
        /// </summary>
        void groupForm_Cancel(object sender, EventArgs e)
        {
            FillForm();
        }

        /// <summary>
        /// Single-argument overload; UserGroupsManager calls it with Edit right after creating a
        /// group node.
        /// </summary>
        public override bool ExecuteCommand(Command command)
        {
            if (command == Commands.Edit)
                return Edit();
            else if (command == Commands.Remove)
            {
                return ProcessRemoving();
            }
            return base.ExecuteCommand(command);
        }

        /// <summary>
        /// Closes an open form with a Cancel result, then removes each child user through
        /// UserManager.Remove, which also closes that user's form.
        /// </summary>
        bool ProcessRemoving()
        {
            if (groupForm != null)
            {
                groupForm.DialogResult = DialogResult.Cancel;
                groupForm.Close();
            }
            foreach (object nodeObj in ObjectNode.Nodes)
            {
                UserManager uman = Host.GetManager(nodeObj) as UserManager;
                if (uman != null)
                {
                    uman.Remove();
                }
            }
            return true;
        }

        /// <summary>
        /// The first call builds and fills the form, and later calls refill it because the group
        /// may have changed while the form was hidden.
        /// </summary>
        bool Edit()
        {
            Cursor.Current = Cursors.WaitCursor;
            bool isNew = false;
            if (groupForm == null)
            {
                InitForm();
                isNew = true;
            }
            Host.ShowPage(groupForm);
            if (!isNew)
                FillForm();
            Cursor.Current = Cursors.Default;
            return true;
        }

        #endregion
    }
}
