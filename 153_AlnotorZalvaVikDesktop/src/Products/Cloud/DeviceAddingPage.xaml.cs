/*
 * Registers a new device with the cloud service by showing a code image for it to scan, then waits
 * for that device to appear. RefreshOnShow first calls RefreshBarcode on the calling thread.
 * RefreshBarcode builds the image from the connection info and unregisters devices the connector
 * still lists as new. RefreshOnShow then queues MonitorNewDevice on a pool thread to poll for a
 * new device. Progress is kept in the shared MSCloudLiteConnectionSettings.DeviceCode; once that
 * is non-empty, every computed property switches to the confirmation state.
 */
using MultiLang;
using Alnotor.Infrastructure.Helpers;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Bitmap = System.Drawing.Bitmap;

namespace Alnotor.ZalvaVik.Desktop.Products.Cloud
{
    /// <summary>
    /// Interaction logic for DeviceAddingPage.xaml
    /// </summary>
    public partial class DeviceAddingPage : UserControl, INavigationController, INotifyPropertyChanged
    {
        private Bitmap _shk;
        private bool barcodeAvailable;
        /// <summary>
        /// Set by RefreshBarcode after the listed new devices are unregistered; until it is true,
        /// MonitorNewDevice does not query for devices.
        /// </summary>
        private bool cleanedUp;
        private string regTitle;
        private string confirmTitle;
        public DeviceAddingPage():this(string.Empty, string.Empty)
        {
            this.InitializeComponent();
        }

        public DeviceAddingPage(string regTitle, string confirmTitle)
        {
            this.regTitle = regTitle;
            this.confirmTitle = confirmTitle;
            this.InitializeComponent();

        }

        public Action OnPropertiesChanged { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        private bool BarcodeScannedSuccess
        {
            get
            {
                // Scanning counts as done whenever the shared device code is non-empty. The state
                // is therefore shared across page instances and can be set from the monitor
                // thread.
                return !string.IsNullOrEmpty(MSCloudLiteConnectionSettings.DeviceCode);
            }
            set
            {
                this.OnPropertiesChanged?.Invoke();
            }
        }

        public bool AbortEnabled
        {
            get { return !this.FinishEnabled; }
        }

        public string PageTitle
        {
            get
            {
                // Once a device code exists, the confirm title applies; each title falls back to a
                // fixed text when the constructor received an empty one.
                if (this.BarcodeScannedSuccess)
                {
                    if (string.IsNullOrEmpty(this.confirmTitle))
                        return "Подтверждение регистрации в облаке МДЛП";
                    return this.confirmTitle;
                }
                if (string.IsNullOrEmpty(this.regTitle))
                    return "Регистрация устройства в облаке МДЛП";
                return this.regTitle;
            }
        }

        public bool ForwardEnabled
        {
            get { return BarcodeScannedSuccess; }
            set
            {
                this.OnPropertiesChanged?.Invoke();
            }
        }

        private void Connector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
        }


        public void RefreshBarcode()
        {
            // Nothing is rebuilt once a device code exists, so showing the page again keeps the
            // confirmed state.
            if (!this.BarcodeScannedSuccess)
            {
                this._shk = null;
                this.barcodeImage.Source = null;
                IMSCloudLiteConnector connector = MSCloudLiteConnectionSettings.GetConnector(StartWizard.WizardWindow, createNew: true);
                // The image is built only when a new connector is connected and has a URL, token,
                // public key and session key. Otherwise the image stays empty and barcodeAvailable
                // keeps its value.
                if(connector != null && connector.IsConnected && !string.IsNullOrEmpty(connector.ConnectionUrl) &&
                    !string.IsNullOrEmpty(connector.Token) && !string.IsNullOrEmpty(connector.PublicKey) &&
                    !string.IsNullOrEmpty(connector.SessionKey))
                {
                    string codeContent = BaseInfoHelper.GetBaseInfo(App.Instance).ConnectionQRCode;
                    this._shk = MSCloudLiteConnectionBarcodeHelper.GenerateCode(codeContent);
                    Log.Write(codeContent);
                    // Devices the connector already lists as new are copied into a list and
                    // unregistered here, before cleanedUp lets the monitor start querying.
                    System.Collections.Generic.ICollection<MSCloudLiteDeviceInfo> devices = connector.GetNewDevices();
                    if (devices != null)
                    {
                        System.Collections.Generic.List<MSCloudLiteDeviceInfo> list = new System.Collections.Generic.List<MSCloudLiteDeviceInfo>(10);
                        foreach (MSCloudLiteDeviceInfo device in devices)
                        {
                            list.Add(device);
                        }
                        if (list.Count > 0)
                        {
                            connector.UnRegister(list);
                        }
                    }
                    this.cleanedUp = true;
                    this.barcodeImage.Source = MSCloudLiteConnectionBarcodeHelper.ConvertByteArrayToBitmapImage(this._shk);
                    this.barcodeAvailable = true;
                }
            }
        }

        public Visibility BarcodeVisibility
        {
            get
            {
               
                // The image is shown only while a code image exists and no device code has been
                // found.
                return (this.BarcodeScannedSuccess || !this.barcodeAvailable) ?
                 Visibility.Hidden : Visibility.Visible;
            }
            set
            {
                
            }
        }
        
        public Visibility DeviceCodeVisibility
        {
            get
            {
                return (this.BarcodeScannedSuccess) ? Visibility.Visible : Visibility.Hidden;
            }
            set
            {

            }
        }

        public string DeviceCode
        {
            get
            {
                return MSCloudLiteConnectionSettings.DeviceCode;
            }
            set
            {
                MSCloudLiteConnectionSettings.DeviceCode = value;
            }
        }

        /// <summary>
        /// Back and Skip are offered only before a device code exists; Skip also needs NotFirst.
        /// </summary>
        public bool BackEnabled
        {
            get { return string.IsNullOrEmpty(DeviceCode); }
        }
        public bool FinishEnabled
        {
            get { return false; }
        }

        public string ForwardButtonText
        {
            get
            {
                if (!BarcodeScannedSuccess)
                    return TR.Translate("AV43VQ-284", "Next");
                return TR.Translate("AV441A-329", "Confirm");
            }
        }

        public bool SkipVisible
        {
            get
            {
                return string.IsNullOrEmpty(DeviceCode) && MSCloudLiteConnectionSettings.NotFirst;
            }
        }

        public bool SkipEnabled
        {
            get
            {
                return SkipVisible;
            }
        }

        /// <summary>
        /// Returns the id of the first device flagged IsNew, skipping null entries. It returns an
        /// empty string when the connector is missing, not connected or lists no such device.
        /// </summary>
        private string IsNewDevice()
        {
            IMSCloudLiteConnector connector = MSCloudLiteConnectionSettings.GetConnector(StartWizard.WizardWindow, createNew: true);
            if (connector != null && connector.IsConnected == true)
            {
                System.Collections.Generic.ICollection<MSCloudLiteDeviceInfo> devices = connector.GetNewDevices();
                if (devices != null)
                {
                    foreach (MSCloudLiteDeviceInfo device in devices)
                    {
                        if (device != null && device.IsNew)
                        {
                            return device.DeviceId;
                        }
                    }
                }
            }
            return string.Empty;
        }

        private void MonitorNewDevice()
        {
            // If a device code already exists, the bindings are refreshed and no polling starts.
            if(this.BarcodeScannedSuccess)
            {
                this.OnPropertiesChanged?.Invoke();
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
                return;
            }
            // The first query comes after five seconds, then one every two seconds. The loop ends
            // only when a new device is found, and while cleanedUp is false it waits without
            // querying.
            System.Threading.Thread.Sleep(5000);
            while (true)
            {
                if (this.cleanedUp)
                {
                    string deviceCode = IsNewDevice();
                    if (!string.IsNullOrEmpty(deviceCode))
                    {
                        // Writing the shared device code makes BarcodeScannedSuccess true, so the
                        // notifications that follow move every bound property to the confirmation
                        // state.
                        this.DeviceCode = deviceCode;
                        this.OnPropertiesChanged?.Invoke();
                        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
                        break;
                    }
                }

                System.Threading.Thread.Sleep(2000);
            }
        }

        private void OpenPicture()
        {
            // GetTempFileName gives a unique temp name, and the .png suffix makes a separate path
            // next to it. The image is saved there as PNG, and then the path is passed to
            // Process.Start.
            string path = Path.GetTempFileName() + ".png";
            this._shk.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            Process.Start(new ProcessStartInfo(path));
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.OpenPicture();           
        }

        private void BarcodeImage_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.OpenPicture();
        }
       

        public void RefreshOnShow()
        {
            this.RefreshBarcode();
            System.Threading.ThreadPool.QueueUserWorkItem((x) =>
            {
                this.MonitorNewDevice();
            });
        }



        public bool DoSomethingBeforeForward()
        {
            // Going forward raises the device-added notification; the method returns false in
            // every case.
            MSCloudLiteDevicesHelper.RaiseDeviceAdded();
            return false;
        }

        public void OnClosing()
        {
            
        }
    }
}
