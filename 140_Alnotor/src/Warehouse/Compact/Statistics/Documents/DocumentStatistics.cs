/*
 * Reports documents being opened and closed as statistics messages. Start subscribes to the static
 * workflow events and Stop removes them. Each event whose document type name resolves enqueues one
 * Info package at once, which is why Collect does nothing.
 */
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact.Statistics.Documents
{
    public class DocumentStatistics : StatisticsCollector
    {
        public DocumentStatistics(string[] sendersIds) : base(sendersIds)
        {
        }

        public override void Start()
        {
            ActionWorkflow.NewWorkflow += OnNewWorkflow;
            ActionWorkflow.WorkflowEnded += OnWorkflowEnded;
        }

        public override void Collect()
        {
        }

        public override void Stop()
        {
            ActionWorkflow.NewWorkflow -= OnNewWorkflow;
            ActionWorkflow.WorkflowEnded -= OnWorkflowEnded;
        }

        private void OnNewWorkflow(object sender, WorkflowEventArgs e)
        {
            // Null when the event, workflow, document or type name is missing, and such events are
            // dropped.
            string documentTypeName = GetDocumentTypeName(e);
            if (documentTypeName == null)
            {
                return;
            }
            Send("Document opened: " + documentTypeName);
        }

        private void OnWorkflowEnded(object sender, WorkflowEventArgs e)
        {
            string documentTypeName = GetDocumentTypeName(e);
            if (documentTypeName == null)
            {
                return;
            }
            // Only the three finish states count as finished. For example, LocalFinish for type
            // "Order" sends "Document finished: Order", and any other state sends "Document
            // closed: Order".
            string state = e.State == ApplicationState.Finish ||
                           e.State == ApplicationState.LocalFinish ||
                           e.State == ApplicationState.DocumentFinish
                ? "finished"
                : "closed";
            Send("Document " + state + ": " + documentTypeName);
        }

        private static string GetDocumentTypeName(WorkflowEventArgs e)
        {
            return e?.Workflow?.GetDocument()?.DocumentTypeName;
        }

        private void Send(string message)
        {
            // The message text doubles as the template, and an empty argument dictionary is sent.
            StatisticsManager.EnqueuePackage(new StatisticsPackage(
                message, "Info", message, new Dictionary<string, object>(), SendersIds));
        }
    }
}
