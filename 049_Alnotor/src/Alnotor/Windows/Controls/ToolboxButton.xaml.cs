/*
 * Button that builds its caption, tooltip and icon from its Command through AppCommands, and
 * rebuilds them whenever Command, ButtonStyle or IsEnabled changes. ButtonStyle decides which
 * parts appear: TextOnly drops the image, and ImageOnly drops the text and puts the command
 * tooltip on the image. A disabled button shows a grayscale copy of the command image.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Alnotor.Windows.Controls
{
	public partial class ToolboxButton : Button
	{
		public ToolboxButton()
			: base()
		{
			InitializeComponent();
		}
		static ToolboxButton()
		{
			// Registered in the static constructor together with metadata overrides for Command
			// and IsEnabled, so every ToolboxButton gets the callbacks that keep its text and
			// image in step.
			ButtonStyleProperty = DependencyProperty.Register(
				"ButtonStyle",
				typeof(ToolboxButtonStyle),
				typeof(ToolboxButton),
				new FrameworkPropertyMetadata(ToolboxButtonStyle.Default,
					new PropertyChangedCallback(OnButtonStylePropertyChanged)));

			Button.CommandProperty.OverrideMetadata(typeof(ToolboxButton), new FrameworkPropertyMetadata(new PropertyChangedCallback(SpreadsheetToolboxButton_OnCommandChanged)));
			UIElement.IsEnabledProperty.OverrideMetadata(typeof(ToolboxButton), new FrameworkPropertyMetadata(new PropertyChangedCallback(SpreadsheetToolboxButton_IsEnabledChanged)));
		}

		public ToolboxButtonStyle ButtonStyle
		{
			get { return (ToolboxButtonStyle)GetValue(ButtonStyleProperty); }
			set { SetValue(ButtonStyleProperty, value); }
		}

		public static DependencyProperty ButtonStyleProperty;
		private static void OnButtonStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((ToolboxButton)d).OnButtonStylePropertyChanged(e);
		}
		private void OnButtonStylePropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			this.UpdateText();

			UpdateImage();
		}

		private void UpdateImage()
		{
			// Uses the image and textBlock fields that InitializeComponent assigns.
			if (ButtonStyle == ToolboxButtonStyle.TextOnly)
				image.Source = null;
			else
				if (IsEnabled)
					image.Source = AppCommands.GetCommandImageSource(Command);
				else
					image.Source = AppCommands.GetCommandImageSource(Command).ToGrayscale();
		}

		public string Text
		{
			get
			{
				return textBlock.Text;
			}
			set
			{
				textBlock.Text = value;
			}
		}
		private void UpdateText()
		{
			if (ButtonStyle == ToolboxButtonStyle.ImageOnly)
			{
				textBlock.Text = null;
				// The image tooltip is set only in this branch and is never cleared when switching
				// back to a style with text.
				image.ToolTip = AppCommands.GetCommandToolTip(Command);
			}
			else
				textBlock.Text = AppCommands.GetCommandText(Command);

			// Padding of 4 is added on each side only when there is text, so an image-only button
			// has no gap beside its icon.
			if (textBlock.Text.Length == 0)
				textBlock.Padding = new Thickness(0, 0, 0, 0);
			else
				textBlock.Padding = new Thickness(4, 0, 4, 0);
		}

		/// <summary>
		/// The as-check ignores any object that is not a ToolboxButton.
		/// </summary>
		private static void SpreadsheetToolboxButton_OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ToolboxButton button = d as ToolboxButton;
			if (button != null)
				button.OnCommandChanged(e);
		}

		private void OnCommandChanged(DependencyPropertyChangedEventArgs e)
		{
			this.UpdateText();

			UpdateImage();
		}

		private static void SpreadsheetToolboxButton_IsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ToolboxButton button = d as ToolboxButton;
			if (button != null)
				button.OnIsEnabledChanged(e);
		}

		private void OnIsEnabledChanged(DependencyPropertyChangedEventArgs e)
		{
			this.UpdateImage();
		}
	}
}
