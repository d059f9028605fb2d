using System.IO;
using System.Reflection;

namespace Alnotor.Core.Helpers
{
    /// <summary>
    /// Reads the embedded resources of an assembly by their manifest names.
    /// </summary>
    public static class ResourcesHelper
    {
        /// <summary>
        /// The resource's text (UTF-8 unless it carries a byte order mark); a missing resource throws
        /// FileNotFoundException.
        /// </summary>
        public static string GetAsString(Assembly assembly, string resourceName)
        {
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    throw new FileNotFoundException(resourceName);
                using (var reader = new StreamReader(stream, System.Text.Encoding.UTF8, true))
                    return reader.ReadToEnd();
            }
        }
    }
}
