/*
 * Dialog shown when the user leaves the setup wizard; after it closes, the caller reads
 * QuittingReason and QuitSetupDialogResult. The result starts as Cancel, so closing by any route
 * other than the Ok button reports Cancel. Choosing either radio button sets the reason and
 * enables Ok.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Alnotor.ZalvaVik.Desktop
{
    /// <summary>
    /// Interaction logic for QuitSetupWizard.xaml
    /// </summary>
    public partial class QuitSetupWizard : Window
    {
        public QuittingReason QuittingReason { get; private set; }
        public QuitSetupWizardResult QuitSetupDialogResult { get; private set; } = QuitSetupWizardResult.Cancel;

        public QuitSetupWizard()
        {
            InitializeComponent();
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            if (App.AppIcon != null)
            {
                MemoryStream themsStream = new MemoryStream();               
                App.AppIcon.Save(themsStream);

                // Rewind after Save, otherwise BitmapFrame.Create would read from the end of the
                // stream and find no image.
                themsStream.Seek(0, System.IO.SeekOrigin.Begin); 
                Icon = BitmapFrame.Create(themsStream);
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            QuitSetupDialogResult = QuitSetupWizardResult.Ok;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            QuitSetupDialogResult = QuitSetupWizardResult.Cancel;
            Close();
        }

        private void RBLater_Click(object sender, RoutedEventArgs e)
        {
            // Enables Ok once a reason is chosen; QuittingReason keeps its default enum value
            // until one of the radio buttons is clicked.
            QuittingReason = QuittingReason.SetupLater;
            Ok.IsEnabled = true;
        }

        private void RBDifWay_Click(object sender, RoutedEventArgs e)
        {
            QuittingReason = QuittingReason.ConfigureAnotherWay;
            Ok.IsEnabled = true;
        }
    }
}
