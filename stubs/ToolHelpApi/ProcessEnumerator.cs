// Stand-in for ToolHelpApi, the Windows CE toolhelp wrapper (ProcessEnumerator, ProcEntry) that 048's UpdateManager
// uses to stop the application it updates; no registry serves it. It lists and kills this machine's processes
// through System.Diagnostics.Process; only the members UpdateManager calls.
using System.Collections.Generic;
using System.Diagnostics;

namespace ToolHelpApi
{
    public class ProcEntry
    {
        public uint ID;
        public string ExeName;
    }

    public static class ProcessEnumerator
    {
        public static bool Enumerate(ref List<ProcEntry> list)
        {
            foreach (Process process in Process.GetProcesses())
                list.Add(new ProcEntry { ID = (uint)process.Id, ExeName = process.ProcessName + ".exe" });
            return true;
        }

        public static bool KillProcess(uint id)
        {
            Process.GetProcessById((int)id).Kill();
            return true;
        }
    }
}
