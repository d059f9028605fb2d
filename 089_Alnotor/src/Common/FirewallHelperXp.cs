/*
 * On Windows XP, TCP ports are opened by name through the COM firewall manager that the
 * constructor creates from its ProgID, held in the shared mgr field. AddOrEditAllowPort works
 * through the current, standard and domain profiles in turn. In each it creates a globally open
 * port entry when the name is missing, or corrects the port number when it differs. CheckRule
 * looks only at the current profile and reports whether the named entry is absent, present with
 * another port, or present with the requested one. mgr stays null unless the machine is XP and
 * both ProgIDs resolve.
 */
using System;
using NetFwTypeLib;

namespace Alnotor.Common
{
    /// <summary>
    /// Вспомогательный класс для работы с firewall на Win XP.
    /// </summary>
    public class FirewallHelperXp
    {
        #region Поля и константы

        /// <summary>
        /// Set only by the constructor and used by every lookup and change.
        /// </summary>
        private NetFwTypeLib.INetFwMgr mgr;

        #endregion

        #region Методы

        /// <summary>
        /// Поиск открытого порта по имени в указанном профиле.
        /// </summary>
        private NetFwTypeLib.INetFwOpenPort GetPort(
            string name,
            NetFwTypeLib.NET_FW_PROFILE_TYPE_ profileType)
        {
            // Объект INetFwOpenPorts не может обращаться к коллекциям по индексу, т.ч. используем foreach.
            foreach (NetFwTypeLib.INetFwOpenPort port in
                mgr.LocalPolicy.GetProfileByType(profileType).GloballyOpenPorts)
            {
                // Names are compared exactly, the first match is returned, and null means the
                // profile has no entry with that name.
                if (port.Name == name)
                    return port;
            }
            return null;
        }


        /// <summary>
        /// Создание нового порта.
        /// </summary>
        private INetFwOpenPort CreatePort(
            string name,
            string portNumber)
        {
            // The port object is only built here; it becomes part of a profile once the caller
            // adds it to GloballyOpenPorts.
            NetFwTypeLib.INetFwOpenPort port = (NetFwTypeLib.INetFwOpenPort)
                                               Activator.CreateInstance(Type.GetTypeFromCLSID(
                                                                            new Guid("{0CA545C6-37AD-4A6C-BF92-9F7610067EF5}")));
            // The number must parse as an Int32, so "8080" works, while "8080-8090" or "" throws
            // from Int32.Parse before the entry is set up.
            port.Port = Int32.Parse(portNumber);
            port.Name = name;
            port.Enabled = true;
            port.Protocol = NetFwTypeLib.NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
            return port;
        }

        #region Разрешение или запрещение порта

        /// <summary>
        /// Метод разрешает порт. Создает новый порт, если такого еще нет.
        /// </summary>
        public void AddOrEditAllowPort(
            string ruleName,
            string localPorts)
        {
            // Current
            INetFwOpenPort port = GetPort(ruleName, NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT);
            // A missing entry is created enabled and for TCP; an existing one keeps its Enabled
            // and Protocol values and can only get a new port number.
            if (port == null)
            {
                NetFwTypeLib.INetFwOpenPort newPort = CreatePort(ruleName, localPorts);
                mgr.LocalPolicy.GetProfileByType(NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT).GloballyOpenPorts.Add(
                    newPort);
            }
            else
            {
                int port_Int = Int32.Parse(localPorts);
                // Example: an entry holding 8080 with localPorts "8081" is changed to 8081, while
                // "8080" leaves it untouched.
                if (port.Port != port_Int)
                    port.Port = port_Int;
            }

            // Standard
            port = GetPort(ruleName, NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_STANDARD);
            // The same create-or-update step repeats for the standard profile, looking the name up
            // again in that profile's own collection.
            if (port == null)
            {
                NetFwTypeLib.INetFwOpenPort newPort = CreatePort(ruleName, localPorts);
                mgr.LocalPolicy.GetProfileByType(NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_STANDARD).GloballyOpenPorts.Add(
                    newPort);
            }
            else
            {
                int port_Int = Int32.Parse(localPorts);
                if (port.Port != port_Int)
                    port.Port = port_Int;
            }

            // Domain
            port = GetPort(ruleName, NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_DOMAIN);
            // The domain profile comes last, so a parse failure here leaves the changes already
            // made to the earlier profiles in place.
            if (port == null)
            {
                NetFwTypeLib.INetFwOpenPort newPort = CreatePort(ruleName, localPorts);
                mgr.LocalPolicy.GetProfileByType(NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_DOMAIN).GloballyOpenPorts.Add(
                    newPort);
            }
            else
            {
                int port_Int = Int32.Parse(localPorts);
                if (port.Port != port_Int)
                    port.Port = port_Int;
            }
        }
        #endregion
        #endregion

        #region Конструктор и классовые методы

        public FirewallHelperXp()
        {
            // On a system that is not XP, or when a ProgID is not registered, mgr stays null.
            if (IsXpFirewallExists())
            {
                // With throwOnError set to false, an unregistered ProgID gives null instead of an
                // exception.
                Type mgrType = Type.GetTypeFromProgID(MGR_NAME, false);
                mgr = null;

                if (mgrType != null)
                    mgr = (NetFwTypeLib.INetFwMgr)Activator.CreateInstance(mgrType);
            }
        }

        private bool IsFirewallInstalled
        {
            get
            {
                // True only when the manager, its LocalPolicy and its CurrentProfile are all
                // non-null.
                if (mgr != null && mgr.LocalPolicy != null && mgr.LocalPolicy.CurrentProfile != null)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// This function is not in use but still functional.
        /// </summary>
        private bool IsFirewallEnabled
        {
            get
            {
                if (IsFirewallInstalled && mgr.LocalPolicy.CurrentProfile.FirewallEnabled)
                    return true;
                else
                    return false;
            }
        }
        #endregion

        #region Методы класса. Проверка ОС

        /// <summary>
        /// Возвращает true, когда ОС – Виндоус ХР
        /// </summary>
        public static bool IsXp()
        {
            OperatingSystem ov = Environment.OSVersion;
            // Only Win32NT with version exactly 5.1 counts, so 5.2 or 6.0 returns false.
            if (ov.Platform == PlatformID.Win32NT &&
                ov.Version.Major == 5 && ov.Version.Minor == 1)
                return true;
            return false;
        }

        /// <summary>
        /// Проверяет, что машина под управлением XP и брэндмауэр доступен программно.
        /// </summary>
        public static bool IsXpFirewallExists()
        {
            // Besides the version check, both the manager and the open-port ProgIDs must be
            // registered; GetTypeFromProgID returns null for an unknown ProgID.
            return (IsXp() &&
                    ((Type.GetTypeFromProgID(MGR_NAME) != null)
                     && (Type.GetTypeFromProgID(OPEN_PORT_NAME) != null)));
        }
        private static string MGR_NAME = "HNetCfg.FwMgr";
        private static string OPEN_PORT_NAME = "HNetCfg.FWOpenPort";
        #endregion

        #region Проверка правил firewall

        /// <summary>
        /// Метод проверяет порт. Кроме того, проверяется, что порт, если существует, то он совпадает.
        /// </summary>
        public FirewallManager.FirewallCheckResult CheckRule(string name, string localPorts)
        {
            // Current
            INetFwOpenPort port = GetPort(name, NET_FW_PROFILE_TYPE_.NET_FW_PROFILE_CURRENT);

            if (port == null)
                return FirewallManager.FirewallCheckResult.No;

            // The port is parsed only after a matching entry is found, so an unparsable port with
            // no entry still gives No. Example: an entry at 8080 checked with "8081" gives Exist,
            // and checked with "8080" gives ExistAndRight.
            var port_Int = Int32.Parse(localPorts);
            if (port.Port != port_Int)
                return FirewallManager.FirewallCheckResult.Exist;

            return FirewallManager.FirewallCheckResult.ExistAndRight;
        }
        #endregion
    }
}
