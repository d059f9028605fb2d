using System;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.WindowsCE.Messaging
{
	/// <summary> The result of a queue's read or write. </summary>
	public enum ReadWriteResult { OK, Timeout }

	/// <summary> One message of a point-to-point queue. </summary>
	public class Message
	{
		public Message() { }

		public Message(byte[] bytes, bool isAlert)
		{
			MessageBytes = bytes;
			IsAlert = isAlert;
		}

		public byte[] MessageBytes { get; set; }

		public bool IsAlert { get; set; }
	}

	/// <summary>
	/// A named point-to-point message queue (Windows CE's CreateMsgQueue), in no part; written from its callers
	/// (BiDirCommandQueue, beside MsgQueueOptions): a reading and a writing end of one name share the queue, at most
	/// the options' number of messages wait in it, and a write tells the reading ends (DataOnQueueChanged, from a pool
	/// thread as CE's queue watcher). The ends meet within this process, where CE joins them across processes.
	/// </summary>
	public class P2PMessageQueue : IDisposable
	{
		static readonly Dictionary<string, Queue<byte[]>> queues = new Dictionary<string, Queue<byte[]>>();
		static readonly List<P2PMessageQueue> readers = new List<P2PMessageQueue>();

		readonly string name;
		readonly MsgQueueOptions options;
		readonly Queue<byte[]> queue;

		public event EventHandler DataOnQueueChanged;

		public P2PMessageQueue(bool forReading, string name, int maxMessageLength, int maxMessages)
		{
			this.name = name;
			options = new MsgQueueOptions(forReading, maxMessageLength, maxMessages, 0);
			lock (queues)
			{
				if (!queues.TryGetValue(name, out queue))
					queues[name] = queue = new Queue<byte[]>();
				if (forReading)
					readers.Add(this);
			}
		}

		public int MessagesInQueueNow
		{
			get { lock (queue) return queue.Count; }
		}

		public ReadWriteResult Send(Message message, int timeout)
		{
			lock (queue)
			{
				while (queue.Count >= options.dwMaxMessages)
					if (!Monitor.Wait(queue, timeout))
						return ReadWriteResult.Timeout;
				queue.Enqueue(message.MessageBytes);
				Monitor.PulseAll(queue);
			}
			lock (queues)
				foreach (P2PMessageQueue reader in readers)
					if (reader.name == name && reader.DataOnQueueChanged != null)
						ThreadPool.QueueUserWorkItem(state => reader.DataOnQueueChanged(reader, EventArgs.Empty));
			return ReadWriteResult.OK;
		}

		public ReadWriteResult Receive(Message message, int timeout)
		{
			lock (queue)
			{
				while (queue.Count == 0)
					if (!Monitor.Wait(queue, timeout))
						return ReadWriteResult.Timeout;
				message.MessageBytes = queue.Dequeue();
				Monitor.PulseAll(queue);
			}
			return ReadWriteResult.OK;
		}

		public void Close()
		{
			lock (queues)
				readers.Remove(this);
		}

		public void Dispose()
		{
			Close();
		}
	}
}
