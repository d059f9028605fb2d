/*
 * Commits every item held in the session buffer into the session's document, then empties the
 * buffer and marks the document modified. Begin hands off to BeginInternal, which needs a selected
 * document, checks its line count and runs base.Begin before touching the buffer. Each buffered
 * item goes through one of two document commit methods, chosen by onlyInCurrentItems, inside its
 * own DocumentLinesChangeMonitor while change tracking's cache mode is on. After each commit the
 * session's "LastChangedCurrentItems" and "LastChangedDeclaredItems" collections are merged
 * without duplicates, and the merged sets replace them in the session. Licensing exceptions still
 * finish the action; other exceptions are logged and rethrown.
 */
using System;
using System.Collections.Specialized;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Action, whish put base to declaration
	/// </summary>
	public class AcceptBufferAction : Action
	{
		#region Ctors
		/// <summary>
		/// Default ctor
		/// </summary>
		public AcceptBufferAction() { }
		#endregion

		#region Methods

        public override void Begin()
        {
            this.BeginInternal();
        }

        public override bool NeedForceDataTransactionCommit
        {
            get { return true; }
        }

        private void BeginInternal()
        {
            try
            {

                try
                {
                    if (Session.Document == null)
                        throw new Exception(LR.Get("The document is not selected in the session, and the action cannot work."));

                    MainApp.VerifyMaxDocumentLineCount(Session.Document);

                    base.Begin();

                    DocumentItemCollection buffer = Session[SessionKeys.Buffer] as DocumentItemCollection;

                    // A missing buffer, or a session value that is not a DocumentItemCollection,
                    // ends the action normally with nothing committed and the document left
                    // unmodified.
                    if (buffer == null)
                    {
                        OnFinished();
                        return;
                    }


                    // The finally block below switches cache mode off even when a commit throws,
                    // so the mode never stays on after this method.
                    ChangesTrackingManager.TurnCacheModeOn();

                    // These accumulate the union over all buffered items, because the session
                    // entries are read again after each single commit.
                    var lastChangedCurrentItems = new DocumentItemCollection();
                    var lastChangedDeclaredItems = new DocumentItemCollection();

                    try
                    {

                        if (onlyInCurrentItems)
                        {
                            foreach (DocumentItem buffItem in buffer)
                            {
                                // One monitor per item, so each commit produces its own change
                                // object, which is saved for the document before the next item
                                // starts.
                                using (var monitor = new DocumentLinesChangeMonitor(Session.Document))
                                {
                                    Session.Document.CommitItemOnlyInCurrentItems(buffItem, combineEqualCurrentItems, comparingFieldNamesForCurrentItems, Session);

                                    var change = monitor.CreateChangeObjectFromSession();
                                    ChangesTrackingManager.SaveForDocument(Session.Document, change);

                                    var coll = Session["LastChangedCurrentItems"] as DocumentItemCollection;
                                    this.SaveLastChanges(coll, lastChangedCurrentItems);

                                    var declColl = Session["LastChangedDeclaredItems"] as DocumentItemCollection;
                                    this.SaveLastChanges(declColl, lastChangedDeclaredItems);
                                }
                            }
                        }
                        else
                        {
                            foreach (DocumentItem buffItem in buffer)
                            {
                                using (var monitor = new DocumentLinesChangeMonitor(Session.Document))
                                {
                                    Session.Document.CommitItem(buffItem, null, comparingFieldNames, ignoreFieldsInDeclaredItems, combineEqualCurrentItems, comparingFieldNamesForCurrentItems, Session);

                                    var change = monitor.CreateChangeObjectFromSession();
                                    ChangesTrackingManager.SaveForDocument(Session.Document, change);

                                    var coll = Session["LastChangedCurrentItems"] as DocumentItemCollection;
                                    this.SaveLastChanges(coll, lastChangedCurrentItems);

                                    var declColl = Session["LastChangedDeclaredItems"] as DocumentItemCollection;
                                    this.SaveLastChanges(declColl, lastChangedDeclaredItems);
                                }
                            }
                        }

                        // Reached only when every item committed without throwing; the session
                        // entries are then replaced by the merged unions.
                        Session["LastChangedCurrentItems"] = lastChangedCurrentItems;
                        Session["LastChangedDeclaredItems"] = lastChangedDeclaredItems;
                    }
                    finally
                    {
                        ChangesTrackingManager.TurnCacheModeOff();
                    }

                    // The buffer is cleared only after all items are committed; if a commit
                    // throws, the buffer keeps every item, including those already committed.
                    buffer.Clear();
                    Session.Document.Modified = true;

                    Session.PersistNewProducts();


                    // With checkDocumentInfill false, the completeness check is skipped and the
                    // action always ends in the plain finished state.
                    if (checkDocumentInfill && CheckDocumentFinished())
                    {
                        Session.Document.Finished = true;

                        OnFinished(new ActionEventArgs("", ApplicationState.Finish));
                    }
                    else
                    {
                        OnFinished();
                    }
                }
                catch (Exception ex)
                {
                    Log.Write("AcceptBufferAction.Begin()", ex);
                    // Rethrown after logging, so the licensing handlers below still see licensing
                    // exceptions and any other exception reaches the caller.
                    throw;
                }
            }
            catch (Licensing.SupportUntilLicensingException exception)
            {
                MainApp.ProcessDocumentLicenseException(exception);
                this.OnFinished();
            }
            catch (Licensing.LicensingException exception)
            {
                MainApp.ProcessDocumentLicenseException(exception);
                this.OnFinished();
            }
        }

        /// <summary>
        /// Appends each item of the source that lastChangedItems does not already contain, so for
        /// {A} and a source {A, B} the result is {A, B}. A null source adds nothing.
        /// </summary>
        private void SaveLastChanges(DocumentItemCollection documentItemCollection, DocumentItemCollection lastChangedItems)
        {
            if (documentItemCollection != null)
            {
                foreach(var documentItem in documentItemCollection)
                {
                    if(!lastChangedItems.Contains(documentItem))
                    {
                        lastChangedItems.Add(documentItem);
                    }
                }
            }
        }

		/// <summary>
		/// Sets a value showing that the document is completely declared
		/// </summary>
		private bool CheckDocumentFinished()
		{
			// Gives false at the first declared item whose declared quantity exceeds its current
			// quantity. Declared 5 with current 3 gives false, while current 7 counts as complete.
			// An empty declared list gives true.
			DocumentItemCollection declaredItems = Session.Document.DeclaredItems;

			foreach (DocumentItem item in declaredItems)
			{
				if (item.DeclaredQuantity > item.CurrentQuantity) return false;
			}

			return true;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Check the document for completion
		/// </summary>
		public bool CheckDocumentInfill
		{
			get { return checkDocumentInfill; }
			set { checkDocumentInfill = value; }
		}

		/// <summary>
		/// Combine matching CurrentItems
		/// </summary>
		public bool CombineEqualCurrentItems
		{
			get { return combineEqualCurrentItems; }
			set { combineEqualCurrentItems = value; }
		}

		/// <summary>
		/// Ignore fields of declared items
		/// </summary>
		public bool IgnoreFieldsInDeclaredItems
		{
			get { return ignoreFieldsInDeclaredItems; }
			set { ignoreFieldsInDeclaredItems = value; }
		}

		/// <summary>
		/// Names of fields for seraching for combines step 1
		/// </summary>
		public StringCollection ComparingFieldNames
		{
			get { return comparingFieldNames; }
		}

		/// <summary>
		/// Names of fields for seraching for combines step 2
		/// </summary>
		public StringCollection ComparingFieldNamesForCurrentItems
		{
			get { return comparingFieldNamesForCurrentItems; }
		}

		/// <summary>
		/// Only in current items
		/// </summary>
		public bool OnlyInCurrentItems
		{
			get { return onlyInCurrentItems; }
			set { onlyInCurrentItems = value; }
		}
		#endregion

		/// <summary>
		/// Defaults are combine off, completeness check on, declared-item fields not ignored, and
		/// the full commit path. The two field-name collections have getters only, so callers fill
		/// them in place.
		/// </summary>
		bool combineEqualCurrentItems;
		bool checkDocumentInfill = true;
		bool ignoreFieldsInDeclaredItems = false;
		StringCollection comparingFieldNames = new StringCollection();
		StringCollection comparingFieldNamesForCurrentItems = new StringCollection();
		public bool onlyInCurrentItems = false;


		protected override void DisposeInternalResources()
		{
		}
	}
}
