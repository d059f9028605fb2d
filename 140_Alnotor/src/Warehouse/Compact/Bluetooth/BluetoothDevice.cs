using Android.Bluetooth;
using Alnotor.Diagnostics;
using Alnotor.Pinpad.Ingenico;
using Java.Util;

namespace Alnotor.Warehouse.Compact.Bluetooth
{
  public delegate void BluetoothDiscoveryCallback(BluetoothDevice device);

  /// <summary>
  /// Lets a Bluetooth device object report whether it is a mobile cash register and which model.
  /// </summary>
  public interface IMobileCashRegister
  {
    /// <summary>
    /// Флаг указывает, является ли принтер данного BluetoothDevice мобильной Кассой
    /// </summary>
    bool IsMobileCashRegister();

    /// <summary>
    /// Получение модели мобильной Кассы по этому BluetoothDevice'у
    /// </summary>
    string GetMobileCashRegisterModel();
  }

  public interface IMobilePrinter
  {
    /// <summary>
    /// Флаг указывает, является ли девайс мобильным принтером
    /// </summary>
    bool IsMobilePrinter();

    /// <summary>
    /// Получение модели мобильного принтера
    /// </summary>
    string GetMobilePrinterModel();

    /// <summary>
    /// Lets the caller set the model that GetMobilePrinterModel reports later.
    /// </summary>
    void SetPrinterModel(string modelName);
  }

  public interface IMobileDevice
  {
    /// <summary>
    /// Свойство для извлечения класса устройства.
    /// </summary>
    uint ClassOfDevice { get; }
  }
}
