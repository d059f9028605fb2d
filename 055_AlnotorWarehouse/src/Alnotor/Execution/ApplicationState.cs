namespace Alnotor.Execution
{
	/// <summary>
	/// How an application (a workflow run) ends, or Normal to go on; ActionResult.State carries it.
	/// </summary>
	public enum ApplicationState
	{
		Normal = 0,
		Interrupted = 1,
		InterruptedNoSave = 2,
		LocalFinish = 3,
		Finish = 4,
		Abort = 5,
		Error = 6,
		InternalError = 7,
		ReleaseDocument = 8,
		DocumentFinish = 9,
		BackFinish = 10
	}
}
