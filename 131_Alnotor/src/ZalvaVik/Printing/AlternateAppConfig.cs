using System;
using System.Configuration;
using System.Reflection;

namespace Alnotor.ZalvaVik.Printing
{
    /// <summary>
    /// Makes ConfigurationManager read another configuration file (written from its caller
    /// PrintingService.InitializeService, which points it at the database's print service Web.config): the
    /// application domain's configuration file is set to it and the manager's cached configuration is dropped, so
    /// the next read loads the new file.
    /// </summary>
    public static class AlternateAppConfig
    {
        public static void InitializeConfig(string configFile)
        {
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", configFile);
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            FieldInfo initState = typeof(ConfigurationManager).GetField("s_initState", flags);
            if (initState != null)
                initState.SetValue(null, 0);
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("s_configSystem", flags)
                ?? typeof(ConfigurationManager).GetField("configSystem", flags);
            if (configSystem != null && initState != null)
                configSystem.SetValue(null, null);
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
