/*
 * A toggle button whose caption, icon and tool tip all come from its Command through the
 * ToolboxButton helpers. Changes to ButtonStyle or Command rebuild both the text and the image.
 * Changes to IsEnabled only redraw the image, so a disabled button shows a grayscale copy of the
 * command image.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Alnotor.Reporting
{
	public partial class ToolboxToggleButton : ToggleButton
	{
		/// <summary>
		/// ButtonStyle starts at Default, and each change reruns UpdateText and then UpdateImage
		/// through the static-to-instance callback pair below.
		/// </summary>
		public static DependencyProperty ButtonStyleProperty = DependencyProperty.Register("ButtonStyle", typeof(ToolboxButtonStyle), typeof(ToolboxToggleButton), new FrameworkPropertyMetadata(ToolboxButtonStyle.Default, OnButtonStylePropertyChanged));
		/// <summary>
		/// CornerRadius defaults to 2 on every corner, and this class attaches no change callback
		/// to it.
		/// </summary>
		public static DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(System.Windows.CornerRadius), typeof(ToolboxToggleButton), new FrameworkPropertyMetadata(new CornerRadius(2)));

		public ToolboxToggleButton()
		{
			InitializeComponent();
		}

		static ToolboxToggleButton()
		{
			// Overriding the metadata hooks Command and IsEnabled changes for this type, so the
			// content refreshes without callers asking for it.
			CommandProperty.OverrideMetadata(typeof(ToolboxToggleButton), new FrameworkPropertyMetadata(SpreadsheetToolboxButton_OnCommandChanged));
			UIElement.IsEnabledProperty.OverrideMetadata(typeof(ToolboxToggleButton), new FrameworkPropertyMetadata(SpreadsheetToolboxButton_IsEnabledChanged));
		}

		public ToolboxButtonStyle ButtonStyle
		{
			get { return (ToolboxButtonStyle)GetValue(ButtonStyleProperty); }
			set { SetValue(ButtonStyleProperty, value); }
		}

		private static void OnButtonStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((ToolboxToggleButton)d).OnButtonStylePropertyChanged(e);
		}

		private void OnButtonStylePropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			UpdateText();
			UpdateImage();
		}
		public CornerRadius CornerRadius
		{
			get { return (CornerRadius)GetValue(CornerRadiusProperty); }
			set { SetValue(CornerRadiusProperty, value); }
		}
		/// <summary>
		/// TextOnly clears the image and returns early. Otherwise the command image is used as is
		/// while enabled, or passed through ToGrayscale while disabled.
		/// </summary>
		void UpdateImage()
		{
			if (ButtonStyle == ToolboxButtonStyle.TextOnly)
			{
				image.Source = null;
				return;
			}
			if (IsEnabled)
				image.Source = ToolboxButton.GetCommandImageSource(Command);
			else
				image.Source = ToolboxButton.GetCommandImageSource(Command).ToGrayscale();
		}

		/// <summary>
		/// ImageOnly empties the text and moves the command's tool tip onto the button, while the
		/// other styles show the command text. The text block gets 4 units of padding left and
		/// right only when it has text, so an empty label adds no width.
		/// </summary>
		void UpdateText()
		{
			if (ButtonStyle == ToolboxButtonStyle.ImageOnly)
			{
				textBlock.Text = null;
				ToolTip = ToolboxButton.GetCommandToolTip(Command);
			}
			else
			{
				textBlock.Text = ToolboxButton.GetCommandText(Command);
			}

			if (textBlock.Text.Length == 0)
				textBlock.Padding = new Thickness(0);
			else
				textBlock.Padding = new Thickness(4, 0, 4, 0);
		}

		/// <summary>
		/// The type check means the callback does nothing for objects that are not a
		/// ToolboxToggleButton.
		/// </summary>
		private static void SpreadsheetToolboxButton_OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var tb = d as ToolboxToggleButton;
			if (tb != null)
				tb.OnCommandChanged(e);
		}

		private void OnCommandChanged(DependencyPropertyChangedEventArgs e)
		{
			UpdateText();
			UpdateImage();
		}

		private static void SpreadsheetToolboxButton_IsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var tb = d as ToolboxToggleButton;
			if (tb != null)
				tb.OnIsEnabledChanged(e);
		}

		/// <summary>
		/// Only the image depends on IsEnabled, so the text is left as it is.
		/// </summary>
		private void OnIsEnabledChanged(DependencyPropertyChangedEventArgs e)
		{
			UpdateImage();
		}
	}
}
