/*
 * Runs the pre-opening operation named by a document's type before the document opens, and starts
 * a document's own workflow. Each BeforeOpeningDocument overload stores its target and completion
 * callback, then the shared private method clones the description and starts the operation as a
 * workflow. It pumps UI messages until the workflow's Ended handler clears the running flag, then
 * reports which fields changed. UpdateDocumentFromDescription applies that list back to a local
 * document. EndSelectDocument resumes or drops the form suspended during the operation and clears
 * IsRunning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Alnotor.CompactForms;
using ICSharpCode.SharpZipLib.Zip;
using System.Data;
using Alnotor.Barcoding;
using Alnotor.DataCollection;
using System.IO;
using MessageBox = Alnotor.CompactForms.MessageBox;
namespace Alnotor.Warehouse.Compact
{
    public class DocumentOpeningService
    {
        delegate void intForOpenDelegate(DocumentDescription x, ApplicationState y);

        /// <summary>
        /// Created on the first pre-opening run and reset on later runs.
        /// </summary>
        private ManualResetEvent waitBeforeOpeningEnded;

        /// <summary>
        /// Set while a pre-opening workflow runs; the wait loop in _BeforeOpeningDocument continues
        /// until the Ended handler clears it.
        /// </summary>
        private bool beforeOpeningDocumentRunning;
        private ApplicationState beforeOpeningDocumentResult;

        bool isRunning;

        /// <summary>
        /// The target of the current run and its callback. Each overload nulls the other overload's
        /// callback, so only one of them fires.
        /// </summary>
        DocumentDescription selectedDescr;
        Document selectedDoc;
        Action<DocumentDescription, ApplicationState> onBeforeOpeningDocumentEnded_Descr;
        Action<Document, ApplicationState> onBeforeOpeningDocumentEnded_Doc;

        FormControl hostForm;
        
        public DocumentOpeningService(FormControl hostForm)
        {
            if (hostForm == null)
                throw new ArgumentNullException("hostForm");
            // The form is later handed to FormStack as the suspended form.
            this.hostForm = hostForm;
        }

        public bool IsRunning
        {
            get { return isRunning; }
        }
        public void BeginSelectDocument()
        {
            isRunning = true;
        }
        public bool BeforeOpeningDocument(Document doc, out bool executed, out List<string> changedFieldsNames, Action<Document, ApplicationState> onBeforeOpeningDocumentEnded)
        {
            if (doc == null)
                throw new ArgumentNullException("doc");
            // In the Document overload, both the document and its description are recorded, and
            // the callback receives the Document.
            onBeforeOpeningDocumentEnded_Descr = null;
            onBeforeOpeningDocumentEnded_Doc = onBeforeOpeningDocumentEnded;
            selectedDoc = doc;
            selectedDescr = doc.DocDescription;
            return _BeforeOpeningDocument(doc.DocDescription, out executed, out changedFieldsNames);
        }
        public void EndSelectDocument(bool opened)
        {
            // If nothing was opened, the form suspended for the pre-opening operation is resumed;
            // otherwise the suspension is dropped.
            if (!opened)
            {
                FormStack.ResumeSuspendedForm();
            }
            else
            {
                FormStack.ResetSuspendedForm();
            }
            isRunning = false;
        }
        public bool BeforeOpeningDocument(DocumentDescription descr, out bool executed, out List<string> changedFieldsNames, Action<DocumentDescription, ApplicationState> onBeforeOpeningDocumentEnded)
        {
            if (descr == null)
                throw new ArgumentNullException("descr");
            onBeforeOpeningDocumentEnded_Descr = onBeforeOpeningDocumentEnded;
            // No Document exists for a bare description, so selectedDoc is cleared and the
            // callback receives the description.
            onBeforeOpeningDocumentEnded_Doc = null;
            selectedDescr = descr;
            selectedDoc = null;
            return _BeforeOpeningDocument(descr, out executed, out changedFieldsNames);
        }

        /// <summary>
        /// Returns true with executed false and an empty list when there is no matching type, no
        /// operation name, or an operation with no actions. Otherwise it returns true only if the
        /// workflow ended in Finish or LocalFinish.
        /// </summary>
        private bool _BeforeOpeningDocument(DocumentDescription descr, out bool executed, out List<string> changedFieldsNames)
        {
            changedFieldsNames = new List<string>();
            // The clone keeps the fields as they were before the operation edits descr, for the
            // difference computed at the end.
            DocumentDescription firstDescription = (DocumentDescription)descr.Clone();
            executed = false;

            var docType = Environment.DocumentTypes.FindByName(descr.DocumentTypeName);
            if (docType == null) return true;
            if (String.IsNullOrEmpty(docType.BeforeDocumentOpeningOperation))
                return true;

            var ope = Environment.Operations.FindByName(docType.BeforeDocumentOpeningOperation);
            if (ope == null || ope.Actions == null || ope.Actions.Count == 0)
                return true;

            ope.IsInteractive();
            // Publishes the operation and description in the session for the workflow; the Ended
            // handler removes the operation entry.
            FormStack.Session["editedDocument"] = ope;
            FormStack.Session[SessionKeys.ActionDocumentDescription] = descr;

            if (waitBeforeOpeningEnded == null) waitBeforeOpeningEnded = new ManualResetEvent(false);
            else waitBeforeOpeningEnded.Reset();

            beforeOpeningDocumentRunning = true;
            beforeOpeningDocumentResult = ApplicationState.Normal;

            this.isRunning = true;

            FormStack.SetSuspendedForm(hostForm);//для корректного сворачивания пользовательских действий при старте работы
            ActionWorkflow wf = ActionWorkflow.Create((IActivity)ope, descr);
            // The host form stays open after the workflow finishes.
            wf.NeedCloseFormAfterFinished = false; 
            wf.Ended += BeforeOpenDocument_WorkflowEnded;
            wf.Start();

            executed = true;

            // Blocks the caller while the UI stays responsive. Every 300ms of waiting, DoEvents
            // processes messages, which lets the workflow run and its Ended handler clear the
            // running flag.
            while (!waitBeforeOpeningEnded.WaitOne(300, false) && this.beforeOpeningDocumentRunning)
                Application.DoEvents();

            // Computed whatever the result, so the caller receives the changes even from a
            // cancelled operation.
            changedFieldsNames = GetDocumentDescriptionsDifference(firstDescription, descr);

            return (this.beforeOpeningDocumentResult == ApplicationState.Finish || this.beforeOpeningDocumentResult == ApplicationState.LocalFinish);
        }

        private void BeforeOpenDocument_WorkflowEnded(object sender, WorkflowEventArgs e)
        {
            var result = e.State;
            // The result is stored before the running flag is cleared, so the wait loop returns
            // the final state. Then the callback stored by the chosen overload is invoked.
            this.beforeOpeningDocumentResult = result;            
            this.beforeOpeningDocumentRunning = false;

            if (FormStack.Session.Contains("editedDocument"))
                FormStack.Session.Remove("editedDocument");

            if (onBeforeOpeningDocumentEnded_Descr != null)
                onBeforeOpeningDocumentEnded_Descr(selectedDescr, result);
            else if (onBeforeOpeningDocumentEnded_Doc != null)
                onBeforeOpeningDocumentEnded_Doc(selectedDoc, result);
        }

        public ActionWorkflow RunDocumentWorkflow(Document document, DocumentType documentType)
        {
            try
            {
                // Returns null after showing a message when the type has no actions or when
                // starting fails.
                if (documentType.Actions.Count == 0)
                {
                    MessageBox.Show(LR.Get("Incorrect document type description. Operations absent."));
                    return null;
                }

                try
                {
                    // A failed abort of the running exchange is only logged, so the document still
                    // opens.
                    if (AdvDataExchanger.CurrentExchanger != null)
                        AdvDataExchanger.CurrentExchanger.Abort();
                }
                catch (Exception ex1)
                {
                    Log.Write("DocumentSelectionForm.EditDocument abort exchange", ex1);
                }
                // This is the same session key the pre-opening step uses, here holding the
                // document itself.
                FormStack.Session["editedDocument"] = document;
                var wf = ActionWorkflow.Create(document);
                wf.Start();
                return wf;
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Error when opening the document"), ex);
                MessageBox.Show(LR.Get("Internal error when opening a document. For more information, see errors. log"));

                return null;
            }
        }

        /// <summary>
        /// Applies the names from GetDocumentDescriptionsDifference. A name still present in the
        /// description is set on the document with its new value, and a name gone from the
        /// description is removed from the document if it has it.
        /// </summary>
        public static void UpdateDocumentFromDescription(Document document, DocumentDescription documentDescription, List<string> changedFieldsNames)
        {
            if (document == null || documentDescription == null || changedFieldsNames == null)
                return;

            // Null inputs or a server-hosted document leave the document unchanged.
            if (document.ServerHosted)
            {
                return;
            }

            foreach (string changedFieldName in changedFieldsNames)
            {
                bool existsInFirstDescription = document.Fields.Contains(changedFieldName);

                if (documentDescription.Fields.Contains(changedFieldName))
                {
                    object value = documentDescription.Fields[changedFieldName];
                    document.SetField(changedFieldName, value);
                }
                else if(existsInFirstDescription)
                {
                    FieldValue removed = document.Fields.FindByFieldName(changedFieldName);
                    if (removed != null)
                        document.Fields.Remove(removed);
                }
            }
        }

        public static List<string> GetDocumentDescriptionsDifference(DocumentDescription firstDocumentDescription, DocumentDescription secondDocumentDescription)
        {
            // Collects fields removed from the first description, plus fields of the second that
            // are new or not Equal to the first's. For example, first {A=1,B=2} and second
            // {A=1,B=3,C=4} yield [B, C], while first {A,B} and second {A} yields [B].
            if (firstDocumentDescription == null || secondDocumentDescription == null)
                return null;

            List<string> diffFields = new List<string>();

            foreach(FieldValue field in firstDocumentDescription.Fields)
            {
                string fieldName = field.FieldName;

                bool existsInFirstDescription  = firstDocumentDescription.Fields.Contains(fieldName);
                bool existsInSecondDescription = secondDocumentDescription.Fields.Contains(fieldName);

                if (existsInFirstDescription && !existsInSecondDescription)
                    diffFields.Add(fieldName);
            }

            foreach(FieldValue field in secondDocumentDescription.Fields)
            {
                string fieldName = field.FieldName;

                if (firstDocumentDescription.Fields.Contains(fieldName))
                {
                    FieldValue cachedField = firstDocumentDescription.Fields.FindByFieldName(fieldName);
                    if (!field.Equals(cachedField))
                        diffFields.Add(fieldName);
                }
                else
                    diffFields.Add(fieldName);
            }

            return diffFields;
        }
    }
}
