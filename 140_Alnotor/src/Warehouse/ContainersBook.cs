/*
 * Keeps the application's container list in static state, loaded from and saved to a singleton XML
 * file named Containers in the database settings folder. During document exchange, readers of
 * Containers get a separate copy, _retContainers. Load and save set _serializing so that they see
 * the main _containers collection instead. Persist promotes the exchange copy to the main
 * collection before writing.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Security.Cryptography;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Книга контейнеров
	/// </summary>
    [EntityType(EntityTypeCode.Containers)]
    [EntityBind("ContainersBook")]
    [LocalizedName("ContainersBook")]
    public class ContainersBook
    {
        static ContainerCollection _containers = new ContainerCollection();

        [NonSerialized]
        static bool _initialized = false;
        [NonSerialized]
        static bool _serializing = false;

        [NonSerialized]
        static ContainerCollection _retContainers = new ContainerCollection();

        static ISerializationReader DataReader
        {
            get
            {
                // A new reader is requested on each access, and the locks below are taken on
                // whatever object it returns.
                return SerializationContext.GetXMLReaderForSingleton(
                    typeof(ContainersBook),
                    PathConfiguration.DatabaseSettingsFolderPath,
                    null,
                    new Compact.DeserializationBooster()
                    );
            }
        }

        static string DefaultFileNameWithoutExtention
        {
            // Evaluates to Containers, the file name without its .xml extension.
            get { return Path.GetFileNameWithoutExtension("Containers.xml"); }
        }

        /// <summary>
        /// Доступ к коллекции контейнеров
        /// </summary>
        [LocalizedName("Containers")]
        [System.ComponentModel.DefaultValue("code: new Alnotor.Warehouse.ContainerCollection()")]
        public static ContainerCollection Containers
        {
            get
            {
                lock (DataReader)
                {
                    // During document exchange the copy is served, except while Persist or Update
                    // run.
                    if (Compact.MainApp.InDocumentExchange && !_serializing)
                        return _retContainers;
                    return _containers;
                }
            }
        }

        /// <summary>
        /// Версия книги контейнеров
        /// </summary>
        [Intellisense(false)]
        public static string Version
        {
            get
            {
                // The first request loads the file, and the version is the hash of whichever
                // collection is currently served.
                if (!_initialized)
                    Update();
                return Containers.GetHash();
            }
        }

        /// <summary>
        /// Удаление всех контейнеров из книги
        /// </summary>
        [Intellisense(false)]
        public static void Deinitialize()
        {
            // Both collections are replaced with empty ones. _initialized stays set, so Version
            // does not reload the file afterwards.
            _containers = new ContainerCollection();
            _retContainers = new ContainerCollection();
        }

        /// <summary>
        /// Сохранение книги контейнеров
        /// </summary>
        [Intellisense(false)]
		public static void Persist()
		{
			lock (DataReader)
			{
				_serializing = true;
				try
				{
                    if (Compact.MainApp.InDocumentExchange)
                    {
                        // The exchange copy becomes the main collection, so after this both fields
                        // refer to the same object.
                        _containers = _retContainers;
                    }

                    DataReader.WriteSingletonData(DefaultFileNameWithoutExtention, typeof(ContainersBook));
				}
				finally
				{
					// The flag is cleared even when writing fails.
					_serializing = false;
				}
			}
		}

        /// <summary>
        /// Обновление книги контейнеров
        /// </summary>
        [Intellisense(false)]
        public static void Update()
		{
		    try
            {
                lock (DataReader)
                {
                    _serializing = true;
                    DataReader.ReadSingletonData(DefaultFileNameWithoutExtention, typeof (ContainersBook));
                    // Set only after a successful read, so after a failed load the next Version
                    // call tries again.
                    _initialized = true;
                }
            }
            catch
            {
                // A failed read leaves an empty main collection and rethrows the error.
                _containers = new ContainerCollection();
                throw;
            }
            finally
            {
                _serializing = false;
                // During document exchange the served copy is rebuilt after every load, including
                // a failed one.
                if (Compact.MainApp.InDocumentExchange)
                {
                    CopyContainerTypes();
                }
            }
        }

        private static void CopyContainerTypes()
        {
            _retContainers = new ContainerCollection();
            // Builds a new collection holding the same Container instances. Adding or removing in
            // the copy leaves _containers alone, but changes made to a container are seen through
            // both.
            foreach (Container container in _containers)
            {
                _retContainers.Add(container);
            }
        }
	}
}
