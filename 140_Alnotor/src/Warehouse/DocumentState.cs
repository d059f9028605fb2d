/*
 * Tracks a document's modified, in-process and finished flags and a user ID, stamping each flag
 * with local time when it changes; the date setters overwrite a stamp directly.
 */
using System;

namespace Alnotor.Warehouse
{
	public class DocumentState
	{
		private bool modified = false;
		private DateTime modifiedDate;
		private bool inProcess = false;
		private DateTime inProcessDate;
		private bool finished = false;
		private DateTime finishedDate;
		private string userId;

		public DocumentState()
		{
		}

		public bool Modified
		{
			get { return modified; }
			// Writing the current value again keeps the old stamp, so ModifiedDate records the
			// last real change.
			set{ if(modified != value){ modified = value; modifiedDate=DateTime.Now; } }
		}
		public DateTime ModifiedDate
		{
			get { return modifiedDate; }
			set { modifiedDate = value; }
		}
		public bool InProcess
		{
			get { return inProcess; }
			set { if (inProcess != value) { inProcess = value; inProcessDate = DateTime.Now; } }
		}
		public DateTime InProcessDate
		{
			get { return inProcessDate; }
			set { inProcessDate = value; }
		}
		public bool Finished
		{
			get { return finished; }
			// Unlike the other flags, Finished stamps only on true, and re-stamps on every true
			// write even if already finished.
			set { finished = value; 
				if(value) finishedDate = DateTime.Now; }
		}
		public DateTime FinishedDate
		{
			get { return finishedDate; }
			set { finishedDate = value; }
		}

		public TimeSpan ProcessingTime { get; set; }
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
}
