/*
 * Connects the mark-checking side and the scanner side through a BiDirCommandQueue with two fixed
 * queue names. The two sides swap the names, so each one sends on the queue the other reads.
 * Messages are capped at 8192 bytes, with at most one pending message per queue.
 */
using System;

using Alnotor.WindowsCE.Messaging;

namespace Alnotor.Warehouse.Compact
{
	public class CheckMarkScannerQueue : IDisposable
	{
		const string CHECKMARK_SCANNER_QUEUE_RECV = "B6FE0E48-97AE-470c-8B26-07D653EA5074";
		const string CHECKMARK_SCANNER_QUEUE_SEND = "95DE7D32-2915-465e-A8DA-BD65ADA4DAF3";

		const int CHECKMARK_SCANNER_MAX_MESSAGE_SIZE = 8192; // in bytes
		const int CHECKMARK_SCANNER_MAX_MESSAGES_COUNT = 1;

		BiDirCommandQueue _queue;

		public CheckMarkScannerQueue(bool isCheckMarkSide)
		{
			string recvQueueName = null, sendQueueName = null;

			// For example, the mark-checking side receives on the first name and sends on the
			// second, while the scanner side does the reverse.
			if (isCheckMarkSide)
			{
				recvQueueName = CHECKMARK_SCANNER_QUEUE_RECV;
				sendQueueName = CHECKMARK_SCANNER_QUEUE_SEND;
			}
			else
			{
				recvQueueName = CHECKMARK_SCANNER_QUEUE_SEND;
				sendQueueName = CHECKMARK_SCANNER_QUEUE_RECV;
			}

			_queue = new BiDirCommandQueue(recvQueueName, sendQueueName,
				CHECKMARK_SCANNER_MAX_MESSAGE_SIZE, CHECKMARK_SCANNER_MAX_MESSAGES_COUNT);
		}

		~CheckMarkScannerQueue()
		{
			Dispose();
		}

		public void SendCommand(BiDirQueueCommonCommand cmd)
		{
			_queue.SendCommand(cmd);
		}

		public event BiDirCommandQueue.CommandRecievedEventHandler CommandRecieved
		{
			add { _queue.CommandRecieved += value; }
			remove { _queue.CommandRecieved -= value; }
		}


		#region IDisposable Members

		/// <summary>
		/// Can be called more than once: after the first call _queue is null and nothing happens.
		/// Exceptions from closing are swallowed.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if(_queue != null)
				{
					_queue.Dispose();
					_queue = null;
				}
			}
			catch(Exception)
			{

			}

		}

		#endregion
	}
}
