using System;

using Alnotor.Collections;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Encapsulates a document's state info
	/// </summary>
	public class DocumentState
	{
		#region .CTors
		/// <summary>
		/// Constructs an instance of DocumentState
		/// </summary>
		public DocumentState()
		{			
		}
		#endregion

		/// <summary>
		/// Gets true if the doc state is important (either InProcess or Finished == true)
		/// </summary>
		public bool Important 
		{
			get 
			{
				// A document counts as important when it is in process or finished, whatever its
				// Modified flag says.
				if (finished || inProcess)
					return true;

				return false;
			}			
		}

		private bool modified;
		/// <summary>
		/// Gets a (bool) value indicating whether the doc has been modified
		/// and needs to be synchronized with server
		/// </summary>
		public bool Modified 
		{
			get 
			{ 
				return modified;
			}
			set
			{
				if (modified != value)
				{
					modified = value;
				}
			}
		}

		private System.DateTime modifiedDate;
		/// <summary>
		/// Gets a date-time value when the doc was modified in either way
		/// </summary>
		public System.DateTime ModifiedDate
		{
			get { return modifiedDate; }
			// Not set by this class; callers stamp it themselves.
			set { modifiedDate = value; }
		}		

		private bool inProcess;
		/// <summary>
		/// Gets a (bool) value indicating whether the doc is in-process or not.
		/// </summary>
		public bool InProcess 
		{
			get { return inProcess; }
			set 
			{
				if (inProcess != value)
				{
					inProcess = value;
				}
			}
		}

		/// <summary>
		/// Single command to set inprocess status with time record
		/// </summary>
		/// <param name="value"></param>
		public void SetInProcess(bool value)
		{
			// The date is stamped only when the flag turns on; clearing it keeps the last date.
			// The InProcess setter never stamps a date.
			inProcess = value;
			if (value) inProcessDate = System.DateTime.Now;
		}

		private System.DateTime inProcessDate;
		/// <summary>
		/// Gets a date-time value when the doc became "in process"		
		/// </summary>
		public System.DateTime InProcessDate
		{
			get { return inProcessDate; }
			set { inProcessDate = value; }
		}

		private bool finished;
		/// <summary>
		/// Gets a (bool) value indicating whether the doc is finished or not.
		/// </summary>
		public bool Finished 
		{
			get { return finished; }
			set 
			{
				if (finished != value)
				{
					finished = value;
				}
			}
		}

		/// <summary>
		/// Single command to set finished status with time record
		/// </summary>
		/// <param name="value"></param>
		public void SetFinished(bool value)
		{
			finished = value;
			// As with SetInProcess, clearing the flag leaves FinishedDate unchanged, and the
			// Finished setter never stamps a date.
			if (value) finishedDate = System.DateTime.Now;
		}

		private System.DateTime finishedDate;
		/// <summary>
		/// Gets a date-time value when the doc became "finished"		
		/// </summary>
		public System.DateTime FinishedDate
		{
			get { return finishedDate; }
			set { finishedDate = value; }
		}

		/// <summary>
		/// Gets or sets the time spent processing the document
		/// </summary>
		public TimeSpan ProcessingTime { get; set; }

		private string userId;
		/// <summary>
		/// Gets or sets a value representing the worker who's assigned on this documentCard
		/// </summary>
		public string UserId 
		{
			get { return userId; }
			set 
			{ 
				if (userId != value)
				{
					userId = value; 
				}
			}
		}		
	}

	/// <summary>
	/// Encapsulates a collection of DocumentState (unique by UserId property)
	/// </summary>
	public class DocumentStateCollection : ThreadSafeCollection<DocumentState>
	{
		/// <summary>
		/// .Ctor
		/// </summary>
		public DocumentStateCollection() : base()
		{
		}

		/// <summary>
		/// Overrided method checks if there is an object with the same UserId property in collection
		/// When such property is discovered, ArgumentException is thrown
		/// </summary>
		/// <param name="index">An index of inserting object</param>
		/// <param name="obj">An object to insert</param>
		protected override void OnInsert(int index, DocumentState obj)
		{
			// Inserting a state whose UserId is already present throws ArgumentException, keeping
			// UserId unique in the collection.
			base.OnInsert(index, obj);
			
			if (this.FindByUserId(obj.UserId) != null)
				throw new ArgumentException("DocumentStateCollection already contains element with UserId = " + obj.UserId.ToString() + ".");
		}

		/// <summary>
		/// Finds DocumentState object by UserId property
		/// </summary>
		/// <param name="userId">A UserId value to find</param>
		/// <returns>Finded object or null if not such object has been found</returns>
		public DocumentState FindByUserId(string userId)
		{
			if (this.Count == 0)
				return null;
			foreach (DocumentState ds in this)
				if (ds.UserId == userId)
					return ds;
			return null;
		}

		public DocumentStateCollection FindByModifiedDate(System.DateTime date)
		{
			if (this.Count == 0)
				return new DocumentStateCollection();

			DocumentStateCollection retval = new DocumentStateCollection();
			foreach (DocumentState ds in this)
				if (ds.ModifiedDate.Date == date.Date)
					retval.Add(ds);
			return retval;
		}

		public DocumentStateCollection FindByInProcessDate(System.DateTime date)
		{
			if (this.Count == 0)
				return new DocumentStateCollection();

			DocumentStateCollection retval = new DocumentStateCollection();
			foreach (DocumentState ds in this)
				if (ds.InProcessDate.Date == date.Date)
					retval.Add(ds);
			return retval;
		}

		public DocumentStateCollection FindByFinishedDate(System.DateTime date)
		{
			if (this.Count == 0)
				return new DocumentStateCollection();

			DocumentStateCollection retval = new DocumentStateCollection();
			foreach (DocumentState ds in this)
				if (ds.FinishedDate.Date == date.Date)
					retval.Add(ds);
			return retval;
		}

		public DocumentStateCollection FindByModified(bool modified)
		{
			if (this.Count == 0)
				return new DocumentStateCollection();

			DocumentStateCollection retval = new DocumentStateCollection();
			// Always returns a new collection; the states in it are the same objects as in this
			// one.
			foreach (DocumentState ds in this)
				if (ds.Modified == modified)
					retval.Add(ds);
			return retval;
		}

		public DocumentStateCollection FindByInProcess(bool inProcess)
		{
			if (this.Count == 0)
				return new DocumentStateCollection();

			DocumentStateCollection retval = new DocumentStateCollection();
			foreach (DocumentState ds in this)
				if (ds.InProcess == inProcess)
					retval.Add(ds);
			return retval;
		}

		public DocumentStateCollection FindByFinished(bool finished)
		{
			if (this.Count == 0)
				return new DocumentStateCollection();

			DocumentStateCollection retval = new DocumentStateCollection();
			foreach (DocumentState ds in this)
				if (ds.Finished == finished)
					retval.Add(ds);
			return retval;
		}
	}
}
