/*
 * Looks up application instances through AppsManager and turns them into AppInstanceInfo objects.
 * It can list the instances not marked for removal from the list, find a single instance by id, or
 * read an info's data server URL.
 */
using Alnotor.Collections;
using System;

namespace Alnotor.Infrastructure
{
    public class AppInstanceInfoWinHelper
    {
        /// <summary>
        /// Поиск приложений со списком ранних подключений
        /// </summary>
        public static AppInstanceInfoList SearchEarlyConnectedApps()
        {
            AppInstanceInfoList r = new AppInstanceInfoList();

            foreach (AppInstance item in new AppsManager().GetAppInstances(true))
            {
                // Each instance has its own try, so a failure is logged and only that instance is
                // skipped.
                try
                {
                    object removeFromList = item.CacheSettings.LocalGetValue("WinClient.RemoveFromList");
                    // A WinClient.RemoveFromList value of true hides the instance, and an absent
                    // value keeps it. A non-bool value makes the cast throw, which the catch logs.
                    if (removeFromList != null && (bool)removeFromList)
                        continue;


                    r.Add(item.CreateAppInstanceInfo(false, false));
                }
                catch (Exception exc)
                {
                    Log.Write(String.Format(LR.Get("Couldn't get information about the '{0}' database (1))"), item.Name, item.Id), exc);
                }
            } // foreach
            return r;
        }


        /// <summary>
        /// Выбор AppInstanceInfo по идишнику приложения
        /// </summary>
        public static AppInstanceInfo SearchApplicationInfoById(String currentAppId)
        {
            // A null or empty id returns null without querying AppsManager.
            if (String.IsNullOrEmpty(currentAppId))
                return null;

            AppInstance instance = new AppsManager().FindById(currentAppId);
            if (instance == null) // Если не найдено - то сюда и попадаем
                return null;

            return instance.CreateAppInstanceInfo(true, false);
        }

        internal static string GetLocalDataServerUrl(AppInstanceInfo info)
        {
            return info.SafeDataServerUrl;
        }
    }
}
