/*
 * Callback contracts for a barcode decoder: DecodeCallback receives decoded bytes with type and
 * length codes, and generic events with two integers and data; ErrorCallback receives an integer
 * code and an object.
 */
using System;

using Android.Content;
using Android.Provider;
using Android.OS;
using Android.Runtime;
using Android.App;
using Android.Content.PM;

using Alnotor.Diagnostics;

using Java.Lang;

using Boolean = Java.Lang.Boolean;
using Object = Java.Lang.Object;
using Exception = System.Exception;


namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.PiTECH
{
  public interface DecodeCallback
  {
    void onDecodeComplete(int nBarcodeType, int nBarcodeLength, byte[] arrBarcode);
    void onEvent(int nParam1, int nParam2, byte[] arrData);
  }

  public interface ErrorCallback
  {
    /// <summary>
    /// Object here is Java.Lang.Object through the alias above, not System.Object.
    /// </summary>
    void onError(int paramInt, Object paramBarCodeReaderCommon);
  }
}
