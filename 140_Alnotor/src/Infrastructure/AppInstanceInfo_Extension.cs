/*
 * Extension methods on AppInstanceInfo. They read client folder paths from its AppInstance, build
 * a data server description, and tell whether the mode exchanges data through folders.
 */
using System;
using Alnotor.Collections;

namespace Alnotor.Infrastructure
{
    /// <summary>
    /// Экстеншен для получения путей для AppInstanceInfo.
    /// </summary>
    public static class AppInstanceInfo_Extension
    {
        public static string GetDocumentsPath(this AppInstanceInfo i)
        {
            AppInstance appInstance = i.AppInstance;
            // Both path getters throw when AppInstance is not set, rather than returning null.
            if (appInstance == null)
                throw new Exception(LR.Get("AppInstance for getting paths is not filled in."));

            return appInstance.Folders.WinClientDocumentsDir;
        }

        public static string GetConfigurationPath(this AppInstanceInfo i)
        {
            AppInstance appInstance = i.AppInstance;
            if (appInstance == null)
                throw new Exception(LR.Get("AppInstance for getting paths is not filled in."));

            return appInstance.Folders.WinClientConfigurationDir;
        }

        public static string GetLocalDataServerDescription(this AppInstanceInfo i)
        {
            // Returns an empty string when settings or the address are missing. Otherwise it is
            // address/Id, e.g. "srv:10501/abc".
            if (i.AppSettings == null || String.IsNullOrEmpty(i.AppSettings.MSServerAddress))
                return "";
            return String.Format("{0}/{1}", i.AppSettings.MSServerAddress, i.Id);
        }

        public static bool FolderBasedExchange(this AppInstanceInfo i)
        {
            // Every mode except Server counts as folder-based exchange.
            return !(i.AppMode == AppInstanceMode.Server);
        }

    }
}
