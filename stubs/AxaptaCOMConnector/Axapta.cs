// Stand-in for the Axapta COM Business Connector's interop (AxaptaCOMConnector: the Axapta2 interface and its class,
// CLSID 80F444A3-46FF-11D2-8459-0008C7A0D1EA), which these machines lack. Only what 062's AxaptaConnector calls:
// Logon2, Logoff, CallStaticClassMethod. Its users are the ones it was given (AddUser: name and password); a logon of
// any other, or with another password, fails. The Axapta classes whose static methods it answers are the ones it was
// given (AddClass: a .NET type standing for the X++ class); a call before logon or to a class it does not have fails
// as the Business Connector does, with a COMException.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace AxaptaCOMConnector
{
    public interface Axapta2
    {
        void Logon2(object user, object password, object company, object language, object serverManager, object objectServer,
            object configuration, object useWindowsAuthentication, object parm1, object parm2);
        void Logoff();
        object CallStaticClassMethod(string className, string methodName, params object[] parameters);
    }

    [Guid("80F444A3-46FF-11D2-8459-0008C7A0D1EA"), ClassInterface(ClassInterfaceType.None)]
    public class Axapta : Axapta2
    {
        private static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, string> users = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Makes a user that can log on with this password.</summary>
        public static void AddUser(string name, string password)
        {
            lock (users) users[name] = password;
        }

        /// <summary>Makes a class's public static methods answer as the Axapta class of that name.</summary>
        public static void AddClass(string className, Type type)
        {
            lock (classes) classes[className] = type;
        }

        /// <summary>The user of the open session, null when logged off.</summary>
        public string User { get; private set; }
        public string Company { get; private set; }

        public void Logon2(object user, object password, object company, object language, object serverManager, object objectServer,
            object configuration, object useWindowsAuthentication, object parm1, object parm2)
        {
            string known;
            lock (users)
                if (string.IsNullOrEmpty(user as string) || !users.TryGetValue((string)user, out known) || known != (password as string ?? ""))
                    throw new COMException("Logon failed: the user name or password is not valid.");
            User = (string)user;
            Company = company as string;
        }

        public void Logoff()
        {
            User = null;
        }

        public object CallStaticClassMethod(string className, string methodName, params object[] parameters)
        {
            if (User == null)
                throw new COMException("Not logged on.");
            Type type;
            lock (classes)
                if (!classes.TryGetValue(className, out type))
                    throw new COMException("Class " + className + " does not exist.");
            MethodInfo method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (method == null)
                throw new COMException("Method " + className + "::" + methodName + " does not exist.");
            return method.Invoke(null, parameters);
        }
    }
}
