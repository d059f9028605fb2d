using System;
using Alnotor.Runtime.InteropServices;

namespace Alnotor.Common
{
    /// <summary>
    /// The Windows Firewall rules of FirewallHelper, through the firewall's own COM objects (HNetCfg.FwPolicy2 and
    /// HNetCfg.FWRule): inbound TCP rules that allow the given local ports, named by the caller, in the group Group.
    /// The objects' classes come through DispatchHelper (under Mono, a loaded class with that ProgID: stand-in
    /// stubs/HNetCfg); where they cannot be created the calls throw, and FirewallHelper logs it. Written from
    /// FirewallHelper's calls.
    /// </summary>
    public class FirewallManager
    {
        public enum FirewallCheckResult
        {
            /// <summary>No rule of that name.</summary>
            No,
            /// <summary>The rule exists for other ports.</summary>
            Exist,
            /// <summary>The rule exists and allows the ports.</summary>
            ExistAndRight
        }

        private const int NET_FW_IP_PROTOCOL_TCP = 6;
        private const int NET_FW_RULE_DIR_IN = 1;
        private const int NET_FW_ACTION_ALLOW = 1;

        /// <summary>
        /// The rule group (the firewall's "Grouping"); a rule of another group is not this manager's.
        /// </summary>
        public string Group { get; set; }

        private static dynamic CreateCom(string progId)
        {
            return Activator.CreateInstance(DispatchHelper.GetTypeFromProgID(progId));
        }

        private dynamic FindRule(dynamic policy, string name)
        {
            foreach (dynamic rule in policy.Rules)
            {
                if ((string)rule.Name == name && (Group == null || (string)rule.Grouping == Group))
                    return rule;
            }
            return null;
        }

        public FirewallCheckResult CheckRule(string name, string localPorts)
        {
            dynamic rule = FindRule(CreateCom("HNetCfg.FwPolicy2"), name);
            if (rule == null)
                return FirewallCheckResult.No;
            return (string)rule.LocalPorts == localPorts && (bool)rule.Enabled ? FirewallCheckResult.ExistAndRight : FirewallCheckResult.Exist;
        }

        /// <summary>
        /// An existing rule of that name gets the ports and is enabled; otherwise a new allowing rule is added.
        /// </summary>
        public void EditOrAddAllowPort(string name, string localPorts)
        {
            dynamic policy = CreateCom("HNetCfg.FwPolicy2");
            dynamic rule = FindRule(policy, name);
            if (rule == null)
            {
                rule = CreateCom("HNetCfg.FWRule");
                rule.Name = name;
                rule.Grouping = Group;
                rule.Protocol = NET_FW_IP_PROTOCOL_TCP;
                rule.Direction = NET_FW_RULE_DIR_IN;
                rule.Action = NET_FW_ACTION_ALLOW;
                rule.LocalPorts = localPorts;
                rule.Enabled = true;
                policy.Rules.Add(rule);
                return;
            }
            rule.LocalPorts = localPorts;
            rule.Enabled = true;
        }

        /// <summary>
        /// Removes every rule of that name (the firewall removes one a call).
        /// </summary>
        public void RemoveRule(string name)
        {
            dynamic policy = CreateCom("HNetCfg.FwPolicy2");
            while (FindRule(policy, name) != null)
                policy.Rules.Remove(name);
        }
    }
}
