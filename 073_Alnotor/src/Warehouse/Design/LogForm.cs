/*
 * Hosts a LogControl that fills the whole area and exposes its members as its own: the log
 * toggles, the terminal text, the selected action id, the GotoAction event and message writing.
 * Callers never reach the inner control directly. The inner control is created in
 * InitializeComponent, which the constructor runs only after checking its debugger argument. Every
 * forwarding member therefore relies on construction having completed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;


namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Summary description for LogForm.
    /// </summary>
    internal class LogForm : System.Windows.Forms.Control
    {
        /// <summary>
        /// Created in InitializeComponent; until then every property, event accessor and
        /// WriteMessage would dereference null.
        /// </summary>
        private LogControl logControl1;
        private Debugger debugger;

        public bool IsLogDocumentChanges
        {
            get
            {
                return logControl1.IsLogDocumentChanges;
            }
        }
        public bool IsLogSessionChanges
        {
            get
            {
                return logControl1.IsLogSessionChanges;
            }
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// A null debugger throws ArgumentNullException before any child control is built.
        /// </summary>
        public LogForm(Debugger debugger)
        {
            if (debugger == null)
                throw new ArgumentNullException("debugger");
            this.debugger = debugger;

            InitializeComponent();
        }

        /// <summary>
        /// Each call adds one record to the inner log control, keyed by the given action id.
        /// </summary>
        public void WriteMessage(string actionId, string message)
        {
            logControl1.AddLogRecord(actionId, message);
        }

        public string Terminal
        {
            get
            {
                return logControl1.Terminal;
            }
            set
            {
                logControl1.Terminal = value;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Handlers are attached to and removed from the inner control directly rather than
        /// re-raised here, so they run whenever LogControl raises GotoAction.
        /// </summary>
        public event EventHandler GotoAction
        {
            add
            {
                logControl1.GotoAction += value;
            }
            remove
            {
                logControl1.GotoAction -= value;
            }
        }

        /// <summary>
        /// Read straight from the inner control on each access; nothing is cached here.
        /// </summary>
        public string SelectedItemActionId
        {
            get 
            { 
                return logControl1.SelectedItemActionId;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LogForm));
            this.logControl1 = new Alnotor.Warehouse.Design.LogControl();
            this.SuspendLayout();
            // 
            // logControl1
            // 
            this.logControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logControl1.Location = new System.Drawing.Point(0, 0);
            this.logControl1.Name = "logControl1";
            this.logControl1.Size = new System.Drawing.Size(592, 318);
            this.logControl1.TabIndex = 0;
            // 
            // LogForm
            // 
            this.ClientSize = new System.Drawing.Size(592, 318);
            this.Controls.Add(this.logControl1);
            this.Name = "LogForm";
            this.Text = LocalizationResources.GetString("Design\\Debugging\\LogForm.cs:104");
            this.ResumeLayout(false);

        }
        #endregion
    }
}
