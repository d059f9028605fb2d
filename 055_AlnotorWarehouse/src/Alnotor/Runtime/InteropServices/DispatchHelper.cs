using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Alnotor.Runtime.InteropServices
{
    /// <summary>
    /// Late-bound calls on a COM object through its IDispatch (1C's value tables and application objects), and the
    /// class of a COM ProgID or CLSID: the registered one; where the runtime has no unmanaged activation (Mono), a
    /// loaded class that carries that [ProgId] or [Guid], as a host program's stand-in does.
    /// </summary>
    public static class DispatchHelper
    {
        public static object DispatchPropertyGet(object target, string propertyName)
        {
            return target.GetType().InvokeMember(propertyName, BindingFlags.GetProperty, null, target, null);
        }

        public static object DispatchMethod(object target, string methodName, params object[] args)
        {
            return target.GetType().InvokeMember(methodName, BindingFlags.InvokeMethod, null, target, args);
        }

        public static Type GetTypeFromProgID(string progId)
        {
            try
            {
                return Type.GetTypeFromProgID(progId);
            }
            catch (NotImplementedException)
            {
                return FindLoadedClass(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(a => a.Value == progId));
            }
        }

        public static Type GetTypeFromCLSID(Guid clsid)
        {
            try
            {
                return Marshal.GetTypeFromCLSID(clsid);
            }
            catch (PlatformNotSupportedException)
            {
                return FindLoadedClass(t => t.IsDefined(typeof(GuidAttribute), false) && t.GUID == clsid);
            }
        }

        private static Type FindLoadedClass(Func<Type, bool> match)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
                Type found = types.FirstOrDefault(t => t.IsClass && !t.IsAbstract && match(t));
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
