/*
 * Manages the user groups node of the environment tree. Edit lazily creates a single
 * UserGroupsForm, shows it as a page and refreshes it on later openings; the form's Disposed event
 * clears the field so the next Edit builds a new form. Copy is handled here only while the tree
 * has focus, and saving delegates to the host's combined save of users and groups.
 */
using MultiLang;
using System;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Менеджер списка объектов групп пользователей
    /// </summary>
    class NewUserGroupsManager : EnvObjectManager
    {
        private UserGroupCollection groupList;
        /// <summary>
        /// Static, so every instance passes the same key object to the base.
        /// </summary>
        internal static Object keyObject = new Object();
        /// <summary>
        /// Null until the first Edit, and again after the form is disposed.
        /// </summary>
        UserGroupsForm usersFrm;

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="groupList">Список объектов групп пользователей</param>
        /// <param name="host">Хост</param>
        public NewUserGroupsManager(UserGroupCollection groupList, EnvironmentHost host)
            : base(keyObject, host)
        {
            this.groupList = groupList;
        }

        /// <summary>
        /// Список объектов групп пользователей
        /// </summary>
        public UserGroupCollection UserGroups
        {
            get { return groupList; }
        }

        /// <summary>
        /// Поддерживаемые дочерние классы объекта
        /// </summary>
        public override Type[] SupportedChildTypes
        {
            get
            {
                return new Type[] { 
                    typeof(UserGroup),
                };
            }
        }

        protected override string GetAddText()
        {
            return TR.Translate("BLI2cg-1964", "user group");
        }

        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            commands.Add(Commands.Edit);
            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command, IObjectManager contextItem)
        {
            // When the tree does not have focus, Copy falls through to the base handling.
            if (Host.TreeList.Focused)
                if (command == Commands.Copy)
                {
                    this.Host.LinkEnvironmentWhereChanged();
                    return this.Copy(contextItem);
                }
            if (command == Commands.Edit)
            {
                OpenUsersForm();
                return true;
            }
            return base.ExecuteCommand(command, contextItem);
        }
        private bool Copy(IObjectManager om)
        {
            // Copies every selected object, not only contextItem.
            Host.CopyBuffer.Copy(Host, Host.SelectedObjects);
            return true;
        }

        public override bool Save(bool upload)
        {
            return Host.SaveUsersAndGroups(upload);
        }

        public void Refresh()
        {
            // Does nothing when the form has not been opened or has been disposed.
            if (usersFrm != null)
                usersFrm.RestoreUserGroups();
        }

        public override string GetDisplayText()
        {
            return TR.Translate("BLJd7A-2347", "User groups");
        }

        public override string GetIconName()
        {
            return "Группа пользователей";
        }

        private bool OpenUsersForm()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            bool isNew = false;
            if (usersFrm == null)
            {
                InitUsersForm();
                isNew = true;
            }
            Host.ShowPage(this.usersFrm);
            // A newly created form is shown without RefreshUsers; an existing one is refreshed
            // after being shown.
            if(!isNew)
                usersFrm.RefreshUsers();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            return true;
        }

        private System.Windows.Forms.Control InitUsersForm()
        {
            if (usersFrm == null)
            {
                // Returns null and leaves usersFrm null while this manager has no tree node.
                if (ObjectNode == null)
                    return null;

                usersFrm = new UserGroupsForm(Host);

                usersFrm.Disposed += new EventHandler(userFrm_Disposed);
            }
            return usersFrm;
        }

        private void userFrm_Disposed(object sender, EventArgs e)
        {
            // Unsubscribing with a new delegate works because delegates compare by target and
            // method; clearing the field makes OpenUsersForm create a fresh form next time.
            usersFrm.Disposed -= new EventHandler(userFrm_Disposed);
            usersFrm = null;
        }
    }
}
