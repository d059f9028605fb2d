/*
 * Wraps an event sink object through the COM Global Interface Table. The constructor registers the
 * object's IDispatch and keeps only the returned cookie. Each IAsyncEvent call fetches the
 * interface back through that cookie and invokes the method by name. Dispose revokes the
 * registration, so calls are valid only between construction and Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace _1C
{
    internal class IAsyncEventSTAWrapper : _1C.IAsyncEvent, IDisposable
    {
        /// <summary>
        /// Stays zero until the constructor registers the object; every call and Dispose depend on
        /// it.
        /// </summary>
        int git_cookie = 0;

        public IAsyncEventSTAWrapper(object aevent)
        {
            Guid CLSID_StdGlobalInterfaceTable = new Guid("00000323-0000-0000-c000-000000000046");
            System.Runtime.InteropServices.IGlobalInterfaceTable git = (System.Runtime.InteropServices.IGlobalInterfaceTable)Activator.CreateInstance(Type.GetTypeFromCLSID(CLSID_StdGlobalInterfaceTable));
            try
            {
	            Guid IID_IDispatch = typeof(System.Runtime.InteropServices.ComTypes.IDispatch).GUID;
                // The cast throws InvalidCastException if aevent does not expose IDispatch.
                // Otherwise the cookie becomes the wrapper's only handle to the object.
                git_cookie = git.RegisterInterfaceInGlobal((System.Runtime.InteropServices.ComTypes.IDispatch)aevent, ref IID_IDispatch);
            }
            finally
            {
                // Releases only the table's runtime wrapper; the registration stays until Dispose.
                Marshal.ReleaseComObject(git);
            }
        }

        #region IAsyncEvent Members

        public void ExternalEvent(string bstrSource, string bstrMessage, string bstrData)
        {
            Invoke("ExternalEvent", new object[] { bstrSource, bstrMessage, bstrData });
        }

        public void SetEventBufferDepth(int lDepth)
        {
            Invoke("SetEventBufferDepth", new object[] { lDepth });
        }

        public void GetEventBufferDepth(ref int plDepth)
        {
            // A null args array invokes the method with no arguments, and Convert.ToInt32 turns a
            // null result into 0.
            object ret = Invoke("GetEventBufferDepth", null);
            plDepth = Convert.ToInt32(ret);
        }

        public void CleanBuffer()
        {
            Invoke("CleanBuffer", null);
        }

        #endregion

        object Invoke(string methodName, object[] args)
        {
            Guid CLSID_StdGlobalInterfaceTable = new Guid("00000323-0000-0000-c000-000000000046");
            System.Runtime.InteropServices.IGlobalInterfaceTable git = (System.Runtime.InteropServices.IGlobalInterfaceTable)Activator.CreateInstance(Type.GetTypeFromCLSID(CLSID_StdGlobalInterfaceTable));
            try
            {
                Guid IID_IDispatch = typeof(System.Runtime.InteropServices.ComTypes.IDispatch).GUID;
                // The table hands back the registered interface marshalled for the calling
                // apartment.
                object handler = git.GetInterfaceFromGlobal(git_cookie, ref IID_IDispatch);

                // Late-bound call that ignores case, so the target needs only a public method
                // whose name matches.
                return handler.GetType().InvokeMember(
                    methodName,
                    System.Reflection.BindingFlags.IgnoreCase |
                    System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.Public |
                    System.Reflection.BindingFlags.FlattenHierarchy |
                    System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    handler,
                    args
                    );
            }
            finally
            {
                Marshal.ReleaseComObject(git);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Guid CLSID_StdGlobalInterfaceTable = new Guid("00000323-0000-0000-c000-000000000046");
            System.Runtime.InteropServices.IGlobalInterfaceTable git = (System.Runtime.InteropServices.IGlobalInterfaceTable)Activator.CreateInstance(Type.GetTypeFromCLSID(CLSID_StdGlobalInterfaceTable));
            try
            {
                // After this the cookie no longer refers to the object, so Dispose must follow the
                // last call.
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
