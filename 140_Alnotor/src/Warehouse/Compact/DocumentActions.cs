using System;
using System.Linq;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Action for selecting a line from a document.
    /// </summary>
    public class SelectDocumentLineAction : Alnotor.Warehouse.Compact.Action
    {
        private DocumentQuery query = new DocumentQuery();
        private string sessionVariable = SessionKeys.SelectedLine;

        /// <summary>
        /// Creates an action instance.
        /// </summary>
        public SelectDocumentLineAction()
            : base()
        {
        }

        /// <summary>
        /// Defines the method and pattern to select a document line.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Content)]
        public DocumentQuery Query
        {
            get { return query; }
        }

        /// <summary>
        /// Defines the session variable for storing the query result.
        /// </summary>
        public string SessionVariable
        {
            get
            {
                // Braces and surrounding spaces are removed, so "{SelectedLine}" and
                // "SelectedLine" name the same session key.
                return sessionVariable.Replace("{", "").Replace("}", "").Trim();
            }
            set
            {
                this.sessionVariable = value;
            }
        }

        /// <summary>
        /// Starts the action.
        /// </summary>
        public override void Begin()
        {
            // The raw field is tested, not the property, so only a null or empty setting falls
            // back to the default key; a value of only braces or spaces yields an empty key.
            if (this.sessionVariable == null || this.sessionVariable == "")
                Session[SessionKeys.SelectedLine] = query.SelectLine(this.Session);
            else
                Session[this.SessionVariable] = query.SelectLine(this.Session);
            // The selection is stored before base.Begin and OnFinished run, so anything reacting
            // to completion already sees the session value.
            base.Begin();
            // Non-interactive: the action completes immediately inside Begin.
            this.OnFinished();
        }

        protected override void DisposeInternalResources()
        { }
    }


    /// <summary>
    /// Action for selecting multiple lines from a document.
    /// </summary>
    public class SelectDocumentLinesAction : Alnotor.Warehouse.Compact.Action
    {
        private DocumentQuery query = new DocumentQuery();
        private string sessionVariable = SessionKeys.SelectedLines;

        /// <summary>
        /// Creates an action instance.
        /// </summary>
        public SelectDocumentLinesAction()
            : base()
        {
        }

        /// <summary>
        /// Defines the method and pattern to select document lines.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Content)]
        public DocumentQuery Query
        {
            get { return query; }
        }

        /// <summary>
        /// Defines the session variable for storing the query results.
        /// </summary>
        public string SessionVariable
        {
            get
            {
                // Same brace stripping as the single-line action, so "{SelectedLines}" and
                // "SelectedLines" address one key.
                return sessionVariable.Replace("{", "").Replace("}", "").Trim();
            }
            set
            {
                sessionVariable = value;
            }
        }

        /// <summary>
        /// Starts the action.
        /// </summary>
        public override void Begin()
        {
            // Null or empty falls back to SessionKeys.SelectedLines; otherwise the stripped name
            // from SessionVariable is used.
            if (this.sessionVariable == null || this.sessionVariable == "")
                Session[SessionKeys.SelectedLines] = query.SelectLines(this.Session);
            else
                Session[this.SessionVariable] = query.SelectLines(this.Session);
            base.Begin();
            // Finishes synchronously; no operator input is awaited.
            this.OnFinished();
        }

        protected override void DisposeInternalResources()
        { }
    }
}
