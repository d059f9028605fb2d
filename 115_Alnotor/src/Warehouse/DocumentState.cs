using System;
using System.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataObjects;
using System.Runtime.InteropServices;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{

	/// <summary>
	/// DocumentState is a state of a document for one user.
	/// </summary>
	[Guid("D8CCCACA-4516-4b5d-9D43-B76F3E90BFE4")]
	[ComVisible(true)]
	[ProgId("Alnotor.Warehouse.DocumentState")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class DocumentState : BusinessObject
	{
		/// <summary>
		/// Each flag has a date that its setter stamps with local time, and only when the flag
		/// actually changes.
		/// </summary>
		bool modified;
		DateTime modifiedDate;
		bool inProcess;
		DateTime inProcessDate;
		bool finished;
		DateTime finishedDate;

		string userId;



		public DocumentState()
		{
		}

		/// <summary>
		/// Document is important if it is finished or is in process.
		/// </summary>
		public bool Important
		{
			get
			{
				if(finished || inProcess)
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Specifies whether the document was changed or not.
		/// </summary>
		public bool Modified
		{
			get { return modified; }
			set
			{
				// Setting the same value again leaves ModifiedDate as it is, so the date records
				// the last real change.
				if (modified == value)
					return;
				modified = value;
				modifiedDate = DateTime.Now;
			}
		}

		/// <summary>
		/// Gets the date of the last modification of the document.
		/// </summary>
		public DateTime ModifiedDate
		{
			get { return modifiedDate; }
			// A direct set overrides the stamp; loading stored states can restore the saved date
			// this way.
			set { modifiedDate = value; }
		}

		/// <summary>
		/// Specifies whether the document is in process or not.
		/// </summary>
		public bool InProcess
		{
			get { return inProcess;}
			set
			{
				if (inProcess == value)
					return;
				inProcess = value;
				inProcessDate = DateTime.Now;
			}
		}

		/// <summary>
		/// Gets the date of the latest changing of the InProcess proeprty.
		/// </summary>
		public DateTime InProcessDate
		{
			get { return inProcessDate; }
			set { inProcessDate = value; }
		}

		/// <summary>
		/// Specifies whether the document is finished or not.
		/// </summary>
		public bool Finished
		{
			get { return finished; }
			set
			{
				if (finished == value)
					return;
				finished = value;
				finishedDate = DateTime.Now;
			}
		}

		/// <summary>
		/// Gets the date of the latest changing of the Finished proeprty.
		/// </summary>
		public DateTime FinishedDate
		{
			get { return finishedDate;}
			set { finishedDate = value; }
		}

		/// <summary>
		/// Gets the processing time for this document.
		/// </summary>
		public TimeSpan ProcessingTime { get; set; }

		/// <summary>
		/// Gets or sets current user name.
		/// </summary>
		public string UserId
		{
			get { return userId; }
			set
			{
				// Changing the UserId of an item already in a collection bypasses the collection's
				// uniqueness check on UserId.
				if (userId == value)
					return;
				userId = value;
			}
		}
	}

	/// <summary>
	/// This is a collection of DocumentState objects.
	/// </summary>
	[ComVisible(true)]
	[ProgId("Alnotor.Warehouse.DocumentStateCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class DocumentStateCollection : BusinessObjectCollection
	{
		public DocumentStateCollection()
		{
		}

		/// <summary>
		/// Creates a new instance of the DocumentStateCollection class and copies items
		/// from the specified collection to it.
		/// </summary>
		/// <param name="collection">Collection to copy items from</param>
		public DocumentStateCollection(ICollection collection)
		{
			// Every item is validated before any is added, so one wrong-typed item leaves the
			// collection empty.
			if (collection == null)
				throw new ArgumentNullException("collection");
			foreach (object o in collection)
				OnValidate(o);
			// AddRange goes straight to the inner list, so OnInsert does not run and duplicate
			// UserIds are not rejected here.
			InnerList.AddRange(collection);
		}

		#region Type-specific members

		protected override void OnValidate(object element)
		{
			CheckCollectionItemType(element, typeof (DocumentState));
			base.OnValidate(element); 
		}

		/// <summary>
		/// Rejects the same instance twice and any second state with the same UserId, keeping at
		/// most one state per user.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			if (List.Contains(value))
				throw new ArgumentException(GetType().ToString() + " cannot contain dublicates.");
			DocumentState docState = value as DocumentState;
			if (FindByUserId(docState.UserId) != null)
				throw new ArgumentException(MultiLang.TR.Translate("AmxHPw-457", "DocumentStateCollection already contains element with UserId = ") + docState.UserId.ToString() + ".");
			base.OnInsert(index, value);
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Replacing by index is not allowed, because it would skip the duplicate and UserId
			// checks in OnInsert.
			throw new NotSupportedException();
		}

		public int Add(DocumentState documentState)
		{
			return List.Add(documentState);
		}

		public int IndexOf(DocumentState documentState)
		{
			return List.IndexOf(documentState);
		}

		public bool Contains(DocumentState documentState)
		{
			return List.Contains(documentState);
		}

		public void Remove(DocumentState documentState)
		{
			List.Remove(documentState);
		}

		/// <summary>
		/// Gets a document state from the collection by its position.
		/// </summary>
		/// <param name="index">Index of the required document state.</param>
		/// <returns>DocumentState under the specified position.</returns>
		public DocumentState this[int index]
		{
			get
			{
				return List[index] as DocumentState;
			}
		}
		#endregion

		/// <summary>
		/// Gets the document state of the user with the specified user id.
		/// </summary>
		/// <param name="userId">User id for the searching process.</param>
		/// <returns>The document state or null if not found.</returns>
		public DocumentState FindByUserId(string userId)
		{
			if (Count == 0)
				return null;

			foreach (DocumentState docState in this)
				if (docState.UserId == userId)
					return docState;

			return null;
		}

		/// <summary>
		/// Gets the documents which were modified at the specified date.
		/// </summary>
		/// <param name="date">Date for the searching process.</param>
		/// <returns>The collection of the found documents.</returns>
		public DocumentStateCollection FindByModifiedDate(DateTime date)
		{
			if (Count == 0)
				return new DocumentStateCollection();

			DocumentStateCollection result = new DocumentStateCollection();
			foreach (DocumentState docState in this)
				if (docState.ModifiedDate.Date == date.Date)
					result.Add(docState);
			return result;
		}

		/// <summary>
		/// Gets the documents whose InProcess property was changed at the specified date.
		/// </summary>
		/// <param name="date">Date for the searching process.</param>
		/// <returns>The collection of the found documents.</returns>
		public DocumentStateCollection FindByInProcessDate(DateTime date)
		{
			if (Count == 0)
				return new DocumentStateCollection();

			DocumentStateCollection result = new DocumentStateCollection();
			foreach (DocumentState docState in this)
				if (docState.InProcessDate.Date == date.Date)
					result.Add(docState);
			return result;
		}

		/// <summary>
		/// Gets the documents whose Finished property was changed at the specified date.
		/// </summary>
		/// <param name="date">Date for the searching process.</param>
		/// <returns>The collection of the found documents.</returns>
		public DocumentStateCollection FindByFinishedDate(DateTime date)
		{
			if (Count == 0)
				return new DocumentStateCollection();

			DocumentStateCollection result = new DocumentStateCollection();
			foreach (DocumentState docState in this)
				if (docState.FinishedDate.Date == date.Date)
					result.Add(docState);
			return result;
		}

		/// <summary>
		/// Gets the documents which are marked as modified.
		/// </summary>
		/// <param name="modified">Specifies which documents to find - the changed or unchanged.</param>
		/// <returns>The collection of the found documents.</returns>
		public DocumentStateCollection FindByModified(bool modified)
		{
			if (Count == 0)
				return new DocumentStateCollection();

			DocumentStateCollection result = new DocumentStateCollection();
			foreach (DocumentState docState in this)
				if (docState.Modified == modified)
					result.Add(docState);
			return result;
		}

		/// <summary>
		/// Gets the documents which are marked as engaged in process by a User.
		/// </summary>
		/// <param name="inProcess">Specifies which documents to find - the engaged or unengaged.</param>
		/// <returns>The collection of the found documents.</returns>
		public DocumentStateCollection FindByInProcess(bool inProcess)
		{
			if (Count == 0)
				return new DocumentStateCollection();

			DocumentStateCollection result = new DocumentStateCollection();
			foreach (DocumentState docState in this)
				if (docState.InProcess == inProcess)
					result.Add(docState);
			return result;
		}

		/// <summary>
		/// Gets the documents which are marked as finished.
		/// </summary>
		/// <param name="finished">Specifies which documents to find - the finished or unfinished.</param>
		/// <returns>The collection of the found documents.</returns>
		public DocumentStateCollection FindByFinished(bool finished)
		{
			if (Count == 0)
				return new DocumentStateCollection();

			DocumentStateCollection result = new DocumentStateCollection();
			foreach (DocumentState docState in this)
				if (docState.Finished == finished)
					result.Add(docState);
			return result;
		}
	}
} // namespace Alnotor.Warehouse
