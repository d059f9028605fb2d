/*
 * Represents the user collection as one tree item. It offers saving only when connected to the
 * server, copies the current selection, and saves users together with groups. Edit shows a single
 * user form that is created on first use and refreshed when reused. The cached form reference is
 * dropped when the form is disposed, so a later Edit creates a new one.
 */
using System;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
    internal class UsersManager : EnvObjectManager
    {
        UsersForm usersFrm;

        public UsersManager(UserCollection users, EnvironmentHost host)
            : base(users, host)
        { }

        public UserCollection Users { get { return this.Object as UserCollection; } }

        public override System.Type[] SupportedChildTypes
        {
            get { return new System.Type[] { typeof(User) }; }
        }

        protected override string GetAddText()
        {
            return MultiLang.TR.Translate("BLI2Ow-1957", "users");
        }

        /// <summary>
        /// The save command is listed only while the host is connected to the server, and editing
        /// is always offered.
        /// </summary>
        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            if (this.Host.ConnectedToServer)
            {
                commands.Add(Commands.SaveItem);
            }

            commands.Add(Commands.Edit);

            base.CollectCommands(commands, contextItem);
        }

        /// <summary>
        /// Copy and Edit are handled here only while the tree has focus; otherwise the base class
        /// decides.
        /// </summary>
        public override bool ExecuteCommand(Command command, IObjectManager contextItem)
        {
            if (Host.TreeList.Focused)
            {
                if (command == Commands.Copy)
                {
                    Host.LinkEnvironmentWhereChanged();
                    return this.Copy(contextItem);
                }
                if (command == Commands.Edit)
                    return this.OpenUsersForm();
            }
            return base.ExecuteCommand(command, contextItem);
        }

        /// <summary>
        /// Copies every object selected in the host, not just the argument passed in.
        /// </summary>
        private bool Copy(IObjectManager om)
        {
            this.Host.CopyBuffer.Copy(Host, Host.SelectedObjects);
            return true;
        }

        public override bool Save(bool upload)
        {
            return Host.SaveUsersAndGroups(upload);
        }

        public override string GetDisplayText()
        {
            return MultiLang.TR.Translate("BLIKew-1575", "Users");
        }

        public override string GetIconName()
        {
            return "Пользователь";
        }

        internal void Refresh()
        {
            if (usersFrm != null)
                usersFrm.RestoreUsers();
        }

        /// <summary>
        /// A form created on this call is shown without RefreshUsers, while a reused form is shown
        /// and then refreshed.
        /// </summary>
        bool OpenUsersForm()
        {
            Cursor.Current = Cursors.WaitCursor;

            bool usersFrmIsNull = false;
            if (usersFrm == null)
            {
                InitUsersForm();
                usersFrmIsNull = true;
            }

            Host.ShowPage(usersFrm);
            if (!usersFrmIsNull)
                usersFrm.RefreshUsers();

            Cursor.Current = Cursors.Default;
            return true; ;
        }

        Control InitUsersForm()
        {
            if (usersFrm == null)
            {
                // No form is created while this manager has no tree node.
                if (this.ObjectNode == null)
                    return null;
                usersFrm = new UsersForm(null, Host);
                usersFrm.Disposed += new EventHandler(userFrm_Disposed);
            }
            return usersFrm;
        }

        /// <summary>
        /// Unsubscribes and clears the cache so that the next Edit builds a new form.
        /// </summary>
        void userFrm_Disposed(object sender, EventArgs e)
        {
            usersFrm.Disposed -= new EventHandler(userFrm_Disposed);
            usersFrm = null;
        }

    }
}
