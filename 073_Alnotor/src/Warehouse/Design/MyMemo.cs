/*
 * An in-place editor for EnvironmentTree node text that wraps a TemplateTextBox with highlighting
 * and intellisense. SetTree loads a node's text with the change handler detached, so loading does
 * not count as a user edit. As the user types, the control resizes to fit its wrapped text, and a
 * 50 ms timer then sends the new height to the tree, relayouts it and reopens the editor with the
 * caret kept. Enter without Ctrl, or Escape, closes the editor. RepositoryItemMyMemoEdit registers
 * the editor with DevExpress under its name in its static constructor.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Drawing;
using System.Drawing;
using DevExpress.XtraTreeList.Nodes;
using Alnotor.Intellisense;
using Alnotor;

namespace Alnotor.Warehouse.Design
{
    public class MyMemo : BaseEdit
    {
        DevExpress.XtraTreeList.Nodes.TreeListNode node;
        EnvironmentTree evnTree;
        /// <summary>
        /// Text as loaded by SetTree. IsModified compares against it, so editing back to the
        /// original reads as unmodified.
        /// </summary>
        private string origText;
        bool loadingText;
        TemplateTextBox textBox;        
        System.Windows.Forms.Timer myTimer;

        internal bool isNodeTextChanged;

        /// <summary>
        /// Null text becomes "". AllContentIsExpression changes only when the node's Tag is an
        /// ActionManager, and otherwise keeps its previous value, true from the constructor. The
        /// text is colorized before origText is taken. The handler is attached again only after
        /// loading, CalcHeight then fits the control to the new text, and IsModified is cleared a
        /// second time after it.
        /// </summary>
        internal void SetTree(TreeListNode node, EnvironmentTree evnTree, string text)
        {
            if (text == null)
                text = "";
            loadingText = true;
            textBox.TextChanged -= TextBox_TextChanged;

            this.node = node;
            this.evnTree = evnTree;
            this.isNodeTextChanged = false;

            ActionManager manager = node.Tag as Design.ActionManager;
            if(manager!=null)
                this.textBox.AllContentIsExpression = manager.AllContentIsExpression();
            this.Text = text;            
            textBox.Colorize();
            this.origText = this.Text;
            this.IsModified = false;

            this.EditValue = this.Text;
            this.isResizeNode = false;

            this.textBox.Focus();
            textBox.TextChanged += TextBox_TextChanged;
            CalcHeight();
            IsModified = false;
            this.textBox.SetIntellisenseBoxOwner(evnTree);
            loadingText = false;
        }
        internal TreeListNode EditingNode
        {
            get { return this.node; }
        }
        
		/// <summary>
		/// Converts a screen point into text-box coordinates and puts the caret, with nothing
		/// selected, at the nearest character. A result of -1 leaves the selection as it is.
		/// </summary>
		internal void SetPosition(Point point)
		{
            Point pt = this.textBox.PointToClient(point);
            int pos = this.textBox.GetCharIndexFromPosition(pt);

            if (pos > -1)
                this.textBox.Select(pos, 0);
		}

        /// <summary>
        /// Acts only when the text differs from EditValue. It then copies the text into EditValue
        /// and lets TextChanged resize.
        /// </summary>
        void TextBox_TextChanged(object sender, EventArgs e)
        {
            if (!object.Equals(Text, EditValue))
            {                
                EditValue = Text;
                TextChanged();
            }
        }

        internal bool isResizeNode { get; set; }

        public IntellisenseManager IntellisenseManager
        {            
            get { return textBox.IntellisenseManager; }
        }
        internal Alnotor.SizeableImageListBox IntellisenseBox
        {
            get { return textBox.IntellisenseBox; }
        }
        internal Alnotor.FormIntellisenseBox FormIntellisenseBox
        {
            get { return textBox.FormIntellisenseBox; }
        }

        public bool Multiline { get; set; }

        /// <summary>
        /// Lower bound for the height in CalcHeight. Size.Empty has a height of 0.
        /// </summary>
        Size defSize = Size.Empty;

        /// <summary>
        /// Replaces the base children with the text box filling the control. Because there are no
        /// scrollbars and words wrap, the text is visible only while the control's height follows
        /// the content, which is why CalcHeight exists.
        /// </summary>
        public MyMemo()
        {
            textBox = new TemplateTextBox();
            StringEditorForm.SetDefaultHighlightDescriptors(textBox);

            this.textBox.KeyDown += TextBox_KeyDown;
            textBox.Dock = DockStyle.Fill;
            textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBox.WordWrap = true;

            textBox.Font = System.Drawing.SystemFonts.MessageBoxFont;
            textBox.FilterAutoComplete = false;
            textBox.ScrollBars = RichTextBoxScrollBars.None;
            textBox.AllContentIsExpression = true;
            this.Controls.Clear();
            this.Controls.Add(textBox);
        }

        /// <summary>
        /// Keys already handled elsewhere are ignored. Enter without Ctrl is consumed and closes
        /// the editor, and Ctrl+Enter is left to the text box. Escape marks the editor unmodified
        /// before it closes, then asks the tree for a new layout.
        /// </summary>
        void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && !e.Control)
            {
                // проверяем нажатие Enter
                if (e.Handled)
                    return;

                e.Handled = true;
                evnTree.CloseEditor();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Нажатие Esc
                if (e.Handled)
                    return;
                else this.IsModified = false;

                RestoreNodeText();
                evnTree.CloseEditor();
                evnTree.LayoutChanged();
            }
        }

        /// <summary>
        /// Passes focus that lands on the wrapper itself on to the inner text box.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if ((textBox != null && this.ContainsFocus && !textBox.ContainsFocus))
                textBox.Focus();                
        }

        /// <summary>
        /// Loads the document type's templates and XML into the text box, which its intellisense
        /// uses.
        /// </summary>
        public void InitIntellisense(string docTypeName, StringTemplatesLoader st, Control owner, bool currentlyDebuggedAction)
        {            
            ForLoadDocumentData data =
                new ForLoadDocumentData(true, st);

            textBox.LoadTypes(docTypeName, st.contentTemplates, st.xmlDoc, currentlyDebuggedAction, data);
        }

        public void CloseIntellisenseBox()
        {
            if (FormIntellisenseBox != null)
                FormIntellisenseBox.Visible = false;
        }

        private bool AcceptsReturn
        {
            get { return true; }
        }
        public override string EditorTypeName
        {
            get { return RepositoryItemMyMemoEdit.EditorName; }
        }

        int CalcFromPosition()
        {
            Point first = textBox.GetPositionFromCharIndex(0);
            Point last = textBox.GetPositionFromCharIndex(Text.Length);

            int diff = last.Y - first.Y;
            diff += textBox.Font.Height + textBox.Margin.Vertical;
            return diff;
        }

        /// <summary>
        /// Creates the timer lazily. Starting a timer that is already running does not restart it,
        /// so several resizes within 50 ms lead to one ResizeNode call.
        /// </summary>
        System.Windows.Forms.Timer Timer
        {
            get
            {
                if (myTimer == null)
                {
                    myTimer = new System.Windows.Forms.Timer();
                    myTimer.Tick += (o, e) => ResizeNode();
                    myTimer.Interval = 50;
                }
                return myTimer;
            }
        }

        /// <summary>
        /// Height differences of 2 px or less are ignored, so rounding does not set off relayouts.
        /// For example, a height of 51 with 52 calculated stays at 51.
        /// </summary>
        void CalcHeight()
        {
            int calc = CalcFromPosition();

            if(calc<defSize.Height)
                calc = defSize.Height;

            int abs = Math.Abs(Height-calc);

            if (abs > 2)
            {
                Height = calc;
                Timer.Start();
            }
        }
        /// <summary>
        /// Resizes only for user edits. While SetTree loads, the handler is detached, and
        /// IsModified is false.
        /// </summary>
        void TextChanged()
        {            
            if (IsModified)
                CalcHeight();
        }

        public override string Text
        {
            get { return textBox.Text; }
            set
            {
                textBox.Text = value;
            }
        }

        public int SelectionStart
        {
            get { return textBox.SelectionStart; }
            set { textBox.SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { return textBox.SelectionLength; }
            set { textBox.SelectionLength = value; }
        }

        public string SelectedText
        {
            get { return textBox.SelectedText; }
            set { textBox.SelectedText = value; }
        }

        /// <summary>
        /// Reports the text box's Modified flag, except that text equal to origText clears the flag
        /// in both places and reads as false. The setter keeps the base flag and the text box flag
        /// in step.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsModified
        {
            get 
            {
                bool modified = textBox.Modified;

                if (modified && this.origText == this.Text)
                {
                    this.textBox.Modified = false;
                    base.IsModified = false;
                    return false;
                }

                return modified;
            }
            set
            {
                base.IsModified = value;
                if (textBox.Modified != value)                
                    textBox.Modified = value;                                    
            }
        }

        /// <summary>
        /// The timer is stopped first, so each start leads to one tick. The caret and the modified
        /// flag are saved because the relayout and ShowEditor reload the editor. isResizeNode keeps
        /// the control visible in the meantime, and ChangedHeightNode carries the new height to the
        /// tree during the layout. A disposed object is ignored, and other exceptions are logged.
        /// </summary>
        void ResizeNode()
        {
            myTimer.Stop();
            if (node != null)
            {
                try
                {
                    int selStart = this.SelectionStart;
                    bool modif = IsModified;
                    IsModified = false;
                    isResizeNode = true;
                    evnTree.ChangedHeightNode = new ForCalcHeightNode(node, Height);

                    evnTree.LayoutChanged();
                    evnTree.ShowEditor();
                    SelectionStart = selStart;
                    isResizeNode = false;
                    this.EditValue = Text;

                    IsModified = modif;                    
                    evnTree.ChangedHeightNode = null;
                }
                catch (ObjectDisposedException){}
                catch (Exception ex)
                {
                    Log.Write(ex);
                }
            }
        }

        internal void RestoreNodeText()
        {
        }


        /// <summary>
        /// While isResizeNode is set, any hide is undone and the base handler is skipped, so the
        /// editor stays visible during the relayout.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (isResizeNode)
            {
                if (!Visible)
                    Visible = true;
                return;
            }
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Escape and Ctrl+Enter are not claimed as the editor's own keys. Plain Enter and all
        /// other keys are kept by the editor.
        /// </summary>
        public override bool IsNeededKey(KeyEventArgs e)
        {
            return (e.KeyCode != Keys.Escape) &&
                (e.KeyCode != Keys.Return ||
                !e.Control); // для мультилайновых едитов не нужно произовдить скрытие едита, если он показан            
        }
    }

    /// <summary>
    /// Carries the node and the height the editor asks for through
    /// EnvironmentTree.ChangedHeightNode during one relayout.
    /// </summary>
    internal class ForCalcHeightNode
    {
        public ForCalcHeightNode(TreeListNode node, int height)
        {
            this.Node = node;
            this.Height = height;
        }
        internal TreeListNode Node { get; set; }
        internal int Height { get; set; }
    }

    [UserRepositoryItem("Register")]
    public class RepositoryItemMyMemoEdit : RepositoryItemMemoEdit
    {
        /// <summary>
        /// Set by the static constructor. MyMemo.EditorTypeName reads this field, which runs the
        /// static constructor, so the editor is registered before its name is first used.
        /// </summary>
        internal static string EditorName;

        public override string EditorTypeName
        {
            get { return EditorName; }
        }

        #region Registration
        static RepositoryItemMyMemoEdit()
        {
            EditorName = "MyMemo";            
            Register();
        }
        /// <summary>
        /// Adds an entry to the DevExpress default editor registry that pairs MyMemo with this
        /// repository item, MemoEditViewInfo and MemoEditPainter under EditorName.
        /// </summary>
        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EditorName, typeof(MyMemo),
                typeof(RepositoryItemMyMemoEdit), typeof(MemoEditViewInfo), new MemoEditPainter(), true));
        }
        #endregion
    }
}
