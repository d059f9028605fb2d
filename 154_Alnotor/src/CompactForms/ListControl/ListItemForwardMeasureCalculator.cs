/*
 * Measures list items ahead of time on thread-pool threads, so rows near the one being laid out
 * already have sizes when they scroll in. OnItemMeasure puts the measured item into
 * _missingCacheQueue and starts the expanding worker. That worker walks a window of indices around
 * the item and queues a request in _q for each item not yet measured with the column's specs.
 * EnsureQueueRun then starts the measuring worker, which drains _q and calls
 * ListItem.ForwardMeasure. _qInfo holds the latest request per item and column so duplicates are
 * dropped, and two volatile flags allow at most one worker of each kind.
 */
using Android.Views;
using Alnotor.CompactForms.Helpers;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.CompactForms.ListControl
{
    public class ListItemForwardMeasureCalculator
    {
        /// <summary>
        /// Items whose measurement triggered prefetching. The queue is guarded by locking on
        /// itself, which also serializes the check-and-set of _isInAddingRequestQueue.
        /// </summary>
        private Queue<ListItemMeasureRequest> _missingCacheQueue = new Queue<ListItemMeasureRequest>();
        /// <summary>
        /// True while the expanding worker from EnsureAddingQueueRun runs; that worker clears it in
        /// its finally block, and Reset spins on it.
        /// </summary>
        internal volatile bool _isInAddingRequestQueue = false;

        public const int PREFETCH_CHECK_CACHE_NEAR_MISS_ITEM_COUNT = 10;
        /// <summary>
        /// Window sizes, each split evenly behind and ahead of the item: 180 covers 90 indices
        /// either side once a measuring run has finished, and 30 covers 15 either side before that.
        /// </summary>
        public const int PREFETCH_CALC_ITEM_COUNT = 180;
        public const int PREFETCH_FIRST_ITEM_COUNT = 30;
        /// <summary>
        /// The fetch display is started only for lists larger than this; the obsolete strategy also
        /// uses half of it (2, by integer division) as its window at the top of the list.
        /// </summary>
        public const int PREFETCH_WAIT_SHOW_MIN_COUNT = 5;

        /// <summary>
        /// Returns the calculator to its initial state. The missing-item queue is emptied first so
        /// the expanding worker runs out of work. Reset waits for that worker to stop before
        /// clearing _q and _qInfo, because a worker still expanding a request would refill them
        /// afterwards. Last, it waits for the measuring worker, which finds _q empty and exits.
        /// </summary>
        public void Reset()
        {
            lock (_missingCacheQueue)
            {
                _missingCacheQueue.Clear();
            }

            // Spins with no time limit, unlike WaitForQueuesEnd.
            while (_isInAddingRequestQueue)
                System.Threading.Thread.Sleep(1);

            lock (_q)
            {
                _processQueueCounter = 0;
                _qInfo.Clear();
                _q.Clear();
                _columnParams.Clear();
                _prevDirection = 1;
                _prevItemIndex = -1;
                _initialCallOnMeasure = DateTime.MinValue;
            }

            WaitForQueuesEnd();
        }

        /// <summary>
        /// Pending measure requests in arrival order; _q and _qInfo are changed only under
        /// lock(_q).
        /// </summary>
        private Queue<ListItemMeasureRequest> _q = new Queue<ListItemMeasureRequest>();
        /// <summary>
        /// Keyed by the item's IndexInCollection at queuing time, with one slot per column holding
        /// the newest pending request.
        /// </summary>
        private Dictionary<int, ListItemRequestSummary> _qInfo = new Dictionary<int, ListItemRequestSummary>();
        /// <summary>
        /// Per-column measure specs, indexed by column and grown on demand by UpdateMeasureParams.
        /// </summary>
        private List<ColumnMeasureInfo> _columnParams = new List<ColumnMeasureInfo>();
        /// <summary>
        /// True while the measuring worker started by EnsureQueueRun runs.
        /// </summary>
        private volatile bool _inqueue = false;
        private int _forwardCalcCount = PREFETCH_CALC_ITEM_COUNT;
        private int _forwardCalcCountFirst = PREFETCH_FIRST_ITEM_COUNT;
        private int _displayWaitMinCount = PREFETCH_WAIT_SHOW_MIN_COUNT;

        /// <summary>
        /// Counts finished measuring runs; while it is 0, the smaller first-fetch window is used
        /// and IsInFirstFetch can be true.
        /// </summary>
        private int _processQueueCounter = 0;

        public bool IsInFirstFetch
        {
            get { return (IsInAddingQueue || IsInMeasureQueue) && _processQueueCounter == 0; }
        }

        public void OnItemMeasure(ListItem item, int columnIndex, int width, int height)
        {
            OnItemMeasureItemIndexAreaStrategy(item, columnIndex, width, height);
        }


        public bool IsInAddingQueue
        {
            get { return _isInAddingRequestQueue; }
        }

        public bool IsInMeasureQueue
        {
            get { return _inqueue; }
        }

        /// <summary>
        /// Polls both flags every millisecond; off the main thread, the wait has no time limit.
        /// </summary>
        private void WaitForQueuesEnd()
        {
            var dtStart = DateTime.Now;
            while (_inqueue || _isInAddingRequestQueue)
            {
                if (Java.Lang.Thread.CurrentThread() == Android.OS.Looper.MainLooper.Thread)
                {
                    // На главном потоке не ждем очень долго, это будет считаться ошибкой
                    if ((DateTime.Now - dtStart).TotalSeconds > 2)
                    {
                        Log.Write(LR.GetLog("Waiting for measure calcualtor exit in UI takes too long time"), Log.LogType.WARN);
                        break;
                    }
                }

                System.Threading.Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Starts the expanding worker unless one is already running. The flag is tested and set
        /// under the queue lock, so two callers can't both start one.
        /// </summary>
        private void EnsureAddingQueueRun()
        {
            lock (_missingCacheQueue)
            {
                if (_isInAddingRequestQueue)
                    return;

                _isInAddingRequestQueue = true;
            }

            System.Threading.ThreadPool.QueueUserWorkItem((o) =>
                {
                    try
                    {
                        ListBox zoneLbRef = null;

                        while (true)
                        {
                            ListItemMeasureRequest request = null;
                            lock (_missingCacheQueue)
                            {
                                if (_missingCacheQueue.Count == 0)
                                    break;

                                request = _missingCacheQueue.Dequeue();
                            }

                            zoneLbRef = request.ListItem.HostListBox as ListBox;

                            // Example: an item at index 100 on the first fetch gives 15 back and
                            // 15 forward, so indices 100 down to 85, then 101 to 115; later runs
                            // use 90 each way, so 10 to 190.
                            var zoneForwardCalcCount
                                = (_processQueueCounter == 0) ? _forwardCalcCountFirst : _forwardCalcCount;

                            var zoneForward = zoneForwardCalcCount / 2;
                            var zoneBackward = zoneForwardCalcCount / 2;

                            var pos = request.ListItem.IndexInCollection;
                            // Only the lower end is clamped. Indices past the end are rejected by
                            // OnItemMeasureInternal, and its result is ignored here, so both loops
                            // always run over their whole range.
                            var fromI = Math.Max(0, pos - zoneBackward);
                            var toI = pos + zoneForward;

                            // The item itself and the ones before it are queued first, then the
                            // ones after it.
                            for (var index = pos; index >= fromI; index--)
                            {
                                OnItemMeasureInternal(
                                    zoneLbRef, request.ColumnIndex, index,
                                    request.WidthSpec, request.HeightSpec);
                            }

                            for (var index = pos + 1; index <= toI; index++)
                            {
                                OnItemMeasureInternal(
                                    zoneLbRef, request.ColumnIndex, index,
                                    request.WidthSpec, request.HeightSpec);
                            }

                            // Starts measuring after each expanded request, so measuring can begin
                            // while later requests are still being expanded.
                            if (zoneLbRef != null)
                                EnsureQueueRun(zoneLbRef);
                        }
                    }
                    finally
                    {
                        _isInAddingRequestQueue = false;
                    }
                });
        }

        /// <summary>
        /// Handles every item measurement, but only for items hosted by a ListBox with prefetch
        /// enabled and measured with an exact width. The incoming spec is folded into the column's
        /// stored spec, and the prefetch requests carry that stored spec, not the incoming one.
        /// </summary>
        private void OnItemMeasureItemIndexAreaStrategy(ListItem item, int columnIndex, int width, int height)
        {
            var lb = item.HostListBox as ListBox;
            if (lb == null || !lb.PrefetchEnabled)
                return;
            

            if (MeasureSpecHelper.GetMode(width) != MeasureSpecMode.Exactly)
                return;

            UpdateMeasureParams(columnIndex, width, height);
            var info = _columnParams[columnIndex];

            var cWidth = info.MeasureWidthSpec;
            var cHeight = info.MeasureHeightSpec;

            // Shows the fetch display only when it isn't already on, the list has more than 5
            // items, and either rendering in the GUI thread isn't allowed or at least one
            // measuring run has finished.
            if (!lb.MainView.IsInFetch)
            {
                if (lb.Items.Count > _displayWaitMinCount)
                {
                    if (!lb.PrefetchAllowRenderInGUIThread || _processQueueCounter > 0)
                    {
                        lb.MainView.StartItemFetchDisplay();
                    }
                }
            }

            var request = new ListItemMeasureRequest
            {
                ListItem = item,
                ColumnIndex = columnIndex,
                WidthSpec = cWidth,
                HeightSpec = cHeight,
            };

            // Queued even when the item is already measured; the expanding worker checks each
            // index itself.
            lock (_missingCacheQueue)
            {
                _missingCacheQueue.Enqueue(request);
            }

            EnsureAddingQueueRun();
        }

        private int _prevDirection = 1;
        private int _prevItemIndex = -1;
        private DateTime _initialCallOnMeasure = DateTime.MinValue;

        /// <summary>
        /// Direction-based prefetch. It ignores calls until 3 seconds after the first one, infers
        /// the scroll direction from the sign of the index change since the last call, and queues
        /// up to _forwardCalcCount items past the visible edge in that direction, on a pool thread
        /// under lock(this).
        /// </summary>
        [Obsolete]
        private void OnItemMeasureOldStrategy(ListItem item, int columnIndex, int width, int height)
        {
            var lb = item.HostListBox as ListBox;
            if (lb == null || !lb.PrefetchEnabled)
                return;

            if (MeasureSpecHelper.GetMode(width) != MeasureSpecMode.Exactly)
                return;

            if (_initialCallOnMeasure == DateTime.MinValue)
            {
                _initialCallOnMeasure = DateTime.Now;
                return;
            }

            if ((DateTime.Now - _initialCallOnMeasure).TotalMilliseconds < 3000)
                return;

            int firstVisiblePosition = -1;
            int lastVisiblePosition = -1;
            lb.GetVisibleItemPositions(out firstVisiblePosition, out lastVisiblePosition);
            if (firstVisiblePosition == -1)
                firstVisiblePosition = 0;

            UpdateMeasureParams(columnIndex, width, height);
            var column = _columnParams[columnIndex];

            var cWidth = column.MeasureWidthSpec;
            var cHeight = column.MeasureHeightSpec;

            int direction = 1;
            if (_prevItemIndex != -1)
            {
                direction = Math.Sign(item.IndexInCollection - _prevItemIndex);
            }
            else
            {
                direction = 1;
                lastVisiblePosition = -1;
            }

            if (direction == 0)
            {
                direction = _prevDirection;
            }
            else
            {
                _prevDirection = direction;
            }

            // The count is clipped at the list ends. Index 950 of 1000 going forward gives fwIdx
            // 1130, so 180 - 130 = 50 items; index 100 going back gives fwIdx -80, so 180 - 80 =
            // 100 items.
            var forwardCount = _forwardCalcCount;
            var fwIdx = item.IndexInCollection + direction * _forwardCalcCount;
            if (fwIdx > lb.Items.Count)
            {
                forwardCount -= (fwIdx - lb.Items.Count);
            }
            else if (fwIdx < 0)
            {
                forwardCount += fwIdx;
            }

            if (forwardCount <= 0) return;

            // At the top of the list, only _displayWaitMinCount / 2 items, that is 2, are queued.
            if(firstVisiblePosition == 0)
            {
                forwardCount = _displayWaitMinCount / 2;
                if (forwardCount <= 0) return;
            }

            // Skips the work when the visible edge still lies within the range already requested
            // for this column.
            if (direction == 1)
            {
                if (column.StartItemIndexRequested != -1
                    && lastVisiblePosition >= column.StartItemIndexRequested
                    && lastVisiblePosition <= column.EndItemIndexRequested)
                {
                    return;
                }

                column.StartItemIndexRequested = lastVisiblePosition;
                column.EndItemIndexRequested = lastVisiblePosition + forwardCount;

                if (lastVisiblePosition == -1)
                {
                    column.StartItemIndexRequested++;
                    column.EndItemIndexRequested++;
                }
            }
            else
            {
                if(column.StartItemIndexRequested != -1
                    && firstVisiblePosition <= column.StartItemIndexRequested
                    && firstVisiblePosition >= column.EndItemIndexRequested)
                {
                    return;
                }

                column.StartItemIndexRequested = firstVisiblePosition;
                column.EndItemIndexRequested = firstVisiblePosition - forwardCount;
            }

            if (forwardCount >= _displayWaitMinCount)
            {
                lb.MainView.StartItemFetchDisplay();
            }

            _prevItemIndex = item.IndexInCollection;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                lock (this)
                {
                    if (direction == 1)
                    {
                        for (int i = 1; i <= forwardCount; i++)
                        {
                            // The walk stops at the first index that is out of range, already
                            // measured with these specs, or failing.
                            if(!OnItemMeasureInternal(
                                lb, columnIndex, lastVisiblePosition + i, cWidth, cHeight))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 1; i <= forwardCount; i++)
                        {
                            if(!OnItemMeasureInternal(
                                lb, columnIndex, firstVisiblePosition - i, cWidth, cHeight))
                            {
                                break;
                            }
                        }
                    }

                    EnsureQueueRun(lb);
                }
            });
        }


        /// <summary>
        /// Returns true if the item was queued or can't be prefetched. Returns false if the index
        /// is out of range, the item is already measured with these specs, or an exception
        /// occurred.
        /// </summary>
        private bool OnItemMeasureInternal(ListBox lb, int columnIndex, int itemIndex, int cWidth, int cHeight)
        {
            if (itemIndex < 0 || itemIndex >= lb.Items.Count)
                return false;

            try
            {
                var t = lb.Items[itemIndex];
                if (!t.CanPrefetch)
                    return true;

                var scheduleForCalc = false;
                if (!t.IsForwardMeasured(columnIndex, cWidth, cHeight))
                {
                    AddItemInternal(t, columnIndex, cWidth, cHeight);
                    scheduleForCalc = true;
                }

                return scheduleForCalc;
            }
            catch (System.Exception ex)
            {
                Log.Write("Unknown error", ex, Log.LogType.DEBUG);
                return false;
            }
        }

        /// <summary>
        /// Called only under lock(_q), from AddItemInternal. Returns true when the request should
        /// be enqueued: there is no pending entry for the item, none for the column, or a pending
        /// one with different specs, which is replaced. A pending request with equal specs makes
        /// the new one a duplicate, and it is not enqueued.
        /// </summary>
        private bool UpdateQueueInfo(ListItemMeasureRequest request)
        {
            var addResult = true;

            int itemIndex = request.ListItem.IndexInCollection;
            int columnIndex = request.ColumnIndex;


            ListItemRequestSummary summary = null;
            if (!_qInfo.TryGetValue(itemIndex, out summary))
            {
                summary = new ListItemRequestSummary();
                summary.Add(columnIndex, request);
                _qInfo.Add(itemIndex, summary);
            }
            else
            {
                var oldRequest = summary.Get(columnIndex);
                if (oldRequest == null)
                {
                    summary.Add(columnIndex, request);
                }
                else if (!oldRequest.CompareParams(request))
                {
                    // The replaced request stays in _q; ProcessMeasureQueue skips it because the
                    // slot now holds a different instance.
                    summary.Remove(columnIndex);
                    summary.Add(columnIndex, request);
                }
                else
                {
                    addResult = false;
                }
            }

            return addResult;
        }

        private void AddItemInternal(ListItem item, int columnIndex, int width, int height)
        {
            lock (_q)
            {
                var request = new ListItemMeasureRequest
                {
                    ListItem = item,
                    ColumnIndex = columnIndex,
                    WidthSpec = width,
                    HeightSpec = height,
                };

                if (UpdateQueueInfo(request))
                {
                    _q.Enqueue(request);
                }
            }
        }

        /// <summary>
        /// Keeps one width and height spec per column. A width equal to the owner form's width is
        /// always taken. Otherwise a new spec replaces the stored one only when none is stored or
        /// the new size is smaller, so the narrowest is kept. Example: with 400 stored, 600 arrives
        /// and 400 stays, then 300 arrives and replaces it. The height always follows the width it
        /// came with.
        /// </summary>
        private void UpdateMeasureParams(int columnIndex, int width, int height)
        {
            while (_columnParams.Count <= columnIndex)
                _columnParams.Add(new ColumnMeasureInfo());

            var info = _columnParams[columnIndex];

            if (MeasureSpecHelper.GetSize(width) == FormStack.OwnerFormWidth)
            {
                info.MeasureWidthSpec = width;
                info.MeasureHeightSpec = height;
                return;
            }

            if (info.MeasureWidthSpec != -1
                && MeasureSpecHelper.GetSize(width) >= MeasureSpecHelper.GetSize(info.MeasureWidthSpec))
            {
                return;
            }

            info.MeasureWidthSpec = width;
            info.MeasureHeightSpec = height;
        }

        /// <summary>
        /// Starts the measuring worker when none is running and _q has work; with an empty queue,
        /// the fetch display is stopped at once with false.
        /// </summary>
        private void EnsureQueueRun(ListBox listBox)
        {
            lock (_q)
            {
                if (_inqueue)
                    return;

                if (_q.Count == 0)
                {
                    listBox?.MainView?.StopItemFetchDisplay(false);
                    return;
                }

                _inqueue = true;

                System.Threading.ThreadPool.QueueUserWorkItem((o) =>
                {
                    var measureCount = 0;
                    try
                    {
                        measureCount = ProcessMeasureQueue();
                    }
                    catch(System.Exception ex)
                    {
                        Log.Write(ex);
                    }
                    finally
                    {
                        // Done in finally, so the counter, the display and the flag are updated
                        // even if ProcessMeasureQueue throws; the display is told whether anything
                        // was measured.
                        _processQueueCounter++;
                        listBox?.MainView?.StopItemFetchDisplay(measureCount > 0);
                        _inqueue = false;
                    }
                });
            }
        }

        /// <summary>
        /// Drains _q until it is empty and returns how many items Process reported as measured. A
        /// dequeued request is processed only if it is still the one stored in _qInfo for its item
        /// and column. It is then removed there, and the item's summary is dropped once no column
        /// remains. Process runs outside the lock, so new requests can be queued meanwhile.
        /// </summary>
        private int ProcessMeasureQueue()
        {
            var processCount = 0;
            while (true)
            {
                ListItemMeasureRequest request = null;
                lock (_q)
                {
                    if (_q.Count == 0)
                    {
                        // Cleared inside the lock, so an EnsureQueueRun that queues work right
                        // after sees the flag down and starts a new worker.
                        _inqueue = false;
                        break;
                    }

                    request = _q.Dequeue();
                    if (request != null && request.ListItem != null)
                    {
                        var summary = _qInfo[request.ListItem.IndexInCollection];
                        var actualRequest = summary.Get(request.ColumnIndex);
                        if (actualRequest != null)
                        {
                            if (actualRequest == request)
                            {
                                summary.Remove(request.ColumnIndex);
                                if (summary.NonEmptyRequestCount <= 0)
                                {
                                    _qInfo.Remove(request.ListItem.IndexInCollection);
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }

                // A failing item is logged, and the loop moves on to the next one.
                try
                {
                    if (Process(request))
                        ++processCount;
                }
                catch (System.Exception ex)
                {
                    Log.Write("MeasurePrefetchCalc: ", ex, Log.LogType.ERROR);
                }
            }

            return processCount;
        }

        /// <summary>
        /// Builds the item's prefetch measure behavior from the column and the plain width size,
        /// then measures with the full specs; the item's bool result is what gets counted.
        /// </summary>
        private bool Process(ListItemMeasureRequest request)
        {
            var item = request.ListItem;
            var behavior = item.CreatePrefetchMeasureBehavior(request.ColumnIndex,
                 MeasureSpecHelper.GetSize(request.WidthSpec));
            return item.ForwardMeasure(behavior, request.ColumnIndex, request.WidthSpec, request.HeightSpec);
        }
    }

    /// <summary>
    /// One measure job: an item, a column, and width and height specs.
    /// </summary>
    internal class ListItemMeasureRequest
    {
        public ListItem ListItem { get; set; }
        public int ColumnIndex { get; set; }
        public int HeightSpec { get; set; }
        public int WidthSpec { get; set; }

        /// <summary>
        /// Compares specs and column only, not the item; UpdateQueueInfo calls it on requests
        /// already grouped by item index.
        /// </summary>
        public bool CompareParams(ListItemMeasureRequest request)
        {
            return WidthSpec == request.WidthSpec &&
                HeightSpec == request.HeightSpec &&
                ColumnIndex == request.ColumnIndex;
        }
    }

    /// <summary>
    /// Pending requests of one item, one slot per column, null when empty. Add and Remove adjust
    /// the count without checking the slot. The callers here only Add into empty slots and Remove
    /// filled ones, which keeps the count equal to the number of filled slots.
    /// </summary>
    internal class ListItemRequestSummary
    {
        private List<ListItemMeasureRequest> _columns = new List<ListItemMeasureRequest>();
        private int _nonEmptyRequests = 0;

        public void Add(int columnIndex, ListItemMeasureRequest request)
        {
            while (_columns.Count <= columnIndex)
                _columns.Add(null);

            _columns[columnIndex] = request;
            _nonEmptyRequests++;
        }

        public ListItemMeasureRequest Get(int columnIndex)
        {
            if (_columns.Count <= columnIndex)
                return null;

            return _columns[columnIndex];
        }

        public void Remove(int columnIndex)
        {
            if (_columns.Count <= columnIndex)
                return;

            _columns[columnIndex] = null;
            _nonEmptyRequests--;
        }

        public int NonEmptyRequestCount
        {
            get { return _nonEmptyRequests; }
        }
    }

    /// <summary>
    /// Per-column state, where -1 means not set yet. The requested start and end indices are read
    /// and written only by OnItemMeasureOldStrategy.
    /// </summary>
    internal class ColumnMeasureInfo
    {
        public int MeasureWidthSpec
        {
            get { return _measureWidthSpec; }
            set { _measureWidthSpec = value; }
        }

        public int MeasureHeightSpec
        {
            get { return _measureHeightSpec; }
            set { _measureHeightSpec = value; }
        }

        public int StartItemIndexRequested
        {
            get { return _startItemIndexRequested; }
            set { _startItemIndexRequested = value; }
        }

        public int EndItemIndexRequested
        {
            get { return _endItemIndexRequested; }
            set { _endItemIndexRequested = value; }
        }

        private int _measureWidthSpec = -1;
        private int _measureHeightSpec = -1;
        private int _startItemIndexRequested = -1;
        private int _endItemIndexRequested = -1;
    }
}
