/*
 * Declares camera callback delegates: one receives image width, height, format type and raw bytes,
 * and two take no arguments.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Hardware;
using Android.Util;
using Android.Views;

using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;


namespace Alnotor.Warehouse.Compact.Camera
{
  public delegate void OnImageCallback(
    int nWidth, int nHeight, ImageFormatType imageFormatType, byte[] bData);
  public delegate void OnShutterCallback();
  public delegate void OnCompleteCallback();
}
