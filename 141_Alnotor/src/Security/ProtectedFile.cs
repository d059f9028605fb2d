using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Alnotor.Security
{
    /// <summary>
    /// A value kept in a file that only this user account can read (written from its users TokenFile and the data
    /// server's AuthorizationTokenSource): Save writes the value GetOriginalValue gives as XML, encrypted with the
    /// Data Protection API for the current user; Load decrypts the file and hands the value to SetLoadedValue
    /// (null when there is no file or it cannot be read).
    /// </summary>
    public abstract class ProtectedFile<T> where T : class
    {
        private static readonly byte[] Entropy = { 0x53, 0x4D, 0x43 };

        protected readonly object _lock = new object();

        protected ProtectedFile(string path)
        {
            FilePath = path;
        }

        public string FilePath { get; private set; }

        protected abstract T GetOriginalValue();

        protected abstract void SetLoadedValue(T loaded);

        public void Save()
        {
            lock (_lock)
            {
                var serializer = new XmlSerializer(typeof(T));
                using (var stream = new MemoryStream())
                {
                    serializer.Serialize(stream, GetOriginalValue());
                    byte[] data = ProtectedData.Protect(stream.ToArray(), Entropy, DataProtectionScope.CurrentUser);
                    string folder = Path.GetDirectoryName(FilePath);
                    if (!string.IsNullOrEmpty(folder))
                        Directory.CreateDirectory(folder);
                    File.WriteAllBytes(FilePath, data);
                }
            }
        }

        public void Load()
        {
            lock (_lock)
            {
                T loaded = null;
                try
                {
                    if (File.Exists(FilePath))
                    {
                        byte[] data = ProtectedData.Unprotect(File.ReadAllBytes(FilePath), Entropy, DataProtectionScope.CurrentUser);
                        using (var stream = new MemoryStream(data))
                            loaded = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                    }
                }
                catch (Exception ex)
                {
                    Log.Write("Не удалось прочитать защищённый файл " + FilePath, ex);
                }
                SetLoadedValue(loaded);
            }
        }
    }
}
