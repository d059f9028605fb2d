/*
 * Describes a file on a portable device. Its size is fixed at construction and is 0 when the
 * two-argument constructor is used, while its path is a plain settable property that stays null
 * until assigned.
 */
using System.Runtime.InteropServices;

namespace PortableDevices
{
    /// <summary>
    /// Файл на переносном устройстве
    /// </summary>
    [ComVisible(false)]
    public class PortableDeviceFile : PortableDeviceObject
    {
        long size;
        string path;

        public PortableDeviceFile(string id, string name)
            : this(id, name, 0)
        {
        }

        public PortableDeviceFile(string id, string name, long size)
            : base(id, name)
        {
            this.size = size;
        }

        /// <summary>
        /// Размер файла
        /// </summary>
        public long Size
        {
            get { return size; }
        }

        /// <summary>
        /// Путь к файлу
        /// </summary>
        public string Path
        {
            get { return path; }
            set { path = value; }
        }
    }
}
