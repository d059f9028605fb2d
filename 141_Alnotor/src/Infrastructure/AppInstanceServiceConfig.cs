/*
 * Holds a service's web config for an app instance, read from a folder path and optionally from a
 * global path, while subclasses supply how a service folder is recognised, how its config is built
 * and where impersonation credentials sit in the registry. Both configs are created lazily on
 * first access, and Save writes only the ones already created. Credentials are not kept in the
 * folder config itself: setters store user and password in the registry under the app id and put
 * the link names into the folder config, and getters resolve those links back. Nothing is written
 * to the config files until Save is called.
 */
using MultiLang;

namespace Alnotor.Infrastructure
{
    /// <summary>
    /// Конфиг веб-сервиса приложения
    /// </summary>
    public abstract class AppInstanceServiceConfig
    {
        /// <summary>
        /// Stays null until first read through FolderBaseConfig or GlobalBaseConfig; Save skips
        /// whichever is still null.
        /// </summary>
        ServiceWebConfigBase _folderConfig;
        ServiceWebConfigBase _globalConfig;

        string _folderConfigPath;
        string _globalConfigPath;

        protected string _appId;

        public AppInstanceServiceConfig(string appId, string folderConfigPath, string globalConfigPath)
        {
            _appId = appId;

            _folderConfigPath = folderConfigPath;
            _globalConfigPath = globalConfigPath;
        }

        public void Save()
        {
            if (_folderConfig != null)
                _folderConfig.Save();

            if (_globalConfig != null)
                _globalConfig.Save();
        }

        protected abstract ServiceWebConfigBase CreateConfig(string folder);

        protected abstract string GetRegistryImpersonateLinkName(string location);
        protected abstract string GetRegistryImpersonateLinkPassword(string location);
        protected abstract void SetRegistryImpersonate(ImpersonateServiceUser user, string location);

        protected abstract bool IsServiceFolder(string folder);

        public bool HasAnyConfig
        {
            get { return IsGlobalImpersonate || IsFolderImpersonate; }
        }

        protected ServiceWebConfigBase FolderBaseConfig
        {
            get
            {
                if (_folderConfig == null)
                {
                    _folderConfig = CreateConfig(_folderConfigPath);
                }
                return _folderConfig;
            }
        }

        ServiceWebConfigBase GlobalBaseConfig
        {
            get
            {
                // Unlike the folder config, the global one is built only for a non-empty path to
                // an existing directory, so this can return null and callers must check it.
                if ((_globalConfig == null) && (!string.IsNullOrEmpty(_globalConfigPath)) && System.IO.Directory.Exists(_globalConfigPath))
                {
                    _globalConfig = CreateConfig(_globalConfigPath);
                }
                return _globalConfig;
            }
        }

        public virtual string InpersonateCaption
        {
            get { return TR.Translate("AXsK1A-65", "In use"); }
        }

        /// <summary>
        /// True only when the folder path is not itself a service folder, but the global path is
        /// one and its config could be created.
        /// </summary>
        public bool IsGlobalImpersonate
        {
            get
            {
                return !IsServiceFolder(_folderConfigPath)
                    && !string.IsNullOrEmpty(_globalConfigPath)
                    && IsServiceFolder(_globalConfigPath)
                    && (GlobalBaseConfig != null);
            }
        }

        public bool IsFolderImpersonate
        {
            get { return (!string.IsNullOrEmpty(_folderConfigPath)) && IsServiceFolder(_folderConfigPath); }
        }

        public bool Impersonate
        {
            // Reading or writing this creates the folder config through FolderBaseConfig if it was
            // not loaded yet.
            get { return FolderBaseConfig.Impersonate; }
            set { FolderBaseConfig.Impersonate = value; }
        }

        public string ImpersonateUser
        {
            get
            {
                var link = FolderBaseConfig.ImpersonateUser;
                if (string.IsNullOrEmpty(link))
                    return "";
                try
                {
                    return ImpersonateServiceUser.GetCreditValue(link);
                }
                catch
                {
                    // This can happen if user is not current, since we cannot decrypt it
                    return "";
                }
            }

            set
            {
                // The current password is read through its getter, which resolves the existing
                // registry link, before the registry entry is rewritten, so changing the user
                // keeps the old password; the password setter does the same for the user.
                var user = new ImpersonateServiceUser(value, ImpersonatePassword);
                SetRegistryImpersonate(user, _appId);
                // The folder config receives the registry link name, not the user name itself.
                FolderBaseConfig.ImpersonateUser = GetRegistryImpersonateLinkName(_appId);
            }
        }

        public string ImpersonatePassword
        {
            get
            {
                var link = FolderBaseConfig.ImpersonatePassword;
                if (string.IsNullOrEmpty(link))
                    return "";
                try
                {
                    return ImpersonateServiceUser.GetCreditValue(link);
                }
                catch
                {
                    // This can happen if user is not current, since we cannot decrypt it
                    return "";
                }
            }

            set
            {
                var user = new ImpersonateServiceUser(ImpersonateUser, value);
                SetRegistryImpersonate(user, _appId);
                FolderBaseConfig.ImpersonatePassword = GetRegistryImpersonateLinkPassword(_appId);
            }
        }
    }
}
