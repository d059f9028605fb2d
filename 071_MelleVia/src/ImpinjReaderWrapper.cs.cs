/*
 * Wraps an Octane SDK ImpinjReader so that each query, setting and command is retried after an
 * OctaneSdkException, with the underlying reader rebuilt and reconnected between attempts. Connect
 * stores the address and port. Reconnect reuses them to replace _sdkReader with a fresh instance,
 * rewire its events and connect again. Subscribers attach to the wrapper's own events, which
 * forward the SDK events, so they stay attached when the reader is replaced. A lost connection
 * reported by the SDK triggers the same reconnect, and Connect must come before anything that can
 * reconnect because ResumeConnect refuses to run without an address.
 */
using System;
using System.Threading;
using Impinj.OctaneSdk;
using MelleVia;



namespace MelleVia
{
    public class ImpinjReaderWrapper : IImpinjReaderWrapper
    {
        /// <summary>
        /// Replaced by every Reconnect. Execute reads this field at each attempt, so a retry after
        /// a reconnect runs against the new instance.
        /// </summary>
        private ImpinjReader _sdkReader;
        /// <summary>
        /// Set only by Connect, together with _port, and read by ResumeConnect so that a
        /// replacement reader connects to the same endpoint.
        /// </summary>
        private string _address;
        private int _port;

        /// <summary>
        /// Each wrapper event is raised by a matching forwarding handler on _sdkReader. The reader
        /// argument passed on is the SDK instance, not this wrapper.
        /// </summary>
        public event ImpinjReader.AntennaEventHandler AntennaChanged;
        public event ImpinjReader.ConnectAsyncCompleteHandler ConnectAsyncComplete;
        public event ImpinjReader.ConnectionLostHandler ConnectionLost;
        public event ImpinjReader.DiagnosticsReportedHandler DiagnosticsReported;
        public event ImpinjReader.GpiChangedHandler GpiChanged;
        public event ImpinjReader.KeepaliveHandler KeepaliveReceived;
        public event ImpinjReader.ReaderStartedEventHandler ReaderStarted;
        public event ImpinjReader.ReaderStoppedEventHandler ReaderStopped;
        public event ImpinjReader.ReportBufferOverflowEventHandler ReportBufferOverflow;
        public event ImpinjReader.ReportBufferWarningEventHandler ReportBufferWarning;
        public event ImpinjReader.TagOpCompleteHandler TagOpComplete;
        public event ImpinjReader.TagsReportedHandler TagsReported;
        public event ImpinjReader.TransitionReportedHandler TransitionReported;

        #region Особенный конструктор
        /// <summary>
        /// Creates an SDK reader and subscribes to it but does not connect; Connect(address, port)
        /// has to follow.
        /// </summary>
        public ImpinjReaderWrapper()
        {
            CreateNewReader();
        }
        #endregion

        #region Реконнект
        /// <summary>
        /// Retries action until it completes without an OctaneSdkException, up to maxAttempts
        /// times (no limit by default); the OctaneSdkException of the last attempt then reaches the
        /// caller. The first four attempts follow each other at once, then each further attempt
        /// waits 3000 ms. Exceptions of other types are not caught and leave the loop.
        /// </summary>
        private static void TryCatchQueryLoop(Action action, Action catchAction = null, int maxAttempts = int.MaxValue)
        {
            bool success = false;
            int attempt = 0;
            do
            {
                attempt++;
                try
                {
                    action.Invoke();
                    success = true;
                }
                catch (OctaneSdkException e)
                {
                    Log.Write("Impinj Reader Wrapper OctaneSdkException: ", e);

                    if (attempt >= maxAttempts)
                        throw;

                    // catchAction runs after every failed attempt but the last, before the next try;
                    // Execute passes Reconnect here.
                    if (catchAction != null)
                        catchAction.Invoke();
                }
                if (attempt > 3)
                {
                    Thread.Sleep(3000);
                }
            }
            while (success != true);
        }

        /// <summary>
        /// Loops with no attempt limit and no catch action until the old reader is dropped and a
        /// new one is created and connected without an OctaneSdkException, and the caller blocks
        /// until then. An InvalidOperationException from ResumeConnect is not caught, so
        /// reconnecting before Connect fails at once.
        /// </summary>
        private void Reconnect()
        {
            TryCatchQueryLoop(() =>
                {
                    // After this the old instance's events are no longer forwarded to the
                    // wrapper's subscribers.
                    RemoveOldReader();
                    CreateNewReader();
                    ResumeConnect();
                }
            );
        }

        private void ResumeConnect()
        {
            if (String.IsNullOrEmpty(_address))
                throw new InvalidOperationException("Адрес ридера не был установлен или пустой. Вызовите метод Connect(address, port)");

            // Goes through the public Connect, which also resumes events and reports and reapplies
            // the keepalive configuration on the new instance.
            Connect(_address, _port);
        }

        private void CreateNewReader()
        {
            // A brand-new SDK object. Values set earlier through setters such as Name or
            // ConnectTimeout stay on the old instance and are not copied here.
            _sdkReader = new ImpinjReader();
            Subscription();
        }

        private void RemoveOldReader()
        {
            if (_sdkReader != null)
            {
                Unsubscription();
                // Runs inside Reconnect's retry loop, so an OctaneSdkException from this
                // Disconnect restarts the whole replace-and-connect step.
                _sdkReader.Disconnect();
            }
        }
        #endregion

        //Инициализация программного обеспечения
        private void InitConfig()
        {
            // QueryDefaultSettings and ApplySettings both go through Execute, so a failure here
            // can start a nested Reconnect. Because the keepalive values are applied over the
            // reader's default settings, every Connect replaces any settings applied earlier.
            Settings settings = QueryDefaultSettings();
            settings.Keepalives.Enabled = true;
            settings.Keepalives.PeriodInMs = 3000;
            settings.Keepalives.EnableLinkMonitorMode = true;
            settings.Keepalives.LinkDownThreshold = 5;
            ApplySettings(settings);
        }

        #region Сабскрипшн
        private void Subscription()
        {
            // Detaching first keeps a handler from being attached twice if Subscription runs again
            // on the same instance; removing a handler that is not attached does nothing.
            Unsubscription();

            if (_sdkReader != null)
            {
                _sdkReader.AntennaChanged += _sdkReader_AntennaChanged;
                _sdkReader.ConnectAsyncComplete += _sdkReader_ConnectAsyncComplete;
                _sdkReader.ConnectionLost += _sdkReader_ConnectionLost;
                _sdkReader.DiagnosticsReported += _sdkReader_DiagnosticsReported;
                _sdkReader.GpiChanged += _sdkReader_GpiChanged;
                _sdkReader.KeepaliveReceived += _sdkReader_KeepaliveReceived;
                _sdkReader.ReaderStarted += _sdkReader_ReaderStarted;
                _sdkReader.ReaderStopped += _sdkReader_ReaderStopped;
                _sdkReader.ReportBufferOverflow += _sdkReader_ReportBufferOverflow;
                _sdkReader.ReportBufferWarning += _sdkReader_ReportBufferWarning;
                _sdkReader.TagOpComplete += _sdkReader_TagOpComplete;
                _sdkReader.TagsReported += _sdkReader_TagsReported;
                _sdkReader.TransitionReported += _sdkReader_TransitionReported;
            }
        }

        private void Unsubscription()
        {
            if (_sdkReader != null)
            {
                _sdkReader.AntennaChanged -= _sdkReader_AntennaChanged;
                _sdkReader.ConnectAsyncComplete -= _sdkReader_ConnectAsyncComplete;
                _sdkReader.ConnectionLost -= _sdkReader_ConnectionLost;
                _sdkReader.DiagnosticsReported -= _sdkReader_DiagnosticsReported;
                _sdkReader.GpiChanged -= _sdkReader_GpiChanged;
                _sdkReader.KeepaliveReceived -= _sdkReader_KeepaliveReceived;
                _sdkReader.ReaderStarted -= _sdkReader_ReaderStarted;
                _sdkReader.ReaderStopped -= _sdkReader_ReaderStopped;
                _sdkReader.ReportBufferOverflow -= _sdkReader_ReportBufferOverflow;
                _sdkReader.ReportBufferWarning -= _sdkReader_ReportBufferWarning;
                _sdkReader.TagOpComplete -= _sdkReader_TagOpComplete;
                _sdkReader.TagsReported -= _sdkReader_TagsReported;
                _sdkReader.TransitionReported -= _sdkReader_TransitionReported;
            }
        }

        private void _sdkReader_TransitionReported(ImpinjReader reader, TransitionReport report)
        {
            if (TransitionReported != null)
                TransitionReported(reader, report);
        }

        private void _sdkReader_TagsReported(ImpinjReader reader, TagReport report)
        {
            if (TagsReported != null)
                TagsReported(reader, report);
        }

        private void _sdkReader_TagOpComplete(ImpinjReader reader, TagOpReport results)
        {
            if (TagOpComplete != null)
                TagOpComplete(reader, results);
        }

        private void _sdkReader_ReportBufferWarning(ImpinjReader reader, ReportBufferWarningEvent e)
        {
            if (ReportBufferWarning != null)
                ReportBufferWarning(reader, e);
        }

        private void _sdkReader_ReportBufferOverflow(ImpinjReader reader, ReportBufferOverflowEvent e)
        {
            if (ReportBufferOverflow != null)
                ReportBufferOverflow(reader, e);
        }

        private void _sdkReader_ReaderStopped(ImpinjReader reader, ReaderStoppedEvent e)
        {
            if (ReaderStopped != null)
                ReaderStopped(reader, e);
        }

        private void _sdkReader_ReaderStarted(ImpinjReader reader, ReaderStartedEvent e)
        {
            if (ReaderStarted != null)
                ReaderStarted(reader, e);
        }

        private void _sdkReader_KeepaliveReceived(ImpinjReader reader)
        {
            if (KeepaliveReceived != null)
                KeepaliveReceived(reader);
        }

        private void _sdkReader_GpiChanged(ImpinjReader reader, GpiEvent e)
        {
            if (GpiChanged != null)
                GpiChanged(reader, e);
        }

        private void _sdkReader_DiagnosticsReported(ImpinjReader reader, DiagnosticReport report)
        {
            if (DiagnosticsReported != null)
                DiagnosticsReported(reader, report);
        }

        /// <summary>
        /// Subscribers are told first, while _sdkReader is still the lost instance. Reconnect then
        /// runs on the thread that raised the SDK event and does not return until a new reader is
        /// connected.
        /// </summary>
        private void _sdkReader_ConnectionLost(ImpinjReader reader)
        {
            if (ConnectionLost != null)
                ConnectionLost(reader);

            Reconnect();
        }

        private void _sdkReader_ConnectAsyncComplete(ImpinjReader reader, ConnectAsyncResult result, string errorMessage)
        {
            if (ConnectAsyncComplete != null)
                ConnectAsyncComplete(reader, result, errorMessage);
        }

        private void _sdkReader_AntennaChanged(ImpinjReader reader, AntennaEvent e)
        {
            if (AntennaChanged != null)
                AntennaChanged(reader, e);
        }
        #endregion

        #region Вспомогательные методы

        private T GetValue<T>(Func<ImpinjReader, T> getterLamda)
        {
            // Same path as Execute<T>, so reads get the same retry and reconnect handling as
            // commands.
            return Execute(r => getterLamda(r));
        }
       

        /// <summary>
        /// Runs action against the current SDK reader. After a failure it reconnects and retries,
        /// so the call may end up on a different ImpinjReader instance than the one it started on.
        /// A call that still fails on its fourth attempt, after three reconnects, fails for good:
        /// its OctaneSdkException reaches the caller.
        /// The default of T is returned only if action never assigned a value.
        /// </summary>
        private T Execute<T>(Func<ImpinjReader, T> action)
        {
            T value = default(T);

            TryCatchQueryLoop(() =>
            {
                value = action(_sdkReader);
            }, 
            () =>
            {
                Reconnect();
            }, 4);
            return value;
        }

        private void Execute(Action<ImpinjReader> action)
        {
            // Adapts a void action to Execute<T> by returning null as a dummy value, which is
            // discarded.
            Execute<object>((r) => { action(r); return null; });
        }
        #endregion

        #region Публичные свойства
        public string Address
        {
            get
            {
                // Every property read reaches the SDK through GetValue, so a failing read can
                // replace the reader; the value is then read from the new instance.
                return GetValue(r => r.Address);
            }
        }

        public int ConnectTimeout
        {
            get
            {
                return GetValue(r => r.ConnectTimeout);
            }
            set
            {
                // Setters change only the current SDK instance; after a reconnect, the new reader
                // does not have the value.
                Execute(r => r.ConnectTimeout = value);
            }
        }

        public ImpinjReaderDebug Debug
        {
            get
            {
                return GetValue(r => r.Debug);
            }
        }

        public int MaxConnectionAttempts
        {
            get
            {
                return GetValue(r => r.MaxConnectionAttempts);
            }
            set
            {
                Execute(r => r.MaxConnectionAttempts = value);
            }
        }

        public int MessageTimeout
        {
            get
            {
                return GetValue(r => r.MessageTimeout);
            }
            set
            {
                Execute(r => r.MessageTimeout = value);
            }
        }

        public string Name
        {
            get
            {
                return GetValue(r => r.Name);
            }
            set
            {
                Execute(r => r.Name = value);
            }
        }

        public RShellEngine RShell
        {
            get
            {
                return GetValue(r => r.RShell);
            }
        }
        #endregion

        #region Публичные методы
        public void AddOpSequence(TagOpSequence sequence)
        {
            Execute(r => r.AddOpSequence(sequence));
        }

        public void ApplyDefaultSettings()
        {
            Execute(r => r.ApplyDefaultSettings());
        }

        public void ApplySettings(Settings settings)
        {
            Execute(r => r.ApplySettings(settings));
        }

        public void DeleteAllOpSequences()
        {
            Execute(r => r.DeleteAllOpSequences());
        }

        public void DeleteOpSequence(uint sequenceId)
        {
            Execute(r => r.DeleteOpSequence(sequenceId));
        }

        public void Disconnect()
        {
            // Also goes through Execute, so an OctaneSdkException here leads to Reconnect and a
            // retry on the reconnected reader.
            Execute(r => r.Disconnect());
        }

        public void EnableOpSequence(uint sequenceId)
        {
            Execute(r => r.EnableOpSequence(sequenceId));
        }

        public Settings QueryDefaultSettings()
        {
            // Returns the settings object from the reader whose attempt finally succeeded;
            // InitConfig edits this result before applying it.
            return Execute(r => r.QueryDefaultSettings());
        }

        public FeatureSet QueryFeatureSet()
        {
            return Execute(r => r.QueryFeatureSet());
        }

        public Settings QuerySettings()
        {
            return Execute(r => r.QuerySettings());
        }

        public Status QueryStatus()
        {
            return Execute(r => r.QueryStatus());
        }

        public void QueryTags()
        {
            Execute(r => r.QueryTags());
        }

        public void ResumeEventsAndReports()
        {
            Execute(r => r.ResumeEventsAndReports());
        }

        public void SaveSettings()
        {
            Execute(r => r.SaveSettings());
        }

        public void SetGpo(ushort port, Boolean state)
        {
            Execute(r => r.SetGpo(port, state));
        }

        public void Start()
        {
            Execute(r => r.Start());
        }

        public void Stop()
        {
            Execute(r => r.Stop());
        }

        public void TurnBeaconOff()
        {
            Execute(r => r.TurnBeaconOff());
        }

        public void TurnBeaconOn(UInt64 duration)
        {
            Execute(r => r.TurnBeaconOn(duration));
        }

        public void Connect(string address, int port)
        {
            _address = address;
            _port = port;
            // Calls the SDK directly rather than through Execute, so a failing connect is not
            // retried here; inside Reconnect, the surrounding loop does the retrying. Address and
            // port are saved before this call and are kept even if it throws.
            _sdkReader.Connect(address, port);
            _sdkReader.ResumeEventsAndReports();
            InitConfig();
        }

        public Boolean IsConnected
        {
            // Goes through GetValue, so an OctaneSdkException while reading it triggers Reconnect
            // like any other read.
            get { return GetValue(r => r.IsConnected); }
        }



#endregion
    }
}
