/*
 * Firewall rules for this application's servers are named by joining a base name with a postfix.
 * They are then checked or allowed through FirewallManager, with its Group set to GROUP for those
 * calls. Main-server rules use the fixed GROUP as base name. Data and print rules use the caller's
 * instance name and are skipped when the name or port is empty. Checks log failures and rethrow
 * them, while the allow and remove paths log or swallow failures instead of rethrowing.
 */
using System;

namespace Alnotor.Common
{
    public static class FirewallHelper
    {
        /// <summary>
        /// Для данного приложения
        /// </summary>
        public const string GROUP = "ZalvaVik";
        /// <summary>
        /// Postfixes are appended to the base name: GROUP + MAIN_POSTFIX gives "ZalvaVik_Main", and
        /// instance "Sales" with DATA_POSTFIX gives "Sales_Data".
        /// </summary>
        public const string MAIN_POSTFIX = "_Main";
        public const string MAIN_POSTFIX_HTTPS = "_Main_HTTPS";
        public const string DATA_POSTFIX = "_Data";
        public const string PRINT_POSTFIX = "_Print";

        /// <summary>
        /// Проверяет, что новый Web-сервер разрешен.
        /// </summary>
        public static FirewallManager.FirewallCheckResult CheckForMainServer(string port)
        {
            // The port is not validated here, so an empty port reaches CheckFirewallRule as it is.
            return CheckFirewallRule(GROUP + MAIN_POSTFIX, port);
        }
        
        /// <summary>
        /// Разрешает новый Web-сервер.
        /// </summary>
        public static void AllowForMainServer(string port)
        {
            EditOrAddAllow(GROUP + MAIN_POSTFIX, port);
        }

        /// <summary>
        /// Uses its own rule name, "ZalvaVik_Main_HTTPS", so the HTTPS port is allowed separately
        /// from the plain main-server rule.
        /// </summary>
        public static void AllowForMainServerHTTPS(string port)
        {
            EditOrAddAllow(GROUP + MAIN_POSTFIX_HTTPS, port);
        }

        public static FirewallManager.FirewallCheckResult CheckForMainServerHTTPS(string port)
        {
            return CheckFirewallRule(GROUP + MAIN_POSTFIX_HTTPS, port);
        }

        /// <summary>
        /// Проверяет, что этот Данные-сервер разрешен.
        /// </summary>
        public static FirewallManager.FirewallCheckResult CheckForDataServer(string nameInstance, string port)
        {
            // With an empty name or port the firewall is not queried, and No is returned, the same
            // result as a missing rule.
            if (CheckNameAndPort(nameInstance, port))
            {
                string name = nameInstance + DATA_POSTFIX;
                return CheckFirewallRule(name, port);
            }

            return FirewallManager.FirewallCheckResult.No;
        }

        public static FirewallManager.FirewallCheckResult CheckForPrintServer(string nameInstance, string port)
        {
            if (CheckNameAndPort(nameInstance, port))
            {
                string name = nameInstance + PRINT_POSTFIX;
                return CheckFirewallRule(name, port);
            }

            return FirewallManager.FirewallCheckResult.No;
        }

        /// <summary>
        /// Разрешает новый Данные-сервер.
        /// </summary>
        public static void AllowForDataServer(string nameInstance, string port)
        {
            // Any exception from validation or from EditOrAddAllow is swallowed here, so a failed
            // allow shows up only in the log.
            try
            {
                if (CheckNameAndPort(nameInstance, port))
                {
                    EditOrAddAllow(nameInstance + DATA_POSTFIX, port);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void AllowForPrintServer(string nameInstance, string port)
        {
            try
            {
                if (CheckNameAndPort(nameInstance, port))
                {
                    EditOrAddAllow(nameInstance + PRINT_POSTFIX, port);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Проверяет, что данный сервер разрешен.
        /// </summary>
        public static FirewallManager.FirewallCheckResult CheckFirewallRule(string name, string port)
        {
            try
            {
                // A fresh manager is created on each call with Group set to GROUP, so no manager
                // state carries over between checks.
                return new FirewallManager { Group = GROUP }.CheckRule(name, port);
            }
            catch (UnauthorizedAccessException)
            {
                // Both kinds of failure are logged and then rethrown, so callers of the CheckFor
                // methods get the exception instead of a result.
                Log.Write(MultiLang.TR.Translate("AYRnBw-118","Warning! Insufficient rights to change firewall rules – configure it manually!"));
                throw;
            }
            catch (Exception ex)
            {
                Log.Write(MultiLang.TR.Translate("AYRnEA-119","Error creating or editing a firewall rule."), ex);
                throw;
            }
        }

        /// <summary>
        /// Разрешает данный сервер.
        /// </summary>
        public static void EditOrAddAllow(string name, string port)
        {
            try
            {
                // Logged at Debug level before the change is attempted, so this message appears
                // even when the change then fails.
                Log.Write(string.Format(MultiLang.TR.Translate("AYRnFQ-120","Adding rule {0}"), name), Log.LogType.Debug);
                new FirewallManager { Group = GROUP }.EditOrAddAllowPort(name, port);
            }
            catch (UnauthorizedAccessException)
            {
                // Missing rights only produce a warning, and the method returns normally.
                Log.Write(MultiLang.TR.Translate("AYRnBw-118","Warning! Insufficient rights to change firewall rules – configure it manually!"));

            }
            catch (Exception ex)
            {
                // Other failures are logged with the rule name appended and are not rethrown
                // either.
                Log.Write(MultiLang.TR.Translate("AYRnEA-119","Error creating or editing a firewall rule.")+ " " + name, ex);
            }
        }

        /// <summary>
        /// Удаляет запись из брэндмауера для Данные-сервера, которого больше нет.
        /// </summary>
        public static void RemoveForDataServer(string name)
        {
            try
            {
                // An empty name logs a message and removes nothing, because the postfix is
                // appended only after this check.
                if (CheckName(name))
                {
                    RemoveRule(name + DATA_POSTFIX);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Удаляет запись из брэндмауера для Принт-сервера, которого больше нет.
        /// </summary>
        public static void RemoveForPrintServer(string name)
        {
            try
            {
                if (CheckName(name))
                {
                    RemoveRule(name + PRINT_POSTFIX);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void RemoveRule(string name)
        {
            try
            {
                // Deletion errors are logged with the rule name and not rethrown, so callers are
                // not told when a removal fails.
                FirewallManager mgr = new FirewallManager();
                mgr.RemoveRule(name);
            }
            catch (Exception ex)
            {
                Log.Write(MultiLang.TR.Translate("AYRnIw-121","Error deleting firewall rule.")+ " " + name, ex);
            }
        }

        private static bool CheckName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                Log.Write(MultiLang.TR.Translate("AYRnKA-122","Name cannot be empty."));
                return false;
            }

            return true;
        }

        private static bool CheckNameAndPort(string nameInstance, string port)
        {
            // Null and empty are treated alike, and the logged message shows both values so the
            // failing one can be seen.
            if (string.IsNullOrEmpty(nameInstance) || string.IsNullOrEmpty(port))
            {
                Log.Write(string.Format(MultiLang.TR.Translate("AYRnKg-123","Name or port cannot be empty. Name: {0}. Port: {1}"), nameInstance, port));
                return false;
            }

            return true;
        }
    }
}
