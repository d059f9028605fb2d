/*
 * Wraps a pair of named message queues so the CheckMark terminal and the application can exchange
 * commands. The constructor picks which name to read and which to write based on the side, so each
 * side reads what the other writes. Sending and the received event both go through the one inner
 * queue, which Dispose or the finalizer releases. Use the queue only before it is released.
 */
using System;
using Alnotor.WindowsCE.Messaging;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Обертка для очереди сообщений в терминале CheckMark
	/// </summary>
	public class CheckMarkCommandQueue : IDisposable
	{
		const string CHECKMARK_COMMAND_QUEUE_RECV = "36A9215C-8C1C-4e99-A67E-1FE99FD3BFBD";
		const string CHECKMARK_COMMAND_QUEUE_SEND = "577BC732-4854-4850-BB88-104D4A6804CB";
		const int CHECKMARK_COMMAND_MAX_MESSAGE_SIZE = 8192;
		/// <summary>
		/// Only one message of up to 8192 bytes can wait in the queue at a time.
		/// </summary>
		const int CHECKMARK_COMMAND_MAX_MESSAGES_COUNT = 1;

		public const string CMD_SCANONE_COMPLETED = "CMD_CHECKMARK_SCANONECOMPLETED";
		public const string CMD_EXECUTE_SCANONE = "CMD_CHECKMARK_EXECUTESCANONE";

		BiDirCommandQueue _queue;

		public CheckMarkCommandQueue(bool isCheckMarkSide)
		{
			string queueToRecv;
			string queueToSend;

			if (isCheckMarkSide)
			{
				queueToRecv = CHECKMARK_COMMAND_QUEUE_RECV;
				queueToSend = CHECKMARK_COMMAND_QUEUE_SEND;
			}
			else
			{
				// On the application side the names are swapped, so messages cross between the two
				// sides.
				queueToRecv = CHECKMARK_COMMAND_QUEUE_SEND;
				queueToSend = CHECKMARK_COMMAND_QUEUE_RECV;
			}

			_queue = new BiDirCommandQueue(queueToRecv, queueToSend, CHECKMARK_COMMAND_MAX_MESSAGE_SIZE, CHECKMARK_COMMAND_MAX_MESSAGES_COUNT);
		}

		/// <summary>
		/// This finalizer releases the queue if Dispose was never called. The null check stops a
		/// second release after Dispose.
		/// </summary>
		~CheckMarkCommandQueue()
		{
			if (_queue != null)
			{
				_queue.Dispose();
				_queue = null;
			}
		}

		public void SendCommand(BiDirQueueCommonCommand cmd)
		{
			_queue.SendCommand(cmd);
		}

		/// <summary>
		/// Указывает, что сканирование одного штрихкода завершено, и можно продолжать работу
		/// </summary>
		public void SendScanOneCompleted()
		{
			_queue.SendCommand(new BiDirQueueCommonCommand(CMD_SCANONE_COMPLETED));
		}

		/// <summary>
		/// Запрос на то, чтобы устройство начало сканирование диалога для одного штрихкода
		/// </summary>
		public void SendScanOneRequest()
		{
			_queue.SendCommand(new BiDirQueueCommonCommand(CMD_EXECUTE_SCANONE));
		}

		/// <summary>
		/// Subscriptions go straight to the inner queue, so add and remove need a queue that is not
		/// yet disposed.
		/// </summary>
		public event BiDirCommandQueue.CommandRecievedEventHandler CommandRecieved
		{
			add { _queue.CommandRecieved += value; }
			remove { _queue.CommandRecieved -= value; }
		}

		/// <summary>
		/// Checks whether the CheckMark side already created its send queue by opening that name
		/// for reading. Win32 error 183 means the queue already existed.
		/// </summary>
		public static bool IsCheckMarkSupportCommandQueue
		{
			get
			{
				try
				{
					NativeMethods.MSGQUEUEOPTIONS opts;
					opts = new NativeMethods.MSGQUEUEOPTIONS();
					opts.dwSize = (uint)Marshal.SizeOf(opts);
					opts.bReadAccess = true;
					opts.cbMaxMessage = CHECKMARK_COMMAND_MAX_MESSAGE_SIZE;
					opts.dwMaxMessages = CHECKMARK_COMMAND_MAX_MESSAGES_COUNT;
					opts.dwFlags = 2;

					IntPtr t_queue = NativeMethods.CreateMsgQueue(CHECKMARK_COMMAND_QUEUE_SEND, ref opts);
					// A zero handle means the create call failed, so support is reported as false.
					if (t_queue == IntPtr.Zero)
						return false;

					try
					{
						int lastError = NativeMethods.GetLastError();

						if (lastError == 183)
							return true;

						return false;
					}
					finally
					{
						// The probe handle is closed on both outcomes.
						NativeMethods.CloseMsgQueue(t_queue);
					}

				}
				catch
				{
					// Any exception during the probe counts as no support.
					return false;
				}
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Dispose can be called more than once, and errors from the inner Dispose are swallowed.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (_queue != null)
				{
					_queue.Dispose();
					_queue = null;
				}
			}
			catch (Exception)
			{ }
		}

		#endregion
	}
}
