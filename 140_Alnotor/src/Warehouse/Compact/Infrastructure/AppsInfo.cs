/*
 * Maps a free-text application name to a short product tag, a versioned product tag, or an Android
 * package name. It matches the name case-insensitively as a substring against English and Russian
 * display names. Each lookup walks a list of AppInfo entries in declaration order and returns the
 * value of the first entry with any possible name inside the given name, or null when none
 * matches. Package lookup first picks a version-specific provider by asking each provider in turn
 * whether it handles the version's major number, then hands the name match to it. All tables are
 * static and built once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Warehouse.Compact.Infrastructure
{
    public static class AppsInfo
    {
        private const string RETAIL_TAG = "Retail";
        private const string RTL15_TAG = "RTL15";
        private const string WH_TAG = "WH";
        private const string WH15_TAG = "WH15";
        private const string EXPRESS_TAG = "Express";
        private const string EXP_TAG = "EXPR";
        private const string CYRONIA_TAG = "Cyronia";
        private const string KRV_TAG = "KRV";
        private const string EGAIS3_TAG = "Egais3";
        private const string PRICECHECK_TAG = "PriceCheck";

        private static readonly string WAREHOUSE_EN = "Warehouse";
        /// <summary>
        /// The English names reuse the tag text, so for these products the tag itself is one of the
        /// matched names.
        /// </summary>
        private static readonly string RETAIL_EN = RETAIL_TAG;
        private static readonly string EXPRESS_EN = EXPRESS_TAG;
        private static readonly string CYRONIA_EN = CYRONIA_TAG;

        /// <summary>
        /// Russian display names; each product is matched by either its English or its Russian
        /// name.
        /// </summary>
        private static readonly string WAREHOUSE_RU = "Склад";
        private static readonly string RETAIL_RU = "Магазин";
        private static readonly string EXPRESS_RU = "Курьер";
        private static readonly string CYRONIA_RU = "Кировка";

        /// <summary>
        /// Providers are asked in this order; since the first takes major versions up to 3 and the
        /// second 4 and above, a non-null version is accepted by exactly one of them.
        /// </summary>
        private static readonly IList<IAppsInfoDataProvider> _appsInfoDataProviders = new List<IAppsInfoDataProvider>
        {
            new AppsInfo3VersionProvider(),
            new AppsInfo4VersionProvider()
        };

        /// <summary>
        /// Order matters: a name containing several product names, such as "Retail Express", yields
        /// the first listed match, here "Retail".
        /// </summary>
        private static readonly List<AppInfo> _appInfos = new List<AppInfo>
        {
            new AppInfo(WH_TAG, possibleName: new[]{WAREHOUSE_EN, WAREHOUSE_RU}),
            new AppInfo(RETAIL_TAG, possibleName: new[]{RETAIL_EN, RETAIL_RU}),
            new AppInfo(EXPRESS_TAG, possibleName: new[]{EXPRESS_EN, EXPRESS_RU}),
            new AppInfo(CYRONIA_TAG, possibleName: new[]{CYRONIA_EN, CYRONIA_RU})
        };

        /// <summary>
        /// Same names as _appInfos but with the versioned tags, so one name resolves in parallel,
        /// for example to "WH" here and "WH15" there.
        /// </summary>
        private static readonly List<AppInfo> _shortAppInfos = new List<AppInfo>
        {
            new AppInfo(WH15_TAG, possibleName: new[]{WAREHOUSE_EN, WAREHOUSE_RU}),
            new AppInfo(RTL15_TAG, possibleName: new[]{RETAIL_EN, RETAIL_RU}),
            new AppInfo(EXP_TAG, possibleName: new[]{EXPRESS_EN, EXPRESS_RU}),
            new AppInfo(KRV_TAG, possibleName: new[]{CYRONIA_EN, CYRONIA_RU})
        };


        /// <summary>
        /// Returns null for a null or empty name or a null version; otherwise the provider chosen
        /// for the version's major number resolves the package name.
        /// </summary>
        public static string GetPackageNameByAppName(string appName, Version version)
        {
            if (string.IsNullOrEmpty(appName) || version == null)
                return null;

            return GetProvider(version).GetClientPackageNameByAppName(appName);
        }

        /// <summary>
        /// Example: "Мобильный Склад" contains "Склад", matching the first entry and returning
        /// "WH"; "warehouse app" matches too because the comparison ignores case.
        /// </summary>
        public static string GetProductNameBy(string appName)
        {
            if (string.IsNullOrEmpty(appName))
                return null;

            return _appInfos.Where(appInfo => appInfo.PossibleName.Any(name => appName.Contains(name, StringComparison.OrdinalIgnoreCase)))
                            .Select(appInfo => appInfo.Value)
                            .FirstOrDefault();
        }

        /// <summary>
        /// Same matching as GetProductNameBy but over the versioned tags, so "Retail client" yields
        /// "RTL15".
        /// </summary>
        public static string GetConcreteProductNameBy(string appName)
        {
            if (string.IsNullOrEmpty(appName))
                return null;

            return _shortAppInfos.Where(appInfo => appInfo.PossibleName.Any(name => appName.Contains(name, StringComparison.OrdinalIgnoreCase)))
                                 .Select(appInfo => appInfo.Value)
                                 .FirstOrDefault();
        }

        /// <summary>
        /// A provider whose CanProvide throws is logged at Info level and skipped, so the next
        /// provider still gets a chance; null comes back when none accepts.
        /// </summary>
        private static IAppsInfoDataProvider GetProvider(Version version)
        {
            if (version == null)
                return null;

            foreach (var provider in _appsInfoDataProviders)
            {
                try
                {
                    if (provider.CanProvide(version))
                        return provider;
                }
                catch (Exception e)
                {
                    Log.Write(e, Log.LogType.Info);
                }
            }
            return null;
        }

        /// <summary>
        /// Pairs a returned value, a tag or a package name, with the names that select it; the
        /// providers reuse the same shape for their package tables.
        /// </summary>
        private struct AppInfo
        {
            public AppInfo(string appTag, params string[] possibleName)
            {
                PossibleName = possibleName;
                Value = appTag;
            }

            public string[] PossibleName { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// Serves package names for major version 3 or lower; for example, version 3.7 with a name
        /// containing "Курьер" maps to the Express package.
        /// </summary>
        private class AppsInfo3VersionProvider : IAppsInfoDataProvider
        {
            public const string RETAIL_ANDROID_PACKAGE = "com.alnotor.android.ZalvaVik.v3.Retail";
            public const string FACTORY15_ANDROID_PACKAGE = "com.alnotor.android.ZalvaVik.v3.FC15";
            public const string EXPRESS_ANDROID_PACKAGE = "com.alnotor.android.ZalvaVik.v3.Express";
            public const string CYRONIA_ANDROID_PACKAGE = "com.alnotor.android.ZalvaVik.v3.krv";
            public const string PRICECHECK_ANDROID_PACKAGE = "com.alnotor.android.ZalvaVik.v3.PriceCheck";
            public const string WAREHOUSE_ANDROID_PACKAGE = "com.alnotor.android.ZalvaVik.v3.WH";

            private static readonly List<AppInfo> _appInfos = new List<AppInfo>
            {
                new AppInfo(WAREHOUSE_ANDROID_PACKAGE, possibleName: new[]{WAREHOUSE_EN, WAREHOUSE_RU}),
                new AppInfo(RETAIL_ANDROID_PACKAGE, possibleName: new[]{RETAIL_EN, RETAIL_RU}),
                new AppInfo(EXPRESS_ANDROID_PACKAGE, possibleName: new[]{EXPRESS_EN, EXPRESS_RU}),
                new AppInfo(CYRONIA_ANDROID_PACKAGE, possibleName: new[]{CYRONIA_EN, CYRONIA_RU})
            };

            /// <summary>
            /// Null for a null or empty name or when no listed name occurs in it; the first
            /// matching entry in table order wins.
            /// </summary>
            public string GetClientPackageNameByAppName(string appName)
            {
                if (string.IsNullOrEmpty(appName))
                    return null;

                return _appInfos.Where(appInfo => appInfo.PossibleName.Any(name => appName.Contains(name, StringComparison.OrdinalIgnoreCase)))
                                .Select(appInfo => appInfo.Value)
                                .FirstOrDefault();
            }

            /// <summary>
            /// Null is refused; any major of 3 or below, such as 3.x or 2.x, is accepted.
            /// </summary>
            public bool CanProvide(Version version)
            {
                if (version == null)
                    return false;

                // Version 3 или меньше
                if (version.Major <= 3)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Serves package names for major version 4 and above; for example, version 4.2 with
        /// "Кировка" gives the krv15 package.
        /// </summary>
        private class AppsInfo4VersionProvider : IAppsInfoDataProvider
        {
            public const string RETAIL_ANDROID_PACKAGE = "com.alnotor.rtl15";
            public const string EXPRESS_ANDROID_PACKAGE = "com.alnotor.expr15";
            public const string CYRONIA_ANDROID_PACKAGE = "com.alnotor.krv15";
            public const string WAREHOUSE_ANDROID_PACKAGE = "com.alnotor.wh15";

            private static readonly List<AppInfo> _appInfos = new List<AppInfo>
            {
                new AppInfo(WAREHOUSE_ANDROID_PACKAGE, possibleName: new[]{WAREHOUSE_EN, WAREHOUSE_RU}),
                new AppInfo(RETAIL_ANDROID_PACKAGE, possibleName: new[]{RETAIL_EN, RETAIL_RU}),
                new AppInfo(EXPRESS_ANDROID_PACKAGE, possibleName: new[]{EXPRESS_EN, EXPRESS_RU}),
                new AppInfo(CYRONIA_ANDROID_PACKAGE, possibleName: new[]{CYRONIA_EN, CYRONIA_RU})
            };

            /// <summary>
            /// Together with the version 3 provider this splits all major numbers with no gap or
            /// overlap.
            /// </summary>
            public bool CanProvide(Version version)
            {
                if (version == null)
                    return false;

                // Version 4 или больше
                if (version.Major >= 4)
                    return true;

                return false;
            }

            public string GetClientPackageNameByAppName(string appName)
            {
                if (string.IsNullOrEmpty(appName))
                    return null;

                return _appInfos.Where(appInfo => appInfo.PossibleName.Any(name => appName.Contains(name, StringComparison.OrdinalIgnoreCase)))
                                .Select(appInfo => appInfo.Value)
                                .FirstOrDefault();
            }
        }

        /// <summary>
        /// Contract for a version-specific package table: CanProvide selects the provider, then
        /// GetClientPackageNameByAppName resolves the name.
        /// </summary>
        private interface IAppsInfoDataProvider
        {
            bool CanProvide(Version version);
            string GetClientPackageNameByAppName(string appName);
        }
    }
}
