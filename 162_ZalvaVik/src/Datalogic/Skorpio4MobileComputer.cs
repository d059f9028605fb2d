/*
 * Describes the Datalogic handheld to the remote barcode framework: an identifier made from the
 * model name and serial number, the manufacturer name, and keyboard and arrow capabilities taken
 * from Device.
 */
using Alnotor.Barcoding.Remote;
using Android.Content;
using Com.Datalogic.Decode;
using Alnotor;
using Alnotor.Barcoding;

namespace ZalvaVik.Datalogic
{
    class Skorpio4MobileComputer : RemoteBarcodeDeviceBase
    {
        public override string GetModelAndCode()
        {
            try
            {
                // API level 26 and above read the serial through GetSerial and older levels
                // through the Serial field; without permission to read it, a fixed placeholder
                // takes the serial's place.
                return (Android.OS.Build.Model + "-" + ((int)Android.OS.Build.VERSION.SdkInt >= 26 ? 
                    Android.OS.Build.GetSerial() : Android.OS.Build.Serial));
            }
            catch (Java.Lang.SecurityException)
            {
                return (Android.OS.Build.Model + "-#DEFAULTSERIALNEEDED#");
            }
        }

        public override bool HasArrows { get { return Device.HasArrows; } }
        public override bool HasKeyboard { get { return Device.HasKeyboard; } }
        public override bool HasNumericKeyboard { get { return Device.HasNumericKeyboard; } }
        public override string GetManufacturer()
        {
            return "Datalogic";
        }


    }

}
