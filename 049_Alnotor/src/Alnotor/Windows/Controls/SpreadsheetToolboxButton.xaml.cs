/*
 * Makes a toolbar button whose text, tooltip and image come from its Command through AppCommands
 * and are shown according to ButtonStyle. The static constructor hooks changes to the inherited
 * Command and IsEnabled properties. Changes to the style or the command refresh both text and
 * image, and changes to the enabled state refresh only the image, which is shown in grayscale
 * while the button is disabled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Alnotor.Windows.Controls
{
    /// <summary>
    /// Interaction logic for SpreadsheetToolboxButton.xaml
    /// </summary>
    public partial class SpreadsheetToolboxButton: Button
    {
        /// <summary>
        /// Defaults to Default. Every change goes through OnButtonStylePropertyChanged, which
        /// rebuilds the text and the image.
        /// </summary>
        public static DependencyProperty ButtonStyleProperty =
            DependencyProperty.Register("ButtonStyle", typeof(SpreadsheetToolboxButtonStyle), typeof(SpreadsheetToolboxButton),
            new FrameworkPropertyMetadata(SpreadsheetToolboxButtonStyle.Default, OnButtonStylePropertyChanged));

        public SpreadsheetToolboxButton()
        {
            InitializeComponent();
        }

        public SpreadsheetToolboxButtonStyle ButtonStyle
        {
            get { return (SpreadsheetToolboxButtonStyle)GetValue(ButtonStyleProperty); }
            set { SetValue(ButtonStyleProperty, value); }
        }

        private static void OnButtonStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SpreadsheetToolboxButton)d).OnButtonStylePropertyChanged(e);
        }

        private void OnButtonStylePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            UpdateText();
            UpdateImage();
        }

        /// <summary>
        /// TextOnly shows no image. Otherwise the command's image is used as is, or converted to
        /// grayscale when the button is disabled.
        /// </summary>
        private void UpdateImage()
        {
            if (ButtonStyle == SpreadsheetToolboxButtonStyle.TextOnly)
                image.Source = null;
            else if (IsEnabled)
                image.Source = AppCommands.GetCommandImageSource(Command);
            else
                image.Source = AppCommands.GetCommandImageSource(Command).ToGrayscale();
        }

        private void UpdateText()
        {
            // ImageOnly hides the text and moves the command's tooltip onto the image, so the
            // button still describes itself.
            if (ButtonStyle == SpreadsheetToolboxButtonStyle.ImageOnly)
            {
                textBlock.Text = null;
                image.ToolTip = AppCommands.GetCommandToolTip(Command);
            }
            else
            {
                textBlock.Text = AppCommands.GetCommandText(Command);
            }

            // Padding of 4 on the left and right is added only when there is text, so buttons
            // without text have no empty gap beside the image.
            if (textBlock.Text.Length == 0)
                textBlock.Padding = new Thickness(0);
            else
                textBlock.Padding = new Thickness(4, 0, 4, 0);
        }

        private static void SpreadsheetToolboxButton_OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SpreadsheetToolboxButton tmp = d as SpreadsheetToolboxButton;
            if (tmp != null)
                tmp.OnCommandChanged(e);
        }

        private void OnCommandChanged(DependencyPropertyChangedEventArgs e)
        {
            UpdateText();
            UpdateImage();      
        }

        static SpreadsheetToolboxButton()
        {
            // Overriding the metadata routes changes of the inherited Command and IsEnabled
            // properties into this class for this button type only.
            Button.CommandProperty.OverrideMetadata(typeof(SpreadsheetToolboxButton), new FrameworkPropertyMetadata(SpreadsheetToolboxButton_OnCommandChanged));
            IsEnabledProperty.OverrideMetadata(typeof(SpreadsheetToolboxButton), new FrameworkPropertyMetadata(SpreadsheetToolboxButton_IsEnabledChanged));
        }

        private static void SpreadsheetToolboxButton_IsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SpreadsheetToolboxButton tmp = d as SpreadsheetToolboxButton;
            if (tmp != null)
                tmp.OnIsEnabledChanged(e);
        }

        private void OnIsEnabledChanged(DependencyPropertyChangedEventArgs e)
        {
            UpdateImage();
        }
    }
}
