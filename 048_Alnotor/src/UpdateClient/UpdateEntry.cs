using System;

namespace Alnotor.UpdateClient
{
    /// <summary>
    /// One application that UpdateManager keeps up to date: its name on the update service (and the terminal's), the
    /// date of the update it has, where it is installed and how it is started again. Written from UpdateManager.
    /// </summary>
    public class UpdateEntry
    {
        public string AppName { get; set; }

        public string TsdName { get; set; }

        public DateTime LastUpdateDate { get; set; }

        public string AppFolder { get; set; }

        public string AppExeName { get; set; }

        public bool RunAfterUpdate { get; set; }

        public string RunParams { get; set; }
    }
}
