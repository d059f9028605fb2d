using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Alnotor.Barcoding;
using Gma.QrCodeNet.Encoding;

namespace Alnotor.Reporting
{
    /// <summary>
    /// A barcode in a report template: its symbology, its text (a placeholder such as
    /// "[Product.Barcode]" that the report builder replaces, or the data itself) and the text shown
    /// while designing; draws itself through the symbology. Saved with the template.
    /// </summary>
    public class BarcodeControl : FrameworkElement
    {
        /// <summary>The QR error correction levels L, M, Q, H as the settings form lists them.</summary>
        public static readonly List<string> QRCodeCorrectionLevels = new List<string> { "L (7%)", "M (15%)", "Q (25%)", "H (30%)" };

        public static readonly DependencyProperty SymbologyTypeProperty = DependencyProperty.Register("SymbologyType",
            typeof(BarcodeSymbologyType), typeof(BarcodeControl), new FrameworkPropertyMetadata(BarcodeSymbologyType.EAN13, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty BarcodeTextProperty = DependencyProperty.Register("BarcodeText",
            typeof(string), typeof(BarcodeControl), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty DemoBarcodeTextProperty = DependencyProperty.Register("DemoBarcodeText",
            typeof(string), typeof(BarcodeControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ModuleProperty = DependencyProperty.Register("Module",
            typeof(double), typeof(BarcodeControl), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty BarcodeHeightProperty = DependencyProperty.Register("BarcodeHeight",
            typeof(double), typeof(BarcodeControl), new FrameworkPropertyMetadata(50.0, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty QRCodeCorrectionLevelProperty = DependencyProperty.Register("QRCodeCorrectionLevel",
            typeof(ErrorCorrectionLevel), typeof(BarcodeControl), new FrameworkPropertyMetadata(ErrorCorrectionLevel.M, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty IsUseECIProperty = DependencyProperty.Register("IsUseECI",
            typeof(bool), typeof(BarcodeControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        public BarcodeSymbologyType SymbologyType
        {
            get { return (BarcodeSymbologyType)GetValue(SymbologyTypeProperty); }
            set { SetValue(SymbologyTypeProperty, value); }
        }

        public string BarcodeText
        {
            get { return (string)GetValue(BarcodeTextProperty); }
            set { SetValue(BarcodeTextProperty, value); }
        }

        public string DemoBarcodeText
        {
            get { return (string)GetValue(DemoBarcodeTextProperty); }
            set { SetValue(DemoBarcodeTextProperty, value); }
        }

        public double Module
        {
            get { return (double)GetValue(ModuleProperty); }
            set { SetValue(ModuleProperty, value); }
        }

        public double BarcodeHeight
        {
            get { return (double)GetValue(BarcodeHeightProperty); }
            set { SetValue(BarcodeHeightProperty, value); }
        }

        public ErrorCorrectionLevel QRCodeCorrectionLevel
        {
            get { return (ErrorCorrectionLevel)GetValue(QRCodeCorrectionLevelProperty); }
            set { SetValue(QRCodeCorrectionLevelProperty, value); }
        }

        public bool IsUseECI
        {
            get { return (bool)GetValue(IsUseECIProperty); }
            set { SetValue(IsUseECIProperty, value); }
        }

        /// <summary>Set in a design preview when the placeholder's value was not found.</summary>
        public Alnotor.Warehouse.NotFoundObject NotFoundObject { get; set; }

        /// <summary>The symbology that draws SymbologyType; null for None.</summary>
        public IBarcodeSymbology BarcodeSymbology
        {
            get { return GetSymbology(SymbologyType); }
        }

        public static IBarcodeSymbology GetSymbology(BarcodeSymbologyType type)
        {
            switch (type)
            {
                case BarcodeSymbologyType.None:
                    return null;
                case BarcodeSymbologyType.Code39:
                    return new Code39();
                case BarcodeSymbologyType.QRCode:
                    return new QRCodeDefault();
                case BarcodeSymbologyType.QRCode1251:
                    return new QRCode1251();
                case BarcodeSymbologyType.QRCodeUTF8:
                    return new QRCodeUTF8();
                default:
                    // the DataBar and DataMatrix kinds are ZintNet's (same names)
                    ZintNet.Symbology symbology;
                    return System.Enum.TryParse(type.ToString(), out symbology) ? new ZIntBarcodes(symbology) : null;
            }
        }

        /// <summary>
        /// What is drawn: the barcode text, or the demo text while the barcode text is still a
        /// placeholder.
        /// </summary>
        public BarcodeTypeface GetTypeface()
        {
            string text = BarcodeText ?? string.Empty;
            if ((text.StartsWith("[") || text.StartsWith("{")) && !string.IsNullOrEmpty(DemoBarcodeText))
                text = DemoBarcodeText;
            var symbology = BarcodeSymbology;
            if (symbology != null)
                text = symbology.GetBarcodeRealData(text);
            return new BarcodeTypeface(text, Module, BarcodeHeight, BarcodeTypeface.DefaultDigitsTypeface, 10,
                QRCodeCorrectionLevel, IsUseECI, DemoBarcodeText);
        }

        /// <summary>
        /// Opens the barcode's context menu (its settings) at the point of the owner window; false
        /// when the symbology has no settings.
        /// </summary>
        public bool CreateContextMenu(Window owner, Point point)
        {
            var settings = new System.Windows.Controls.MenuItem { Header = "Настройки штрихкода" };
            switch (SymbologyType)
            {
                case BarcodeSymbologyType.QRCode:
                case BarcodeSymbologyType.QRCode1251:
                case BarcodeSymbologyType.QRCodeUTF8:
                case BarcodeSymbologyType.DataMatrix:
                case BarcodeSymbologyType.Aztec:
                    settings.Click += (s, e) => new Barcoding.BarcodesFormSettings.QrModeSettingForm(this)
                    {
                        Owner = owner,
                        WindowStartupLocation = WindowStartupLocation.Manual,
                        Left = point.X,
                        Top = point.Y,
                    }.Show();
                    break;
                default:
                    var zint = BarcodeSymbology as ZIntBarcodes;
                    if (zint == null)
                        return false;
                    settings.Click += zint.GetSelectSetting(owner, point, this);
                    break;
            }
            var menu = new System.Windows.Controls.ContextMenu();
            menu.Items.Add(settings);
            ContextMenu = menu;
            menu.PlacementTarget = this;
            menu.IsOpen = true;
            return true;
        }

        public Size GetActualSize()
        {
            return new Size(ActualWidth, ActualHeight);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            var symbology = BarcodeSymbology;
            if (symbology == null)
                return new Size(Barcode.GetBarcodeErrorWidth(BarcodeHeight), BarcodeHeight);
            return new Size(symbology.MeasureWidth(GetTypeface()), BarcodeHeight);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var symbology = BarcodeSymbology;
            if (symbology == null)
                Barcode.RenderBarcodeError(BarcodeHeight, 0, 0, drawingContext);
            else
                symbology.Render(GetTypeface(), 0, 0, drawingContext);
        }
    }

    /// <summary>
    /// An inline that holds a UI element (a barcode) in the text of a report template.
    /// </summary>
    public class InlineMedia : InlineUIContainer
    {
        public InlineMedia()
        {
        }

        public InlineMedia(UIElement child)
            : base(child)
        {
        }

        public InlineMedia(UIElement child, TextPointer insertionPosition)
            : base(child, insertionPosition)
        {
        }

        /// <summary>Redraws the held element, so that what is saved shows its current state.</summary>
        public void UpdateChildSource()
        {
            if (Child != null)
            {
                Child.InvalidateMeasure();
                Child.InvalidateVisual();
                Child.UpdateLayout();
            }
        }
    }
}
