/*
 * A toolbar button whose content is derived from its Command. The XAML part supplies an image and
 * a textBlock. UpdateText and UpdateImage fill them from the static lookups GetCommandText,
 * GetCommandToolTip and GetCommandImageSource, and ButtonStyle decides whether the text, the image
 * or both are shown. The static constructor hooks changes to Command, IsEnabled and ButtonStyle so
 * that each one refreshes the content, and a disabled button shows a grayscale copy of its icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.ComponentModel;

namespace Alnotor.Reporting
{
  /// <summary>
  /// ToolboxButton with custom style.
  /// </summary>
  /// <remarks>Based on http://social.msdn.microsoft.com/Forums/en-US/wpf/thread/a33501ce-717e-4154-8761-1f79f8d97a67 </remarks>
  public partial class ToolboxButton : Button
  {
    public static DependencyProperty ButtonStyleProperty;
    public static DependencyProperty CornerRadiusProperty;
    /// <summary>
    /// Holds every public static command of ApplicationCommands, gathered once by reflection;
    /// GetCommandText uses it to give those commands no text.
    /// </summary>
    static List<ICommand> applicationCommands;

    public ToolboxButton()
    {
      // Creates the image and textBlock parts that every UpdateText and UpdateImage call writes
      // to.
      InitializeComponent();
    }

    static ToolboxButton()
    {
      // The default style is neither TextOnly nor ImageOnly, so a new button shows both its text
      // and its image.
      ToolboxButton.ButtonStyleProperty = DependencyProperty.Register("ButtonStyle",
          typeof(ToolboxButtonStyle),
          typeof(ToolboxButton),
          new FrameworkPropertyMetadata(ToolboxButtonStyle.Default, new PropertyChangedCallback(OnButtonStylePropertyChanged)));

      ToolboxButton.CornerRadiusProperty = DependencyProperty.Register("CornerRadius",
          typeof(CornerRadius),
          typeof(ToolboxButton),
          new FrameworkPropertyMetadata(new CornerRadius(2.0)));

      applicationCommands = typeof(ApplicationCommands).GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).Select(pi => pi.GetValue(null, null) as ICommand).ToList();

      // Overriding the metadata attaches change callbacks to the inherited Command and IsEnabled
      // properties for this type only. IsEnabled changes refresh only the image, since the text
      // does not depend on it.
      Button.CommandProperty.OverrideMetadata(typeof(ToolboxButton), new FrameworkPropertyMetadata(SpreadsheetToolboxButton_OnCommandChanged));
      Button.IsEnabledProperty.OverrideMetadata(typeof(ToolboxButton), new FrameworkPropertyMetadata(SpreadsheetToolboxButton_IsEnabledChanged));
    }

    public ToolboxButtonStyle ButtonStyle
    {
      get { return (ToolboxButtonStyle)GetValue(ToolboxButton.ButtonStyleProperty); }
      set { SetValue(ToolboxButton.ButtonStyleProperty, value); }
    }

    private static void OnButtonStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      (d as ToolboxButton).OnButtonStylePropertyChanged(e);
    }

    private void OnButtonStylePropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      UpdateText();
      UpdateImage();
    }

    public CornerRadius CornerRadius
    {
      get { return (CornerRadius)GetValue(ToolboxButton.CornerRadiusProperty); }
      set { SetValue(ToolboxButton.CornerRadiusProperty, value); }
    }

    /// <summary>
    /// ToGrayscale passes null through, so a disabled button whose command has no icon still ends
    /// up with no image.
    /// </summary>
    private void UpdateImage()
    {
      if (this.ButtonStyle == ToolboxButtonStyle.TextOnly)
      {
        image.Source = null;
      }
      else
      {
        if (IsEnabled)
          image.Source = GetCommandImageSource(this.Command);
        else
          image.Source = GetCommandImageSource(this.Command).ToGrayscale();
      }
    }

    /// <summary>
    /// In ImageOnly mode the command's label moves into the tooltip instead of the text.
    /// </summary>
    private void UpdateText()
    {
      if (this.ButtonStyle == ToolboxButtonStyle.ImageOnly)
      {
        textBlock.Text = null;
        this.ToolTip = GetCommandToolTip(this.Command);
      }
      else
      {
        textBlock.Text = GetCommandText(this.Command);
      }

      // Padding is dropped when there is no text, so an icon-only button gets no extra 4-unit
      // margins around an empty block.
      if (textBlock.Text.Length == 0)
        textBlock.Padding = new Thickness(0);
      else
        textBlock.Padding = new Thickness(4, 0, 4, 0);
    }

    private static void SpreadsheetToolboxButton_OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var button = d as ToolboxButton;
      if (button != null) button.OnCommandChanged(e);
    }
    private void OnCommandChanged(DependencyPropertyChangedEventArgs e)
    {
      UpdateText();
      UpdateImage();
    }

    private static void SpreadsheetToolboxButton_IsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var button = d as ToolboxButton;
      if (button != null) button.OnIsEnabledChanged(e);
    }
    private void OnIsEnabledChanged(DependencyPropertyChangedEventArgs e)
    {
      UpdateImage();
    }

    /// <summary>
    /// Known application, editing and document-editor commands are matched by identity to icons in
    /// the Alnotor.Reporting assembly, and each call builds a new BitmapImage. A command with no
    /// match gets null.
    /// </summary>
    public static BitmapSource GetCommandImageSource(ICommand command)
    {
      if (command == null)
        return null;

      if (command == ApplicationCommands.Copy)
        return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Reporting;Component/Icons/knownimage-copy.png", UriKind.Absolute));
      if (command == ApplicationCommands.Paste)
        return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Reporting;Component/Icons/knownimage-paste.png", UriKind.Absolute));
      if (command == ApplicationCommands.Save)
        return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Reporting;Component/Icons/knownimage-save.png", UriKind.Absolute));
      if (command == ApplicationCommands.Print)
        return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Reporting;Component/Icons/knownimage-print.png", UriKind.Absolute));

      if (command == EditingCommands.ToggleBold)
        return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Reporting;Component/Icons/knownimage-bold.png", UriKind.Absolute));
      if (command == EditingCommands.ToggleItalic)
        return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Reporting;Component/Icons/knownimage-italic.png", UriKind.Absolute));
      if (command == EditingCommands.ToggleUnderline)
        return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Reporting;Component/Icons/knownimage-underline.png", UriKind.Absolute));
      if (command == EditingCommands.AlignLeft)
        return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Reporting;Component/Icons/knownimage-align-left.png", UriKind.Absolute));
      if (command == EditingCommands.AlignCenter)
        return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Reporting;Component/Icons/knownimage-align-center.png", UriKind.Absolute));
      if (command == EditingCommands.AlignRight)
        return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Reporting;Component/Icons/knownimage-align-right.png", UriKind.Absolute));
      if (command == EditingCommands.AlignJustify)
        return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Reporting;Component/Icons/knownimage-align-justify.png", UriKind.Absolute));

      if (command == EditingCommands.ToggleBullets)
        return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Reporting;Component/Icons/knownimage-bullets.png", UriKind.Absolute));
      if (command == EditingCommands.ToggleNumbering)
        return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Reporting;Component/Icons/knownimage-numbering.png", UriKind.Absolute));

      if (command == DocumentEditorCommands.InsertBarcode)
        return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Reporting;Component/Icons/barcode.png", UriKind.Absolute));
      if (command == DocumentEditorCommands.CreateReportRange)
        return new BitmapImage(new Uri("pack://application:,,,/Alnotor.Reporting;Component/Icons/create-report-range.png", UriKind.Absolute));

      // Any other RoutedUICommandEx, such as IncreaseTopPadding, supplies its own image; the
      // identity checks above run first.
      if (command is RoutedUICommandEx)
        return (command as RoutedUICommandEx).ImageSource;

      return null;
    }

    /// <summary>
    /// Print is checked before the ApplicationCommands list because it is in that list too, and it
    /// is the one application command that shows a label. Copy, Paste, Save and the rest give empty
    /// text, as do bold, italic and underline, so only their icons show. Any other RoutedUICommand,
    /// including the alignment and document-editor commands, shows its own Text, and a null or
    /// non-routed command shows "(none)".
    /// </summary>
    public static string GetCommandText(ICommand command)
    {
      if (command == null)
        return "(none)";

      if (command == ApplicationCommands.Print)
        return "Печать";

      if (applicationCommands.Contains(command))
        return String.Empty;

      if (command == EditingCommands.ToggleBold)
        return String.Empty;
      if (command == EditingCommands.ToggleItalic)
        return String.Empty;
      if (command == EditingCommands.ToggleUnderline)
        return String.Empty;

      if (command is RoutedUICommand)
        return (command as RoutedUICommand).Text;

      return "(none)";
    }

    /// <summary>
    /// Copy, Paste and Save get fixed Russian tooltips. Other routed commands use their Text, and
    /// null or non-routed commands get "(none)".
    /// </summary>
    internal static object GetCommandToolTip(ICommand command)
    {
      if (command == null)
        return "(none)";

      if (command == ApplicationCommands.Copy)
        return "Копировать";
      if (command == ApplicationCommands.Paste)
        return "Вставить";
      if (command == ApplicationCommands.Save)
        return "Сохранить";

      if (command is RoutedUICommand)
        return (command as RoutedUICommand).Text;

      return "(none)";
    }
  }
}
