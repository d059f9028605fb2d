/*
 * Static helpers: reading table-structure XML embedded in the assembly, a shared XmlSerializer
 * created on first use, and shortening a full marking code to its comparable form.
 */
using Alnotor.DataCollection.Xml;
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Alnotor.Connectivity.Marcyronia
{
    public static class Utils
    {
        private const string TABLE_STRUCT_FILE_NAME_PREFIX = "Alnotor.Connectivity.Marcyronia.DB.TableStruct.";

        private static XmlSerializer _serializer;

        /// <summary>
        /// A name without the prefix gets it added, so X.xml and the fully prefixed name read the
        /// same resource.
        /// </summary>
        public static string LoadTableStructXml(string fileName)
        {
            Assembly _assembly;
            _assembly = typeof(Utils).Assembly;
            if (!fileName.StartsWith(TABLE_STRUCT_FILE_NAME_PREFIX))
                fileName = TABLE_STRUCT_FILE_NAME_PREFIX + fileName;

            using (var stream = _assembly.GetManifestResourceStream(fileName))
            using (var sr = new StreamReader(stream))
            {
                return sr.ReadToEnd();
            }
        }

        public static XmlSerializer Seriazlier
        {
            get
            {
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer();
                }

                return _serializer;
            }
        }

        /// <summary>
        /// Skips control characters and spaces, such as group separators, and stops after 31 kept
        /// characters; shorter input comes back whole, minus those characters.
        /// </summary>
        public static string GetTruncteNormalizeCIS(string fullCis)
        {
            var retVal = new StringBuilder();

            foreach(var c in fullCis)
            {
                if (c <= ' ')
                    continue;

                retVal.Append(c);

                if (retVal.Length == 31)
                    break;
            }

            return retVal.ToString();
        }

    }
}
