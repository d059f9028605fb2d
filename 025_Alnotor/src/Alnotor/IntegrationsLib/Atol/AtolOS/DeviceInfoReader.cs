/*
 * Pulls a serial number string out of a bundle that has been written to a parcel, reading fields
 * in parcel order. It skips two leading ints, reads an item count, then walks the items until one
 * has key "key" followed by the int 4. It reads three strings after that match and picks one as
 * the serial. Any failure, including no match, is logged and rethrown.
 */
using System;
using Android.OS;
using Alnotor.Warehouse.Compact;

namespace Alnotor.IntegrationsLib.Atol.AtolOS
{
  public static class DeviceInfoReader
  {
    private const string RESULT_KEY = "key";

    public static string ReadSerialFromBundleParcel(Parcel bundleParcel)
    {
      if (bundleParcel == null)
      {
        throw new ArgumentNullException(nameof(bundleParcel));
      }

      // Reads must stay in this exact order, because each read moves the parcel position.
      try
      {
        bundleParcel.ReadInt();
        bundleParcel.ReadInt();
        int itemsCount = bundleParcel.ReadInt();
        
        for (int i = 0; i < itemsCount; i++)
        {
          string key = bundleParcel.ReadString();
          
          if (key == RESULT_KEY && bundleParcel.ReadInt() == 4)
          {
            
            string packageOrNull = bundleParcel.ReadString();
            string marker = bundleParcel.ReadString();
            string potentialSerial = bundleParcel.ReadString();

            string serial;
            // With an empty first string or a second string containing "DeviceInfo", the serial is
            // a fourth string read next. Otherwise it is the third string already read.
            if (string.IsNullOrEmpty(packageOrNull) || marker?.Contains("DeviceInfo") == true)
            {
              serial = bundleParcel.ReadString();
            }
            else if (packageOrNull?.Contains("DeviceInfo") == true)
            {
              serial = potentialSerial;
            }
            else
            {
              serial = potentialSerial;
            }

            return serial;
          }
        }

        // Reached when no item matches, including a count of zero or less, since the loop then
        // never runs.
        throw new Exception($"DeviceInfo key not found in bundle (checked {itemsCount} items)");
      }
      catch (Exception ex)
      {
        Log.Write(ex);
        // The rethrow keeps callers seeing the failure after it is logged.
        throw;
      }
    }
  }
}
