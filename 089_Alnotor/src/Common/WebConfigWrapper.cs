/*
 * Wraps a System.Configuration Configuration opened from the machine configuration, a mapped
 * machine file, the 64-bit machine file or an exe-style config file. It exposes the httpRuntime
 * and processModel sections and one appSettings flag. The factories open the file and pass the
 * result to the constructor; the properties then read or change that in-memory object, which
 * nothing here saves.
 */
using System;
using System.Runtime.InteropServices;
using System.Configuration;
using System.Web.Configuration;

namespace Alnotor.Common
{
    /// <summary>
    /// Обертка над файлом конфигурации.
    /// </summary>
    [ComVisible(false)]
    public class WebConfigWrapper
    {
        public const string SYSTEM_WEB_KEY = "system.web";
        public const string HTTP_RUNTIME_SUBKEY = "httpRuntime";
        public const string HTTP_RUNTIME_KEY = "system.web/httpRuntime";
        public const string PROCESS_MODEL_KEY = "system.web/processModel";
        public const string VERIFY_ASSEMBLY_RUNTIME = "verifyAssemblyAtRuntime";

        /// <summary>
        /// Shared by every property; the Config setter can replace it after construction.
        /// </summary>
        private Configuration _cfg;

        public Configuration Config
        {
            get
            {
                return _cfg;
            }
            set
            {
                _cfg = value;
            }
        }

        public HttpRuntimeSection HttpRuntime
        {
            get
            {
                Object section = _cfg.GetSection(HTTP_RUNTIME_KEY);
                // The as cast gives null when the section is missing or of another type.
                return section as HttpRuntimeSection;
            }
        }

        public ProcessModelSection ProcessModel
        {
            get
            {
                Object section = _cfg.GetSection(PROCESS_MODEL_KEY);
                return section as ProcessModelSection;
            }
        }

        public bool VerifyAssemblyAtRuntime
        {
            get
            {
                const bool DEFAULT = true;
                try
                {
                    // A missing key gives the default true, and a value bool.Parse rejects, such
                    // as "yes", also gives true through the catch.
                    if (Array.IndexOf(_cfg.AppSettings.Settings.AllKeys, VERIFY_ASSEMBLY_RUNTIME) < 0)
                        return DEFAULT;
                    return bool.Parse(_cfg.AppSettings.Settings[VERIFY_ASSEMBLY_RUNTIME].Value);
                }
                catch (Exception)
                {
                    // something went wrong, return default
                    return DEFAULT;
                }
            }
            set
            {
                try
                {
                    // The value is stored as "True" or "False", the form that bool.ToString writes
                    // and bool.Parse reads back.
                    if (Array.IndexOf(_cfg.AppSettings.Settings.AllKeys, VERIFY_ASSEMBLY_RUNTIME) < 0)
                    {
                        _cfg.AppSettings.Settings.Add(VERIFY_ASSEMBLY_RUNTIME, value.ToString());
                    }
                    else
                    {
                        _cfg.AppSettings.Settings[VERIFY_ASSEMBLY_RUNTIME].Value = value.ToString();
                    }
                }
                catch (Exception)
                {
                    // something went wrong, ignore
                }
            }
        }

        public static WebConfigWrapper CreateMachineConfigWrapper()
        {
            // Unlike CreateWebConfigWrapper, these factories let failures to open the file
            // propagate.
            return new WebConfigWrapper(ConfigurationManager.OpenMachineConfiguration());
        }

        public static WebConfigWrapper CreateMachineConfigurationWrapper(string configFileName)
        {
            return new WebConfigWrapper(
                ConfigurationManager.OpenMappedMachineConfiguration(new ConfigurationFileMap(configFileName)));
        }

        public static WebConfigWrapper CreateMachinex64ConfigurationWrapper()
        {
            return new WebConfigWrapper(
                ConfigurationManager.OpenMappedMachineConfiguration(new ConfigurationFileMap(
                    GetMachineConfigx64FileName())));
        }

        public static string GetMachineConfigx64FileName()
        {
            string machinex64ConfigFile = RuntimeEnvironment.SystemConfigurationFile;
            // When Is64Bit.Process is true, the runtime path already names the file this method
            // returns.
            if (Is64Bit.Process) //для x64 файл правильный
                return machinex64ConfigFile;

            // Otherwise every "\Framework\" segment becomes "\Framework64\", and a path without
            // that segment comes back unchanged.
            machinex64ConfigFile = machinex64ConfigFile.Replace(@"\Framework\",
                                                                @"\Framework64\");
            return machinex64ConfigFile;
        }

        public static WebConfigWrapper CreateWebConfigWrapper(string fileName)
        {
            try
            {
                // ConfigurationUserLevel.None opens only the given file without per-user layers,
                // and any failure gives null instead of an exception.
                return new WebConfigWrapper(
                 ConfigurationManager.OpenMappedExeConfiguration(
                    new ExeConfigurationFileMap { ExeConfigFilename = fileName },
                     ConfigurationUserLevel.None
                    )
                );
            }
            catch (Exception)
            {
                return null;
            }
        }

        public WebConfigWrapper(Configuration cfg)
        {
            _cfg = cfg;
        }
    }
}
