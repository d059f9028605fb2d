/*
 * Queues outgoing server calls and sends them from one background loop, packing several waiting
 * calls into one message. AsyncProducerConsumerCollection is the queue: Add either completes the
 * oldest pending Take or buffers the item, Get removes a buffered item without waiting, and Take
 * returns a task that finishes when an item arrives. AsyncMessager starts its consumer loop in the
 * constructor. The loop awaits one item, drains whatever else is buffered into a batch, and sends
 * either the lone call or a "GroupSend" call. Close sets a flag, drops buffered items and enqueues
 * a marker call that wakes the loop so it can exit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ClientRPC;
using ServerRPC;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Both queues are guarded by a lock on m_collection, and at most one of them is non-empty at a
    /// time: Add buffers only when nobody waits, and Take registers a waiter only when nothing is
    /// buffered.
    /// </summary>
    public class AsyncProducerConsumerCollection<T> 
    {
        private readonly Queue<T> m_collection = new Queue<T>();
        private readonly Queue<TaskCompletionSource<T>> m_waiting =
                        new Queue<TaskCompletionSource<T>>();
        /// <summary>
        /// Receives any exception thrown while completing a waiter in Add, so Add itself does not
        /// throw for it.
        /// </summary>
        private Exception exc;

        public void Add(T item)
        {
            TaskCompletionSource<T> tcs = null;
            lock (m_collection)
            {
                // Waiters are served in the order their Take calls were made, and the item goes
                // straight to the oldest one instead of the buffer.
                if (m_waiting.Count > 0)
                {
                    tcs = m_waiting.Dequeue();
                } 
                else m_collection.Enqueue(item);
            }
            // The waiter is completed after the lock is released, so continuations that
            // TrySetResult may run inline do not execute while the queue is locked.
            try { if (tcs != null)tcs.TrySetResult(item);} catch (Exception e){exc = e;}
        }

        /// <summary>
        /// Non-blocking counterpart of Take: it returns false and default(T) when nothing is
        /// buffered and never touches the waiter queue.
        /// </summary>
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
        /// A buffered item yields an already completed task; otherwise the new completion source is
        /// queued and finished later by Add.
        /// </summary>
        public Task<T> Take()
        {
            lock (m_collection)
            {
                if (m_collection.Count > 0)
                {
                    return Task.FromResult(m_collection.Dequeue());
                }
                else
                {
                    var tcs = new TaskCompletionSource<T>();
                    m_waiting.Enqueue(tcs);
                    return tcs.Task;
                }
            }
        }

        /// <summary>
        /// Only buffered items are dropped; tasks already returned by Take stay pending and will
        /// receive the next added items.
        /// </summary>
        public void Clear()
        {
            lock (m_collection)
            {
                m_collection.Clear();
            }
        }
    }

    /// <summary>
    ///   Класс для асинхронной связи
    /// </summary>
    public class AsyncMessager
    {

        #region Поля

        /// <summary>
        ///   Сервис
        /// </summary>
        private DebuggerServiceClient Connector;
        
        /// <summary>
        ///   Очередь сообщений
        /// </summary>
        private AsyncProducerConsumerCollection<ForSendMessage> queue = new AsyncProducerConsumerCollection<ForSendMessage>();

        /// <summary>
        /// Закрыт ли асинхронный сендер
        /// </summary>
        private bool IsClose;

        /// <summary>
        /// Спец. имя для принудительного завершения асинхронного сендера
        /// </summary>
        private const string closeAsyncMessager = "CloseAsyncMessager";
        #endregion

        /// <summary>
        ///   Инициализирует экземпляр
        /// </summary>
        /// <param name="Connector">Сервис</param>
        public AsyncMessager(DebuggerServiceClient Connector)
        {
            this.Connector = Connector;
            // The loop is started here and not awaited; it runs until it sees IsClose after taking
            // an item, and its task is not kept.
            ConsumerAsync();
        }

        #region Отправлка сообщений

        /// <summary>
        ///   Добавить сообщение в очередь
        /// </summary>
        public void Add(ForSendMessage item)
        {
            // After Close, ordinary calls are discarded; only the marker sent by Close gets
            // through, so the waiting loop wakes and exits.
            if (IsClose && item.MethodName != closeAsyncMessager) return;
            queue.Add(item);
        }

        /// <summary>
        ///   Отправить сообщение
        /// </summary>
        private Task SendMessage(string MethodName, Object[] args)
        {
            // Serializes and sends on the thread pool; any failure, including one during
            // serialization, is logged and the returned task still completes normally.
            return Task.Run(async () =>{
                try
                {
                    byte[] data = BaseClient.GetArgsData(args);
                    await Connector.SendMessageAsync(MethodName, data);
                }
                catch (Exception e)
                {
                    Alnotor.Log.Write(e);
                }
            });
        }

        /// <summary>
        /// Each batched call is written as its method name followed by its argument array, with
        /// null arguments written as an empty array.
        /// </summary>
        private void WriteToStream(ForSendMessage item, BinaryWriter stream)
        {

            WorkWhithVariant.WriteObject(item.MethodName, stream);
            WorkWhithVariant.WriteArray(item.Arguments == null ? new Object[0] : item.Arguments  , stream);

        }

        private byte[] GetArgsData(ForSendMessage item)
        {
            return GetArgsData(item.Arguments);
        }

        /// <summary>
        /// Serializes one argument array into a fresh memory stream and returns its bytes; null
        /// becomes an empty array.
        /// </summary>
        private byte[] GetArgsData(object[] args)
        {
            BinaryWriter stream = new BinaryWriter(new MemoryStream());
            WorkWhithVariant.WriteArray(args == null ?  new object[0] : args, stream);
            return ((MemoryStream)stream.BaseStream).ToArray();
        }

        /// <summary>
        /// Batch size threshold in bytes: 80 * 1024 = 81920.
        /// </summary>
        const int maxMessageSize = 80 * 1024;
        /// <summary>
        ///   Получить сообщение из очереди и отправить её
        /// </summary>
        private async Task ConsumerAsync()
        {   
            while (true)
            {
                // Any failure in one pass, including a failed send, is swallowed and the loop goes
                // on to the next item; the failed call or batch is not retried.
                try
                {
                    var item = await queue.Take().ConfigureAwait(false);
                    // Checked only after an item arrives, which is why Close must enqueue a
                    // marker: without it the loop would stay suspended on Take.
                    if (IsClose)
                    {
                        break;
                    }
                    ForSendMessage item2;
                    BinaryWriter streamop = null;

                    bool isFirst = true;
                    // Drains buffered items without waiting. The stream is created only when a
                    // second item exists, so a single call is sent unchanged. With A taken and B
                    // and C buffered, the stream receives A, B, then C, and one "GroupSend"
                    // carries all three.
                    while (queue.Get(out item2))
                    {
                        if (isFirst)
                        {
                            //Переходим к упаковке сообщений в одно
                            isFirst = false;
                            streamop = new BinaryWriter(new MemoryStream());
                            WriteToStream(item, streamop);
                        }
                        WriteToStream(item2, streamop);
                        // The check follows the write, so a batch can exceed 81920 bytes by its
                        // last message; items still buffered are left for the next pass.
                        if (streamop.BaseStream.Length > maxMessageSize)
                        {
                            break;
                        }
                    }
                    if (streamop == null)
                    {
                        var data = GetArgsData(item);
                        await Connector.SendMessageAsync(item.MethodName, data).ConfigureAwait(false);
                    }
                    else
                    {
                        MemoryStream stream = (MemoryStream)streamop.BaseStream;
                        // The packed stream becomes the only argument, so "GroupSend" receives one
                        // byte array wrapped in the usual argument encoding.
                        object[] args = { stream.ToArray() };
                        byte[] data = GetArgsData( args);
                        await Connector.SendMessageAsync("GroupSend", data).ConfigureAwait(false);
                    }

                }
                catch 
                {
                }
            }
        }
        #endregion

        /// <summary>
        ///   Закрыть сендер
        /// </summary>
        public void Close()
        {
            // The flag is set before the marker is added, so the loop breaks on the marker;
            // clearing first means buffered calls are discarded rather than sent.
            IsClose = true;
            queue.Clear();
            queue.Add(new ForSendMessage(closeAsyncMessager, null));  
        }
    }
    /// <summary>
    /// Сущность, для асинхронной отправки сообщений
    /// </summary>
    public class ForSendMessage
    {
        /// <summary>
        /// Имя метода на сервере
        /// </summary>
        public string MethodName { get; set; }

        /// <summary>
        /// Параметры метода MethodName
        /// </summary>
        public Object[] Arguments { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="MethodName">Имя метода MethodName</param>
        /// <param name="Arguments">Параметры метода MethodName</param>
        public ForSendMessage(string MethodName, Object[] Arguments)
        {
            this.MethodName = MethodName;
            this.Arguments = Arguments;
        }

    }
}
