/*
 * Describes a label template by a name and a template code, optionally placed in a local
 * subdirectory. Its full name is either the bare name or the directory and name joined by the path
 * separator. FullName builds that combined form and GetNameFromFullName splits it back, and
 * template collections use that form to tell templates apart. ISerializable writes only the name
 * and the code, so DirName and LabelType exist only in memory.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Шаблон этикетки
    /// </summary>
    [
    EntityType(EntityTypeCode.Entity),
    EntityBind("Alnotor.Warehouse.LabelTemplate"),
    Summary("Шаблон этикетки", ""),
    LocalizedName("LabelTemplate", "ru-RU"),
    LocalizedName("LabelTemplate", ""),
    Guid("949c0ea8-a63a-49a1-ab27-ecbe6acab44a"),
    ProgId("Alnotor.Warehouse.LabelTemplate"),
    ClassInterface(ClassInterfaceType.AutoDual)
    ]
    public class LabelTemplate : ISerializable
    {
        #region Fields
        private String name;
        private String templateCode;
        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        public LabelTemplate()
        {
        }

        /// <summary>
        /// Локальный подкаталог с шаблонами. Не сохраняется при сериализации.
        /// </summary>
        public String DirName { get; set; }

        /// <summary>
        ///  Полное имя шаблона. Если есть каталог, то в формате [Каталог]\[Имя шаблона]. Если каталога нет - здесь только имя шаблона.
        /// </summary>
        public String FullName()
        {
            // With no directory the full name is the name alone, so a template named Price with
            // DirName null or empty has FullName Price.
            if (String.IsNullOrEmpty(DirName))
            {
                return Name;
            }

            // Path.Combine inserts the platform's directory separator. With DirName Zebra and Name
            // Price on Windows this gives Zebra\Price, the form GetNameFromFullName splits.
            return Path.Combine(DirName, Name);
        }

        /// <summary>
        /// Получить имя шаблона из его полного имени.
        /// </summary>
        public static String GetNameFromFullName(String name, out String dirName)
        {
            dirName = null;
            // Splits at the first backslash only. Zebra\Price gives dirName Zebra and name Price,
            // and A\B\C gives dirName A and name B\C. A name without a backslash comes back
            // unchanged with dirName null, and a null name throws from IndexOf.
            int i = name.IndexOf("\\");
            if (i == -1)
            {
                return name;
            }

            dirName = name.Substring(0, i);
            return name.Substring(i + 1);
        }

        private LabelTemplate(SerializationInfo info, StreamingContext context)
        {
            // Entries are gathered into a table so absent ones are skipped and leave their fields
            // null. DirName and LabelType are never restored and keep their defaults.
            Hashtable fields = new Hashtable();
            SerializationInfoEnumerator e = info.GetEnumerator();
            while (e.MoveNext())
            {
                SerializationEntry entry = e.Current;
                fields.Add(entry.Name, entry.Value);
            }

            if (fields.Contains("name"))
            {
                name = Convertion.Convert(fields["name"], typeof(String)) as String;
            }

            if (fields.Contains("templateCode"))
            {
                templateCode = Convertion.Convert(fields["templateCode"], typeof(String)) as String;
            }
        }
        /// <summary>
        /// Имя шаблона
        /// </summary>
        [
        LocalizedName("Name", "ru-RU"),
        LocalizedName("Name", ""),
        Summary("Уникальное наименование шаблона.", ""),
        Primary
        ]
        public String Name
        {
            get { return name; }
            set
            {
                // String != compares contents, so the hook runs only when the name actually
                // changes.
                if (name != value)
                {
                    name = value;
                    OnNameChanged();
                }
            }
        }
        /// <summary>
        /// OnNameChanged
        /// </summary>
        protected virtual void OnNameChanged()
        {
        }

        /// <summary>
        /// Код шаблона
        /// </summary>
        [
        LocalizedName("TemplateCode", "ru-RU"),
        LocalizedName("TemplateCode", ""),
        Summary("Код шаблона.", "")
        ]
        public String TemplateCode
        {
            get { return templateCode; }
            set
            {
                if (templateCode != value)
                {
                    templateCode = value;
                    OnTemplateCodeChanged();
                }
            }
        }

        /// <summary>
        /// LabelType
        /// </summary>
        [Browsable(false)]
        public LabelTypes LabelType { get; set; }
        /// <summary>
        /// OnTemplateCodeChanged
        /// </summary>
        protected virtual void OnTemplateCodeChanged()
        {
        }
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Null members are left out, and the constructor above reads them back as null.
            if (name != null)
            {
                info.AddValue("name", name);
            }
            if (templateCode != null)
            {
                info.AddValue("templateCode", templateCode);
            }
        }
    }
}
