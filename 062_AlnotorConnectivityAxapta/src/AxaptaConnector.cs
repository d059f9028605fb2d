/*
 * Connects to Axapta through a COM object, logs on with the settings held in the string
 * properties, and runs static class methods on it. Initialize creates the object and logs on,
 * InvokeMethod calls through it, and Deinitialize logs off and drops it. The _axapta field is the
 * only connection state, and Initialized reports whether it is set. CheckLicenseLimitations is
 * separate from these calls and accepts or rejects the connector from a license's list of external
 * systems.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using Alnotor.Connectivity;
using Alnotor.Licensing;

namespace Alnotor.Connectivity.Axapta
{
    /// <summary>
    /// Разъем для системы Axapta.
    /// </summary>
    public class AxaptaConnector : ConnectorTypical
    {
        private const string NAME_OF_AXAPTA = "axapta";
        /// <summary>
        /// Null whenever there is no logged-on session: before Initialize, after a failed
        /// Initialize, and after Deinitialize.
        /// </summary>
        AxaptaCOMConnector.Axapta2 _axapta;
        /// <summary>
        /// These settings are read only inside Initialize, so a change takes effect at the next
        /// Initialize.
        /// </summary>
        string _userName;
        string _password;
        string _serverManager;
        string _objectServer;
        string _configurationName;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public AxaptaConnector()
        {
        }
        
        public override void CheckLicenseLimitations(List<LicenseExternalSystem> supportedSystems)
        {
            bool remoteCallsDisabled = false;
            // The type is compared after ToLower, so "Axapta" and "AXAPTA" both match. Example:
            // two matching entries, the first with remote calls disabled and the second enabled,
            // end with a return at the second.
            foreach (var item in supportedSystems)
            {
                if (item.Type.ToLower() == NAME_OF_AXAPTA)
                {
                    if (item.RemoteCallsEnabled)
                    {
                        return;
                    }
                    remoteCallsDisabled = true;
                }
            }

            // Reached only if no matching entry allowed remote calls. It gives one message when a
            // matching entry exists and another when none does.
            if (remoteCallsDisabled)
            {
                LicensingException licenseException = new LicensingException("Лицензия не поддерживает внешние вызовы в Axapta.");
                throw licenseException;
            }

            LicensingException exception = new LicensingException("Лицензия не поддерживает работу с Axapta.");
            throw exception;
        }

        /// <summary>
        /// Имя пользователя.
        /// </summary>
        [Description("Имя пользователя.")]
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
            }
        }

        /// <summary>
        /// Пароль.
        /// </summary>
        [Description("Пароль.")]
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        /// <summary>
        /// Server Manager.
        /// </summary>
        [Description("Server Manager.")]
        public string ServerManager
        {
            get
            {
                return _serverManager;
            }
            set
            {
                _serverManager = value;
            }
        }

        /// <summary>
        /// Object Server.
        /// </summary>
        [Description("Object Server.")]
        public string ObjectServer
        {
            get
            {
                return _objectServer;
            }
            set
            {
                _objectServer = value;
            }
        }

        /// <summary>
        /// Наименование конфигурации.
        /// </summary>
        [Description("Наименование конфигурации.")]
        public string ConfigurationName
        {
            get
            {
                return _configurationName;
            }
            set
            {
                _configurationName = value;
            }
        }

        public bool IsSupportDeviceInfoInArgs
        {
            get { return false; }
        }

        public override bool IsSelfTimeoutBehavior
        {
            get { return false; }
        }
        
        public override void Initialize()
        {
            base.Dispose();

            try
            {
                Type type = Alnotor.Runtime.InteropServices.DispatchHelper.GetTypeFromCLSID(new Guid("80F444A3-46FF-11D2-8459-0008C7A0D1EA"));
                _axapta = (AxaptaCOMConnector.Axapta2)Activator.CreateInstance(type);
                // Each null setting is passed as an empty string. The third argument is always
                // empty and the fourth is fixed at "ru".
                _axapta.Logon2(_userName ?? String.Empty, _password ?? String.Empty, String.Empty, "ru", _serverManager ?? String.Empty, _objectServer ?? String.Empty, _configurationName ?? String.Empty, false, null, null);
            }
            catch
            {
                // Clearing the field keeps Initialized false after a failed creation or logon. The
                // bare throw rethrows the original exception with its stack.
                _axapta = null;
                throw;
            }
        }

        /// <summary>
        /// "Class.Method": the static method of an Axapta class, called through the Business Connector with the
        /// arguments given.
        /// </summary>
        public override object InvokeMethod(string methodName, object[] args)
        {
            // The split is at the last dot, so "A.B.run" calls method "run" on class "A.B". With
            // no dot, LastIndexOf gives -1 and Substring throws ArgumentOutOfRangeException.
            // Initialize must have succeeded first, otherwise _axapta is null.
            int dot = methodName.LastIndexOf('.');
            return _axapta.CallStaticClassMethod(methodName.Substring(0, dot), methodName.Substring(dot + 1), args);
        }

        public object GetPropertyValue(string propertyName)
        {
            // Only method calls are supported, so property access throws in both directions.
            throw new NotSupportedException();
        }

        public void SetPropertyValue(string propertyName, object value)
        {
            throw new NotSupportedException();
        }

        public override bool Initialized
        {
            get { return _axapta != null; }
        }

        ~AxaptaConnector()
        {
            base.Dispose();
        }

        public override void Deinitialize()
        {
            // Logoff is sent only when a session exists, so calling Deinitialize twice is
            // harmless.
            if (_axapta != null)
            {
                _axapta.Logoff();
            }
            _axapta = null;

            // Forces a collection and waits for pending finalizers, so objects left unreferenced
            // after the field is cleared are finalized before this method returns.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
