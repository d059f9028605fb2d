/*
 * Batches outgoing RPC calls for one TCP connector. Callers queue ForSendMessage items through
 * AsyncMessager.Add. A single consumer loop, started by the constructor, awaits the next item and
 * drains whatever else is already queued. When there is more than one item, it packs them into one
 * byte array sent as a GroupSend call. AsyncProducerConsumerCollection hands items over under one
 * lock, either buffering items or holding pending Take tasks, and Close posts a closing message
 * that lets the loop stop.
 */
using System;
using System.Threading.Tasks;
using Alnotor.Warehouse;
using ServerRPC;
using System.Collections.Generic;
using System.IO;
using Alnotor.DataCollection;
using System.Net.Sockets;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Items wait in m_collection when nobody is taking, and takers wait in m_waiting when nothing
	/// is buffered; each call checks the other queue first under the same lock, so at most one of
	/// the two is non-empty.
	/// </summary>
	public class AsyncProducerConsumerCollection<T>
	{
		readonly Queue<T> m_collection = new Queue<T>();
		readonly Queue<TaskCompletionSource<T>> m_waiting = new Queue<TaskCompletionSource<T>>();

		public void Add(T item)
		{
			TaskCompletionSource<T> tcs = null;

			lock (m_collection)
			{
				if (m_waiting.Count > 0)
				{
					tcs = m_waiting.Dequeue();
				}
				else
				{
					m_collection.Enqueue(item);
				}
			}

			// The waiter is completed after leaving the lock, so continuations that TrySetResult
			// may run inline do not execute while the lock is held.
			try
			{
				if (tcs != null)
				{
					tcs.TrySetResult(item);
				}
			}
			catch (Exception ex)
			{
				exc = ex;
			}
		}
		System.Exception exc;

		public bool Get(out T item)
		{
			lock (m_collection)
			{
				if (m_collection.Count > 0)
				{
					item = m_collection.Dequeue();
					return true;
				}
				else
				{
					item = default(T);
					return false;
				}
			}
        }

        /// <summary>
        /// Returns a finished task when an item is buffered, otherwise a pending task that later
        /// Add calls complete in first-come order.
        /// </summary>
        public Task<T> Take()
        {
			Task<T> t;
			lock (m_collection)
			{
				if (m_collection.Count > 0) t = Task.FromResult(m_collection.Dequeue());
				else
				{
					var tcs = new TaskCompletionSource<T>();
					m_waiting.Enqueue(tcs);
					t = tcs.Task;
				}
			}

			return t;
	        }

			/// <summary>
			/// Drops buffered items only; tasks already waiting in m_waiting stay pending.
			/// </summary>
			public void Clear()
			{
				lock (m_collection)
				{
					m_collection.Clear();
				}
			}
		}

		public class AsyncMessager
		{
			ClientRPC.TCPClientConnector Connector;
			public AsyncMessager(ClientRPC.TCPClientConnector Connector)
			{
				this.Connector = Connector;
				// Started without awaiting: it runs synchronously until its first Take finds the
				// queue empty, then continues on whichever thread completes that task.
				ConsumerAsync();
			}

			AsyncProducerConsumerCollection<ForSendMessage> queue = new AsyncProducerConsumerCollection<ForSendMessage>();

			public void Add(ForSendMessage item)
			{
				// Once closed, only the closing message is accepted and any other item is dropped
				// without notice.
				if (!IsClose || item.MethodName == closeAsyncMessager)
					queue.Add(item);
			}

			private Task SendMessage(String MethodName, object[] args)
			{
				Task task = Task.Run(async () =>
				{
					try
					{
						await ClientRPC.BaseClient.TryInvokeMemberAsync(0, MethodName, args, Connector).ConfigureAwait(false);
					}
					catch (Exception ex)
					{
						Alnotor.Log.Write(ex);
					}
				});

				return task;
			}
			private void WriteToStream(ForSendMessage item, BinaryWriter stream)
			{
				ServerRPC.WorkWhithVariant.WriteObject(item.MethodName, stream);

				// A null argument list is written as an empty array, so an array always follows
				// the method name in the stream.
				object[] args = item.Arguments == null ? new object[0] : item.Arguments;
				ServerRPC.WorkWhithVariant.WriteArray(args, stream);
			}

			private byte[] GetArgsData(ForSendMessage item)
			{
				return GetArgsData(item.Arguments);
			}
			private byte[] GetArgsData(object[] args)
			{
				BinaryWriter argsStream = new BinaryWriter(new MemoryStream());
				object[] argsObj = args == null ? new object[0] : args;
				ServerRPC.WorkWhithVariant.WriteArray(argsObj, argsStream);
				MemoryStream m = (MemoryStream)argsStream.BaseStream;
				return m.ToArray();
			}
			private async Task ConsumerAsync()
			{

				while (true)
				{
					// An exception ends only the current round; the loop goes back to waiting for
					// the next item.
					try
					{
						// The closing message posted by Close completes this wait so the IsClose
						// check can end the loop.
						ForSendMessage syncItem = await queue.Take().ConfigureAwait(false);
						if (IsClose)
							break;
						ForSendMessage item;
						bool first = true;
						BinaryWriter requestArgs = null;
						// Already buffered items are drained; the writer is created only when a
						// second item exists, so a lone message keeps its plain call.
						while (queue.Get(out item))
						{
							if (first)
							{
								first = false;
								requestArgs = new BinaryWriter(new MemoryStream());
								WriteToStream(syncItem, requestArgs);
							}
							WriteToStream(item, requestArgs);

							// Checked after each write against 81920 bytes: with 30 KB messages
							// the third write reaches about 90 KB and ends the batch, leaving the
							// rest queued for the next round.
							if (requestArgs.BaseStream.Length > 80 * 1024)
								break;
						}

						if (requestArgs == null)
							await ClientRPC.BaseClient.TryInvokeMemberAsync(0, syncItem.MethodName, syncItem.Arguments, Connector).ConfigureAwait(false);
						else
						{
							MemoryStream m = (MemoryStream)requestArgs.BaseStream;
							await ClientRPC.BaseClient.TryInvokeMemberAsync(0, "GroupSend", new object[] {m.ToArray()}, Connector).ConfigureAwait(false);
						}
				}
				catch
					{
					
					}
				}
			}
		const string closeAsyncMessager = "CloseAsyncMessager";

		bool IsClose;

		public void Close()
		{
			// The flag is set before clearing and posting, so the woken consumer sees it and
			// exits; the message goes straight to the queue, bypassing the closed check in Add.
			IsClose = true;
			queue.Clear();
			queue.Add(new ForSendMessage(closeAsyncMessager, null));
		}
	}
	public class ForSendMessage
	{
		public string MethodName
		{
			get;
			set;
		}
		public object[] Arguments
		{
			get;
			set;
		}
		public ForSendMessage(string MethodName, object[] Arguments)
		{
			this.MethodName = MethodName;
			this.Arguments = Arguments;
		}
	}
}
