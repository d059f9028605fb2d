/*
 * Turns a WaitHandle into an awaitable Task: a thread-pool wait completes a TaskCompletionSource
 * when the handle is signaled, and the wait is unregistered once the task finishes.
 */
using System.Threading;
using System.Threading.Tasks;
using System;

namespace ClientRPC
{
    public static class WaitHandleExtension
    {
        public static Task WaitOneAsync(this WaitHandle waitHandle)
        {
            if (waitHandle == null)
                throw new ArgumentNullException(nameof(waitHandle));

            var tcs = new TaskCompletionSource<bool>();
            var rwh = ThreadPool.RegisterWaitForSingleObject(waitHandle,
                delegate { tcs.TrySetResult(true); }, null, -1, true);
            var t = tcs.Task;
            t.ContinueWith((antecedent) => rwh?.Unregister(null));
            return t;
        }
    }
}
