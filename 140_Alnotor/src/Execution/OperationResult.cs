/*
 * The outcome of an operation: an error text, the application state reached, and an InvokeResult
 * that starts empty but non-null.
 */
using System.Web.Services;
using System.ServiceModel;

using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse;

namespace Alnotor.Execution
{
    public class OperationResult
    {
        public OperationResult()
        {
            this.Results = new InvokeResult();
        }

        public string Error { get; set; }

        public ApplicationState State { get; set; }

        public InvokeResult Results { get; set; }

        public bool IsSuccess
        {
            get
            {
                // Success depends on State alone. These four states count as success, every other
                // state is a failure, and Error is not checked.
                switch (State)
                {
                    case ApplicationState.DocumentFinish:
                    case ApplicationState.Continue:
                    case ApplicationState.RestartFrame:
                    case ApplicationState.Stop:
                        return true;
                    default:
                        return false;
                }
            }
        }

    }
}
