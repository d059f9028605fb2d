using System;
using System.IO;
using System.Threading;
using Alnotor.Printing;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Printer for Bluetooth 
    /// </summary>
    public class BluetoothPrinter : PrinterBase
    {
        /// <summary>
        /// Device that all work is delegated to; null after the parameterless constructor until Url
        /// is set.
        /// </summary>
        private BluetoothDevice _device;
        /// <summary>
        /// Backing value for Url; the getter overwrites it with a rebuilt string whenever a device
        /// is present.
        /// </summary>
        private String url;
        
        #region Constructors

        /// <summary>
        /// The device is still null here, so the setter only stores the URL and looks up the
        /// matching device.
        /// </summary>
        public BluetoothPrinter(string url)
        {
            this.Url = url;
        }

        /// <summary>
        /// Constructor, which stores BluetoothDevice
        /// </summary>
        /// <param name="device">Bluetooth device like a printer</param>
        public BluetoothPrinter(BluetoothDevice device)
        {
            _device = device;
            // Writes the field directly instead of going through the Url setter, so the given
            // device is kept rather than looked up again.
            this.url = device.Url;
        }
        /// <summary>
        /// if device not specified, the last found will be used
        /// </summary>
        public BluetoothPrinter()
        {
        }
        #endregion

        #region PrinterBase overrided methods
        
        public override string Name
        {
            get { return _device.Name; }
        }

        public override string PrinterModel
        {
            get
            {
                // A cached model is returned without asking the device.
                String model = this.PrinterModelCashe;
               
                if (model != null) return model;

                // The device is queried only when a Bluetooth adapter exists and the device
                // implements IMobilePrinter; otherwise model stays null and null is returned.
                if (CommonDevice.Current.Bluetooth != null && _device is IMobilePrinter)
                {
                    model = (_device as IMobilePrinter).GetMobilePrinterModel();
                    
                }

                // Neither null nor the Unknown model name is cached, so a later read asks the
                // device again.
                if (model != null && model != BluetoothDevice.modelsDictionary[BluetoothDevice.PrinterModel.Unknown])
                {
                    PrinterModelCashe = model;
                }
                return model;
            }
        }
        public override void Close()
        {
            if (_device != null)
            {
                _device.CloseActiveConnection();
            }
        }

        /// <summary>
        /// Initialize connection with Bluetooth device
        /// </summary>
        /// <returns>Connected stream</returns>
        public override Stream Connect()
        {
            if (_device != null)
            {
                try
                {
                    // The returned stream is handed to the caller but not stored as
                    // ActiveConnection, unlike in PrepareBeforePrinting.
                    return (_device.Connect());
                }
                catch (Exception ex)
                {
                    // Connection errors are logged and swallowed; the caller gets null, the same
                    // as when there is no device.
                    Log.Write("Couldn't connect to Bluetooth printer: ", ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Dispose BluetoothDevice object
        /// </summary>
        public override void Dispose()
        {
            if (_device != null)
                _device.Dispose();
        }

        /// <summary>
        /// Enabling adapter and connection with specified device
        /// </summary>
        public override void PrepareBeforePrinting()
        {
            // The default of 5 allows up to six connection checks with 100 ms pauses between them
            // before the failure is raised.
            PrepareBeforePrinting(5);
        }

        public void PrepareBeforePrinting(int count)
        {
            string address = _device.AddressString; // open connection
            if (CommonDevice.Current.Bluetooth != null)
            {
                // The adapter is enabled on every attempt; a new connection is opened only when
                // the current one is not active, so a live connection is reused.
                CommonDevice.Current.Bluetooth.Enable();
                if (!_device.CheckActiveConnection())
                    _device.ActiveConnection = _device.Connect();
            }

            // Without an adapter no connection is tried, but this check still runs, so the call
            // retries and then fails.
            if(!_device.CheckActiveConnection())
            {
                if (count > 0)
                {
                    Thread.Sleep(100);
                    // Recursion depth is bounded by count: 5 leads to calls with 4, 3, 2, 1 and 0,
                    // and the call with 0 throws if the device is still not connected.
                    PrepareBeforePrinting(count - 1);
                    return;
                }
                else
                {
                    string errorInfo = string.Format(LR.Get("Failed to connect to printer '{0}'."), _device.Name);
                    // The error is shown to the user and then thrown with the same text.
                    Baloon.ShowErrorAnyway(errorInfo);
                    throw new InvalidOperationException(errorInfo);
                }
            }
        }

        /// <summary>
        /// Preparation, sending and printing of data
        /// </summary>
        /// <param name="labelBody">string with commands like ESC/P etc.</param>
        public override void Print(string labelBody)
        {
            //ready to print if not throw excetion
            Stream activeConnection = _device.ActiveConnection;
            // Print relies on PrepareBeforePrinting having stored ActiveConnection; calling
            // Connect alone leaves it unset.
            if (activeConnection == null)
            {
                throw new Exception(LR.Get("Printer connection failed. Stream = null"));
            }

            // The device goes along with the stream, and labelBody is sent unchanged.
            LabelTemplate.SendLabelToStream(activeConnection, _device, labelBody);
        }
        #endregion
       
        /// <summary>
        /// Returns the address part of a Bluetooth URL and gives the model part through the out
        /// parameter.
        /// </summary>
        public static String ParseUrl(string url, out string model)
        {
            string address = BluetoothDevice.GetAddressStringFromUrl(url);
            model = BluetoothDevice.GetPrinterModelFromUrl(url);
            return address;
        }

        public override string Url
        {
            get
            {
                if (_device != null)
                {
                    url = "bt://" + _device.Name + "@" + _device.AddressString + "@" + this.PrinterModel;
                    return url;
                }
                else
                    return url;
            }
            set
            {
                // Setting the same URL keeps the current device; a different URL disposes it
                // first.
                if (value != url)
                {
                    if (_device != null)
                    {
                        _device.Dispose();
                        _device = null;
                    }
                    url = value;

                }
                // Looks the device up whenever none is held, even if the URL did not change.
                if (_device == null)
                    _device = CommonDevice.Current.Bluetooth.GetDevice(url);
            }
        }

        /// <summary>
        /// Filled by the PrinterModel getter once a known model is read, and by SetPrinterModel.
        /// </summary>
        public string PrinterModelCashe { get; set; }
        #region Logic

        private static bool CompareStr(string str1, string str2)
        {
            // Case-insensitive comparison using the current culture; two nulls count as equal.
            return String.Equals(str1, str2, StringComparison.CurrentCultureIgnoreCase);
        }

        public override bool CompareUrl(string url)
        {
            // A URL that cannot be a Bluetooth URL gives false without being parsed.
            if (BluetoothDevice.CouldBeBluetoothUrl(url))
            {
                String model;
                String address = BluetoothPrinter.ParseUrl(url, out model);
               
                // Both the address and the model have to match, ignoring case.
                return CompareStr(_device.AddressString, address) && CompareStr(this.PrinterModel, model);
            }
            return false;
        }

        /// <summary>
        /// объекты хранятся в Cash, ссылки могут быть разные. 
        /// метод для сравнения двух принтеров в данном кешэ
        /// </summary>
        public override bool ComparePrinter(PrinterBase printer)
        {
            if (printer == null)
                return false;
            // The same instance matches without looking at the device.
            if (this == printer)
                return true;

            if (printer is BluetoothPrinter)
            {
                BluetoothPrinter newP = (printer as BluetoothPrinter);
                // Only device addresses are compared; name and model are ignored, unlike in
                // CompareUrl.
                return CompareStr(_device.AddressString, newP._device.AddressString);
            }
            return false;

        }

        #endregion
       
        /// <summary>
        /// Проверяет сопадение URL принтера с текущим состоянием.
        /// При несовпадении модели исправляет её в зависимости от переданного Url
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public bool CheckAdressAndSetModelel(string url)
        {
            if (BluetoothDevice.CouldBeBluetoothUrl(url))
            {
                String model;
                String address = BluetoothPrinter.ParseUrl(url, out model);

                // An address match returns true whether or not the model differed; a differing
                // model from the URL replaces the printer's model.
                if (CompareStr(_device.AddressString, address))
                {
                    if (!CompareStr(this.PrinterModel, model))
                    {
                        this.SetPrinterModel(model);
                    }
                    return true;
                }
            }
            return false;
        }

        public override void SetPrinterModel(string model)
        {
            // Device and cache are updated together, so PrinterModel then returns the new value
            // without querying the device.
            _device.SetPrinterModel(model);
            this.PrinterModelCashe = model;
        }

        public virtual WirelessDeviceView GetDeviceView()
        {
            return _device.GetDeviceView();
        }
    }
}
