/*
 * Finds connector implementations and helps the runtime load their libraries. The static
 * constructor subscribes a resolve handler the first time the class is used. When an assembly
 * cannot be found, the handler scans the "Connectivity" folder beside this assembly's file for a
 * DLL with the same full name. FindConnectors creates one instance of each type in the assembly
 * that defines WarehouseModelReference that is assignable to IConnector, and adds it to the given
 * collection.
 */
using System;
using System.IO;
using System.Reflection;
using Alnotor.Connectivity;

namespace Alnotor.Warehouse
{
    internal sealed class ConnectivityService
    {
        static ConnectivityService()
        {
            // A static constructor runs once per application domain, so the handler is attached
            // only once.
            System.AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        public static string GetConnectivityDir()
       {
            string codebase = typeof(ConnectivityService).Assembly.CodeBase;
            // CodeBase is a file URI; LocalPath turns it into a file-system path, so
            // Path.GetDirectoryName can work on it.
            Uri uri = new Uri(codebase);
            codebase =uri.LocalPath;
            string baseDir = Path.GetDirectoryName(codebase);
            string connectivityDir = Path.Combine(baseDir, "Connectivity");
            return connectivityDir;
        }

        public static Assembly[] GetConnectorAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        /// <summary>
        /// Find all available IConnector implementations and add them to the colletion.
        /// </summary>
        /// <param name="connectors">collection to fill with connector instances</param>
        public static void FindConnectors(ConnectorCollection connectors)
        {
            try
            {
                Assembly assembly = typeof(WarehouseModelReference).Assembly;
                foreach (Type t in assembly.GetTypes())
                {
                    if (typeof(IConnector).IsAssignableFrom(t))
                    {
                        // Any failure here is swallowed and the type is skipped. This includes the
                        // IConnector interface itself and abstract types that Activator cannot
                        // create, and a missing Id setter.
                        try
                        {
                            IConnector candidate = Activator.CreateInstance(t) as IConnector;
                            // A connector without an Id is given its type's short name through
                            // reflection. For example, a type named SerialConnector gets the Id
                            // "SerialConnector".
                            if (candidate.Id == null)
                            {
                                PropertyInfo pi = candidate.GetType().GetProperty("Id");
                                pi.SetValue(candidate, candidate.GetType().Name, null);
                            }
                            connectors.Add(candidate);
                        }
                        catch 
                        {
                            continue;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        //Wrapper for loading of Connectivity libraries
        private static Assembly CurrentDomain_AssemblyResolve(Object sender, ResolveEventArgs args)
        {
            string dllsDirectory = GetConnectivityDir();
            // Returning null tells the runtime this handler could not supply the assembly, so the
            // original load error stands.
            if (!Directory.Exists(dllsDirectory))
                return null;
            string[] connectorFiles = Directory.GetFiles(dllsDirectory, "*.dll");
            foreach (var f in connectorFiles)
            {
                try
                {
                    // Each DLL is loaded in turn until one matches, so files scanned before the
                    // match stay loaded. Files that fail to load are ignored.
                    var asm = Assembly.LoadFile(f);
                    // The display name is compared exactly: name, version, culture and public key
                    // token must all agree.
                    if (asm.FullName == args.Name)
                        return asm; 
                }
                catch {}
            }
            return null;
        }
    }
}
