/*
 * Sends queued intents one at a time as ordered broadcasts and waits for each to come back before
 * sending the next. One receiver serves two roles: it listens on the caller's filter, and it is
 * the final result receiver of every ordered broadcast. Incoming intents are therefore first
 * matched against the in-flight item, and only those that are not replies raise BroadcastReceived.
 * A timer drops items whose reply never comes. Every list access is locked because the timer runs
 * on a thread-pool thread.
 */
using Android.App;
using Android.Content;
using Alnotor;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace BraroLin.UnitechEA360Plugin
{
    static class BroadcastQueue
    {
        /// <summary>
        /// One pending or in-flight intent. IsSent marks the single item awaiting its reply, and
        /// Duration times how long it has waited.
        /// </summary>
        private class BroadcastQueueItem
        {
            public Android.Content.Intent Intent { get; set; }
            public string Key { get; set; }
            public bool IsSent { get; set; }
            public Stopwatch Duration { get; set; }
        }

        /// <summary>
        /// Serves as both the reply timeout and the timer period. The timer starts at the first
        /// send, so that item is dropped at the 2 s tick. An item sent at 1.5 s after a reply sees
        /// only 0.5 s at that tick and is dropped at 4 s.
        /// </summary>
        private static readonly TimeSpan BroadcastQueuePurgeInterval = TimeSpan.FromSeconds(2);

        private static System.Threading.Timer _broadcastQueuePurge;
        private static Context _context = Android.App.Application.Context;
        private static List<BroadcastQueueItem> _broadcastQueue = new List<BroadcastQueueItem>();

        private static BroadcastReceiver _queueBroadcastReceiver;
        private static IntentFilter _queueBroadcastFilter;
        private static bool _queueStarted;
        private static bool _queueBroadcastReceiverRegistered;

        public static event EventHandler<BroadcastReceivedEventArgs> BroadcastReceived = delegate { };

        /// <summary>
        /// Replaces any receiver already registered with a fresh one for the new filter, then
        /// starts the companion service. _queueStarted is set last, after the receiver is in place.
        /// </summary>
        public static void StartBroadcastQueueAndRegisterReceiver(IntentFilter broadcastFilter)
        {
            var oldReceiver = new BarcodeBroadcastReceiver();
            oldReceiver.BroadcastReceived += OnBroadcastReceived;

            if (_queueBroadcastReceiverRegistered && _queueBroadcastReceiver != null)
            {
                _context.UnregisterReceiver(_queueBroadcastReceiver);
                _queueBroadcastReceiverRegistered = false;
            }
            _queueBroadcastReceiver = oldReceiver;
            _queueBroadcastFilter = broadcastFilter;

            if (!_queueBroadcastReceiverRegistered)
            {
                _context.RegisterReceiver(_queueBroadcastReceiver, _queueBroadcastFilter);
                _queueBroadcastReceiverRegistered = true;
            }

            BroadcastQueueService.Start();

            _queueStarted = true;
        }

        /// <summary>
        /// Requests are refused from now on. Unregistration and the service stop wait until the
        /// queue is empty; if it is not empty yet, SendNextQueuedBroadcast does them when the last
        /// item leaves.
        /// </summary>
        public static void StopBroadcastQueueAndUnregisterReceiver()
        {
            _queueStarted = false;

            lock (_broadcastQueue)
            {
                if (!_broadcastQueue.Any())
                {
                    _context.UnregisterReceiver(_queueBroadcastReceiver);
                    _queueBroadcastReceiverRegistered = false;

                    BroadcastQueueService.Stop();
                }
                else
                {
                    Log.Write("BroadcastQueue: deinitialized, but BroadcastReceiver will be unregistered only after broadcast queue becomes empty.");
                }
            }
        }

        /// <summary>
        /// An unsent item with the same action and key is replaced, so only the newest survives;
        /// the in-flight item is never replaced. Requests made while stopped are logged and
        /// dropped.
        /// </summary>
        public static void QueueBroadcast(Intent intent, string key)
        {
            if (!_queueStarted)
            {
                Log.Write("BroadcastQueue is not initialized.");
                return;
            }

            lock (_broadcastQueue)
            {
                _broadcastQueue.RemoveAll(x => !x.IsSent && x.Intent.Action == intent.Action && x.Key == key);

                var item = new BroadcastQueueItem
                {
                    Intent = intent,
                    Key = key,
                };
                _broadcastQueue.Add(item);

                SendNextQueuedBroadcast();
            }
        }

        /// <summary>
        /// An intent counts as a reply when its action matches the in-flight item. That item is
        /// removed and the next one is sent. Returns false for every other intent.
        /// </summary>
        private static bool ProcessQueueIntentReply(Intent intent)
        {
            lock (_broadcastQueue)
            {
                var item = _broadcastQueue.FirstOrDefault(x => x.Intent.Action == intent.Action && x.IsSent);

                if (item == null)
                {
                    return false;
                }

                item.Duration.Stop();

                _broadcastQueue.Remove(item);

                SendNextQueuedBroadcast();

                return true;
            }
        }

        /// <summary>
        /// Callers hold the list lock. With an empty list it stops the timer and completes a
        /// deferred stop. Otherwise it sends the oldest item only when nothing is in flight, so at
        /// most one broadcast is outstanding.
        /// </summary>
        private static void SendNextQueuedBroadcast()
        {
            if (!_broadcastQueue.Any())
            {
                if (_broadcastQueuePurge != null)
                {
                    _broadcastQueuePurge.Dispose();
                    _broadcastQueuePurge = null;
                }
                if (!_queueStarted && _queueBroadcastReceiverRegistered)
                {
                    _context.UnregisterReceiver(_queueBroadcastReceiver);
                    _queueBroadcastReceiverRegistered = false;

                    BroadcastQueueService.Stop();
                }
                return;
            }

            if (!_broadcastQueue.Any(x => x.IsSent))
            {
                var item = _broadcastQueue.FirstOrDefault();
                if (item != null)
                {
                    item.IsSent = true;
                    item.Duration = Stopwatch.StartNew();

                    // Because the queue's own receiver is the result receiver, the broadcast
                    // returns to OnBroadcastReceived as the reply.
                    _context.SendOrderedBroadcast(item.Intent, null, _queueBroadcastReceiver, null, Android.App.Result.Ok, null, null);

                    if (_broadcastQueuePurge == null)
                    {
                        _broadcastQueuePurge = new System.Threading.Timer(OnBroadcastQueuePurgeTimer, null, BroadcastQueuePurgeInterval, BroadcastQueuePurgeInterval);
                    }
                }
            }
        }

        private static void OnBroadcastReceived(object sender, BroadcastReceivedEventArgs args)
        {
            var queueReply = ProcessQueueIntentReply(args.Intent);
            if (!queueReply)
            {
                BroadcastReceived(null, args);
            }
        }

        /// <summary>
        /// Drops the in-flight item only after it has waited the full interval, then sends the next
        /// one, so a missing reply cannot stall the queue.
        /// </summary>
        private static void OnBroadcastQueuePurgeTimer(object state)
        {
            lock (_broadcastQueue)
            {
                var item = _broadcastQueue.FirstOrDefault(x => x.IsSent);
                if (item != null && item.Duration.Elapsed >= BroadcastQueuePurgeInterval)
                {
                    _broadcastQueue.Remove(item);
                    Log.Write("BroadcastQueue: reply is not received for the Intent { Action=\"" + item.Intent.Action + "\" }");

                    SendNextQueuedBroadcast();
                }
            }
        }
    }
}
