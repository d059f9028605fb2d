/*
 * Moves every line held in the session buffer into the session's document, one commit per line,
 * then clears the buffer and marks the document as modified. Each commit is watched by a change
 * monitor, and its result is saved through ChangesTrackingManager while cache mode is on for the
 * document. Cache mode is turned off in a finally block, even when a commit throws. The session's
 * last-changed current and declared collections are rebuilt as de-duplicated unions over the whole
 * batch. When CheckDocumentInfill is set and every declared line is fully picked, the document is
 * marked finished and the action ends the application instead of following NextDirection.
 */
using System;
using Alnotor.Warehouse.Compact;
using Alnotor.Execution;
using System.Collections.Generic;

using System.Runtime.InteropServices;
using Alnotor.Warehouse;


namespace Alnotor.Warehouse
{
	[Guid("b5857bd0-f1d3-4d24-9768-36451f62c4a5")]
	[ClassInterface( ClassInterfaceType.AutoDual)]
	[ProgId("Alnotor.Warehouse.AcceptBufferAction")]
	public class AcceptBufferAction : Action, ISynchronousAction
	{
		public AcceptBufferAction()
		{
		}

		/// <summary>
		/// Defaults to true, so the completeness check at the end of Begin runs unless it is
		/// switched off.
		/// </summary>
		private bool checkDocumentInfill = true;
		public bool CheckDocumentInfill
		{
			get { return checkDocumentInfill; }
			set { checkDocumentInfill = value; }
		}

		private bool combineEqualCurrentItems;
		public bool CombineEqualCurrentItems
		{
			get { return combineEqualCurrentItems; }
			set { combineEqualCurrentItems = value; }
		}

		private bool ignoreFieldsInDeclaredItems;
		public bool IgnoreFieldsInDeclaredItems
		{
			get { return ignoreFieldsInDeclaredItems; }
			set { ignoreFieldsInDeclaredItems = value; }
		}

		/// <summary>
		/// Read-only reference that callers fill in place; it is passed to CommitItem for matching
		/// against declared lines, while the next list is used for matching among current lines in
		/// both commit paths.
		/// </summary>
		private StringCollection comparingFieldNames = new StringCollection();
		public StringCollection ComparingFieldNames
		{
			get { return comparingFieldNames; }
		}

		private StringCollection comparingFieldNamesForCurrentItems = new StringCollection();
		public StringCollection ComparingFieldNamesForCurrentItems
		{
			get { return comparingFieldNamesForCurrentItems; }
		}

		private bool onlyInCurrentItems;
		public bool OnlyInCurrentItems
		{
			get { return onlyInCurrentItems; }
			set { onlyInCurrentItems = value; }
		}

		public ActionResult Begin(ActionSession session, Alnotor.Execution.SimpleApplication parentApp)
		{
			if (session.Document == null)
			{
				throw new Exception(LR.Get("В сессии не выбран документ, работа действия невозможна."));
			}

			Document document = session.Document;

			DeviceInfo device = null;
			ServerSession serverSession = ServerSession.Get();
			if (serverSession != null)
				device = serverSession.DeviceInfo;
			if (device == null)
				device = new DeviceInfo();

			// A missing or wrong-typed buffer is not an error: the action goes on to NextDirection
			// without touching the document, its state or change tracking.
			DocumentItemCollection buffer = session[SessionKeys.Buffer] as DocumentItemCollection;
			if (buffer == null)
			{
				return new ActionResult(this.NextDirection, ApplicationState.Normal, "");
			}

			ChangesTrackingManager.TurnCacheModeOn(document);
			DocumentItemCollection recentlyChangedCurrentDocumentItemCollection = new DocumentItemCollection();
			DocumentItemCollection recentlyChangedDeclaredDocumentItemCollection = new DocumentItemCollection();
			try
			{
				// The flag is tested once, outside the loops, so the whole buffer is committed the
				// same way.
				if (onlyInCurrentItems)
				{
					foreach (DocumentItem item in buffer)
					{
						DocumentLinesChangeMonitor changeMonitor = new DocumentLinesChangeMonitor(document);
						Dictionary<string, object> commitResultData = document.CommitItemOnlyInCurrentItems(item, combineEqualCurrentItems, comparingFieldNamesForCurrentItems, null);
						DocumentLinesChange change = changeMonitor.CreateChangeObjectFromCommitResult(commitResultData);
						ChangesTrackingManager.SaveForDocument(document, change);

						// Read after each commit so that items reported by every commit in the
						// batch are kept, not only those from the last one.
						DocumentItemCollection changedCurrent = session["LastChangedCurrentItems"] as DocumentItemCollection;
						SaveLastChangedItems(changedCurrent, recentlyChangedCurrentDocumentItemCollection);
						DocumentItemCollection changedDeclared = session["LastChangedDeclaredItems"] as DocumentItemCollection;
						SaveLastChangedItems(changedDeclared, recentlyChangedDeclaredDocumentItemCollection);
					}
				}
				else
				{
					foreach (DocumentItem item in buffer)
					{
						DocumentLinesChangeMonitor changeMonitor = new DocumentLinesChangeMonitor(document);
						Dictionary<string, object> commitResultData = document.CommitItem(device, item, null, comparingFieldNames, ignoreFieldsInDeclaredItems, combineEqualCurrentItems, comparingFieldNamesForCurrentItems, session);
						DocumentLinesChange change = changeMonitor.CreateChangeObjectFromCommitResult(commitResultData);
						ChangesTrackingManager.SaveForDocument(document, change);

						DocumentItemCollection changedCurrent = session["LastChangedCurrentItems"] as DocumentItemCollection;
						SaveLastChangedItems(changedCurrent, recentlyChangedCurrentDocumentItemCollection);
						DocumentItemCollection changedDeclared = session["LastChangedDeclaredItems"] as DocumentItemCollection;
						SaveLastChangedItems(changedDeclared, recentlyChangedDeclaredDocumentItemCollection);
					}
				}
				// Replaces the session entries with the accumulated unions, so after the action
				// they describe the whole buffer.
				session["LastChangedCurrentItems"] = recentlyChangedCurrentDocumentItemCollection;
				session["LastChangedDeclaredItems"] = recentlyChangedDeclaredDocumentItemCollection;
			}
			finally
			{
				ChangesTrackingManager.TurnCacheModeOff(document);
			}
			// Reached only when every commit succeeds; an exception from a commit leaves the
			// buffer with all its lines.
			buffer.Clear();

			//Устанавливаем флаг "был изменен".
			document.SetStateModified(device.UserId, true, DateTime.Now);

			if (checkDocumentInfill)
			{
				//Если документ маленький, можно делать это прямо здесь.
				bool finished = CheckDocumentFinished(document);
				if (finished == true)
				{
					document.SetStateFinished(device.UserId, true);
					return new ActionResult("", ApplicationState.Finish, "");
				}
			}

			return new ActionResult(this.NextDirection, ApplicationState.Normal, "");
		}

		/// <summary>
		/// Appends each item of the first collection to the second unless it is already there; a
		/// null source adds nothing. For example, source {A, B} merged into {B} gives {B, A}.
		/// </summary>
		private void SaveLastChangedItems(DocumentItemCollection documentItemCollection, DocumentItemCollection lastChangedItems)
		{
			if (documentItemCollection != null)
			{
				foreach (DocumentItem item in documentItemCollection)
				{
					if (!lastChangedItems.Contains(item))
					{
						lastChangedItems.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// Returns true when no declared line has DeclaredQuantity above CurrentQuantity, so a
		/// document with no declared lines counts as finished. Lines declared 10 with current 10
		/// and declared 5 with current 6 give true; one line declared 5 with current 4 gives false.
		/// </summary>
		private bool CheckDocumentFinished(Document document)
		{
			foreach (DocumentItem item in document.DeclaredItems)
			{
				if (item.DeclaredQuantity > item.CurrentQuantity)
				{
					return false; //одна позиция не добрана - документ не завершен
				}
			}
			return true;
		}
	}
}
