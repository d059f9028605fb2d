using System;
using System.IO;
using Alnotor.Warehouse;
using Environment = System.Environment;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The storage connector's device exchange (115's drivers in Alnotor.Warehouse.Com) with an Android terminal, over
    /// the WPD wrapper stand-in: a local folder named in PORTABLE_DEVICES plays the connected phone.
    /// </summary>
    public class DeviceTests
    {
        private const string AppFolder = @"\Internal storage\Android\data\com.alnotor.android.ZalvaVik.v3\files";

        /// <summary>
        /// The app's private folder (Android 11+) is found on the phone; a data folder is made in it, a file copied
        /// there is listed and read back, and the device id the app left is read.
        /// </summary>
        [Fact]
        public void AndroidDeviceExchangesFilesInTheAppFolder()
        {
            string phone = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
            string files = Path.Combine(phone, "Internal storage", "Android", "data", "com.alnotor.android.ZalvaVik.v3", "files");
            Directory.CreateDirectory(files);
            File.WriteAllText(Path.Combine(files, "DeviceID"), "dev-42");
            string local = phone + "-local.xml";
            File.WriteAllText(local, "<Document Id=\"1\" />");
            Environment.SetEnvironmentVariable("PORTABLE_DEVICES", phone);
            try
            {
                using (var device = new AndroidDevice())
                {
                    Assert.True(device.DeviceWithZalvaVikConnected());
                    device.Connect();
                    Assert.True(device.Connected);
                    Assert.Equal(AppFolder, device.GetZalvaVikPath());

                    string data = device.CombinePath(device.GetZalvaVikPath(), "Data");
                    device.CreateDeviceDirectory(data);
                    string remote = device.CombinePath(data, "doc.xml");
                    device.CopyFileToDevice(local, remote, true);

                    Assert.Equal(new[] { "doc.xml" }, device.EnumFiles(data, "*.xml"));
                    Assert.True(device.DeviceFileExists(remote));
                    Assert.Equal(new FileInfo(local).Length, device.GetDeviceFileSize(remote));
                    Assert.True(File.Exists(Path.Combine(files, "Data", "doc.xml")));

                    string back = phone + "-back.xml";
                    device.CopyFileFromDevice(back, remote, true);
                    Assert.Equal("<Document Id=\"1\" />", File.ReadAllText(back));
                    Assert.Equal("dev-42", device.GetDeviceId());
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PORTABLE_DEVICES", null);
                Directory.Delete(phone, true);
                File.Delete(local);
                File.Delete(phone + "-back.xml");
            }
        }

        /// <summary>
        /// With no phone connected the exchange finds no device with the app, Connect leaves the driver unconnected,
        /// and the device id comes back empty instead of failing.
        /// </summary>
        [Fact]
        public void AndroidDeviceWithoutPhoneStaysUnconnected()
        {
            Environment.SetEnvironmentVariable("PORTABLE_DEVICES", null);
            using (var device = new AndroidDevice())
            {
                Assert.False(device.DeviceWithZalvaVikConnected());
                device.Connect();
                Assert.False(device.Connected);
                Assert.Equal("", device.GetDeviceId());
            }
        }
    }
}
