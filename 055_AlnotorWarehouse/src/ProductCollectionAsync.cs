/*
 * Buffers products for streaming XML output. One thread adds products while WriteObjectData,
 * running on another, writes them as "Product" nodes until End or Abort signals the stop event. In
 * the default list mode, items stay in the underlying list and Index is the writer's cursor into
 * it. With UnsafeWriting set, Add bypasses the base Add and products pass through a queue, while
 * Hashes keeps only their ids. Hashes rejects empty or repeated ids in both modes. MarkAsRemoved
 * names ids that the writer skips and then drops once it finishes.
 */
using System.Collections.Generic;
using System;
using System.Threading;
using Alnotor.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	#region Продукты
	/// <summary>
	/// Сплошная коллекция продуктов, буфер для потоковой передачи.
	/// </summary>
	[EntityType(EntityTypeCode.Collection)]
	public class ProductCollectionAsync : ThreadSafeCollection<Product>, IXmlSelfSerializable
	{
		///<summary>
		///Индекс.
		///</summary>
		[NonSerialized]		public int Index = 0;
		/// <summary>
		/// Add, Count, OnInsert, WriteObjectData and Abort each read this flag at call time to
		/// choose between the base list and writingQueue as storage.
		/// </summary>
		public bool UnsafeWriting { get; set; }
		/// <summary>
		/// Products waiting to be written in queue mode; enqueue, dequeue and clear are done under
		/// a lock on the queue itself, because Add and WriteObjectData run on different threads.
		/// </summary>
		Queue<Product> writingQueue = new Queue<Product>();
		/// <summary>
		/// Signalled by End or Abort to tell the writer loop to finish; WriteObjectData resets it
		/// on exit, so the next transfer starts unsignalled.
		/// </summary>
		[NonSerialized]
		private ManualResetEvent _eventStop = new ManualResetEvent(false);
		/// <summary>
		/// Throttle for queue mode: the writer sets it after each pass, and Add waits on it when
		/// the queue is long.
		/// </summary>
		[NonSerialized]
		private ManualResetEvent _writingPause = new ManualResetEvent(false);
        /// <summary>
        /// Хэши.
        /// </summary>
        [NonSerialized]    
        public Dictionary<string, Product> Hashes = new Dictionary<string, Product>();
        /// <summary>
        /// Событие "Начали записывать".
        /// </summary>
        [NonSerialized]
        public AutoResetEvent StartedEvent = new AutoResetEvent(false);


        /// <summary>
        /// In queue mode the base Add is bypassed: OnInsert validates the id and enqueues the
        /// product, and the return value is always 0 rather than a list position.
        /// </summary>
        public override int Add(Product obj)
        {
            if (UnsafeWriting)
            {
                OnInsert(0, obj);
                OnInsertComplete(0, obj);
                // Example: with 1001 queued products the producer blocks until the writer finishes
                // a pass or 5 seconds pass. It then resets the event, so the next long queue waits
                // again.
                if (writingQueue.Count > 1000) //если записываются медленно, остановим добавление чтобы не слишком много памяти ело
                {
                    _writingPause.WaitOne(5000);
                    _writingPause.Reset();
                }
                return 0;
            }
            else
            {
                return base.Add(obj);
            }
        }
        public override int Count
        {
            get
            {
                // In queue mode the list is not filled, so the number of ids recorded in Hashes
                // serves as the count; it includes queued and already written products alike.
                if (UnsafeWriting)
                {
                    return this.Hashes.Count;
                }
                else
                    return base.Count;
            }
        }

        /// <summary>
        /// Признак наличия изменений
        /// </summary>
        public bool HasChanges { get { return (this.Count > 0) || (forRemove.Count > 0); } }

        protected override void OnRemoveComplete(int index, Product value)
        {
            // Keeps the writer cursor in step with the list. WriteObjectData removes skipped
            // products only after writing everything, so if 5 products were passed and 2 of them
            // were marked, Count and Index both end at 3.
            Index--;
            this.Hashes.Remove(value.Id);
            base.OnRemoveComplete(index, value);
        }

        protected override void OnClearComplete()
        {
            // Resets the cursor, the id index, pending removals and the queue together, so a
            // following transfer starts from an empty state.
            Index = 0;
            this.Hashes.Clear();
            forRemove.Clear();
            lock (writingQueue)
            {
                writingQueue.Clear();
            }
            base.OnClearComplete();
        }

        /// <summary>
        /// Ids marked through MarkAsRemoved; each product is checked against them when the writer
        /// reaches it, and only Clear empties the list.
        /// </summary>
        private List<string> forRemove = new List<string>();
        /// <summary>
        /// Помечает продукты как удаленные
        /// </summary>
        /// <param name="markForRemove"></param>
        public void MarkAsRemoved(IEnumerable<string> markForRemove)
        {
            // Ids are only appended. A listed product is kept out of the output when the writer
            // reaches it, so marking a product that was already written does not change what was
            // sent.
            forRemove.AddRange(markForRemove);
        }

        protected override void OnInsert(int index, Product obj)
        {
            // Every product needs a non-empty Id because Hashes is keyed on it; a repeated id
            // throws ArgumentException in both modes.
            if (string.IsNullOrEmpty(obj.Id))
            {
                throw new ArgumentException("Product Id cannot be null or empty.");
            }

            if (this.Hashes.ContainsKey(obj.Id))
            {
                throw new ArgumentException("ProductCollection already contains element with Id = '" + obj.Id + "'.");
            }
            // In queue mode Hashes maps the id to null, recording only that the id was seen, while
            // the product itself travels in writingQueue; in list mode the id maps to the product.
            if (UnsafeWriting)
            {
                //временно заносим.
                this.Hashes.Add(obj.Id, null);
                lock (writingQueue)
                {
                    writingQueue.Enqueue(obj);
                }
            }
            else
            {
                this.Hashes.Add(obj.Id, obj);
            }
            base.OnInsert(index, obj);

        }

        /// <summary>
        /// Записывает данные объекта из сервисной сборки.
        /// </summary>
        /// <param name="schema">Схема сериализации.</param>
        /// <param name="formater">Форматтер сериализации.</param>
		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
            // StartedEvent is an auto-reset event, so one thread waiting for the writer to begin
            // is released.
            this.StartedEvent.Set();
            List<Product> forRemoveFinal = new List<Product>();
            if (!UnsafeWriting)
            {
                // The list-mode loop polls every 30 ms and ends only once stop has been signalled
                // and the cursor has caught up with Count, so products added just before End are
                // still written.
                while (!(_eventStop.WaitOne(30, false) && (Index == Count)))
                {
                    {
                        if (Count != Index)
                        {
                            bool lockWasTaken = false;
                            try
                            {
                                // A lock timeout raised as ApplicationException is logged in the
                                // catch below, and the outer loop tries again on its next poll.
                                Locker.AcquireReaderLock(ThreadSafeLock.Timeout);
                                lockWasTaken = true;

                                while (Index < this.Count)
                                {
                                    Product tmpObj = this[Index];
                                    // The cursor advances before writing, so a product marked for
                                    // removal still counts as passed and is only collected into
                                    // forRemoveFinal.
                                    Index++;

                                    if (forRemove.Contains(tmpObj.Id))
                                    {
                                        forRemoveFinal.Add(tmpObj);
                                    }
                                    else
                                        try
                                        {
                                            formater.WriteNode(schema, "Product", tmpObj, false);
                                        }
                                        catch (Exception e)
                                        {
                                            Log.Write(LR.GetLog(string.Format("Ошибка сериализации продукта ID='{0}', Наименование='{1}'", tmpObj.Id, tmpObj.Name)), e);
                                            // A serialization failure is logged with the product's
                                            // id and name and then rethrown, which ends the
                                            // transfer; the finally block still releases the lock.
                                            throw;
                                        }
                                }
                                // Released here on success; clearing lockWasTaken stops the
                                // finally block from releasing it a second time.
                                Locker.ReleaseReaderLock();
                                lockWasTaken = false;
                            }
                            catch (ApplicationException exc)
                            {
                                Log.Write("ProductCollectionAsync.WriteObjectData: AcquireReaderLock timeout", exc);
                            }
                            finally
                            {
                                if (lockWasTaken)
                                {
                                    Locker.ReleaseReaderLock();
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Cleared first, so a producer that reaches the queue limit waits for this
                // writer's first pass.
                _writingPause.Reset();
                // Draining continues after stop is signalled until the queue is empty; Abort
                // empties the queue first, so the loop then exits at once.
                while (!_eventStop.WaitOne(30, false) || writingQueue.Count > 0)
                {
                    bool lockWasTaken = false;
                    try
                    {
                        Locker.AcquireReaderLock(ThreadSafeLock.Timeout);
                        lockWasTaken = true;

                        while (writingQueue.Count > 0)
                        {
                            Product tmpObj = null;
                            lock (writingQueue)
                            {
                                // Checked again under the lock, so a Clear or Abort between the
                                // outer check and the dequeue leaves tmpObj null instead of
                                // throwing.
                                if (writingQueue.Count > 0)
                                    tmpObj = writingQueue.Dequeue();
                            }


                            if (tmpObj != null)
                            {

                                if (forRemove.Contains(tmpObj.Id))
                                {
                                    forRemoveFinal.Add(tmpObj);
                                }
                                else
                                {
                                    try
                                    {
                                        formater.WriteNode(schema, "Product", tmpObj, false);
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Write(LR.GetLog(string.Format("Ошибка сериализации продукта ID='{0}', Наименование='{1}'", tmpObj.Id, tmpObj.Name)), e);
                                        throw;
                                    }
                                    // In queue mode Index counts only products actually written;
                                    // marked ones are not counted.
                                    Index++;
                                }
                            }
                        }
                        Locker.ReleaseReaderLock();
                        lockWasTaken = false;
                    }
                    catch (ApplicationException exc)
                    {
                        Log.Write("ProductCollectionAsync.WriteObjectData: AcquireReaderLock timeout", exc);
                    }
                    finally
                    {
                        if (lockWasTaken)
                        {
                            Locker.ReleaseReaderLock();
                        }
                        // Set after every pass, including a failed lock attempt, to release a
                        // producer waiting in Add.
                        _writingPause.Set();
                    }
                }
            }
            // Removal runs after the reader lock is released; in list mode each Remove also
            // decrements Index and drops the id from Hashes, in unsafe mode only the id is dropped.
            foreach (Product product in forRemoveFinal)
            {
                if (UnsafeWriting)
                    this.Hashes.Remove(product.Id);
                else
                    Remove(product);
            }
            // Reset so the collection can stream again; Begin does the same.
            _eventStop.Reset();
		}

		/// <summary>
		/// Останавливает передачу данных.
		/// </summary>
		public void End()
		{
			// The writer still writes whatever is pending before it returns.
			_eventStop.Set();
		}

		/// <summary>
		/// Сброс.
		/// </summary>
		public void Begin()
		{
            // Clears a stop left over from End or Abort.
            _eventStop.Reset();
		}

		/// <summary>
		/// Останавливает передачу данных.
		/// </summary>
		public void Abort()
		{
            // Drops pending work. In queue mode the queue is emptied; in list mode the cursor
            // jumps to Count, so unwritten products are skipped but stay in the list.
            if (UnsafeWriting)
            {
                lock (writingQueue)
                {
                    writingQueue.Clear();
                }
            }
            else
            {
                Index = this.Count;
            }
			_eventStop.Set();
		}

	}
	#endregion



}
