using System;
using System.IO;
using System.Xml.Serialization;

namespace Alnotor.Core
{
    /// <summary>
    /// Settings of application A kept as XML (&lt;type name&gt;.xml in the application's folder). Instance reads
    /// the file once; with AutoReload on it reads it again whenever the file has changed since.
    /// </summary>
    public abstract class ConfigBase<T, A>
        where T : ConfigBase<T, A>, new()
        where A : ApplicationBase<A>, new()
    {
        static T instance;
        static DateTime loadedWriteTime;
        static readonly object sync = new object();

        [XmlIgnore]
        public bool AutoReload { get; set; }

        static string FilePath
        {
            get { return Path.Combine(ApplicationBase<A>.Instance.DataFolder, typeof(T).Name + ".xml"); }
        }

        public static T Instance
        {
            get
            {
                lock (sync)
                {
                    if (instance == null || (instance.AutoReload && File.Exists(FilePath) && File.GetLastWriteTimeUtc(FilePath) != loadedWriteTime))
                        instance = Load();
                    return instance;
                }
            }
        }

        static T Load()
        {
            if (!File.Exists(FilePath))
                return new T();
            loadedWriteTime = File.GetLastWriteTimeUtc(FilePath);
            using (var stream = File.OpenRead(FilePath))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        public void Save()
        {
            lock (sync)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                using (var stream = File.Create(FilePath))
                    new XmlSerializer(typeof(T)).Serialize(stream, this);
                loadedWriteTime = File.GetLastWriteTimeUtc(FilePath);
            }
        }
    }
}
