// Stand-in for the Sentinel HASP .NET API (Aladdin.HASP, hasp_net_windows.dll), the licence dongle's driver. The
// dongle is a licence device: this stand-in finds none, so every login answers HaspNotFound and the licence checks
// that read the dongle stay in force. Only the members the data server's HaspManager calls.
using System;

namespace Aladdin.HASP
{
    public enum HaspStatus
    {
        StatusOk = 0,
        HaspNotFound = 7,
    }

    public struct HaspFeature
    {
        private readonly int feature;

        private HaspFeature(int feature)
        {
            this.feature = feature;
        }

        public static HaspFeature ProgNumDefault
        {
            get { return new HaspFeature(0); }
        }
    }

    public class Hasp : IDisposable
    {
        public const string KeyInfo = "<haspscope><hasp/></haspscope>";

        public Hasp(HaspFeature feature)
        {
        }

        public HaspStatus Login(byte[] vendorCode)
        {
            return HaspStatus.HaspNotFound;
        }

        public HaspStatus GetSessionInfo(string format, ref string info)
        {
            return HaspStatus.HaspNotFound;
        }

        public HaspStatus GetRtc(ref DateTime time)
        {
            return HaspStatus.HaspNotFound;
        }

        public void Dispose()
        {
        }
    }
}
