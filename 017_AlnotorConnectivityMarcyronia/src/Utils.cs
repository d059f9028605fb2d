/*
 * Shared helpers that load table-structure XML embedded in this assembly, provide a lazily created
 * XmlSerializer and cut a marking code to its first 31 visible characters.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Connectivity.Marcyronia
{
    public static class Utils
    {
        private const string TABLE_STRUCT_FILE_NAME_PREFIX = "Alnotor.Connectivity.Marcyronia.DB.TableStruct.";

        public static string LoadTableStructXml(string fileName)
        {
            Assembly currentAssembly = typeof(Utils).Assembly;

            // Accepts either a bare file name or the full resource name, and adds the prefix only
            // when it is absent. An unknown name gives a null stream, which StreamReader rejects
            // with an exception.
            if (!fileName.StartsWith(TABLE_STRUCT_FILE_NAME_PREFIX))
            {
                fileName = TABLE_STRUCT_FILE_NAME_PREFIX + fileName;
            }

            using (Stream stream = currentAssembly.GetManifestResourceStream(fileName))
            {
                using (StreamReader sr = new StreamReader(stream))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        private static XmlSerializer _serializer;
        public static XmlSerializer Seriazlier
        {
            get
            {
                // Created on first access and reused afterwards; no locking is done.
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer();
                }

                return _serializer;
            }
        }

        public static string GetTruncteNormalizeCIS(string fullCis)
        {
            var ret = new StringBuilder();

            // Обрезаем по 31 символу, пропуская пробельные и служебные
            // Лучше перебором, чем регуляркой)

            string str = fullCis;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (c > 0x20)
                {
                    ret.Append(c);

                    if (ret.Length == 31)
                        break;
                }
            }

            return ret.ToString();
        }
    }
}
