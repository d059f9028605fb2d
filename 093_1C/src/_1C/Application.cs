/*
 * Keeps the host application object and the interfaces derived from it in static fields, so any
 * code can reach the error log, status line and asynchronous event sink. Setting Instance casts
 * the object to IErrorLog and IStatusLine and wraps it in IAsyncEventSTAWrapper. The wrapper
 * registers the object's IDispatch in the COM global interface table and fetches it back for each
 * late-bound call. Done clears the fields and disposes the wrapper, which revokes that
 * registration.
 */
using System;
using _1C;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using IDispatch = Alnotor.Connectivity.IDispatch;


namespace _1C
{
    [ComVisible(false)]
    public class Application
    {
        private static object m_V8Object;
        public static object Instance
        {
            get { return m_V8Object; }
            // The steps run in order, and a failure is only logged. m_V8Object is already replaced
            // by then, while later fields keep their earlier values: an object lacking IStatusLine
            // leaves StatusLine as it was.
            set
            {
                try
                {
                    m_V8Object = value;

                    m_ErrorInfo = (IErrorLog)value;
                    m_AsyncEvent = new IAsyncEventSTAWrapper(value);
                    m_StatusLine = (IStatusLine)value;
                }
                catch (Exception ex)
                {
                    AddIn.Log.Write(ex);
                }
            }
        }

        private static IErrorLog m_ErrorInfo;
        public static IErrorLog ErrorLog
        {
            get
            {
                return m_ErrorInfo;
            }
        }

        private static IAsyncEvent m_AsyncEvent;
        public static IAsyncEvent AsyncEvent
        {
            get
            {
                return m_AsyncEvent;
            }
        }

        private static IStatusLine m_StatusLine;
        public static IStatusLine StatusLine
        {
            get
            {
                return m_StatusLine;
            }
        }

        /// <summary>
        /// Нужно вызывать в деструкторе компоненты
        /// </summary>
        public static void Done()
        {
            m_V8Object = null;
            m_ErrorInfo = null;
            m_StatusLine = null;
            // Disposing revokes the global interface table entry before the reference is dropped.
            if (m_AsyncEvent is IDisposable)
                ((m_AsyncEvent) as IDisposable).Dispose();
            m_AsyncEvent = null;
        }
    }

    /// <summary>
    /// Implements IAsyncEvent by reaching the host object through the COM global interface table.
    /// Each call therefore gets an interface pointer marshalled for the calling thread's apartment,
    /// not the pointer from the thread that registered it.
    /// </summary>
    public class IAsyncEventSTAWrapper : IAsyncEvent, System.IDisposable
    {
        /// <summary>
        /// Cookie from RegisterInterfaceInGlobal; Invoke uses it to fetch the interface and Dispose
        /// to revoke it.
        /// </summary>
        int git_cookie;
        public IAsyncEventSTAWrapper(object aevent)
        {
            // The table object is created from the CLSID literal and released after each use; only
            // the cookie is kept between calls.
            IGlobalInterfaceTable git = (IGlobalInterfaceTable)Activator.CreateInstance(System.Type.GetTypeFromCLSID(new Guid("00000323-0000-0000-c000-000000000046")));
            try
            {
                Guid riid = typeof(IDispatch).GUID;
                // Casting to IDispatch throws when the host object does not support it, and the
                // Instance setter then logs the failure.
                git_cookie = git.RegisterInterfaceInGlobal((IDispatch)aevent, ref riid);
            }
            finally
            {
                Marshal.ReleaseComObject(git);
            }
        }

        public void ExternalEvent(string bstrSource, string bstrMessage, string bstrData)
        {
            Invoke("ExternalEvent", new object[] { bstrSource, bstrMessage, bstrData });
        }

        public void SetEventBufferDepth(int lDepth)
        {
            Invoke("SetEventBufferDepth", new object[] { lDepth });
        }

        /// <summary>
        /// Convert here is System.Convert, so a null result gives 0.
        /// </summary>
        public void GetEventBufferDepth(ref int plDepth)
        {
            object val = Invoke("GetEventBufferDepth", null);
            plDepth = Convert.ToInt32(val);
        }

        public void CleanBuffer()
        {
            Invoke("CleanBuffer", null);
        }

        /// <summary>
        /// Fetches the registered IDispatch by cookie and calls methodName by late binding,
        /// matching the name case-insensitively; null args means a call without arguments.
        /// </summary>
        private object Invoke(string methodName, object[] args)
        {
            IGlobalInterfaceTable git = (IGlobalInterfaceTable)Activator.CreateInstance(System.Type.GetTypeFromCLSID(new Guid("00000323-0000-0000-c000-000000000046")));
            try
            {
                Guid riid = typeof(IDispatch).GUID;
                Object __comObject = git.GetInterfaceFromGlobal(git_cookie, ref riid);
                return __comObject.GetType().InvokeMember(
                    methodName,
                    System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.FlattenHierarchy,
                    null,
                    __comObject,
                    args,
                    null,
                    null,
                    null);
            }
            finally
            {
                Marshal.ReleaseComObject(git);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            IGlobalInterfaceTable git = (IGlobalInterfaceTable)Activator.CreateInstance(System.Type.GetTypeFromCLSID(new Guid("00000323-0000-0000-c000-000000000046")));
            try
            {
                git.RevokeInterfaceFromGlobal(git_cookie);
            }
            finally
            {
                Marshal.ReleaseComObject(git);
            }
        }

        #endregion
    }
}
