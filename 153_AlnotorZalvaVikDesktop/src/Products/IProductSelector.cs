using Alnotor.Infrastructure;
using System.Windows;

namespace Alnotor.ZalvaVik.Desktop.Products
{
    /// <summary>
    /// Интерфейс выбора продукта в линейке, который показывается на шаге перед настройкой коннектора
    /// </summary>
    public interface IProductSelector
    {
        /// <summary>
        /// Flags telling the wizard which extra setup steps this product needs.
        /// </summary>
        bool Need1CSettings { get; }

        bool NeedFrontolApp { get; }

        bool NeedDosTsdMode { get; }

        /// <summary>
        /// Создание мастера запуска для этого продукта линейки.
        /// </summary>
        StartWizard GetWizard(AppDescription appDescr);

        /// <summary>
        /// Создание формы с управлением устройствами
        /// </summary>
        FrameworkElement GetDeviceManagementForm(AppDescription appDescr);

        /// <summary>
        /// Создание формы "О программе"
        /// </summary>
        FrameworkElement GetAboutForm(AppDescription appDescr);
    }

}
