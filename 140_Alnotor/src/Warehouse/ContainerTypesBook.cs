/*
 * Holds the process-wide container type collection and a version string as static state. It loads
 * and saves them through the singleton XML reader built for this type over the database metadata
 * path. Update reads the stored data; if the read fails, it resets the collection and Version to
 * empty before rethrowing. Deinitialize does the same reset without reading. Persist writes under
 * the same file name that Update reads.
 */
using System;
using System.ComponentModel;
using System.IO;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
    [EntityType(EntityTypeCode.Singleton)]
    [EntityBind("ContainerTypesBook")]
    [LocalizedName("ContainerTypesBook")]
    public class ContainerTypesBook
    {
        private static ContainerTypeCollection _containerTypes = new ContainerTypeCollection();

        [LocalizedName("ContainerTypes")]
        [DefaultValue("code: new Alnotor.Warehouse.ContainerTypeCollection()")]
        public static ContainerTypeCollection ContainerTypes
        {
            get
            {
                lock (DataReader)
                {
                    return _containerTypes;
                }
            }
        }

        [Intellisense(false)]
        public static string Version { get; set; }

        /// <summary>
        /// Each access builds a new reader with its own DeserializationBooster for this type and
        /// the metadata path.
        /// </summary>
        private static ISerializationReader DataReader
        {
            get
            {
                IXmlDeserializationBooster booster = new Compact.DeserializationBooster();
                return SerializationContext.GetXMLReaderForSingleton(typeof(ContainerTypesBook), PathConfiguration.DatabaseMetadataPath, null, booster);
            }
        }

        private static string DefaultFileNameWithoutExtention
        {
            get
            {
                // Strips the extension from "ContainerSchema.mslx", which gives "ContainerSchema".
                return Path.GetFileNameWithoutExtension("ContainerSchema.mslx");
            }
        }

        [Intellisense(false)]
        public static void Deinitialize()
        {
            // Replaces the collection instead of clearing it, so code still holding the old
            // instance keeps its items.
            _containerTypes = new ContainerTypeCollection();
            Version = "";
        }

        [Intellisense(false)]
        public static void Persist()
        {
            lock (DataReader)
            {
                DataReader.WriteSingletonData(DefaultFileNameWithoutExtention, typeof(ContainerTypesBook));
            }
        }

        [Intellisense(false)]
        public static void Update()
        {
            lock (DataReader)
            {
                try
                {
                    DataReader.ReadSingletonData(DefaultFileNameWithoutExtention, typeof(ContainerTypesBook));
                }
                catch
                {
                    // After a failed read, Version and the collection are reset to empty values.
                    // The original exception still reaches the caller.
                    Version = "";
                    _containerTypes = new ContainerTypeCollection();
                    throw;
                }
            }
        }
    }
}
