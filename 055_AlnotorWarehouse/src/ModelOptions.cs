/*
 * Static compression settings. Gzip is on by default at level 6, and CompressionLevel converts
 * that integer into SharpZipLib's Deflater enum.
 */
using ICSharpCode.SharpZipLib.Zip.Compression;

namespace Alnotor.Warehouse
{
    public class ModelOptions
    {
        private static bool zipping;

        static ModelOptions()
        {
            zipping = true;
            ZipLevel = 6;
        }

        public static bool GzippingData
        {
            get { return zipping; }
            set { zipping = value; }
        }
        public static int ZipLevel { get; set; }
        public static Deflater.CompressionLevel CompressionLevel
        {
            // The cast does not check the range, so any integer becomes an enum value; for
            // example, ZipLevel 6 becomes the member whose value is 6.
            get { return (Deflater.CompressionLevel)ZipLevel; }
        }
    }
}
