/*
 * Supplies the MDLP product's setup pieces through IProductSelector: a wizard titled with the
 * application name, plus device-management and about forms. Its flags report that 1C settings are
 * needed, while the Frontol app and DosTsd mode are not.
 */
using Alnotor.ZalvaVik;
using Alnotor.Infrastructure;
using System.Windows;
using Alnotor.Marcyronia;


namespace Alnotor.ZalvaVik.Desktop.Products.MDLP
{
    /// <summary>
    /// Выбор реализации работы с маркировкой по протоколу МДЛП (взаимодействие с ГИС)
    /// </summary>
    public class MdlpMarkSelector : IProductSelector
    {
        public bool Need1CSettings
        {
            get
            {
                return true;
            }
        }

        public bool NeedFrontolApp
        {
            get
            {
                return false;
            }
        }

        public bool NeedDosTsdMode
        {
            get
            {
                return false;
            }
        }

        public StartWizard GetWizard(AppDescription appDescr)
        {
            MdlpMarkWizard wizard = new MdlpMarkWizard(appDescr);
            // The title fills AppName into the translated pattern, so an app named X gets Setting
            // "X" when the English text is used.
            wizard.Title = string.Format(MultiLang.TR.Translate("AV4Y4Q-176","Setting \"{0}\""), appDescr.AppName);
            return wizard;
        }

        /// <summary>
        /// Параметры обмена с ГИС
        /// </summary>
        public System.Windows.FrameworkElement GetDeviceManagementForm(AppDescription appDescr)
        {
            // Each call creates a new form rather than reusing one.
            return new MDLPDeviceManagementForm();
        }

        /// <summary>
        /// О программе
        /// </summary>
        public System.Windows.FrameworkElement GetAboutForm(AppDescription appDescr)
        {
            return new MDLPAboutForm();
        }
    }
}
