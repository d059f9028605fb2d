/*
 * Outcome of one job run: IsComplete ends the job, Result is stored as its status text, and each
 * notification may link to a restart.
 */
using Android.Content;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact.Services
{
    public class JobResultInfo
    {
        public JobResultInfo(bool isComplete)
        {
            IsComplete = isComplete;
            Notifications = new List<string>();
        }
        public string Result { get; set; }
        public bool IsComplete { get; set; }
        public List<string> Notifications { get; set; }
        public bool RestartJobOnClickNotifications { get; set; }
    }
}
