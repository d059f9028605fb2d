/*
 * Builds one class loader, the first time the class is used, over two system framework jars.
 * Optimized output goes to the app's private "dex" directory, and the app's class loader is the
 * parent. LoadClass resolves names through it.
 */
extern alias android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Alnotor.Warehouse.Compact;
using Dalvik.SystemInterop;
using Java.IO;
using Java.Lang;

namespace Alnotor.IntegrationsLib
{
    using Common = android::Alnotor.Common;

    internal static class ScannerLoader
    {
        /// <summary>
        /// DexClassLoader takes a colon-separated list of jar paths.
        /// </summary>
        const string _strJars = "/system/framework/com.motorolasolutions.adc.usbscanner.jar" 
                            + ":/system/framework/com.motorolasolutions.scanner.jar";

        static DexClassLoader _classLoader = null;
        public static DexClassLoader Loader => _classLoader;

        static ScannerLoader()
        {
            File dexfile = Common.Context.GetDir("dex", FileCreationMode.Private);

            _classLoader = new DexClassLoader(_strJars, dexfile.AbsolutePath, null, Common.Context.ClassLoader);

            if (_classLoader == null)
            {
                Log.Write("ScannerLoader failed");
            }
        }

        public static Class LoadClass(string strClassName)
        {
            return _classLoader.LoadClass(strClassName);
        }
    }
}
