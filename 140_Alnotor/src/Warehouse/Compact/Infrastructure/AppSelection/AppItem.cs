using Alnotor.Warehouse.Compact.Diagnostics;
using Alnotor.Warehouse.Compact.Forms.Popup;
using Alnotor.Warehouse.Compact.Infrastructure.Operations;
using Alnotor.Warehouse.Compact.Log;
using Alnotor.Warehouse.Compact.MainMenu;
using Alnotor.Warehouse.Compact.Miscellaneous;
using Alnotor.Warehouse.Compact.PrinterDrivers.FiscalRegistrar;
using Alnotor.Warehouse.Compact.Properties;
using Alnotor.Warehouse.Compact.Synchronization;
using Android.Graphics;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using Java.Net;
using PaySelect = Alnotor.Warehouse.Compact.Forms.Common.PaySelect;

namespace Alnotor.Warehouse.Compact.Infrastructure.AppSelection
{
  /// <summary>
  /// The flag tells handlers whether the app list must be reloaded.
  /// </summary>
  public delegate void OnUpdateAppList(bool needUpdate);
}
