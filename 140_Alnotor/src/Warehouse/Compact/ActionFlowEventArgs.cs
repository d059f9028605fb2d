/*
 * Carries the action being left, the action being entered and the owning application, plus flags
 * that handlers may set; the constructor resets CheckStopOnly to false, and the other two flags
 * also start false.
 */
using System;

namespace Alnotor.Warehouse.Compact
{
    public class ActionFlowEventArgs
    {
        public ActionFlowEventArgs(Action previous, Action next, ActionsApplication app)
        {
            PreviousAction = previous;
            NextAction = next;
            CheckStopOnly = false;
            App = app;
        }

        public ActionsApplication App { get; private set; }
        public Action PreviousAction { get; private set; }
        public Action NextAction { get; private set; }

        public bool BreakApp { get; set; }
        public bool ResumedLayout { get; set; }
        public bool CheckStopOnly { get; set; }
    }
}
