using System.Xml.Serialization;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// This class renames a single file in a zip archive. Empty directories are ignored.
    /// </summary>
    class ZipRenameTransform : ICSharpCode.SharpZipLib.Core.INameTransform
    {
        public ZipRenameTransform(string newName)
        {
            NewName = newName;
        }

        public string NewName { get; set; }

        /// <summary>
        /// Directory entries map to an empty name and every file maps to NewName, so all files in
        /// the archive get the same name.
        /// </summary>
        public string TransformDirectory(string name)
        {
            return "";
        }

        public string TransformFile(string name)
        {
            return NewName;
        }
    }
}
