namespace Alnotor.WindowsCE.Messaging
{
	/// <summary>
	/// Contains information on how to create or open a message queue.
	/// </summary>
	public struct MsgQueueOptions
	{
		/// <summary>
		/// The size, in bytes, of the options structure.
		/// </summary>
		public uint dwSize;
		/// <summary>
		/// Additional options for the queue.
		/// </summary>
		public uint dwFlags;
		/// <summary>
		/// Indicates the maximum number of messages that can be held in the queue.
		/// </summary>
		public uint dwMaxMessages;
		/// <summary>
		/// The maximum message size, in bytes.
		/// </summary>
		public uint cbMaxMessage;
		/// <summary>
		/// True if the queue is opened for reading only; messages cannot be added to the queue. 
		/// </summary>
		public bool bReadAccess;

		/// <summary>
		/// Creates a new Options instance.
		/// </summary>
		/// <param name="forReading">True if queue has to be opened in Read mode, False if it has to be opened in Write mode.</param>
		/// <param name="maxMessageLength">Specifies the maximum size, in bytes, of a message that can be sent to the queue.</param>
		/// <param name="maxMessages">Specifies the maximum number of messages that can be held in the queue at any time.</param>
		/// <param name="flags">Specifies additional options for the queue.</param>
		public MsgQueueOptions (bool forReading, int maxMessageLength, int maxMessages, int flags)
		{
			bReadAccess		= forReading;
			// Counts are cast without checks, so a negative value wraps: -1 becomes 4294967295.
			dwMaxMessages	= (uint)maxMessages;
			cbMaxMessage	= (uint)maxMessageLength;
			dwFlags			= (uint)flags;
			// dwSize is left at 0. This constructor does not fill in the structure's size.
			dwSize			= 0;
		}
		/// <summary>
		/// Creates a new Options instance.
		/// </summary>
		/// <param name="forReading">True if queue has to be opened in Read mode, False if it has to be opened in Write mode.</param>
		public MsgQueueOptions (bool forReading)
		{
			// Only the access direction is set. The message limits and flags are all 0.
			bReadAccess = forReading;
			dwMaxMessages = 0;
			cbMaxMessage = 0;
			dwFlags = 0;
			dwSize = 0;
		}
	}
}
