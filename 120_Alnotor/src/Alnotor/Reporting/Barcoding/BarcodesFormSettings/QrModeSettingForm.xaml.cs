/*
 * Lets the user edit a BarcodeControl's ECI flag and QR error-correction level. The constructor
 * copies both values from the control into the form's own properties and selects the matching
 * string in the combo box. OK writes the flag and the combo box choice back to the control, then
 * asks it to lay out and redraw again. Close discards the edits. Levels and strings map by
 * position in BarcodeControl.QRCodeCorrectionLevels, so that list must hold L, M, Q and H at
 * indexes 0 to 3.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Reporting.Barcoding.BarcodesFormSettings
{
    /// <summary>
    /// Представляет собой окно с настройками метода энкодирования штрихкода. 
    /// Этот класс доступен только для QrCode
    /// </summary>
    public partial class QrModeSettingForm : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Использование ECI при создании QrCode
        /// </summary>
        public bool IsUseECI { get; set; }

        /// <summary>
        /// Уровень исправления для создания QrCode
        /// </summary>
        public Gma.QrCodeNet.Encoding.ErrorCorrectionLevel QRCodeCorrectionLevel { get; set; }

        /// <summary>
        /// Представляет контрол для свойств
        /// </summary>
        BarcodeControl Control { get; set; }

        /// <summary>
        /// Инициализирует экземпляр класса QrModeSettingForm
        /// </summary>
        public QrModeSettingForm(BarcodeControl Control)
        {
            this.Control = Control;
            InitializeComponent();
            // The XAML bindings resolve against this window, so they read IsUseECI and
            // QRCodeCorrectionLevel.
            this.DataContext = this;
            IsUseECI = Control.IsUseECI;
            QRCodeCorrectionLevel = Control.QRCodeCorrectionLevel;

            // The combo box selection is set directly from the control's level rather than through
            // a binding.
            qrcodeCorrectionLevel.SelectedItem = SelectedQRCodeCorrectionLevel(Control);

            // The auto-properties raise no notification when assigned, so these calls make the
            // bindings pick up the copied values.
            RaisePropertyChanged("IsUseECI");
            RaisePropertyChanged("QRCodeCorrectionLevel");
        }

        /// <summary>
        /// Представляет событие при изменении свойства
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Получает имя изменения свойства
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Получает уровень исправления
        /// </summary>
        public string SelectedQRCodeCorrectionLevel(BarcodeControl barcodeControl)
        {
            // For example, level Q returns QRCodeCorrectionLevels[2]; any level other than L, M, Q
            // or H throws.
            if (barcodeControl.QRCodeCorrectionLevel == Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.L)
                return BarcodeControl.QRCodeCorrectionLevels[0];
            else if (barcodeControl.QRCodeCorrectionLevel == Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.M)
                return BarcodeControl.QRCodeCorrectionLevels[1];
            else if (barcodeControl.QRCodeCorrectionLevel == Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.Q)
                return BarcodeControl.QRCodeCorrectionLevels[2];
            else if (barcodeControl.QRCodeCorrectionLevel == Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.H)
                return BarcodeControl.QRCodeCorrectionLevels[3];
            else
                throw new IndexOutOfRangeException("SelectedQRCodeCorrectionLevel");
        }
        /// <summary>
        /// Устанавливает значение уровня исправления
        /// </summary>
        public void SetQRCodeCorrectionLevel(BarcodeControl barcodeControl, string value)
        {
            if (barcodeControl == null) return;
            // An index outside 0 to 3 matches no branch, so the control keeps its current level.
            int index = BarcodeControl.QRCodeCorrectionLevels.IndexOf(value);
            if (index == 0)
                barcodeControl.QRCodeCorrectionLevel = Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.L;
            else if (index == 1)
                barcodeControl.QRCodeCorrectionLevel = Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.M;
            else if (index == 2)
                barcodeControl.QRCodeCorrectionLevel = Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.Q;
            else if (index == 3)
                barcodeControl.QRCodeCorrectionLevel = Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.H;
        }
        /// <summary>
        /// Представляет кнопку OK
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // The level is taken from the combo box selection, not from the QRCodeCorrectionLevel
            // property.
            Control.IsUseECI = IsUseECI;
            SetQRCodeCorrectionLevel(Control, (string)qrcodeCorrectionLevel.SelectedItem);
            // Invalidating measure and visual makes the control lay out and render again with the
            // new settings.
            Control.InvalidateMeasure();
            Control.InvalidateVisual();
            this.Close();
        }

        /// <summary>
        /// Представляет кнопку Закрыть
        /// </summary>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // Closes without writing anything back to the control.
            this.Close();
        }
    }
}
