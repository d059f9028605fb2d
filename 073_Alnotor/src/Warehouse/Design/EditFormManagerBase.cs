/*
 * Gives an environment object an Edit command that opens a form supplied by a subclass. Edit
 * creates the form through CreateForm only when none exists, runs the SetupForm hook, and then
 * shows the form as a host page. A form that is shown again is refreshed. A form that was just
 * created is not. When the form is disposed, the stored reference is cleared, so the next Edit
 * builds a new form.
 */
using System;

using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
    internal abstract class EditFormManagerBase : EnvObjectManager
    {
        Alnotor.Warehouse.StorageConnector connector;
        /// <summary>
        /// Stays null until the first Edit, and becomes null again once the form is disposed.
        /// </summary>
        Form form;

        protected abstract Form CreateForm();

        public EditFormManagerBase(StorageConnector connector, EnvironmentHost envHost)
            : base(new object(), envHost)
        {
            this.connector = connector;
        }

        void InitForm()
        {
            form = CreateForm();
            // Clearing the reference on disposal keeps Edit from showing a dead form. The next
            // Edit calls CreateForm again instead.
            form.Disposed += new EventHandler(form_Disposed);
        }

        public StorageConnector Connector { get { return connector; } }

        public override Control EditControl
        {
            // Returns null until Edit has created the form, or after the form has been disposed.
            get { return form; }
        }

        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            commands.Add(Commands.Edit);
            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command)
        {
            // Commands are matched by reference, not by any equality the command type defines.
            if ((object)command == (object)Commands.Edit)
                return Edit();
            return base.ExecuteCommand(command);
        }

        bool Edit()
        {
            bool needRefresh = false;
            if (form == null)
            {
                InitForm();
                needRefresh = true;
            }
            // Runs on every Edit, for a new form and for a reused one, before the form is shown.
            SetupForm();
            Host.ShowPage(form);
            // A freshly created form is skipped here. Only a form kept from an earlier Edit is
            // redrawn.
            if (!needRefresh)
                form.Refresh();
            return true;
        }

        protected virtual void SetupForm()
        {
        }

        public override string GetIconName()
        {
            return "Документы";
        }

        void form_Disposed(object sender, EventArgs e)
        {
            form = null;
        }
    }
}
