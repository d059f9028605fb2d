// Stand-in for the Symbol EMDK's Symbol.Imaging (the terminal's imager as a camera) and ResourceCoordination's
// triggers: an imager whose acquired image is a grey frame of its resolution in the format asked, and a trigger that a
// test presses (Trigger.Press; no photo job is driven yet). Only the members SymbolPhotoImager (081) and 144's RFID
// reader call.
using System;
using System.Collections;
using System.Drawing;
using System.IO;

namespace Symbol.Imaging
{
    public enum FileFormats { Bmp, Jpg }

    public enum AimingModes { AlwaysOff, AlwaysOn }

    public enum Resolutions { R_320x240, R_640x480, R_1280x1024 }

    public class Device : Generic.Device
    {
        public const string Title = "Select imager device";
        public static readonly Device[] AvailableDevices = { new Device("IMG1:", "Imager") };

        public Device(string deviceName, string friendlyName) : base(deviceName, friendlyName)
        {
        }
    }

    public class ImageFormat
    {
        public FileFormats FileFormat { get; set; }
        public int JPEGQuality { get; set; }
    }

    public class AcqParams
    {
        public bool AutoExposure { get; set; }
        public AimingModes AimingMode { get; set; }
        public bool LampOn { get; set; }
    }

    public class DevParams
    {
        public Resolutions Resolution { get; set; } = Resolutions.R_640x480;
        public int XNativeResolution { get { return 1280; } }
        public int YNativeResolution { get { return 1024; } }
    }

    public class Viewfinder
    {
        public bool IsStarted { get; private set; }

        public void Start(System.Windows.Forms.Control control)
        {
            IsStarted = true;
        }

        public void Stop()
        {
            IsStarted = false;
        }
    }

    public class Imager : IDisposable
    {
        public Imager(Generic.Device device)
        {
        }

        public ImageFormat ImageFormat { get; } = new ImageFormat();
        public AcqParams AcqParams { get; } = new AcqParams();
        public DevParams DevParams { get; } = new DevParams();
        public Viewfinder Viewfinder { get; } = new Viewfinder();
        public bool IsStarted { get; private set; }

        public void StartAcquisition()
        {
            IsStarted = true;
        }

        public void StopAcquisition()
        {
            IsStarted = false;
        }

        /// <summary>The acquired image: a grey frame of the resolution set, in the file format set.</summary>
        public MemoryStream GetImage()
        {
            if (!IsStarted)
                throw new Exceptions.OperationFailureException("IMG_GetImage");
            string[] size = DevParams.Resolution.ToString().Substring(2).Split('x');
            var stream = new MemoryStream();
            using (var frame = new Bitmap(int.Parse(size[0]), int.Parse(size[1])))
            {
                using (Graphics g = Graphics.FromImage(frame))
                    g.Clear(Color.Gray);
                frame.Save(stream, ImageFormat.FileFormat == FileFormats.Jpg ? System.Drawing.Imaging.ImageFormat.Jpeg : System.Drawing.Imaging.ImageFormat.Bmp);
            }
            return stream;
        }

        public void Dispose()
        {
            IsStarted = false;
        }
    }
}

namespace Symbol.ResourceCoordination
{
    public enum TriggerID { ALL_TRIGGERS }

    public enum TriggerState { OFF = 0, ON_BT1 = 1, ON_BT2 = 2 }

    public class TriggerDevice
    {
        public TriggerDevice(TriggerID id, ArrayList triggers)
        {
        }
    }

    public class TriggerEventArgs : EventArgs
    {
        public TriggerState NewState { get; internal set; }
    }

    public class Trigger : IDisposable
    {
        public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);

        public Trigger(TriggerDevice device)
        {
            lock (live)
                live.Add(this);
        }

        public event TriggerEventHandler Stage2Notify;

        public TriggerState State { get { return TriggerState.OFF; } }

        public void Dispose()
        {
            Stage2Notify = null;
            lock (live)
                live.Remove(this);
        }

        static readonly System.Collections.Generic.List<Trigger> live = new System.Collections.Generic.List<Trigger>();

        /// <summary>The trigger pressed to the given state or released (a test plays the user): every trigger made and not
        /// disposed hears it (144's RFID reader).</summary>
        public static void Press(TriggerState state)
        {
            Trigger[] triggers;
            lock (live)
                triggers = live.ToArray();
            foreach (Trigger trigger in triggers)
            {
                TriggerEventHandler handler = trigger.Stage2Notify;
                if (handler != null)
                    handler(trigger, new TriggerEventArgs { NewState = state });
            }
        }
    }
}
