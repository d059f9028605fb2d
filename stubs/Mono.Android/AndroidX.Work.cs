// Stand-in for Xamarin.AndroidX.Work (WorkManager), which builds only for Android. A unique periodic work request
// runs its worker once on a pool thread as soon as it is enqueued (with Keep, not while one of that name is already
// enqueued), the first of its periodic runs; no later run is scheduled. Cancelling forgets the name.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;

namespace AndroidX.Work
{
    public class WorkerParameters : Java.Lang.Object
    {
    }

    public abstract class ListenableWorker : Java.Lang.Object
    {
        protected ListenableWorker(Context appContext, WorkerParameters workerParams)
        {
            ApplicationContext = appContext;
        }

        public Context ApplicationContext { get; }

        public abstract class Result : Java.Lang.Object
        {
            sealed class Success : Result { }

            public static Result InvokeSuccess() => new Success();
        }
    }

    public abstract class Worker : ListenableWorker
    {
        protected Worker(Context context, WorkerParameters workerParams) : base(context, workerParams) { }

        public abstract Result DoWork();
    }

    public enum ExistingPeriodicWorkPolicy { Replace, Keep }

    public class PeriodicWorkRequest : Java.Lang.Object
    {
        PeriodicWorkRequest(Type workerType) { WorkerType = workerType; }

        public Type WorkerType { get; }

        public class Builder : Java.Lang.Object
        {
            readonly Type workerType;

            Builder(Type workerType) { this.workerType = workerType; }

            public static Builder From<TWorker>(TimeSpan repeatInterval) where TWorker : ListenableWorker => new Builder(typeof(TWorker));

            public PeriodicWorkRequest Build() => new PeriodicWorkRequest(workerType);
        }
    }

    public class WorkManager : Java.Lang.Object
    {
        static readonly WorkManager instance = new WorkManager();
        readonly HashSet<string> names = new HashSet<string>();
        Context context;

        public static WorkManager GetInstance(Context context)
        {
            instance.context = context;
            return instance;
        }

        public void CancelUniqueWork(string uniqueWorkName)
        {
            lock (names)
                names.Remove(uniqueWorkName);
        }

        public void EnqueueUniquePeriodicWork(string uniqueWorkName, ExistingPeriodicWorkPolicy existingPeriodicWorkPolicy, PeriodicWorkRequest periodicWork)
        {
            lock (names)
                if (!names.Add(uniqueWorkName) && existingPeriodicWorkPolicy == ExistingPeriodicWorkPolicy.Keep)
                    return;
            var worker = (Worker)Activator.CreateInstance(periodicWork.WorkerType, context, new WorkerParameters());
            ThreadPool.QueueUserWorkItem(_ => worker.DoWork());
        }
    }
}
