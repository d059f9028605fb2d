using System.Collections.Concurrent;

using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Result container for async task execution.
	/// </summary>
	public class AsyncTaskResult
	{
		/// <summary>
		/// Set from outside; nothing here checks or fills it.
		/// </summary>
		public string TaskId { get; set; }
		public AsyncTaskStatus Status { get; set; }
		public string Result { get; set; }
		public string ErrorMessage { get; set; }

		/// <summary>
		/// Checks if the task has finished (either completed or failed).
		/// </summary>
		public bool IsFinished => Status == AsyncTaskStatus.Completed || Status == AsyncTaskStatus.Failed;
	}
}
