/*
 * Declares a visual action that moves items from a source to a destination. It holds only the
 * configuration: the two endpoints, the captions of the add and remove buttons, a welcome text for
 * each side and an item display format for each side. The object does no moving itself, and each
 * property simply stores what the designer sets.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Alnotor.Warehouse.Design;
using MultiLang;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class MoveItemsAction : VisualAction
    {
        public MoveItemsAction()
            : base()
        {
        }

        /// <summary>
        /// Source and Destination start empty and are edited with the non-editable text editor
        /// named on their properties.
        /// </summary>
        private string source = "";
        private string destination = "";
        /// <summary>
        /// The button captions start from TR.Translate calls, which run once for each new instance.
        /// </summary>
        private string addButtonText = TR.Translate("AZA2ow-29", "Add");
        private string removeButtonText = TR.Translate("AZA2pg-30", "Remove");        
        private string sourceWelcomeText = "";
        private string destWelcomeText = "";
        /// <summary>
        /// The item formats start null, not empty like the other strings here. Readers of
        /// SourceItemFormat and DestItemFormat must therefore treat null as the unset state.
        /// </summary>
        private string sourceItemFormat = null;
        private string destItemFormat = null;
        
        [Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Source
        {
            get { return source; }
            set { source = value; }
        }

        [Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Destination
        {
            get { return destination; }
            set { destination = value; }
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string AddButtonText
        {
            get { return addButtonText; }
            set { addButtonText = value; }
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string RemoveButtonText
        {
            get { return removeButtonText; }
            set { removeButtonText = value; }
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string SourceWelcomeText
        {
            get { return sourceWelcomeText; }
            set { sourceWelcomeText = value; }
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string DestWelcomeText
        {
            get { return destWelcomeText; }
            set { destWelcomeText = value; }
        }
        
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string SourceItemFormat
        {
            get { return sourceItemFormat; }
            set { sourceItemFormat = value; }
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string DestItemFormat
        {
            get { return destItemFormat; }
            set { destItemFormat = value; }
        } 
    }
}
