using Alnotor.Eaf.Model;

namespace Alnotor.Eaf {

    /// <summary>
    /// Базовый класс для записи о коммерческом событии, который может участвовать в установлении связи Many2 с другими EntityObject
    /// </summary>
    /// <typeparam name="TEntity">Тип коммерческого объекта этой записи</typeparam>
    public abstract class EntryObject<TEntity> : EntryObject
        where TEntity : EntityObject {

        /// <summary>
        /// Set on creation, on loading from the database, and by Edit; every hook below
        /// dereferences it.
        /// </summary>
        private TEntity entity;

        protected EntryObject(TEntity entity)
            : base(entity) {
        }

        /// <summary>
        /// Заглушка. Нельзя вызвать этот конструктор напрямую.
        /// </summary>
        protected EntryObject()
            : base() {
            // Only the constructor taking an entity may be used; constructorParams[0] must be the
            // owning entity.
            throw new System.NotSupportedException();
        }

        protected override void OnCreateNew(object[] constructorParams) {
            base.OnCreateNew(constructorParams);
            EntryTypeInfo ti = (EntryTypeInfo)ServerData.GetTypeInfo(this.GetType());
            entity = constructorParams[0] as TEntity;
            // The entity is told before the reference Uid is stored, so it sees the entry while
            // that property is still unset.
            entity.OnEntryCreating(this);
            this.SetPersistentRawValue(ti.ReferencedPropertyName, entity.Uid); // prepare entityUid for this entry
        }

        internal override void BeforeDeserializedFromDatabase_Internal() {
            // The entity is resolved from the key before base deserialization runs, so hooks fired
            // during loading have a valid entity.
            System.Guid entityID = key.entityUid;
            entity = ServerData.RequestEntityObject<TEntity>(entityID);
            base.BeforeDeserializedFromDatabase_Internal();
        }

        /// <summary>
        /// Ссылка на коммерческий объект, к которому относица эта запись
        /// </summary>
        public TEntity Entity {
            get { return this.entity; }
        }

        internal override DomainObject EntityInternal {
            get { return this.entity; }
        }

        /// <summary>
        /// Дополнительная проверка состояния при изменении записи
        /// </summary>
        protected internal new EntryObject<TEntity> Edit(TEntity entity) {
            var res = base.Edit() as EntryObject<TEntity>;
            res.entity = entity;
            // The edited copy is rebound to the given entity, which may differ from the old one.
            entity.AcceptUncommittedEntry(res);
            return res;
        }

        protected override void OnValueChanged(string propertyName) {
            this.entity.AcceptEntryChanged(this, propertyName);
            base.OnValueChanged(propertyName);
        }

        /// <summary>
        /// Undoing the creation is reported to the entity as a deletion, and undoing a deletion as
        /// a creation.
        /// </summary>
        protected override void OnUndoObjectCreated() {
            this.entity.OnEntryDeleting(this);
        }

        protected override void OnUndoObjectDeleted() {
            this.entity.OnEntryCreating(this);
        }

        protected override void OnDeleting() {
            this.entity.OnEntryDeleting(this);
            base.OnDeleting();
        }
    }
}
