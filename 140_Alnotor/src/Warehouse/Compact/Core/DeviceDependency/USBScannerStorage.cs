using System;
using System.Collections.Generic;
using System.Reflection;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency
{
    /// <summary>
    /// USBScannerStorage используется для получения всех доступных провайдеров USB сканера. Синглтон.
    /// 
    /// Провайдеры ищутся среди типов, реализующих IUSBBarcodeScannerSupportInfoProvider,
    /// в сборках, имя которых начинается с имени текущей сборки.
    /// </summary>
    public class USBScannerStorage
    {
        private static USBScannerStorage _instance;

        /// <summary>
        /// Объект USBScannerStorage должен быть только один.
        /// </summary>
        public static USBScannerStorage Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new USBScannerStorage();
                }

                return _instance;
            }
        }

        private USBScannerStorage()
        {

        }

        /// <summary>
        /// Получение информации о всех USB провайдерах.
        /// </summary>
        /// <returns>Список найденных провайдеров.</returns>
        public IList<IUSBBarcodeScannerSupportInfoProvider> GetScanners()
        {
            // Each call creates new provider instances; nothing is cached between calls.
            var list = new List<IUSBBarcodeScannerSupportInfoProvider>();
            EnumerateUSBScannerProviders(provider => { list.Add(provider); });
            return list;
        }

        public IUSBBarcodeScannerSupportInfoProvider FindProvider(string url)
        {
            if (string.IsNullOrEmpty(url)) return null;
            if (!url.StartsWith("usb://")) return null;
            IUSBBarcodeScannerSupportInfoProvider usbScannerProvider = null;
            EnumerateUSBScannerProviders(provider =>
            {
                if (string.Compare(provider.USBScannerUrl, url) == 0)
                {
                    // The last matching provider wins if several share a url.
                    usbScannerProvider = provider;
                }
            });
            return usbScannerProvider;
        }

        /// <summary>
        /// Создает и передает в действие все провайдеры USB сканеров из сборок приложения.
        /// </summary>
        /// <param name="action">Действие над каждым провайдером.</param>
        private void EnumerateUSBScannerProviders(Action<IUSBBarcodeScannerSupportInfoProvider> action)
        {
            if (action == null) throw new ArgumentNullException("action");
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var assembly in assemblies)
            {
                // Assembly name prefix filter, so plugins must be named after this assembly, e.g.
                // "X.Core" also picks up "X.Core.Scanners".
                if (!assembly.GetName().Name.StartsWith(GetType().Assembly.GetName().Name)) continue;
                foreach (Type t in assembly.GetTypes())
                {
                    // Abstract classes, derived interfaces, or types without a public
                    // parameterless constructor make CreateInstance throw and stop the
                    // enumeration.
                    if (typeof(IUSBBarcodeScannerSupportInfoProvider).IsAssignableFrom(t)
                        && t != typeof(IUSBBarcodeScannerSupportInfoProvider))
                    {
                        var provider = Activator.CreateInstance(t) as IUSBBarcodeScannerSupportInfoProvider;
                        action(provider);
                    }
                }
            }
        }
    }
}
