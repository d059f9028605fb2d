namespace MelleVia
{
	/// <summary>
	/// Event args for successfull read/write operation on tag
	/// </summary>
	public class RfidSuccessEventArgs
	{
		private RfidCommand command;
		private RfidTag[] tags;
		private bool handled;
		/// <summary>
		/// Construct event parameters
		/// </summary>
		/// <param name="command">Executed command</param>
		/// <param name="tags">List of tags affected by command</param>
		public RfidSuccessEventArgs( RfidCommand command, params RfidTag[] tags )
		{
			this.command = command;
			// An explicit null array becomes an empty one, so Tags is never null.
			if( tags == null )
				this.tags = new RfidTag[0];
			else
				this.tags = tags;
		}

		/// <summary>
		/// Command that was executed
		/// </summary>
		public RfidCommand Command
		{
			get { return command; }
		}

		/// <summary>
		/// New instances of the affected tags
		/// </summary>
		public RfidTag[] Tags
		{
			// The internal array is returned directly, so a caller that changes its elements
			// changes it for every handler.
			get { return tags; }
		}

		/// <summary>
		/// Script has processed this event and any further response is not required
		/// </summary>
		public bool Handled
		{
			get { return handled; }
			// Handlers share one args instance, so a later handler can see Handled set by an
			// earlier one.
			set { handled = value; }
		}
	}
}
