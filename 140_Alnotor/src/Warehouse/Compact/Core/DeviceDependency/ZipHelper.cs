/*
 * Packs a set of files into one flat zip archive and unpacks an archive into a directory, using
 * SharpZipLib streams for both.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency;

public class ZipHelper
{
    /// <summary>
    /// Overwrites zipPath if it already exists. Each entry is named by its file name only, so files
    /// from different folders lose their paths.
    /// </summary>
    public static void CreateMinimalZip(string zipPath, params string[] dllPaths)
    {
        // создаем архив
        using (var fileStream = File.Create(zipPath))
        using (var zipStream = new ZipOutputStream(fileStream))
        {
            // Level 9 is the strongest Deflate compression.
            zipStream.SetLevel(9); 
            foreach (var dll in dllPaths)
            {
                var entry = new ZipEntry(Path.GetFileName(dll))
                {
                    CompressionMethod = CompressionMethod.Deflated,
                    IsUnicodeText = false
                };

                zipStream.PutNextEntry(entry);
                using (var src = File.OpenRead(dll))
                    src.CopyTo(zipStream);
                zipStream.CloseEntry();
            }
        }
    }

    public static void ExtractZip(string zipPath, string outputDirectory)
    {
        // распаковываем архив
        using var zipFile = new ZipFile(zipPath);
        zipFile.IsStreamOwner = true;
        // A null or empty output directory resolves to the current directory. The prefix gets a
        // trailing separator so that a sibling such as out2 does not pass as inside out.
        var baseDirectory = Path.GetFullPath(string.IsNullOrEmpty(outputDirectory) ? "." : outputDirectory);
        var basePrefix = baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString())
            ? baseDirectory
            : baseDirectory + Path.DirectorySeparatorChar;
        foreach (ZipEntry entry in zipFile)
        {
            if (!entry.IsDirectory)
            {
                var outPath = Path.GetFullPath(Path.Combine(baseDirectory, entry.Name));
                // Each entry name is resolved to a full path, and any entry that lands outside the
                // base directory stops extraction.
                if (!outPath.StartsWith(basePrefix, System.StringComparison.Ordinal))
                    throw new InvalidDataException("Archive entry is outside the target directory: " + entry.Name);
                using (var outputStream = File.Create(outPath))
                using (var inputStream = zipFile.GetInputStream(entry))
                    inputStream.CopyTo(outputStream);
                File.SetLastWriteTime(outPath, entry.DateTime);
            }
        }
    }
}
