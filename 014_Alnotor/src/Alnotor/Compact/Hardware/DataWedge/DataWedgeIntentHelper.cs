/*
 * Sends broadcast intents to the scanner service and pairs each result broadcast with the caller
 * waiting for it. SendAndRecieveAsync registers a callback under a command id, queues the id and
 * waits until it heads commandQueue; only then does it broadcast the request tagged with that id.
 * The nested receiver looks the id up in intentCallbacks, removes the entry and completes the
 * caller's task, while scan broadcasts bypass this path and go to the scanner's OnInternalScan.
 * StartReciever must run before any awaited send, and StopReciever waits for the queue to drain
 * before unregistering.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Android.Content;
using Android.OS;


namespace Alnotor.Compact.Hardware.DataWedge
{
    /// <summary>
    /// Using to send and recieve datawege intents.
    /// Supports only a single concurent usage.
    /// </summary>
    internal sealed class DataWedgeIntentHelper
    {

        /// <summary>
        /// Registered with intentFilter; it reaches back into the owning helper for the scanner and
        /// the callback table.
        /// </summary>
        private class DataWedgeBroadcastReciever : BroadcastReceiver
        {
            private readonly DataWedgeIntentHelper intentHelper;

            public DataWedgeBroadcastReciever(DataWedgeIntentHelper intentHelper)
            {
                this.intentHelper = intentHelper;
            }


            /// <summary>
            /// Routing order matters: scan data goes first, then results with a parseable
            /// COMMAND_IDENTIFIER, then GET_CONFIG results without one, which fall back to
            /// EXTRA_GET_CONFIG_GUID. Anything else is only logged.
            /// </summary>
            public override void OnReceive(Context? context, Intent? intent)
            {
                if (intent.Action == DataWedgeConst.ACTION_SCANNED)
                {
                    intentHelper.scanner.OnInternalScan(intent);
                    return;
                }
                // A missing or non-GUID identifier makes TryParse return false, so the intent
                // falls through to the later checks instead of throwing.
                if (Guid.TryParse(intent.GetStringExtra("COMMAND_IDENTIFIER"), out var cid))
                {
                    ProcessCommand(context, intent, cid);
                    return;
                }
                if (intent.HasExtra(DataWedgeConst.EXTRA_RESULT_GET_CONFIG))
                {
                    ProcessCommand(context, intent, DataWedgeConst.EXTRA_GET_CONFIG_GUID);
                    return;
                }
                IntentLog.OnUmatchedResult(intent);
            }

            /// <summary>
            /// The entry is removed before its callback runs, so each callback fires at most once,
            /// and a second result with the same id is logged as unmatched.
            /// </summary>
            private void ProcessCommand(Context context, Intent intent, Guid commandId)
            {
                if (!intentHelper.intentCallbacks.TryGetValue(commandId, out var cb))
                {
                    IntentLog.OnUmatchedResult(intent);
                    return;
                }
                IntentLog.OnResult(commandId, intent);
                intentHelper.intentCallbacks.Remove(commandId);
                cb(ValueTuple.Create(context, intent));
            }
        }

        /// <summary>
        /// Writes request and result details to logcat under one tag; the OnSend overloads differ
        /// only in whether a command id is shown.
        /// </summary>
        private static class IntentLog
        {
            private const string tag = "MS-DataWedge";

            internal static void OnSend(Intent intent)
            {
                Log.LogCat($"[not waiting result] -> {intent.Action}", tag);
                // Prints every extra key of the outgoing intent as key = value on its own indented
                // line.
                var extras = string.Join("\n\t", intent.Extras.KeySet().Select(key => $"{key} = {intent.Extras.Get(key)}"));
                Log.LogCat("EXTRAS:\n\t" + extras, tag);

            }

            internal static void OnSend(Guid cid, Intent intent)
            {
                Log.LogCat($"{cid} -> {intent.Action}", tag);
                var extras = string.Join("\n\t", intent.Extras.KeySet().Select(key => $"{key} = {intent.Extras.Get(key)}"));
                Log.LogCat("EXTRAS:\n\t" + extras, tag);
            }

            internal static void OnResult(Guid cid, Intent intent)
            {
                Log.LogCat($"{cid} <- {intent.Action}", tag);
                var command = intent.GetStringExtra(DataWedgeConst.EXTRA_COMMAND);
                if (command != null)
                    Log.LogCat($"COMMAND = '{command}'", tag);

                var result = intent.GetStringExtra(DataWedgeConst.EXTRA_RESULT);
                if (result != null)
                    Log.LogCat($"RESULT = {result}", tag);

                var resultBundle = intent.GetBundleExtra(DataWedgeConst.EXTRA_RESULT_INFO);
                if (resultBundle != null)
                {
                    // Reads each RESULT_INFO entry with GetString and prints it on its own
                    // indented line.
                    var resultInfo = string.Join("\n\t", resultBundle.KeySet().Select(key => key + " = " + resultBundle.GetString(key)));
                    Log.LogCat($"RESULT_INFO:\n\t{resultInfo}", tag);
                }
            }
            internal static void OnUmatchedResult(Intent intent)
            {
                Log.LogCat($"unmatched <- {intent.Action}", tag);
                var cid = intent.GetStringExtra("COMMAND_IDENTIFIER");
                if (cid != null)
                    Log.LogCat($"COMMAND_IDENTIFIER = '{cid}'", tag);

                var command = intent.GetStringExtra(DataWedgeConst.EXTRA_COMMAND);
                if (command != null)
                    Log.LogCat($"COMMAND = '{command}'", tag);

                var result = intent.GetStringExtra(DataWedgeConst.EXTRA_RESULT);
                if (result != null)
                    Log.LogCat($"RESULT = {result}", tag);

                var resultBundle = intent.GetBundleExtra(DataWedgeConst.EXTRA_RESULT_INFO);
                if (resultBundle != null)
                {
                    var resultInfo = string.Join("\n\t", resultBundle.KeySet().Select(key => key + " = " + resultBundle.GetString(key)));
                    Log.LogCat($"RESULT_INFO:\n\t{resultInfo}", tag);
                }
            }
        }


        /// <summary>
        /// Built on first use and shared by all helper instances; it admits the notification,
        /// result and scan actions in the default category.
        /// </summary>
        public static readonly Lazy<IntentFilter> intentFilter = new Lazy<IntentFilter>(() =>
        {
            var r = new IntentFilter();
            r.AddAction(DataWedgeConst.ACTION_RESULT_NOTIFICATION);
            r.AddAction(DataWedgeConst.ACTION_RESULT);
            r.AddAction(DataWedgeConst.ACTION_SCANNED);
            r.AddCategory(Intent.CategoryDefault);
            return r;
        });


        private readonly Context context;

        private readonly IDataWedgeScanner scanner;
        /// <summary>
        /// Ids of requests in flight, in arrival order. The head is the only request allowed to
        /// broadcast, which keeps sends one at a time.
        /// </summary>
        private readonly ConcurrentQueue<Guid> commandQueue = new ConcurrentQueue<Guid>();
        private readonly object recieverRegestrationLocker = new object();

        /// <summary>
        /// Pending callbacks keyed by command id; an entry is added before its id is queued and is
        /// removed by the receiver when the result arrives.
        /// </summary>
        private readonly Dictionary<Guid, Action<(Context context, Intent intent)>> intentCallbacks;
        private readonly DataWedgeBroadcastReciever broadcastReciever;

        /// <summary>
        /// Set by StartReciever and cleared at the start of StopReciever, so new awaited sends are
        /// refused while the queue drains.
        /// </summary>
        private bool isRecievingResults;
        public bool IsRecieving => isRecievingResults;

        internal DataWedgeIntentHelper(IDataWedgeScanner scanner, Context context)
        {
            this.context = context;
            this.scanner = scanner;

            this.broadcastReciever = new DataWedgeBroadcastReciever(this);
            this.intentCallbacks = new Dictionary<Guid, Action<(Context, Intent)>>();
            this.isRecievingResults = false;
        }

        public void SendIntent(Intent intent)
        {
            IntentLog.OnSend(intent);
            context.SendBroadcast(intent);
        }


        /// <summary>
        /// Polls every 50 ms until no request is queued, then waits one more interval.
        /// </summary>
        private async ValueTask WaitEmptyQueue()
        {
            while (!commandQueue.IsEmpty) { await Task.Delay(50); }
            await Task.Delay(50);
        }

        /// <summary>
        /// Requires cid to be queued already, then polls every 50 ms until it is at the head; with
        /// queue [A, B], B waits until A has been dequeued.
        /// </summary>
        private async ValueTask WaitTurn(Guid cid)
        {
            if (commandQueue.IsEmpty)
                throw new InvalidOperationException("Command queue was empty, can't wait.");

            while (!commandQueue.TryPeek(out var turn) || turn != cid)
                await Task.Delay(50);
        }

        public async Task<Intent> SendAndRecieveAsync(Intent intent, Guid? commandId = null)
        {
            if (isRecievingResults)
            {
                // Without commandId a fresh GUID is used; GET_CONFIG callers whose result returns
                // without an identifier need EXTRA_GET_CONFIG_GUID here.
                var cid = commandId ?? Guid.NewGuid();

                var tcs = new TaskCompletionSource<(Context, Intent)>();
                // The receiver calls this callback with the result broadcast, which completes the
                // task awaited below.
                var cb = new Action<(Context context, Intent intent)>(tcs.SetResult);
                intentCallbacks.Add(cid, cb);

                commandQueue.Enqueue(cid);

                await WaitTurn(cid);

                IntentLog.OnSend(cid, intent);
                // Both extras are added only after the turn is reached, so the broadcast
                // identifier matches the queue head.
                intent.PutExtra(DataWedgeConst.EXTRA_SEND_RESULT, "true");
                intent.PutExtra("COMMAND_IDENTIFIER", cid.ToString());
                context.SendBroadcast(intent);

                var (_, r) = await tcs.Task;
                // Dequeuing releases the head so the next waiting request can broadcast.
                while (!commandQueue.TryDequeue(out var tail))
                {
                    if (tail != cid)
                        throw new Exception("Command queue was in invalid state.");
                }

                return r;
            }

            throw new InvalidOperationException("Broadcast receiver is not registered.");
        }

        /// <summary>
        /// Throws if already registered; registration must happen before SendAndRecieveAsync is
        /// called.
        /// </summary>
        internal void StartReciever()
        {
            if (isRecievingResults)
                throw new InvalidOperationException("Receiver already registered.");

            context.RegisterReceiver(broadcastReciever, intentFilter.Value);
            this.isRecievingResults = true;
        }


        /// <summary>
        /// Clears the flag first so no new request is queued, then waits for the queue to empty
        /// before unregistering; throws when not registered.
        /// </summary>
        internal async Task StopReciever()
        {
            if (isRecievingResults)
            {
                this.isRecievingResults = false;

                await WaitEmptyQueue();

                context.UnregisterReceiver(broadcastReciever);
            }
            else
                throw new InvalidOperationException("Receiver already unregistered.");
        }


    }


}
