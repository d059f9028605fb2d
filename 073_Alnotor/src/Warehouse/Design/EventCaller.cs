/*
 * Runs a supplied function on the thread pool and waits until either it finishes or IsCanceled is
 * set, whichever comes first. It then hands the result to DocumentsForm on the form's UI thread.
 * While the call runs, the caller is exposed through Debugger.Instance, and the finally block
 * clears that reference and the form's eventCaller.
 */
using System;
using Alnotor.Warehouse;
using System.Threading.Tasks;

namespace Alnotor.Warehouse.Design
{
    class EventCaller
    {
        DocumentsForm documentsForm;
        WaitingForm waitingForm; 
        public EventCaller(DocumentsForm documentsForm, WaitingForm waitingForm)
        {
            this.documentsForm = documentsForm;
            this.waitingForm = waitingForm;
        }
        /// <summary>
        /// Setting IsCanceled completes this task. Because continuations run asynchronously, the
        /// rest of CallEvent does not run inline on the setter's thread.
        /// </summary>
        TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        bool _isCanceled;
        public bool IsCanceled
        {
            get => _isCanceled;
            set
            {
                try
                {
                    // Only the first assignment made while not canceled completes the task.
                    // Assigning false still ends the wait, and a later SetResult throws and is
                    // swallowed.
                    if (!_isCanceled)
                    {
                        _isCanceled = value;
                        tcs.SetResult(value);
                    }
                }
                catch { }
            }
        }

        internal async Task CallEvent(Func<object> func)
        {
            object result = null;
            Debugger.Instance.eventCaller = this;
            try
            {
                var task = Task.Run(func);

                // On cancellation the function keeps running on the pool, and its result is
                // ignored.
                await Task.WhenAny(task, tcs.Task);


                // If the function threw, Result rethrows the error as AggregateException, and the
                // finally block still runs.
                if (!IsCanceled)
                    result = task.Result;

                MyDeleg dg = () =>
                {
                    // The result is null when the call was canceled.
                    documentsForm.EndInvokeEventButtonItem_ItemClick(result); ;
                };
                documentsForm.Invoke(dg);
            }
            finally
            {
                documentsForm.eventCaller = null;
                Debugger.Instance.eventCaller = null;
            }
        }

        delegate void MyDeleg();
    }
}
