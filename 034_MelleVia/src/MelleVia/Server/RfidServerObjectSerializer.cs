using System;
using System.IO;

namespace MelleVia.Server
{
    using Alnotor.DataCollection.DataAccess;
    using Alnotor.DataCollection.Xml;

    /// <summary>
    /// Сериализатор объектов RFID-сервера в строку для передачи через сеть
    /// </summary>
    public class RfidServerObjectSerializer
    {
        static XmlSerializer _serializer = null;
        /// <summary>
        /// Путь к каталогу настроек сервера
        /// </summary>
        public static string CommonPath
        {
            get
            {
                // The shared settings folder is Alnotor\RFIDServer under CommonApplicationData.
                // Failure to create it is swallowed, so the path is returned even if the folder
                // does not exist, and writing there then fails with an IO error.
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Alnotor\RFIDServer");
                if (!Directory.Exists(path))
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                    }
                    catch
                    {

                    }
                }
                return path;
            }
        }

        /// <summary>
        /// Сериализует объект
        /// </summary>
        /// <param name="obj">объект</param>
        /// <returns>строка</returns>
        public static string SerializeObject( object obj )
        {
            // Null in gives null out. DeserializeObject maps both null and an empty string back to
            // null.
            if ( obj == null ) 
            {
                return null;
            }
            var result = DataSerializer.Serialize( obj );
            return result;
        }

        /// <summary>
        /// Десериализует объект
        /// </summary>
        /// <param name="s">строка</param>
        /// <returns>объект</returns>
        public static object DeserializeObject( string s )
        {
            if ( string.IsNullOrEmpty( s ) )
            {
                return null;
            }
            return DataSerializer.Deserialize( s );
        }


        /// <summary>
        /// Сериализует объект в файл
        /// </summary>
        /// <param name="obj">объект</param>
        /// <param name="fileName">имя файла</param>
        public static void SerializeToFile( object obj, string fileName )
        {
            DataSerializer.Serialize( obj, fileName );
        }

        /// <summary>
        /// Десериализует объект из файла
        /// </summary>
        /// <param name="fileName">имя файла</param>
        /// <returns>Объект</returns>
        public static object DeserializeFile( string fileName )
        {
            return DataSerializer.DeserializeFile( fileName );
        }

        /// <summary>
        /// Сериализатор данных
        /// </summary>
        private static XmlSerializer DataSerializer
        {
            get
            {
                if ( _serializer == null )
                {
                    // The default reader, rooted at CommonPath, is installed before the serializer
                    // is built. Registering this assembly lets the serializer resolve the types
                    // declared here. All of this happens only on first use.
                    SerializationContext.DefaultReader = new XmlSerializationReader(CommonPath);
                    _serializer = new XmlSerializer();
                    _serializer.TypeProvider.AddAssembly( typeof( RfidServerObjectSerializer ).Assembly );
                }
                return _serializer;
            }
        }
        
    }
}
