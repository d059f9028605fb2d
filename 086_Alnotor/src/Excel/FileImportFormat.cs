/*
 * Describes an import layout, a first row index and a list of fields, and reads and writes it as
 * XML through one serializer shared by all instances. The static constructor registers this
 * assembly with the serializer's type provider before any load or save. Each field's aliases are
 * held in a collection that converts to and from one '|'-separated string.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Alnotor.Xml;

namespace Alnotor.Excel
{
    public class FileImportFormat
    {
        private static XmlSerializer xml;

        static FileImportFormat()
        {
            xml = new XmlSerializer();
            xml.TypeProvider.RegisteredAssemblies.Add(typeof(FileImportFormat).Assembly);
        }

        private int firstRowIndex;

        public int FirstRowIndex
        {
            get { return firstRowIndex; }
            set { firstRowIndex = value; }
        }

        private List<FileImportFormatField> fields = new List<FileImportFormatField>();

        public List<FileImportFormatField> Fields
        {
            get { return fields; }
        }

        public static XmlSerializer Xml
        {
            get { return xml; }
        }

        /// <summary>
        /// A relative name is resolved against the application's base directory rather than the
        /// current directory; Save uses its name as given.
        /// </summary>
        public static FileImportFormat LoadXmlFile(string filename)
        {
            if (!System.IO.Path.IsPathRooted(filename))
                filename = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filename);
            
            return (FileImportFormat)xml.DeserializeFile(filename);
        }

        public void Save(string filename)
        {
            xml.Serialize(this, filename);
        }

    }

    [TypeConverter(typeof(FileImportFormatFieldAliasesCollectionConverter))]
    public class FileImportFormatFieldAliasesCollection : Collection<string>
    {
        public FileImportFormatFieldAliasesCollection()
        {
        }

        /// <summary>
        /// Splits on '|' and trims each part: "Name | Full name" gives two aliases, and an empty
        /// string gives one empty alias.
        /// </summary>
        public static FileImportFormatFieldAliasesCollection Parse(string s)
        {
            FileImportFormatFieldAliasesCollection ret = new FileImportFormatFieldAliasesCollection();
            string[] spls = s.Split('|');
            foreach (string c in spls)
                ret.Add(c.Trim());
            return ret;
        }

        public override string ToString()
        {
            return String_ExtensionMethods.Join("|", (System.Collections.IEnumerable)this);
        }
    }
}
