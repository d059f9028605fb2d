// Stand-in for the Windows XP firewall's COM type library (NetFwTypeLib, hnetcfg.dll), of which the repo holds only
// INetFwMgr (089): the policy, profile and open-port interfaces and the two enums that 089's FirewallHelperXp calls.
// Nothing implements them here: FirewallHelperXp creates its manager only on Windows XP (HNetCfg.FwMgr).
using System.Collections;

namespace NetFwTypeLib
{
    public enum NET_FW_PROFILE_TYPE_
    {
        NET_FW_PROFILE_DOMAIN = 0,
        NET_FW_PROFILE_STANDARD = 1,
        NET_FW_PROFILE_CURRENT = 2,
    }

    public enum NET_FW_IP_PROTOCOL_
    {
        NET_FW_IP_PROTOCOL_TCP = 6,
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
        INetFwProfile GetProfileByType(NET_FW_PROFILE_TYPE_ profileType);
    }

    public interface INetFwProfile
    {
        bool FirewallEnabled { get; set; }
        INetFwOpenPorts GloballyOpenPorts { get; }
    }

    public interface INetFwOpenPorts : IEnumerable
    {
        void Add(INetFwOpenPort port);
    }

    public interface INetFwOpenPort
    {
        string Name { get; set; }
        int Port { get; set; }
        bool Enabled { get; set; }
        NET_FW_IP_PROTOCOL_ Protocol { get; set; }
    }
}
