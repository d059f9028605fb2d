/*
 * Pairs a string identifier with an integer version number and carries both through .NET runtime
 * serialization by hand. GetObjectData writes "version" every time but writes "id" only when it is
 * set. The private constructor reads back only the keys that are present, converting each one to
 * its field's type. Both setters call their change hooks only when the new value differs from the
 * old one.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using Alnotor.DataCollection;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse
{
    
    /// <summary>
    /// Версия объекта. Внутренний тип системы. Применяется для отслеживания версий объектов (например позиций номенклатуры)
    /// </summary>
    [EntityType(EntityTypeCode.Entity), EntityBind("Alnotor.Warehouse.EntityVersion")]
    [Summary("Версия объекта. Внутренний тип системы. Применяется для отслеживания версий объектов (например позиций номенклатуры)")]
    [LocalizedName("EntityVersion", "ru-RU")]
    [LocalizedName("EntityVersion")] //en locale implicity
    [ProgId("Alnotor.Warehouse.EntityVersion"), Guid("2cc234ba-1e0e-4207-8c09-3361bb05ef01")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    
    public class EntityVersion : ISerializable
    {
        private string id;
        private int version;

        /// <summary>
        /// Клиентский конструктор.
        /// </summary>
        public EntityVersion()
        {
        }

        #region ISerializable Members

        private EntityVersion(SerializationInfo info, StreamingContext context)
        {
            // All entries go into a hashtable first so that each key can be tested with Contains.
            // Calling info.GetValue for a name that was never added throws, and that is the case
            // here whenever id was null on write.
            System.Collections.Hashtable fields = new System.Collections.Hashtable();

            foreach(SerializationEntry entry in info)
                fields.Add(entry.Name, entry.Value);

            // When "id" is absent, id stays null, which matches what GetObjectData skipped.
            if (fields.Contains("id"))
                id = Convertion.Convert(fields["id"], typeof(string)) as string;
            // When "version" is absent, version keeps its default of 0.
            if (fields.Contains("version"))
                version = (int)Convertion.Convert(fields["version"], typeof(int));
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null id writes no entry at all, so it does not become a stored null value.
            if (id != null)
                info.AddValue("id", id);
            info.AddValue("version", version);
        }

        #endregion

        #region Attributes of XML

        /// <summary>
        /// Идентификатор объекта.
        /// </summary>
        [LocalizedName("Id", "ru-RU")]
        [LocalizedName("Id")]
        [Summary("Идентификатор объекта.")]
        [Primary]
        public string Id
        {
            get { return id; }
            set
            {
                // Assigning an equal string, including null over null, skips OnIdChanged.
                if (id != value)
                {
                    id = value;
                    OnIdChanged();
                }
            }
        }

        /// <summary>
        /// Метод является вызываемым обработчиком событий при изменении свойства <see cref="Alnotor.Warehouse.EntityVersion.Id">Id</see>.
        /// </summary>
        protected virtual void OnIdChanged() { }

        /// <summary>
        /// Версия объекта.
        /// </summary>
        [LocalizedName("Version", "ru-RU")]
        [LocalizedName("Version")]
        [Summary("Номер версии объекта.")]
        public int Version
        {
            get { return version; }
            set
            {
                // For example, setting 3 when version is already 3 leaves OnVersionChanged
                // uncalled.
                if (version != value)
                {
                    version = value;
                    OnVersionChanged();
                }
            }
        }

        /// <summary>
        /// Метод является вызываемым обработчиком событий при изменении свойства <see cref="Alnotor.Warehouse.EntityVersion.Version">Version</see>.
        /// </summary>
        protected virtual void OnVersionChanged() { }

        #endregion
    }
}
