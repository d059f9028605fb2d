/*
 * Delegate signature for list-update notifications, passing whether an update is needed as a bool.
 */
using Android.Graphics;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using Java.Net;

namespace Alnotor.Warehouse.Compact.Infrastructure.AppSelection
{
  public delegate void OnUpdateAppList(bool needUpdate);
}
