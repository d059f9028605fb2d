/*
 * Opens the inventory editing page: an Edit command, offered only when this manager is the context
 * item, shows a products form in the host's page area. The form is created on first use and kept
 * in a field. Later Edit calls show the same form and refresh its product list. Its Disposed
 * handler clears the field so the next Edit builds a new one.
 */
using System;

using System.Windows.Forms;

using DevExpress.XtraTreeList.Nodes;
using Alnotor.Warehouse;

using MultiLang;

namespace Alnotor.Warehouse.Design
{
    internal class ProductEditManager : EnvObjectManager
    {
        // Для будущего. Если потребуется уметь одновременно работать воразных колекциях.
        private StorageConnector connector;
        /// <summary>
        /// Null until the first Edit, and null again after the form is disposed.
        /// </summary>
        private Form form;

        /// <summary>
        /// The base gets a new plain object rather than a model entry; the data is edited through
        /// the form.
        /// </summary>
        public ProductEditManager(StorageConnector connector, EnvironmentHost envHost)
            : base(new object(), envHost)
        {
            this.connector = connector;
        }

        private void InitForm()
        {
            this.form = CreateEditForm();
            form.Disposed += form_Disposed;
        }

        /// <summary>
        /// Overridable; a form from a subclass that is not a ProductsForm is still shown, but it is
        /// not refreshed when reused.
        /// </summary>
        protected virtual Form CreateEditForm()
        {
            ProductsForm monitorForm = new ProductsForm(GetEnvironmentHost());
            return monitorForm;
        }

        public StorageConnector Connector
        {
            get { return connector; }
        }

        public override Control EditControl
        {
            get { return form; }
        }

        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            if (contextItem == this)
                commands.Add(Commands.Edit);

            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command, IObjectManager contextItem)
        {

            if (command == Commands.Edit)
            {
                Edit();
                return true;
            }

            return base.ExecuteCommand(command, contextItem);
        }

        /// <summary>
        /// The finally block restores the default cursor even if building or showing the form
        /// throws.
        /// </summary>
        private void Edit()
        {
            try
            {

                Cursor.Current = Cursors.WaitCursor;
                bool isNew = false;
                if (form == null)
                {
                    InitForm();
                    isNew = true;
                }
                Host.ShowPage(form);
                // A freshly built form already holds current data, so only a reused form is
                // refreshed.
                if (!isNew && form is ProductsForm)
                {
                    ((form as ProductsForm)).RefreshProducts();
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }

        public override string GetDisplayText()
        {
            return TR.Translate("BLIKeQ-1555", "Inventory");
        }

        public override string GetIconName()
        {
            return "Документы";
        }

        /// <summary>
        /// Dropping the reference lets the next Edit create a new form instead of showing a
        /// disposed one.
        /// </summary>
        void form_Disposed(object sender, EventArgs e)
        {
            form = null;
        }

    }
}
