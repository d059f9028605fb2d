/*
 * Packs the listed files that exist into one new zip archive at the given path using Ionic.Zip.
 */
using System.IO;
using System.Linq;
using Ionic.Zip;

namespace MelleVia.KIZ.IO
{
    public class ZipService : IZipService
    {
        public void ToZip(string zipFilePath, params string[] filesForZip)
        {
            using (var zipFile = new ZipFile())
            {
                foreach (var fileZip in filesForZip.Where(File.Exists))
                {
                    zipFile.AddFile(fileZip);
                }

                // Save runs even when every path was skipped.
                zipFile.Save(zipFilePath);
            }
        }
    }
}
