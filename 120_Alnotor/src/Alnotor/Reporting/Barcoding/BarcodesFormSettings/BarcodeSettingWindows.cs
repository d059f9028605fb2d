using System;
using System.Windows;
using System.Windows.Controls;
using Alnotor.Barcoding;
using Alnotor.Printing.ZintBarcode;

namespace Alnotor.Reporting.Barcoding.BarcodesFormSettings
{
    /// <summary>
    /// The settings windows that ForSettingHelper opens for ZintNet symbologies: each edits the
    /// symbology's settings and redraws the barcode on OK.
    /// </summary>
    public abstract class ZintSettingsWindowBase : Window
    {
        protected readonly ZIntBarcodes Barcode;
        protected readonly BarcodeControl Control;
        protected readonly StackPanel Fields = new StackPanel { Margin = new Thickness(10) };

        protected ZintSettingsWindowBase(ZIntBarcodes barcode, BarcodeControl control, string title)
        {
            Barcode = barcode;
            Control = control;
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            var ok = new Button { Content = "OK", Width = 75, IsDefault = true, Margin = new Thickness(0, 10, 0, 0) };
            ok.Click += (s, e) =>
            {
                Apply();
                Control.InvalidateMeasure();
                Control.InvalidateVisual();
                Close();
            };
            var panel = new DockPanel();
            DockPanel.SetDock(ok, Dock.Bottom);
            panel.Children.Add(ok);
            panel.Children.Add(Fields);
            Content = panel;
        }

        protected abstract void Apply();
    }

    public class DataMatrixFormSettings : ZintSettingsWindowBase
    {
        readonly CheckBox square = new CheckBox { Content = "Только квадратный символ" };
        readonly CheckBox rectExtn = new CheckBox { Content = "Расширенные прямоугольные размеры", Margin = new Thickness(0, 6, 0, 0) };

        public DataMatrixFormSettings(ZIntBarcodes barcode, BarcodeControl control)
            : base(barcode, control, "Настройки DataMatrix")
        {
            var settings = Barcode.Settings as DataMatrixSettings ?? new DataMatrixSettings();
            square.IsChecked = settings.DataMatrixSquare;
            rectExtn.IsChecked = settings.DataMatrixRectExtn;
            Fields.Children.Add(square);
            Fields.Children.Add(rectExtn);
        }

        protected override void Apply()
        {
            var settings = Barcode.Settings as DataMatrixSettings ?? new DataMatrixSettings();
            settings.DataMatrixSquare = square.IsChecked == true;
            settings.DataMatrixRectExtn = rectExtn.IsChecked == true;
            Barcode.Settings = settings;
        }
    }

    public class CompositModeWindow : ZintSettingsWindowBase
    {
        readonly ComboBox mode = new ComboBox { MinWidth = 160 };

        public CompositModeWindow(ZIntBarcodes barcode, BarcodeControl control)
            : base(barcode, control, "Композитный режим")
        {
            mode.ItemsSource = Enum.GetValues(typeof(ZintNet.CompositeMode));
            mode.SelectedItem = Barcode.CompositeMode;
            Fields.Children.Add(new Label { Content = "Режим:" });
            Fields.Children.Add(mode);
        }

        protected override void Apply()
        {
            if (mode.SelectedItem != null)
                Barcode.CompositeMode = (ZintNet.CompositeMode)mode.SelectedItem;
        }
    }
}

namespace Alnotor.Reporting.Barcoding.BarcodeSettingForms
{
    using Alnotor.Reporting.Barcoding.BarcodesFormSettings;

    /// <summary>The GS1 DataBar Expanded Stacked settings: segments a row.</summary>
    public class Gs1FormSettings : ZintSettingsWindowBase
    {
        readonly TextBox segments = new TextBox { MinWidth = 60 };

        public Gs1FormSettings(ZIntBarcodes barcode, BarcodeControl control)
            : base(barcode, control, "Настройки GS1 DataBar")
        {
            var settings = Barcode.Settings as DatabarExpandedStackedSettings ?? new DatabarExpandedStackedSettings();
            segments.Text = settings.DatabarExpandedSegments.ToString();
            Fields.Children.Add(new Label { Content = "Сегментов в строке:" });
            Fields.Children.Add(segments);
        }

        protected override void Apply()
        {
            var settings = Barcode.Settings as DatabarExpandedStackedSettings ?? new DatabarExpandedStackedSettings();
            if (int.TryParse(segments.Text, out int value))
                settings.DatabarExpandedSegments = value;
            Barcode.Settings = settings;
        }
    }
}
