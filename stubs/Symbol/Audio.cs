// Stand-in for the Symbol EMDK's Symbol.Audio (Windows CE terminals' beeper and wave audio): one standard audio device
// whose controller takes tones and plays nothing (no speaker here). Only the members the Symbol drivers call.
using System;

namespace Symbol.Audio
{
    public enum AudioType
    {
        StandardAudio,
        SimulatedAudio,
        STANDARD = StandardAudio,
        SIMULATED = SimulatedAudio,
    }

    public class Device : Generic.Device
    {
        public static readonly Device[] AvailableDevices = { new Device("WAV1:", "Standard audio", AudioType.StandardAudio) };

        public Device(string deviceName, string friendlyName, AudioType audioType) : base(deviceName, friendlyName)
        {
            AudioType = audioType;
        }

        public AudioType AudioType { get; private set; }
    }

    public abstract class Controller : IDisposable
    {
        public const string Title = "Select audio device";

        protected Controller(Device device)
        {
        }

        public bool IsSupported { get { return true; } }

        public void PlayAudio(int duration, int frequency)
        {
        }

        public void Dispose()
        {
        }
    }

    public class StandardAudio : Controller
    {
        public StandardAudio(Device device) : base(device)
        {
        }
    }

    public class SimulatedAudio : Controller
    {
        public SimulatedAudio(Device device) : base(device)
        {
        }
    }
}
