/*
 * Event data that holds a workflow fixed at construction and read through Workflow, plus a public
 * State field that callers may set at any time.
 */
using System;

namespace Alnotor.Warehouse.Compact
{
    public class WorkflowEventArgs : EventArgs
    {
        private ActionWorkflow workflow;
        public ApplicationState State;

        public WorkflowEventArgs(ActionWorkflow w)
        {
            this.workflow = w;
        }
        public ActionWorkflow Workflow
        {
            get
            {
                return this.workflow;
            }
        }
    }
}
