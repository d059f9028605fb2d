/*
 * Builds a word-wrapping memo editor for item names, whose read-only state follows the current
 * manager of an environment host. Every editor it creates is one shared ItemNameEdit.
 * SetEnvironmentHost must be called before ReadOnly or CreateEditor is used.
 */
using DevExpress.XtraEditors.Repository;

namespace Alnotor.Warehouse.Design
{
    class NameEditRepositoryItem : RepositoryItemMemoEdit
    {
        EnvironmentHost envHost;
        ItemNameEdit nameEdit = new ItemNameEdit();

        public NameEditRepositoryItem()
        {
            this.WordWrap = true;
        }

        public void SetEnvironmentHost(EnvironmentHost envHost)
        {
            this.envHost = envHost;
        }

        /// <summary>
        /// Ignores the stored value and asks the host on each read. It is read-only when there is
        /// no current manager or that manager has NameEditable false.
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                var currentMan = envHost.GetCurrentManager();
                return (currentMan == null) || (!currentMan.NameEditable);
            }
            set
            {
                base.ReadOnly = value;
            }
        }

        public ItemNameEdit NameEdit
        {
            get { return nameEdit; }
        }


        /// <summary>
        /// Returns the same instance on every call and binds it to the current host each time.
        /// </summary>
        public override DevExpress.XtraEditors.BaseEdit CreateEditor()
        {
            nameEdit.SetEnvironment(envHost);
            return nameEdit;
        }
    }
}
