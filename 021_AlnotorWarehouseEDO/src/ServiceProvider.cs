/*
 * Describes pluggable service entries, each with a name, id and description plus the Android
 * package, APK and service class that host it, and supplies built-in lists of them. The base class
 * returns an empty list. The crypto and EDO subclasses hide GetPredefined with their own static
 * method, each returning three fixed entries. The last entry in each is an emulator whose package,
 * APK and class fields are empty strings. Because the methods are static and hidden rather than
 * overridden, the list returned depends on the class named in the call, not on any instance.
 */
using System.Collections.Generic;

namespace Alnotor.Warehouse.EDO
{
    #region ServiceProvider
    public class ServiceProvider
    {
        public ServiceProvider() { }
        public string Name { get; set; }
        public string Id { get; set; }
        public string Description { get; set; }

        public string PluginPackage { get; set; }
        public string ApkName { get; set; }
        public string ServiceClassName { get; set; }
        /// <summary>
        /// Поставщики по умолчанию
        /// </summary>
        public static List<ServiceProvider> GetPredefined()
        {
            // Returns a new empty list on each call.
            var ret = new List<ServiceProvider>();

            return ret;
        }
    }
    #endregion

    #region CryptoServiceProvider
    public class CryptoServiceProvider : ServiceProvider
    {
        public CryptoServiceProvider() { }

        /// <summary>
        /// Определяем список умолчательных сервис провайдеров для криптографии
        /// </summary>
        public static List<ServiceProvider> GetPredefined()
        {
            // Builds fresh instances on each call, so a caller may change an entry without
            // affecting later calls. The first two entries share package, APK and service class
            // and differ only in name, id and description. The emulator entry has empty strings
            // there instead.
            var ret = new List<ServiceProvider>
            {
                new CryptoServiceProvider() { Name = "Rutoken", Id = "crypto.rutoken", Description = "Key Rutoken EDS",
                                            PluginPackage = "com.alnotor.android.ZalvaVik.v3.EDO", ApkName = "com.alnotor.android.ZalvaVik.v3.EDO.apk", ServiceClassName = "ZalvaVik.EDOTaxcom.TaxcomService" },
                new CryptoServiceProvider() { Name = "Cryptopro-Rutoken", Id = "crypto.cryptopro", Description = "Rutoken lite key with CryptoPro",
                                            PluginPackage = "com.alnotor.android.ZalvaVik.v3.EDO", ApkName = "com.alnotor.android.ZalvaVik.v3.EDO.apk", ServiceClassName = "ZalvaVik.EDOTaxcom.TaxcomService" },
                new CryptoServiceProvider() { Name = "Cryptography Emulator", Id = "crypto.emulator", Description = "Cryptography Provider Emulator",
                                            PluginPackage = "", ApkName ="", ServiceClassName = ""   },
            };
            return ret;
        }
    }
    #endregion

    #region EDOServiceProvider
    public class EDOServiceProvider : ServiceProvider
    {
        public EDOServiceProvider() { }

        public static List<ServiceProvider> GetPredefined()
        {
            // As with the crypto list, the first two entries point to the same package and service
            // class and are told apart by Id. The last entry is the emulator with empty package,
            // APK and class fields.
            var ret = new List<ServiceProvider>()
            {
                new EDOServiceProvider() { Name = "Taxcom", Id = "edo.taxcom", Description = "EDO provider Taxcom",
                                            PluginPackage = "com.alnotor.android.ZalvaVik.v3.EDO", ApkName = "com.alnotor.android.ZalvaVik.v3.EDO.apk", ServiceClassName = "ZalvaVik.EDOTaxcom.TaxcomService" },
                new EDOServiceProvider() { Name = "MDLP", Id = "edo.mdlp", Description = "Provider of EDO MDLP",
                                            PluginPackage = "com.alnotor.android.ZalvaVik.v3.EDO", ApkName = "com.alnotor.android.ZalvaVik.v3.EDO.apk", ServiceClassName = "ZalvaVik.EDOTaxcom.TaxcomService" },
                new EDOServiceProvider() { Name = "EDO Emulator", Id = "edo.emulator", Description = "The emulator of the EDO provider for test purposes",
                                            PluginPackage = "", ApkName = "", ServiceClassName = "" },
            };
            return ret;
        }
    }
    #endregion
}
