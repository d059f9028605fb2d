using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MelleVia.Server;
using System.Threading;

namespace MelleVia
{
    /// <summary>
    /// Gets the events from remote reader
    /// </summary>
    /// <remarks>
    /// <para>
    /// It process the queue every 100 milliseconds and processes single events.
    /// On the processing it generates the corresponded events
    /// </para>
    /// <para>
    /// Note that is uses two threads: one thread to process the queie and one more to obtain the queue
    /// connecting to the reader
    /// </para>
    /// </remarks>
    [ComVisibleAttribute(false)]
    public class RemoteRfidReaderEventDispatcher : IDisposable
    {
        Thread _serverEventsThread;
        EventWaitHandle _stopServerEventsThread;
        Thread _processingEventsThread;
        EventWaitHandle _stopProcessingEventThread;
        Thread _deferredStopThread;
        readonly object _deferredStopLock = new object();

        /// <summary>
        /// Очередь событий
        /// </summary>
        List<RfidServerReaderEvent> _eventQueue;
        RfidRemoteReader _reader;
        bool _isStarted;

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="reader"></param>
        public RemoteRfidReaderEventDispatcher(RfidRemoteReader reader)
        {
            _reader = reader;
            _eventQueue = new List<RfidServerReaderEvent>();
            _isStarted = false;
            _stopServerEventsThread = new EventWaitHandle(false, EventResetMode.ManualReset);
            _stopProcessingEventThread = new EventWaitHandle(false, EventResetMode.ManualReset);
            // A Thread can be started only once, so each deferred stop gets a thread of its own.
            _deferredStopThread = new Thread(DeferredStopThreadProc);
            _deferredStopThread.IsBackground = true;
        }
        /// <summary>
        /// The finalizer calls Dispose, which may Stop and Join the polling thread from the
        /// finalizer thread.
        /// </summary>
        ~RemoteRfidReaderEventDispatcher()
        {
            Dispose();
        }
        #region IDisposable Members
        public void Dispose()
        {
            Stop();
            _stopServerEventsThread.Close();
            _stopProcessingEventThread.Close();
        }

        #endregion

        /// <summary>
        /// Запускает поток, который обрабатывает события
        /// </summary>
        public void Start()
        {
            if (_isStarted)
                return;
            //---запуск обработки
            _stopProcessingEventThread.Reset();
            _processingEventsThread = new Thread(ProcessEvents);
            _processingEventsThread.IsBackground = true;
            _processingEventsThread.Start();

            _stopServerEventsThread.Reset();
            _serverEventsThread = new Thread(EventsProc);
            _serverEventsThread.IsBackground = true;
            _serverEventsThread.Start();

            _isStarted = true;
        }

        /// <summary>
        /// Останавливает процесса обработки событий
        /// </summary>
        public void Stop()
        {
            if (!_isStarted)
                return;
            // Both threads are joined, unless Stop runs on the processing thread itself.
            _stopProcessingEventThread.Set();
            _stopServerEventsThread.Set();
            _serverEventsThread.Join();
            if (Thread.CurrentThread != _processingEventsThread)
                _processingEventsThread.Join();
            _isStarted = false;
        }

        /// <summary>
        /// Ожидает, если задан, выполнение отложенной остановки приема и обработки событий
        /// </summary>
        public void WaitDeferredStop()
        {
            lock (_deferredStopLock)
            {
                try
                {
                    // Joining a thread that has never started throws, and that is taken as meaning
                    // nothing is pending.
                    _deferredStopThread.Join();
                    return;
                }
                catch
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Останавливает прием и обработку событий в отдельном потоке
        /// </summary>
        /// <remarks>
        /// <para>
        /// Метод возвращается сразу, не дожидаясь остановки приема и обработки событий.
        /// </para>
        /// <para>
        /// Прием и обработка событий будут остановлены асинхронно. Перед началом запуска потока,
        /// задача остановки, если так же существует, дожидается завершения своей работы.
        /// </para>
        /// </remarks>
        public void DeferredStop()
        {
            if (!_isStarted)
                return;

            lock (_deferredStopLock)
            {
                try
                {
                    // Waiting here means a second deferred stop does not overlap the first.
                    // A new thread is then made for this stop.
                    _deferredStopThread.Join();
                }
                catch
                {
                }
                _deferredStopThread = new Thread(DeferredStopThreadProc);
                _deferredStopThread.IsBackground = true;
                _deferredStopThread.Start();
            }
        }

        void DeferredStopThreadProc()
        {
            Stop();
        }

        bool _skipEventProcessingToLookupTagsEnd;

        public void SkipEventProcessingToLookupTagsEnd()
        {
            _skipEventProcessingToLookupTagsEnd = true;
        }

        /// <summary>
        /// This must be called under the _eventQueue lock. It discards everything before the first
        /// LookupTagsEnded, and if the queue has none it makes one so the end event is still
        /// raised.
        /// </summary>
        private RfidServerReaderEvent _checkLookupEndProcessing()
        {
            if (!_skipEventProcessingToLookupTagsEnd)
                return null;

            RfidServerReaderEvent res = null;
            while (_eventQueue.Count > 0)
            {
                res = _eventQueue[0];
                _eventQueue.RemoveAt(0);
                if (res.EventTypeName == typeof(LookupTagsEndedEventHandler).Name)
                    break;
                else
                    res = null;
            }

            if( res == null )
            {
                // Если нет - насынтезируем...
                res = new RfidServerReaderEvent();
                res.EventTypeName = typeof(LookupTagsEndedEventHandler).Name;
                // The made-up event carries LookupTagsEndedEventArgs, while
                // ProcessServerLookupTagsEnded casts the arguments to LookupTagsEndType.
                res.EventArgs = new LookupTagsEndedEventArgs();
            }

            _skipEventProcessingToLookupTagsEnd = false;

            return res;
        }

        /// <summary>
        /// Обрабатывает очередь событий
        /// </summary>
        private void ProcessEvents()
        {
            RfidServerReaderEvent ev = null;
            // The loop goes round at once while events remain, and waits 100 ms between checks
            // once the queue is empty.
            int timeout = 0;
            do
            {
                lock (_eventQueue)
                {
                    ev = _checkLookupEndProcessing();
                    if (ev == null && _eventQueue.Count > 0)
                    {
                        ev = _eventQueue[0];
                        _eventQueue.RemoveAt(0);
                    }
                }
                // The event is handled outside the lock, so slow handlers do not block the poller
                // from adding to the queue.
                try
                {
                    if (ev != null)
                    {
                        _reader.ProcessServerEvent(ev);
                        timeout = 0;
                    }
                    else
                        timeout = 100;
                }
                catch (Exception ex)
                {
                    Log.Write("RemoteReader.ProcessEvents." + ex.Message, ex);
                }
            } while (!_stopProcessingEventThread.WaitOne(timeout));
        }

        /// <summary>
        /// Получает очередь событий с удаленного считывателя
        /// </summary>
        private void EventsProc()
        {
            RfidServerReaderEventList evl = null;
            while (true)
            {
                try
                {
                    evl = null;
                    // A stop is checked only between polls, so Stop can wait up to one 2000 ms
                    // GetEvents call.
                    if (_stopServerEventsThread.WaitOne(0)) 
                        break;

                    evl = _reader.GetEvents();
                }
                catch(Exception ex)
                {
                    Log.Write("Ошибка получения события от удаленного считывателя.", ex);
                }

                // There is no delay when the server returns nothing; the long server-side poll is
                // what paces this loop.
                if( evl != null )
                    lock (_eventQueue)
                        foreach (RfidServerReaderEvent ev in evl)
                            _eventQueue.Add(ev);
            }
        }
    }
}
