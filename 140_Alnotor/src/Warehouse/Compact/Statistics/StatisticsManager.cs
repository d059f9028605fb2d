/*
 * Runs the registered statistics collectors and a background loop that sends their packages to
 * Elasticsearch. Start starts each collector and launches the sender task. Collectors call
 * EnqueuePackage, which adds to a queue bounded at 10 packages, and the loop dequeues one package
 * at a time, sends it and pauses between sends. Stop stops the collectors and cancels the loop's
 * token. A collector that throws during start or stop is logged, and the others still run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Alnotor.Warehouse.Compact.Statistics.Elastic;

namespace Alnotor.Warehouse.Compact.Statistics
{
    public static class StatisticsManager
    {
        /// <summary>
        /// A full queue rejects new packages rather than evicting old ones.
        /// </summary>
        public const int MAX_QUEUE_COUNT = 10;

        public static bool IsStarted { get; private set; } = false;

        private static Task _senderTask = null;
        /// <summary>
        /// Start replaces this after a cancellation, since a cancelled source stays cancelled.
        /// </summary>
        private static CancellationTokenSource _senderCancelTokenSource = new CancellationTokenSource();
        private static Queue<StatisticsPackage> _statisticsToSend = new Queue<StatisticsPackage>();

        private static readonly List<IStatisticsCollector> _statistics = new List<IStatisticsCollector>
        {
            new ScanDurationStatistics()
        };

        public static void Start()
        {
            if (IsStarted)
                return;
            
            foreach (var stat in _statistics)
            {
                try
                {
                    stat.Start();
                }
                catch (Exception e)
                {
                    Log.Write(e);
                }
            }

            // The token is only checked inside the loop, and a cancelled source cannot be reused,
            // so a fresh source is created before starting a new loop.
            if (_senderCancelTokenSource.IsCancellationRequested)
                _senderCancelTokenSource = new CancellationTokenSource();
            _senderTask = Task.Factory.StartNew(SendingProcessAsync, _senderCancelTokenSource.Token);

            IsStarted = true;
        }

        /// <summary>
        /// Returns false without enqueuing when 10 packages are already waiting; what happens to
        /// the package is up to the caller.
        /// </summary>
        public static bool EnqueuePackage(StatisticsPackage package)
        {
            // The queue is a plain Queue shared with the sender task, so it is accessed under a lock.
            lock (_statisticsToSend)
            {
                if (_statisticsToSend.Count >= MAX_QUEUE_COUNT)
                    return false;

                _statisticsToSend.Enqueue(package);
                return true;
            }
        }

        private static async Task SendingProcessAsync()
        {
            // Captured once, so this loop watches the source current at its start; a later Start
            // that replaces the source does not affect it.
            var tokenSource = _senderCancelTokenSource;
            while (true)
            {
                try
                {
                    // Cancellation is checked only here at the top of each pass, so after Stop the
                    // loop may still finish one 3-second idle wait or one send before exiting.
                    if (tokenSource.IsCancellationRequested)
                        break;

                    StatisticsPackage package = null;
                    lock (_statisticsToSend)
                    {
                        if (_statisticsToSend.Count > 0)
                            package = _statisticsToSend.Dequeue();
                    }

                    // Empty queue: checks again after 3 seconds.
                    if (package == null)
                    {
                        await Task.Delay(3000);
                        continue;
                    }

                    // Exceptions from sending are absorbed in the sender and by the catch below,
                    // so one failed package does not stop the loop.
                    await ElasticStatisticSender.SendMessageAsync(package.Message, package.LevelType, package.MessageTemplate, package.Arguments, tokenSource.Token);
                    
                    // Spaces consecutive sends by half a second, so at most about two packages go
                    // out per second.
                    await Task.Delay(500);
                }
                catch
                {
                    // ignored
                }
            }
        }

        public static void Stop()
        {
            if (!IsStarted)
                return;

            foreach (var stat in _statistics)
            {
                try
                {
                    stat.Stop();
                }
                catch (Exception e)
                {
                    Log.Write(e);
                }
            }

            // Packages still queued stay in the queue and are sent by the next loop after Start.
            _senderCancelTokenSource.Cancel();
            _senderTask = null;

            IsStarted = false;
        }
    }

    /// <summary>
    /// Carries one event to the sender: text, level, message template and structured fields.
    /// </summary>
    public sealed class StatisticsPackage
    {
        public string Message { get; set; }
        public string LevelType { get; set; }
        public string MessageTemplate { get; set; }
        public Dictionary<string, object> Arguments { get; set; }

        public StatisticsPackage(
            string message,
            string levelType,
            string messageTemplate,
            Dictionary<string, object> arguments
        )
        {
            Message = message;
            LevelType = levelType;
            MessageTemplate = messageTemplate;
            Arguments = arguments;
        }

        /// <summary>
        /// The senders the package is meant for (the newer collectors name them); in no part: written from its callers.
        /// </summary>
        public string[] SendersIds { get; set; }

        public StatisticsPackage(string message, string levelType, string messageTemplate, Dictionary<string, object> arguments, string[] sendersIds)
            : this(message, levelType, messageTemplate, arguments)
        {
            SendersIds = sendersIds;
        }
    }
}
