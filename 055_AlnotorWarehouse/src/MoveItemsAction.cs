/*
 * Holds the settings of a visual action that moves items from a source to a destination. These are
 * the two endpoints plus each side's button captions, prompts and item display formats. It is a
 * plain property bag derived from VisualAction with no logic of its own. Source and Destination
 * start as empty strings, while the six text and format settings stay null until something sets
 * them.
 */
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design;


namespace Alnotor.Warehouse
{
    /// <summary>
    /// ComVisible(false) hides this class from COM, unlike the actions here that carry a Guid and
    /// ProgId with an AutoDual class interface.
    /// </summary>
    [ComVisible(false)]
    public class MoveItemsAction : VisualAction
    {
        private string source = "";
        private string destination = "";

        private string addButtonText;
        private string removeButtonText;
        private string sourceWelcomeText;
        private string destWelcomeText;
        private string sourceItemFormat;
        private string destItemFormat;

        public MoveItemsAction()
            : base()
        {
        }

        /// <summary>
        /// Source and Destination use a string editor whose text cannot be typed into, while the
        /// captions and formats below use the ordinary string editor. Each editor is named by type
        /// and assembly string and is resolved only at design time.
        /// </summary>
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
