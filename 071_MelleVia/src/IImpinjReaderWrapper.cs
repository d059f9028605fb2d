/*
 * Declares a contract that mirrors the Octane SDK's ImpinjReader. Its events reuse the delegate
 * types nested in ImpinjReader, and its methods take and return SDK types such as Settings,
 * Status, FeatureSet and TagOpSequence. Code written against it can be backed by a real reader or
 * by any other implementation.
 */
using Impinj.OctaneSdk;


namespace MelleVia
{
    public interface IImpinjReaderWrapper
    {
        // Events
        event ImpinjReader.ConnectAsyncCompleteHandler ConnectAsyncComplete;
        event ImpinjReader.DiagnosticsReportedHandler DiagnosticsReported;
        event ImpinjReader.GpiChangedHandler GpiChanged;
        event ImpinjReader.KeepaliveHandler KeepaliveReceived;
        event ImpinjReader.ConnectionLostHandler ConnectionLost;
        event ImpinjReader.ReaderStartedEventHandler ReaderStarted;
        event ImpinjReader.ReaderStoppedEventHandler ReaderStopped;
        event ImpinjReader.AntennaEventHandler AntennaChanged;
        event ImpinjReader.TagsReportedHandler TagsReported;
        event ImpinjReader.TagOpCompleteHandler TagOpComplete;
        event ImpinjReader.TransitionReportedHandler TransitionReported;
        event ImpinjReader.ReportBufferWarningEventHandler ReportBufferWarning;
        event ImpinjReader.ReportBufferOverflowEventHandler ReportBufferOverflow;

        // Basic Parameters
        int ConnectTimeout { get; set; }
        int MessageTimeout { get; set; }
        int MaxConnectionAttempts { get; set; }
        ImpinjReaderDebug Debug { get; }
        /// <summary>
        /// Address has no setter here; the only member that takes an address is Connect.
        /// </summary>
        string Address { get; }
        string Name { get; set; }
        RShellEngine RShell { get; }
        bool IsConnected {get;}
        
        // Methods
        void ApplySettings(Settings settings);
        void ApplyDefaultSettings();
        Settings QuerySettings();
        Settings QueryDefaultSettings();
        Status QueryStatus();
        FeatureSet QueryFeatureSet();
        void SaveSettings();
        void Connect(string address, int port);
        void Disconnect();
        void Start();
        void Stop();
        void QueryTags();
        void AddOpSequence(TagOpSequence sequence);
        /// <summary>
        /// Enabling and deleting identify a sequence by its uint id, while AddOpSequence takes the
        /// whole TagOpSequence.
        /// </summary>
        void EnableOpSequence(uint sequenceId);
        void DeleteOpSequence(uint sequenceId);
        void DeleteAllOpSequences();
        void SetGpo(ushort port, bool state);
        void ResumeEventsAndReports();
        void TurnBeaconOff();
        void TurnBeaconOn(ulong duration);
    }
}
