using System.Xml.Serialization;

namespace Alnotor.Diagnostics.Script
{
    /// <summary>
    /// One entry of TestScript.xml: the script to run when the action with this id or name begins.
    /// </summary>
    public class OnActionHandler
    {
        string _actionIdOrName;
        public string ActionIdOrName
        {
            get { return _actionIdOrName; }
            set { _actionIdOrName = value; }
        }
        string _smartScript;
        public string SmartScript
        {
            get { return _smartScript; }
            set { _smartScript = value; }
        }

        /// <summary>
        /// Zero or less means no limit on runs.
        /// </summary>
        int _stopCounter;
        public int StopCounter
        {
            get { return _stopCounter; }
            set { _stopCounter = value; }
        }

        int _runCounter;
        public int RunCounter
        {
            get { return _runCounter; }
            set { _runCounter = value; }
        }

    }
}
