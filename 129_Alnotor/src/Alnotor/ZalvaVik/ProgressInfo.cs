/*
 * Event argument types for reporting work. ProgressInfo carries a progress value, a message and an
 * error flag, and WorkCompleteInfo carries a description and an optional result object. Neither
 * can be changed after construction, since both expose only getters.
 */
using System;

namespace Alnotor.ZalvaVik
{
    public class ProgressInfo : EventArgs
    {
        private int progress;
        private string message;
        private bool iserror = false;

        public ProgressInfo(int progress, string message, bool iserror)
        {
            this.progress = progress;
            this.message = message;
            this.iserror = iserror;
        }

        public int Progress
        {
            get { return progress; }
        }

        public string Message
        {
            get { return message; }
        }

        public bool IsError
        {
            get { return iserror; }
        }
    }

    public class WorkCompleteInfo : EventArgs
    {
        private string description;
        private object result;

        /// <summary>
        /// Chains to the two-argument constructor with a null result.
        /// </summary>
        public WorkCompleteInfo(string description)
            : this(null, description)
        {
        }

        public WorkCompleteInfo(object result, string description)
        {
            this.result = result;
            this.description = description;
        }

        public string Description
        {
            get { return description; }
        }

        public object Result
        {
            get { return result; }
        }
    }
}
