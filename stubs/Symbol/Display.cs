// Stand-in for the Symbol EMDK's Symbol.Display (the terminal's backlight): one standard display whose controller
// keeps nothing. Only the members the Symbol drivers call.
using System;

namespace Symbol.Display
{
    public enum DisplayType
    {
        StandardDisplay,
        SimulatedDisplay,
    }

    public class Device : Generic.Device
    {
        public static readonly Device[] AvailableDevices = { new Device("BKL1:", "Standard display", DisplayType.StandardDisplay) };

        public Device(string deviceName, string friendlyName, DisplayType displayType) : base(deviceName, friendlyName)
        {
            DisplayType = displayType;
        }

        public DisplayType DisplayType { get; private set; }
    }

    public abstract class Controller : IDisposable
    {
        public const string Title = "Select display device";

        protected Controller(Device device)
        {
        }

        public void Dispose()
        {
        }
    }

    public class StandardDisplay : Controller
    {
        public StandardDisplay(Device device) : base(device)
        {
        }
    }

    public class SimulatedDisplay : Controller
    {
        public SimulatedDisplay(Device device) : base(device)
        {
        }
    }
}
