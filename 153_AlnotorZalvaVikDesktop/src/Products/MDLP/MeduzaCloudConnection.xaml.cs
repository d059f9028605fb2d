/*
 * WPF code-behind for a panel that shows a connector's cloud connection as a barcode image and
 * lets the user connect, disconnect, register and unregister devices. Assigning Connector moves
 * the PropertyChanged subscription from the old connector to the new one, so every later property
 * change rebuilds the barcode through RefreshBarcode. The button handlers call straight into the
 * connector.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Alnotor.ZalvaVik;
using BarcodeHelper = Alnotor.ZalvaVik.Desktop.Products.Cloud.MSCloudLiteConnectionBarcodeHelper;

namespace Alnotor.ZalvaVik.Desktop.Products.MDLP
{
    /// <summary>
    /// Логика взаимодействия для MeduzaCloudConnection.xaml
    /// </summary>
    public partial class MeduzaCloudConnection
    {
        /// <summary>
        /// OnSettingsChanged is the change callback, so setting Connector from a binding or from
        /// code redraws the barcode and rewires notifications.
        /// </summary>
        public static readonly DependencyProperty ConnectorProperty =
            DependencyProperty.Register("Connector", typeof(IConnector), typeof(MeduzaCloudConnection),
                new UIPropertyMetadata(null, OnSettingsChanged));

        /// <summary>
        /// Unhooks the previous connector before hooking the new one, so a replaced connector no
        /// longer triggers refreshes of this control.
        /// </summary>
        static void OnSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var x = d as MeduzaCloudConnection;
            x?.RefreshBarcode();
            var newConnector = e.NewValue as IConnector;
            var oldConnector = e.OldValue as IConnector;
            if (oldConnector != null)
                oldConnector.PropertyChanged -= x.Connector_PropertyChanged;
            if (newConnector != null)
                newConnector.PropertyChanged += x.Connector_PropertyChanged;
        }

        /// <summary>
        /// Any property name triggers a full rebuild, because e.PropertyName is not checked.
        /// </summary>
        private void Connector_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RefreshBarcode();
        }

        /// <summary>
        /// Last generated bitmap, kept so a click on the image can pass it to ShowImage; it is null
        /// while no barcode is shown.
        /// </summary>
        private System.Drawing.Bitmap shk;

        public void RefreshBarcode()
        {
            // Both are cleared first so that a disconnected or incomplete connector leaves no
            // stale barcode visible.
            shk = null;
            brImage1.Source = null;

            // The connector must be connected and all four values must be non-empty, otherwise the
            // image stays empty.
            if (Connector != null && Connector.IsConnected && !string.IsNullOrEmpty(Connector.ConnectionUrl) &&
                !string.IsNullOrEmpty(Connector.Token) && !string.IsNullOrEmpty(Connector.PublicKey) &&
                !string.IsNullOrEmpty(Connector.SessionKey))
            {
                var key = Connector.PublicKey;
                // Removes line breaks and the PEM header and footer, leaving only the key body on
                // a single line.
                key = key.Replace("\n", "").Replace("\r", "").Replace("-----BEGIN PUBLIC KEY-----", "")
                    .Replace("-----END PUBLIC KEY-----", "");

                // The fields are joined in a fixed order with @ between them; for example, token
                // T, session S, key K and URL U give T@S@K@U.
                var strCode = string.Join("@", Connector.Token, Connector.SessionKey, key, Connector.ConnectionUrl);
                shk = BarcodeHelper.GenerateCode(strCode);
                // Only the URL is logged, not the token or the keys.
                Log.Write(Connector.ConnectionUrl);

                brImage1.Source = BarcodeHelper.ConvertByteArrayToBitmapImage(shk);
            }
        }

        public MeduzaCloudConnection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing until RefreshBarcode has produced a bitmap.
        /// </summary>
        private void BrImage1_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (shk != null)
                BarcodeHelper.ShowImage(shk);
        }

        public IConnector Connector
        {
            get { return (IConnector) this.GetValue(ConnectorProperty); }
            set { this.SetValue(ConnectorProperty, value); }
        }

        /// <summary>
        /// Toggles the connection, and Connect(true) passes withTimer. An exception from either
        /// call is shown in a message box instead of propagating.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Connector.IsConnected)
                    Connector.Disconnect();
                else
                    Connector.Connect(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// The devices selected in listBox1 are registered only while connected, and an empty
        /// selection is passed as an empty list.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            var regDevice = listBox1.SelectedItems.Cast<DeviceInfo>().ToList();
            if (Connector.IsConnected)
            {
                Connector.Register(regDevice);
            }

        }

        /// <summary>
        /// Same pattern as btnAdd_Click, using listBox2 and UnRegister.
        /// </summary>
        private void btnDel_Click(object sender, RoutedEventArgs e)
        {
            var regDevice = listBox2.SelectedItems.Cast<DeviceInfo>().ToList();
            if (Connector.IsConnected)
            {
                Connector.UnRegister(regDevice);
            }
        }
    }
}
