namespace Alnotor.ZalvaVik {


	/// <summary>
	/// Represents the method that will handle the ProgressChanged event of a connector.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">A <see cref="ProgressInfo"/> that contains the event data.</param>
	public delegate void ProgressEventHandler(object sender, ProgressInfo e);
	/// <summary>
	/// Represents the method that will handle the WorkCompleted event of the connector.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">A <see cref="WorkCompleteInfo"/> that contains the event data.</param>
	public delegate void WorkCompletedEventHandler(object sender, WorkCompleteInfo e);
}
