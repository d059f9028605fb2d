// Stand-in for the 1C:Enterprise 8.3 external connection COM object (ProgID V83.COMConnector), which these machines
// lack: Connect(connectionString) opens an infobase and gives its connection object, whose methods the connector
// calls late-bound. Only Connect, what 104's COM connector calls. The infobases are the ones it was given
// (AddInfoBase: a location, File="..." or Srvr="...";Ref="...", and the object that plays that infobase's
// configuration, its export functions) with their users (AddUser: name and password); an unknown infobase, and a user
// it does not have or a wrong password (Usr, Pwd), fail as 1C does, with a COMException.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace V83
{
    [ProgId("V83.COMConnector")]
    public class COMConnector
    {
        private static readonly Dictionary<string, Func<object>> infoBases = new Dictionary<string, Func<object>>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, Dictionary<string, string>> users = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Makes an infobase at a location: a file infobase's folder, or "server/ref".</summary>
        public static void AddInfoBase(string location, Func<object> configuration)
        {
            lock (infoBases)
            {
                infoBases[location] = configuration;
                users[location] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>Makes a user of the infobase at a location, with its password (empty: none).</summary>
        public static void AddUser(string location, string name, string password)
        {
            lock (infoBases) users[location][name] = password ?? "";
        }

        public object Connect(string connectionString)
        {
            Func<string, string> part = name =>
            {
                Match m = Regex.Match(connectionString, name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
                return m.Success ? m.Groups[1].Value : null;
            };
            string location = part("File") ?? part("Srvr") + "/" + part("Ref");
            Func<object> configuration;
            string password;
            lock (infoBases)
            {
                if (!infoBases.TryGetValue(location, out configuration))
                    throw new COMException("Информационная база не обнаружена: " + location);
                if (string.IsNullOrEmpty(part("Usr")) || !users[location].TryGetValue(part("Usr"), out password) || password != (part("Pwd") ?? ""))
                    throw new COMException("Идентификация пользователя не выполнена");
            }
            return configuration();
        }
    }
}
