using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Alnotor.Threading
{
    /// <summary>
    /// Emulation of System.Threading.EventWaitHandle
    /// </summary>
    public class EventWaitHandle : WaitHandle
    {
        /// <summary>
        /// Opens the specified named event wait handle, if it already exists. 
        /// </summary>
        /// <param name="name">The name of the system event to open.</param>
        /// <returns>An object that represents the named system event.</returns>
        public static EventWaitHandle OpenExisting(string name)
        {
            // OpenEvent returns zero when the event cannot be opened. The private constructor then
            // throws ApplicationException, so this never returns null.
            IntPtr h = NativeMethods.OpenEvent(3,false,name);
            return new EventWaitHandle(h);
        }

        /// <summary>
        /// Sets the state of the event to nonsignaled, causing threads to block. 
        /// </summary>
        /// <returns>true if the operation succeeds; otherwise, false. </returns>
        public bool Reset()
        {
            return NativeMethods.EventModify(Handle, NativeMethods.EventFlags.RESET);
        }

        /// <summary>
        /// Sets the state of the event to signaled, allowing one or more waiting threads to proceed. 
        /// </summary>
        /// <returns>true if the operation succeeds; otherwise, false.</returns>
        public bool Set()
        {
            return NativeMethods.EventModify(Handle, NativeMethods.EventFlags.SET);
        }

        /// <summary>
        /// Initializes a new instance of the EventWaitHandle class, specifying whether the wait handle is initially signaled, and whether it resets automatically or manually. 
        /// </summary>
        /// <param name="initialState">true to set the initial state to signaled; false to set it to nonsignaled.</param>
        /// <param name="mode">One of the EventResetMode values that determines whether the event resets automatically or manually.</param>
        public EventWaitHandle(bool initialState, EventResetMode mode)
            : this(initialState, mode, (string)null)
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the EventWaitHandle class, specifying whether the wait handle is initially signaled, whether it resets automatically or manually, and the name of a system synchronization event. 
        /// </summary>
        /// <param name="initialState">true to set the initial state to signaled; false to set it to nonsignaled.</param>
        /// <param name="mode">One of the EventResetMode values that determines whether the event resets automatically or manually.</param>
        /// <param name="name">The string that indentify the name of a system-wide synchronization event.</param>
        public EventWaitHandle(bool initialState, EventResetMode mode, string name)
            : this(NativeMethods.CreateEvent(IntPtr.Zero,mode == EventResetMode.ManualReset, initialState, name))
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the EventWaitHandle class, specifying whether the wait handle is initially signaled, whether it resets automatically or manually, the name of a system synchronization event, and specifying the creation of the underlying system synchronization event. 
        /// </summary>
        /// <param name="initialState">true to set the initial state to signaled; false to set it to nonsignaled.</param>
        /// <param name="mode">One of the EventResetMode values that determines whether the event resets automatically or manually.</param>
        /// <param name="name">The string that is the name of a system-wide synchronization event.</param>
        /// <param name="createdNew">When this method returns, contains a Boolean that is true if the local object represents a new system event; false if it represents an existing system event. This parameter is passed uninitialized.</param>
        public EventWaitHandle(bool initialState, EventResetMode mode, string name, out bool createdNew)
        {
            // If a named event already exists, Windows opens it and initialState and mode have no
            // effect. createdNew is then false.
            IntPtr h = NativeMethods.CreateEvent(IntPtr.Zero, mode == EventResetMode.ManualReset, initialState, name);
            if (h.Equals(IntPtr.Zero))
                throw new ApplicationException(MultiLang.TR.Translate("AYRoVQ-130", "Cannot create") +name);
            // Read straight after CreateEvent, because a later native call can overwrite the last
            // error.
            createdNew = Marshal.GetLastWin32Error() != NativeMethods.ERROR_ALREADY_EXISTS;
            Handle = h;
        }

        /// <summary>
        /// Blocks the current thread until the current instance receives a signal.
        /// </summary>
        /// <returns>true if the current instance receives a signal. If the current instance is never signaled, WaitOne never returns.</returns>
        public override bool WaitOne()
        {
            // Timeout.Infinite is -1, which the uint cast turns into 0xFFFFFFFF, the native
            // infinite wait.
            return WaitOne(Timeout.Infinite, false);
        }

        /// <summary>
        /// Blocks the current thread until the current instance receives a signal, using a 32-bit signed integer to measure the time interval and specifying whether to exit the synchronization domain before the wait. 
        /// </summary>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait, or (-1) to wait indefinitely.</param>
        /// <param name="exitContext">true to exit the synchronization domain for the context before the wait (if in a synchronized context), and reacquire it; otherwise, false.</param>
        /// <returns>true if the current instance receives a signal; otherwise, false.</returns>
        public bool WaitOne(int millisecondsTimeout, bool exitContext)
        {
            // Any result other than WAIT_TIMEOUT is reported as true.
            return (NativeMethods.WaitForSingleObject(Handle, (uint)millisecondsTimeout) != NativeMethods.WAIT_TIMEOUT);
        }

        /// <summary>
        /// Blocks the current thread until the current instance receives a signal, using a TimeSpan to measure the time interval and specifying whether to exit the synchronization domain before the wait. 
        /// </summary>
        /// <param name="timeout">A TimeSpan that represents the number of milliseconds to wait, or a TimeSpan that represents -1 milliseconds to wait indefinitely.</param>
        /// <param name="exitContext">true to exit the synchronization domain for the context before the wait (if in a synchronized context), and reacquire it; otherwise, false.</param>
        /// <returns>true if the current instance receives a signal; otherwise, false.</returns>
        public bool WaitOne(TimeSpan timeout, bool exitContext)
        {
            // Fractional milliseconds are truncated by the cast: 2.9 ms waits 2 ms.
            return (NativeMethods.WaitForSingleObject(Handle, (uint)(long)timeout.TotalMilliseconds) != NativeMethods.WAIT_TIMEOUT);
        }

        /// <summary>
        /// Releases all resources held by the current WaitHandle. 
        /// </summary>
        public override void Close()
        {
            // Suppressed first so the finalizer cannot close the handle a second time after this
            // call.
            GC.SuppressFinalize(this);
            NativeMethods.CloseHandle(Handle);
            // -1 marks the handle as closed after CloseHandle.
            Handle = new IntPtr(-1);
        }

        /// <summary>
        /// Shared by the public constructors and OpenExisting. A zero handle means the native
        /// create or open failed.
        /// </summary>
        private EventWaitHandle(IntPtr aHandle)
        {
            if (aHandle.Equals(IntPtr.Zero))
                throw new ApplicationException("CreateEvent failed");
            Handle = aHandle;
        }
        /// <summary>
        /// Runs only when Close was not called, since Close suppresses finalization.
        /// </summary>
        ~EventWaitHandle()
        {
            NativeMethods.CloseHandle(Handle);
        }

    }
    /// <summary>
    /// Emulation of System.Threading.Mutex
    /// </summary>
    public class MutexEx : WaitHandle
    {
        /// <summary>
        /// This static extern shares its name with the instance ReleaseMutex(). The IntPtr argument
        /// selects this overload.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool ReleaseMutex(IntPtr hMutex);

        /// <summary>
        /// SetLastError = true lets the constructor read the error with Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr CreateMutex(IntPtr lpMutexAttributes, bool InitialOwner, string MutexName);


        /// <summary>
        /// Set by the two-argument constructor. The ref overload copies it out after that
        /// constructor has run.
        /// </summary>
        private bool mCreatedNew;
        /// <summary>
        /// Initializes a new instance of the Mutex class, specifying whether the calling thread should have initial ownership of the mutex, the name of the mutex, and a Boolean value that, when the method returns, indicates whether the calling thread was granted initial ownership of the mutex. 
        /// </summary>
        /// <param name="initiallyOwned">true to give the calling thread initial ownership of the mutex; otherwise, false.</param>
        /// <param name="name">The name of the Mutex, or null to create an unnamed Mutex.</param>
        /// <param name="createdNew">When this method returns, contains a Boolean that is true if the calling thread was granted initial ownership of the Mutex (in other words, if it was created); otherwise, false.</param>
        public MutexEx(bool initiallyOwned, string name, ref bool createdNew)
            : this(initiallyOwned,name)
        {
            // True only when no mutex of this name existed before, so initial ownership was
            // actually granted.
            createdNew = mCreatedNew;
        }

        /// <summary>
        /// Initializes a new instance of the Mutex class, specifying whether the calling thread should have initial ownership of the mutex and the name of the mutex. 
        /// </summary>
        /// <param name="initiallyOwned">true to give the calling thread initial ownership of the mutex; otherwise, false.</param>
        /// <param name="name">The name of the Mutex, or null to create an unnamed Mutex.</param>
        public MutexEx(bool initiallyOwned, string name)
        {
            // For an existing named mutex, Windows opens it and ignores initiallyOwned, so the
            // caller does not own it.
            IntPtr h = CreateMutex(IntPtr.Zero, initiallyOwned, name);
            // The error code is shown in hex, so error 87 appears as 57.
            if (h == IntPtr.Zero)
                throw new ApplicationException(MultiLang.TR.Translate("AYRoQg-129", "Failure creating mutex: ")  + Marshal.GetLastWin32Error().ToString("X"));
            // Checked only after a handle was returned. ERROR_ALREADY_EXISTS then means the mutex
            // was created elsewhere first.
            if (Marshal.GetLastWin32Error() == NativeMethods.ERROR_ALREADY_EXISTS)
                mCreatedNew = false;
            else
                mCreatedNew = true;
            Handle = h;
        }

        /// <summary>
        /// Initializes a new instance of the Mutex class, specifying whether the calling thread should have initial ownership of the mutex.
        /// </summary>
        /// <param name="initiallyOwned">true to give the calling thread initial ownership of the mutex; otherwise, false.</param>
        public MutexEx(bool initiallyOwned)
            : this(initiallyOwned, null)
        {
        }
        /// <summary>
        /// Initialization instance of the MutexEx class, the calling thread not has initial ownership of the mutex.
        /// </summary>
        public MutexEx()
            : this(false, null)
        {
        }

        /// <summary>
        /// Releases the Mutex once.
        /// </summary>
        public void ReleaseMutex()
        {
            // Fails when the calling thread does not own the mutex, for example after a WaitOne
            // that timed out.
            if (! ReleaseMutex(Handle) )
                throw new ApplicationException(MultiLang.TR.Translate("AYRoPw-128", "The calling thread does not own the mutex."));
        }
        

        /// <summary>
        /// Blocks the current thread until the current WaitHandle receives a signal.
        /// </summary>
        /// <returns>true if the current instance receives a signal. If the current instance is never signaled, WaitOne never returns.</returns>
        public override bool WaitOne()
        {
            // A successful wait also takes ownership, which ReleaseMutex must give back.
            return WaitOne(Timeout.Infinite, false);
        }
        /// <summary>
        /// 	Blocks the current thread until the current instance receives a signal, using 32-bit signed integer to measure the time interval.
        /// </summary>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait, or (-1) to wait indefinitely.</param>
        /// <returns>true if the current instance receives a signal; otherwise, false.</returns>
        public bool WaitOne(int millisecondsTimeout, bool notApplicableOnCE)
        {
            // -1 becomes 0xFFFFFFFF, the infinite wait. Any result other than WAIT_TIMEOUT is
            // reported as true.
            return (NativeMethods.WaitForSingleObject(Handle, (uint)millisecondsTimeout) != NativeMethods.WAIT_TIMEOUT);
        }

        /// <summary>
        /// Blocks the current thread until the current instance receives a signal, using a TimeSpan to measure the time interval.
        /// </summary>
        /// <param name="aTs">A TimeSpan that represents the number of milliseconds to wait, or a TimeSpan that represents -1 milliseconds to wait indefinitely. </param>
        /// <returns>true if the current instance receives a signal; otherwise, false.</returns>
        public bool WaitOne(TimeSpan aTs, bool notApplicableOnCE)
        {
            // Fractional milliseconds are truncated before the wait.
            return (NativeMethods.WaitForSingleObject(Handle, (uint)(long)aTs.TotalMilliseconds) != NativeMethods.WAIT_TIMEOUT);
        }

        /// <summary>
        /// Releases all resources held by the current WaitHandle. 
        /// </summary>
        public override void Close()
        {
            GC.SuppressFinalize(this);
            if (!NativeMethods.IsInvalidHandle(Handle))
            {
                NativeMethods.CloseHandle(Handle);
            }
            // Marks the handle as closed. The finalizer is already suppressed, so it will not
            // close the handle again.
            Handle = new IntPtr(-1);
        }

        /// <summary>
        /// Runs only when Close was not called.
        /// </summary>
        ~MutexEx()
        {
            NativeMethods.CloseHandle(Handle);
        }
        
    }
}
