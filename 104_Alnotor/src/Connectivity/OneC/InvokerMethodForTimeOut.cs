using System;
using System.Threading;

namespace Alnotor.Connectivity.OneC
{
    /// <summary>
    /// Calls a method of a target on another thread and waits at most the given time (HungSessionsCloser's calls
    /// of the 1C server administration objects, which can hang).
    /// </summary>
    public static class InvokerMethodForTimeOut
    {
        /// <summary>
        /// False when the call did not finish in timeOut milliseconds (the thread is abandoned and Result is null);
        /// an exception of the call is thrown here.
        /// </summary>
        public static bool CallMethodForTimeOutWithTarget(Func<object, string, object[], object> funcInvokeMethod, object target, string methodName, object[] args, int timeOut, out object Result)
        {
            object result = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { result = funcInvokeMethod(target, methodName, args); }
                catch (Exception ex) { error = ex; }
            }) { IsBackground = true };
            thread.Start();
            if (!thread.Join(timeOut))
            {
                Result = null;
                return false;
            }
            if (error != null)
                throw error;
            Result = result;
            return true;
        }
    }
}
