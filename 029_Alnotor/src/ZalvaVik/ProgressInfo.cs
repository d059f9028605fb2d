/*
 * Holds event data in two types: one reports a progress value, a message and an error flag, the
 * other a completion description with an optional result object. Both take their values only
 * through constructors and expose them read-only.
 */
using System;

using System;

namespace Alnotor.ZalvaVik
{
    public class ProgressInfo : System.EventArgs
    {
        private int progress;
        private string message;
        private bool iserror = false;
        public ProgressInfo(int progress, string message,bool iserror)
        {
            this.progress = progress;
            this.message = message;
            this.iserror = iserror;
        }
        public int Progress { get { return progress; } }
        public string Message { get { return message; } }
        public bool IsError { get { return iserror; } }
    }
    public class WorkCompleteInfo : System.EventArgs
    {
        private string description;
        private object result;
        /// <summary>
        /// Chains to the two-argument constructor, so Result stays null when only a description is
        /// given.
        /// </summary>
        public WorkCompleteInfo(string description) : this(null, description) { }
        public WorkCompleteInfo(object result,string description)
        {
            this.result = result;
            this.description = description;
        }
        public string Description { get { return description; } }
        public object Result { get { return result; } }
    }
}
