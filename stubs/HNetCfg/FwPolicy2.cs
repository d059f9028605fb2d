// Stand-in for the Windows Firewall's COM objects (ProgIDs HNetCfg.FwPolicy2 and HNetCfg.FWRule), which these machines
// lack. Only what 089's FirewallManager calls late-bound: the policy's Rules (enumerate, Add, Remove by name) and a
// rule's Name, Grouping, Protocol, Direction, Action, LocalPorts, Enabled. The rules are the machine's, kept for the
// process: every policy object sees the same ones.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace HNetCfg
{
    [ProgId("HNetCfg.FwPolicy2")]
    public class FwPolicy2
    {
        private static readonly FwRules rules = new FwRules();

        public FwRules Rules { get { return rules; } }
    }

    public class FwRules : IEnumerable
    {
        private readonly List<FWRule> list = new List<FWRule>();

        public void Add(FWRule rule)
        {
            lock (list) list.Add(rule);
        }

        /// <summary>Removes the first rule of that name, as the firewall does.</summary>
        public void Remove(string name)
        {
            lock (list)
            {
                int i = list.FindIndex(r => r.Name == name);
                if (i >= 0)
                    list.RemoveAt(i);
            }
        }

        public IEnumerator GetEnumerator()
        {
            lock (list) return list.ToArray().GetEnumerator();
        }
    }

    [ProgId("HNetCfg.FWRule")]
    public class FWRule
    {
        public string Name { get; set; }
        public string Grouping { get; set; }
        public int Protocol { get; set; }
        public int Direction { get; set; }
        public int Action { get; set; }
        public string LocalPorts { get; set; }
        public bool Enabled { get; set; }
    }
}
