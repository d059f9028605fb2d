// Stand-in for the Honeywell AIDC (Data Collection) SDK as bound for Xamarin (com.honeywell.aidc, not in the repo): the
// members 014's and 148's Honeywell scanners call. The manager is created at once with the device's one internal
// reader, whose properties (the symbologies' DEC_*_ENABLED switches, the trigger mode) are kept as set. The device's
// engine is played by BarcodeReader.Last: Decode(data, codeId) is a label under the beam, which reaches the barcode
// listeners while the reader is claimed and its trigger is under automatic control; otherwise their failure listeners
// hear of it.
using System.Collections.Generic;
using Android.Content;

namespace Com.Honeywell.Aidc
{
    public sealed class AidcManager : Java.Lang.Object
    {
        public interface ICreatedCallback
        {
            void OnCreated(AidcManager p0);
        }

        /// <summary>Connects to the AIDC service: the callback gets the manager.</summary>
        public static void Create(Context context, ICreatedCallback callback)
        {
            callback.OnCreated(new AidcManager());
        }

        public IList<BarcodeReaderInfo> ListBarcodeDevices() => new List<BarcodeReaderInfo> { new BarcodeReaderInfo("dcs.scanner.imager") };

        public BarcodeReader CreateBarcodeReader(string name) => BarcodeReader.Last = new BarcodeReader();
    }

    public sealed class BarcodeReaderInfo : Java.Lang.Object
    {
        public BarcodeReaderInfo(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public sealed class BarcodeReadEvent : Java.Lang.Object
    {
        public BarcodeReadEvent(string barcodeData, string codeId)
        {
            BarcodeData = barcodeData;
            CodeId = codeId;
        }

        public string BarcodeData { get; }
        public string CodeId { get; }
    }

    public sealed class BarcodeFailureEvent : Java.Lang.Object
    {
    }

    public sealed class TriggerStateChangeEvent : Java.Lang.Object
    {
    }

    public sealed class BarcodeReader : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly List<IBarcodeListener> barcodeListeners = new List<IBarcodeListener>();
        readonly List<ITriggerListener> triggerListeners = new List<ITriggerListener>();
        readonly Dictionary<string, Java.Lang.Object> properties = new Dictionary<string, Java.Lang.Object>();
        bool claimed;

        public interface IBarcodeListener
        {
            void OnBarcodeEvent(BarcodeReadEvent p0);
            void OnFailureEvent(BarcodeFailureEvent p0);
        }

        public interface ITriggerListener
        {
            void OnTriggerEvent(TriggerStateChangeEvent p0);
        }

        /// <summary>The device's reader as the driver last created it (AidcManager.CreateBarcodeReader).</summary>
        public static BarcodeReader Last { get; internal set; }

        public IDictionary<string, Java.Lang.Object> AllProperties => new Dictionary<string, Java.Lang.Object>(properties);

        /// <summary>The reader's properties as it came: none is set by default here.</summary>
        public IDictionary<string, Java.Lang.Object> AllDefaultProperties => new Dictionary<string, Java.Lang.Object>();

        public void AddBarcodeListener(IBarcodeListener listener) => barcodeListeners.Add(listener);
        public void RemoveBarcodeListener(IBarcodeListener listener) => barcodeListeners.Remove(listener);
        public void AddTriggerListener(ITriggerListener listener) => triggerListeners.Add(listener);
        public void RemoveTriggerListener(ITriggerListener listener) => triggerListeners.Remove(listener);

        public void SetProperty(string name, string value) => properties[name] = new Java.Lang.String(value);
        public void SetProperty(string name, bool value) => properties[name] = value;
        public void SetProperty(string name, int value) => properties[name] = value;

        public void SetProperties(IDictionary<string, Java.Lang.Object> values)
        {
            foreach (var value in values)
                properties[value.Key] = value.Value;
        }

        public void Claim() => claimed = true;
        public void Close() => claimed = false;

        public void SoftwareTrigger(bool state)
        {
            foreach (var listener in triggerListeners.ToArray())
                listener.OnTriggerEvent(new TriggerStateChangeEvent());
        }

        /// <summary>A label under the beam: decoded when the reader is claimed and its trigger under automatic
        /// control (TRIG_CONTROL_MODE autoControl); false when not.</summary>
        public bool Decode(string data, string codeId)
        {
            properties.TryGetValue("TRIG_CONTROL_MODE", out var mode);
            bool read = claimed && mode?.ToString() == "autoControl";
            foreach (var listener in barcodeListeners.ToArray())
            {
                if (read)
                    listener.OnBarcodeEvent(new BarcodeReadEvent(data, codeId));
                else
                    listener.OnFailureEvent(new BarcodeFailureEvent());
            }
            return read;
        }
    }
}
