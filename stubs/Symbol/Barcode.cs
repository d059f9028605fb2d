// Stand-in for the Symbol EMDK's Symbol.Barcode (the terminal's scan engine): a reader that keeps the reads the driver
// queues (Actions.Read) and completes the first one when a test fires a decode on it (Reader.Last.Fire), raising
// ReadNotify while the reader is enabled; the decoder, UPC/EAN and feedback settings are kept as set and Changes saves
// and restores the decoders' states. Only the members the Symbol drivers (081, 094's MK4000, 146) call.
using System;
using System.Collections.Generic;

namespace Symbol.Barcode
{
    public enum DecoderTypes
    {
        NONE, AUSPOSTAL, AZTEC, BOOKLAND, CODABAR, CODE11, CODE128, CODE39, CODE93, DATAMATRIX, EAN128, EAN13, EAN8,
        I2OF5, MICROPDF, MICROQR, PDF417, QRCODE, RSSEXP, UPCA, UPCE0, UPCE1,
        // The MT2000 SDK's name (146).
        Code_128_GS1 = EAN128,
    }

    public enum DisabledEnabled { DISABLED, ENABLED, Disabled = DISABLED, Enabled = ENABLED }

    public enum CodeIdTypes { NONE, None = NONE, SYMBOL, AIM }

    public enum ReaderDataTypes { Text, Binary }

    public enum ReaderDataLengths { MaximumLabel = 2710 }

    public enum READER_TYPE { READER_TYPE_LASER, READER_TYPE_IMAGER }

    public enum AIM_TYPE { AIM_TYPE_TRIGGER }

    public enum ILLUMINATION_MODE { ILLUMINATION_AUTO }

    public class Device : Generic.Device
    {
        public static readonly Device[] AvailableDevices = { new Device("SCN1:", "Scanner") };

        public Device(string deviceName, string friendlyName) : base(deviceName, friendlyName)
        {
        }
    }

    public class ReaderData : Generic.ReaderData
    {
        public ReaderData(ReaderDataTypes dataType, ReaderDataLengths length)
        {
            IsText = dataType == ReaderDataTypes.Text;
        }

        public bool IsText { get; private set; }
        public bool IsPending { get; internal set; }
        public byte[] RawData { get; internal set; }
        public int Length { get; internal set; }
        public DecoderTypes Type { get; internal set; }
    }

    public class BarcodeStatus
    {
    }

    /// <summary>The base of the decoders' parameter sets, which the drivers set by name.</summary>
    public class DecoderParamsAPI
    {
        public bool Enabled { get; set; }
    }

    public class Decoders
    {
        internal HashSet<DecoderTypes> Enabled = new HashSet<DecoderTypes>();

        public void SetEnabled(DecoderTypes type, bool enabled)
        {
            if (enabled) Enabled.Add(type); else Enabled.Remove(type);
        }

        public void DisableAll()
        {
            Enabled.Clear();
        }
    }

    public class UPCEAN
    {
        public enum SupplementalModes { Auto, AUTO_DISCRIMINATE = Auto, AutoDiscriminate = Auto, Always, ALWAYS = Always }

        public DisabledEnabled Supplemental2 { get; set; }
        public DisabledEnabled Supplemental5 { get; set; }
        public SupplementalModes SupplementalMode { get; set; }
    }

    public class Reader : IDisposable
    {
        /// <summary>The reader the driver made last.</summary>
        public static Reader Last;

        internal readonly List<ReaderData> Pending = new List<ReaderData>();
        readonly Queue<ReaderData> done = new Queue<ReaderData>();

        public Reader()
        {
            Last = this;
            Info = new ReaderInfo(this);
            Actions = new ReaderActions(this);
        }

        public event EventHandler ReadNotify;
        public event EventHandler StatusNotify;

        public ReaderInfo Info { get; private set; }
        public ReaderActions Actions { get; private set; }
        public ReaderParams Parameters { get; } = new ReaderParams();
        public ReaderParameters ReaderParameters { get; } = new ReaderParameters();
        public UPCEAN UPCEAN { get; } = new UPCEAN();
        public Decoders Decoders { get; } = new Decoders();
        public ReaderChanges Changes { get { return new ReaderChanges(Decoders); } }

        /// <summary>Plays a decode: completes the first queued read while the reader is enabled.</summary>
        public bool Fire(string text, DecoderTypes type)
        {
            EventHandler handler = ReadNotify;
            if (!Info.IsEnabled || Pending.Count == 0 || handler == null)
                return false;
            ReaderData data = Pending[0];
            Pending.RemoveAt(0);
            data.IsPending = false;
            data.Result = Results.SUCCESS;
            data.Text = text;
            data.RawData = System.Text.Encoding.UTF8.GetBytes(text);
            data.Length = data.RawData.Length;
            data.Type = type;
            done.Enqueue(data);
            handler(this, EventArgs.Empty);
            return true;
        }

        public ReaderData GetNextReaderData()
        {
            return done.Dequeue();
        }

        public BarcodeStatus GetNextStatus()
        {
            return new BarcodeStatus();
        }

        public void Dispose()
        {
            Pending.Clear();
        }
    }

    public class ReaderInfo
    {
        readonly Reader reader;

        internal ReaderInfo(Reader reader)
        {
            this.reader = reader;
        }

        public bool SoftTrigger { get; set; }
        public bool IsEnabled { get; internal set; }
        public int PendingReads { get { return reader.Pending.Count; } }
    }

    public class ReaderActions
    {
        readonly Reader reader;

        internal ReaderActions(Reader reader)
        {
            this.reader = reader;
        }

        public void Enable()
        {
            reader.Info.IsEnabled = true;
        }

        public void Disable()
        {
            Flush();
            reader.Info.IsEnabled = false;
        }

        public ReaderData NewReaderData()
        {
            return new ReaderData(ReaderDataTypes.Text, ReaderDataLengths.MaximumLabel);
        }

        public void Read(Generic.ReaderData data)
        {
            if (!reader.Info.IsEnabled)
                throw new Exceptions.OperationFailureException("SCAN_Read");
            ((ReaderData)data).IsPending = true;
            reader.Pending.Add((ReaderData)data);
        }

        public void CancelRead(Generic.ReaderData data)
        {
            ((ReaderData)data).IsPending = false;
            reader.Pending.Remove((ReaderData)data);
        }

        public void Flush()
        {
            foreach (ReaderData data in reader.Pending)
                data.IsPending = false;
            reader.Pending.Clear();
        }

        public void ToggleSoftTrigger()
        {
            reader.Info.SoftTrigger = !reader.Info.SoftTrigger;
        }

        public void SetParameters()
        {
        }
    }

    /// <summary>Saves and restores the decoders' states.</summary>
    public class ReaderChanges
    {
        readonly Decoders decoders;

        internal ReaderChanges(Decoders decoders)
        {
            this.decoders = decoders;
        }

        public object Save()
        {
            return new HashSet<DecoderTypes>(decoders.Enabled);
        }

        public void Restore(object saved)
        {
            decoders.Enabled = new HashSet<DecoderTypes>((HashSet<DecoderTypes>)saved);
        }
    }

    public class ReaderParams
    {
        public CodeIdTypes CodeIdType { get; set; }
        public Feedback Feedback { get; } = new Feedback();
    }

    public class Feedback
    {
        public FeedbackParams Success { get; } = new FeedbackParams();
    }

    public class FeedbackParams
    {
        public string WaveFile { get; set; } = "";
        public int BeepTime { get; set; } = 200;
    }

    public class ReaderParameters
    {
        public READER_TYPE ReaderType { get; set; }
        public ReaderSpecific ReaderSpecific { get; } = new ReaderSpecific();
    }

    public class ReaderSpecific
    {
        public ImagerSpecific ImagerSpecific { get; } = new ImagerSpecific();
        public LaserSpecific LaserSpecific { get; } = new LaserSpecific();
    }

    public class ImagerSpecific
    {
        public AIM_TYPE AimType { get; set; }
        public ILLUMINATION_MODE IlluminationMode { get; set; }
    }

    public class LaserSpecific
    {
        public AIM_TYPE AimType { get; set; }
    }
}
