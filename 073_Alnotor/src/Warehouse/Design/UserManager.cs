/*
 * Edits one user node under a user group node. Validate checks the Id, Name, Barcode and
 * Warehouses properties against all users in Authorization.Users; each failure shows a balloon and
 * adds a link error. The user is edited in a NewUserForm that is built on the first Edit and
 * refilled on later ones. The form's Save event reports the name change to the host using the
 * previous name kept in a field. Remove closes that form before removing the node.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using Alnotor.Warehouse;

using DevExpress.XtraTreeList.Nodes;

using MultiLang;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Пользователь
    /// </summary>
    class UserManager : EnvObjectManager
    {
        public UserManager(User user, EnvironmentHost host)
            : base(user, host)
        {
            // Keeps the name at creation so that a later form save can give the host both the old
            // and the new name.
            userName = user.Name;
        }

        public User User { get { return Object as User; } }

        public override bool NameEditable { get { return false; } }
        public override bool CanBeCopied { get { return false; } }

        /// <summary>
        /// Previous name; set at creation and again before each rename through SetName.
        /// </summary>
        string userName;

        #region Свойства

        public override string GetName()
        {
            return User.Name;
        }
        /// <summary>
        /// An unchanged name succeeds at once. Otherwise the old name goes into userName before the
        /// new one is written, and then the host, the tree view and the form name are updated.
        /// </summary>
        public override bool SetName(string name, string oldName)
        {
            if (name == oldName)
                return true;
            if (Validate("Name", name, oldName))
            {
                userName = User.Name;
                User.Name = name;
                Host.NotifyChanged(this);
                UpdateView();
                userFrm.UpdateName();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the group's Link, this does not check IsDisposed, and it passes true to
        /// ProcessAdding.
        /// </summary>
        public void Link()
        {
            if (userFrm != null && userFrm.Changed)
            {
                userFrm.ProcessAdding(true);
                UpdateView();
                Host.NotifyChanged(this);
            }
        }

        /// <summary>
        /// Each failed check shows a balloon on this node, adds a ConfigError for the user and
        /// returns false; checks that pass fall through to the base.
        /// </summary>
        public override bool Validate(string propertyName, object newValue, object oldValue)
        {
            if (propertyName == "Id")
            {
                String id = newValue as string;

                if (string.IsNullOrEmpty(id))
                {
                    Host.ShowBallon(ObjectNode, TR.Translate("BLI2VQ-1961", "The Id must not be empty!"));
                    Host.LinkErrors.Add(new ConfigError(User, TR.Translate("BLI2VQ-1961", "The Id must not be empty!")));
                    return false;
                }

                // A match with this same user is not a clash, so validating an unchanged id again
                // passes.
                User user = Authorization.Users.FindById(id);
                if (user != null && user != User)
                {
                    Host.ShowBallon(ObjectNode, TR.Translate("BLI2Vg-1962", "The ID must be unique!"));
                    Host.LinkErrors.Add(new ConfigError(User, TR.Translate("BLI2Vg-1962", "The ID must be unique!"), true));
                    return false;
                }
            }
            else
                if (propertyName == "Name")
                {
                    String name = newValue as string;
                    if (name == null || name == string.Empty)
                    {
                        Host.ShowBallon(ObjectNode, TR.Translate("BLI2UA-1959", "The name should not be empty!"));
                        Host.LinkErrors.Add(new ConfigError(User, TR.Translate("BLI2UA-1959", "The name should not be empty!"), true));
                        return false;
                    }

                    User user = Authorization.Users.FindByName(name);

                    if (user != null && user != User)
                    {
                        Host.ShowBallon(ObjectNode, TR.Translate("BLI2UA-1960", "The name must be unique!"));
                        Host.LinkErrors.Add(new ConfigError(User, TR.Translate("BLI2UA-1960", "The name must be unique!"), true));
                        return false;
                    }
                    // Reached only for a non-empty, unique name, so the host hears of the rename
                    // during validation.
                    Host.UserNameChanging(ObjectNode, name, oldValue as string);
                }
                else
                    if (propertyName == "Barcode")
                    {

                        string barcode = newValue as string;
                        // An empty or null barcode passes without any lookup.
                        if (!string.IsNullOrEmpty(barcode))
                        {
                            // The first match among the three lookups is used, so a plain value
                            // that equals another user's stored hash is also rejected.
                            User user = Authorization.Users.FindByBarcodeOnly(barcode);
                            // возможно пароль уже закодирован с помощью старого MD5
                            if (user == null)
                                user = Authorization.Users.FindByBarcodeOnly(
                                    MD5.ComputeMD5HashFromString(barcode));
                            // возможно пароль уже закодирован с помощью нового MD5
                            if (user == null)
                                user = Authorization.Users.FindByBarcodeOnly(
                                    MD5.Digest(barcode).ToString());
                            if (user != null && user != User)
                            {
                                Host.ShowBallon(ObjectNode, TR.Translate("BLI2Qg-1958", "The password must be unique!"));
                                Host.LinkErrors.Add(new ConfigError(User,
                                    string.Format(TR.Translate("BLI2Mg-1954", "The {0} user has the same barcode!"), user.Name)
                                    , true));
                                return false;
                            }
                        }
                    }
                    else
                        if (propertyName == "Warehouses")
                        {
                            // Reads the user's current warehouse list; newValue is not used for
                            // this property.
                            if (User.WarehouseIds.Count == 0)
                            {

                                Host.ShowBallon(ObjectNode, TR.Translate("BLI2NQ-1956", "The user must have at least one warehouse!"));
                                Host.LinkErrors.Add(new ConfigError(User, TR.Translate("BLI2NQ-1956", "The user must have at least one warehouse!")));
                                return false;
                            }
                        }

            return base.Validate(propertyName, newValue, oldValue);
        }
        #endregion

        public override string GetDisplayText()
        {
            // For example, name "Admin" and id "8" give the translated pattern filled with Admin
            // and 8.
            return string.Format(TR.Translate("BLI2MQ-1953", "User: {0}; Id: {1}"), User.Name, User.Id);
        }

        public override string GetIconName()
        {
            return "Пользователь";

        }
        #region Интерфейс Formable
        /// <summary>
        /// Edit form; null until the first Edit, and null again after disposal or a failed fill.
        /// </summary>
        NewUserForm userFrm;

        /// <summary>
        /// Returns null without a form when the user has no tree node, or when FillForm throws; in
        /// that case the form is dropped before any event is subscribed.
        /// </summary>
        Control InitForm()
        {
            if (userFrm == null)
            {
                if (ObjectNode == null)
                    return null;
                userFrm = new NewUserForm();
                userFrm.ShowControlButtons = false;
                try
                {
                    FillForm();
                }
                catch
                {
                    userFrm = null;
                    return userFrm;
                }
                userFrm.Save += new EventHandler(userFrm_Save);
                userFrm.Cancel += new EventHandler(userFrm_Cancel);
                userFrm.Disposed += new EventHandler(userFrm_Disposed);
            }
            return userFrm;
        }

        /// <summary>
        /// Устанавливает значения в форму
        /// </summary>
        void FillForm()
        {
            userFrm.AddedUser = User;
            userFrm.Environment = Host.LinkEnvironmentWhereChanged();
            // The parent group is taken from the manager of the parent tree node.
            userFrm.ParentGroup = Host.GetManager(ObjectNode.ParentNode).Object as UserGroup;
            userFrm.Warehouses = Host.LinkWarehouses();
            userFrm.Authorization = Host.Authorization;
            userFrm.EnvironmentHost = Host;
            userFrm.DesignHost = Host;
            userFrm.FillForm();
        }

        /// <summary>
        /// Unsubscribes and clears the field so that a later Edit builds a new form.
        /// </summary>
        void userFrm_Disposed(object sender, EventArgs e)
        {
            userFrm.Save -= new EventHandler(userFrm_Save);
            userFrm.Cancel -= new EventHandler(userFrm_Cancel);
            userFrm.Disposed -= new EventHandler(userFrm_Disposed);
            userFrm = null;
        }

        /// <summary>
        /// Reports the change with the current name and the stored previous name, then refreshes
        /// the view.
        /// </summary>
        void userFrm_Save(object sender, EventArgs e)
        {
            Host.UserNameChanging(ObjectNode, User.Name, userName);
            UpdateView();
            Host.NotifyChanged(this);
        }
        void userFrm_Cancel(object sender, EventArgs e)
        {
            FillForm();
        }

        #region Команды

        /// <summary>
        /// These commands are offered whatever the context item is.
        /// </summary>
        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            commands.Add(Commands.Edit);
            commands.Add(Commands.Remove);
            commands.Add(Commands.Up);
            commands.Add(Commands.Down);
            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command)
        {
            if (command == Commands.Edit)
                return Edit();
            else if (command == Commands.Remove)
            {
                return Remove();
            }
            return base.ExecuteCommand(command);
        }
        #endregion


        /// <summary>
        /// A pasted user gets a fresh GUID id, so the copy does not keep the original's id.
        /// </summary>
        public override void OnPasted()
        {
            User.Id = System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Internal so that removing a group can remove each of its users; the form is cancelled
        /// and closed before the node goes.
        /// </summary>
        internal bool Remove()
        {
            if (userFrm != null)
            {
                userFrm.DialogResult = DialogResult.Cancel;
                userFrm.Close();
            }
            Host.RemoveNode(ObjectNode);
            return true;
        }

        /// <summary>
        /// The first call builds and fills the form, and later calls refill it from the user before
        /// showing it.
        /// </summary>
        bool Edit()
        {
            Cursor.Current = Cursors.WaitCursor;
            bool isNew = false;
            if (userFrm == null)
            {
                InitForm();
                isNew = true;
            }
            Host.ShowPage(userFrm);
            if (!isNew)
                FillForm();
            Cursor.Current = Cursors.Default;
            return true;
        }

        #endregion

    }
}
