/*
 * Defines WPF routed UI commands that also carry a bitmap, and the reporting commands built on
 * them. Each RoutedUICommandEx loads its image from a pack URI in its constructor, so the pack
 * scheme must be usable before the static ReportingCommands fields are initialized. The static
 * constructor and the empty CallStaticConstructor exist so that other types can force that setup
 * to happen early.
 */
using System.Windows.Input;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Alnotor.Reporting
{
    public class RoutedUICommandEx : RoutedUICommand
    {
        /// <summary>
        /// Creating a FrameworkElement and calling PackUriHelper runs WPF and System.IO.Packaging
        /// static setup, including registration of the pack scheme with System.Uri; the URI
        /// argument only serves to make the call.
        /// </summary>
        static RoutedUICommandEx()
        {
            new System.Windows.FrameworkElement();
            System.IO.Packaging.PackUriHelper.Create(new System.Uri("reliable://0"));
        }
        /// <summary>
        /// The body is empty on purpose: any call to it makes the runtime run the static
        /// constructor above first.
        /// </summary>
        public static void CallStaticConstructor(){}

        public RoutedUICommandEx(string text, string name, System.Type ownerType, string imageUri)
            : base(text, name, ownerType)
        {
            imageSource = new BitmapImage(new System.Uri(imageUri, System.UriKind.RelativeOrAbsolute));
        }

        BitmapSource imageSource;

        /// <summary>
        /// Картинка для команды.
        /// </summary>
        public BitmapSource ImageSource { get { return imageSource; } }
    }

    public static class ReportingCommands
    {
        public static readonly RoutedUICommandEx EditReportTemplate = new RoutedUICommandEx("Редактировать шаблон", "EditReportTemplate", typeof(ReportingCommands),
            "pack://application:,,,/Alnotor.Reporting;Component/Icons/edit-report-template.png");

        public static readonly RoutedUICommandEx ReportTemplatePrintingPreferences = new RoutedUICommandEx("Настройки печати", "ReportTemplatePrintingPreferences", typeof(ReportingCommands),
            "pack://application:,,,/Alnotor.Reporting;Component/Icons/edit-report-template.png");

        public static readonly RoutedUICommandEx ReportTemplatePrintingToServer = new RoutedUICommandEx("Печать через сервер", "ReportTemplatePrintingToServer", typeof(ReportingCommands),
            "pack://application:,,,/Alnotor.Reporting;Component/Icons/printToolBarButtonItem.Glyph.png");
    }
}
