using System.Threading;
using System;
namespace Alnotor.Common
{
    /// <summary>
    /// Holds a named system mutex for the duration of a using block.
    /// </summary>
    public class MutexHolder : IDisposable
    {
        private string _name;
        private bool _global;
        private const int MUTEX_WAIT = 5000;
        /// <summary>
        /// This field belongs to each MutexHolder. Once this holder owns its mutex, GetMutex
        /// returns true for it until it is released.
        /// </summary>
        private Mutex _mutex;

        public MutexHolder(string name, bool global)
        {
            _name = name;
            _global = global;
        }

        public bool GetMutex()
        {
            if (_mutex != null)
                return true;

            try
            {
                bool not_exist;
                if (_global)
                {
                    // Global names get a World full-control rule, so processes under other
                    // accounts can open the same Global\ mutex.
                    System.Security.Principal.SecurityIdentifier self = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);
                    System.Security.AccessControl.MutexSecurity sec = new System.Security.AccessControl.MutexSecurity();
                    System.Security.AccessControl.MutexAccessRule rule = new System.Security.AccessControl.MutexAccessRule(self, System.Security.AccessControl.MutexRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
                    sec.AddAccessRule(rule);
                    _mutex = new Mutex(false, @"Global\" + _name, out not_exist, sec);
                }
                else
                    _mutex = new Mutex(false, _name, out not_exist);

                // This waits up to MUTEX_WAIT (5 s). A timeout or any creation error ends with
                // false and _mutex cleared; an abandoned mutex is owned and ends with true.
                if (!_mutex.WaitOne(MUTEX_WAIT))
                {
                    _mutex = null;
                    return false;
                }
            }
            catch (AbandonedMutexException)
            {
                return true;
            }
            catch
            {
                _mutex = null;
                return false;
            }

            return true;
        }


        private void ReleaseMutex()
        {
            try
            {
                // ReleaseMutex throws unless the calling thread owns the mutex, and that error is
                // swallowed. Dispose on the thread that called GetMutex.
                if (_mutex != null)
                    _mutex.ReleaseMutex();
            }
            catch
            {
            }
            _mutex = null;
        }

        public void Dispose()
        {
            ReleaseMutex();
        }

        public static MutexHolder CreateMutex(string name, bool global)
        {
            return new MutexHolder(name, global);
        }


    }
}
