using System;
using System.Collections.Generic;
using System.ComponentModel;
using Alnotor.Eaf.Model;

namespace Alnotor.Eaf
{
    /// <summary>
    /// The base of every EAF business object: property values by name (the stored ones and the
    /// uncommitted changes over them), change tracking with undo/redo in the data scopes that hold
    /// the object, validation, commit into the database through ServerData and rollback.
    /// </summary>
    public abstract class DomainObject : INotifyPropertyChanged
    {
        /// <summary>Stored values (as read from the database, or set as persistent defaults).</summary>
        internal Dictionary<string, object> persistentData;
        /// <summary>Uncommitted changes over persistentData.</summary>
        internal Dictionary<string, object> data;
        /// <summary>The object this one is an editing copy of (see Edit), else null.</summary>
        internal DomainObject parentObject;
        internal List<DataScope> dataScopes;

        bool existInDatabase;
        bool deleteMark;
        bool isDeleted;
        bool isForbidden;
        ulong changeTimestamp;
        DataScopeState state;

        protected DomainObject()
            : this(new object[0])
        {
        }

        protected DomainObject(params object[] constructorParams)
        {
            InitFields();
            OnCreateNew(constructorParams);
        }

        protected DomainObject(EafUri uri)
        {
            InitFields();
            OnCreateNew(uri);
        }

        void InitFields()
        {
            persistentData = new Dictionary<string, object>();
            data = new Dictionary<string, object>();
            dataScopes = new List<DataScope>();
        }

        /// <summary>
        /// Initialization of a newly created object (runs inside the base constructor).
        /// </summary>
        protected virtual void OnCreateNew(object[] constructorParams)
        {
            existInDatabase = false;
            changeTimestamp = ServerData.GetTimestamp();
            ServerData.OnObjectCreated(this);
        }

        /// <summary>
        /// Initialization of an object loaded by its URI.
        /// </summary>
        internal virtual void OnCreateNew(EafUri uri)
        {
            existInDatabase = true;
            ServerData.OnObjectLoaded(this);
        }

        /// <summary>The key the object is found by in the caches and the database.</summary>
        public abstract object Key { get; }

        internal abstract void AssignKey_Internal(object key);

        /// <summary>
        /// Called on an object made without a constructor before the database row fills it.
        /// </summary>
        internal virtual void BeforeDeserializedFromDatabase_Internal()
        {
            if (persistentData == null) InitFields();
            existInDatabase = true;
        }

        internal virtual void AfterDeserializedFromDatabase_Internal()
        {
            OnPropertyChanged(string.Empty);
        }

        #region State

        public DomainTypeInfo TypeInfo
        {
            get { return ServerData.GetTypeInfo(this); }
        }

        /// <summary>Opened, or Committing/Rollbacking while a commit or rollback runs.</summary>
        public DataScopeState State { get { return state; } }

        public bool ExistInDatabase { get { return existInDatabase; } }

        public bool IsNewObject { get { return !existInDatabase; } }

        /// <summary>Marked for deletion; the deletion is stored on commit.</summary>
        public bool DeleteMark { get { return deleteMark; } }

        /// <summary>Deleted for good (committed deletion).</summary>
        public bool IsDeleted { get { return isDeleted; } }

        /// <summary>A new object whose creation was rolled back: it no longer exists.</summary>
        public bool IsForbidden { get { return isForbidden; } }

        /// <summary>
        /// An object that the program's own assembly persists: grids show it read-only. Domain types with such
        /// objects override it.
        /// </summary>
        public virtual bool IsAssemblyPersisted { get { return false; } }

        public bool HaveUncommittedChanges()
        {
            if (isDeleted || isForbidden) return false;
            return data.Count > 0 || deleteMark || !existInDatabase;
        }

        /// <summary>
        /// True when the object has uncommitted changes made after the given timestamp.
        /// </summary>
        public virtual bool HaveUncommittedChanges(ulong timestamp)
        {
            return HaveUncommittedChanges() && changeTimestamp > timestamp;
        }

        #endregion

        #region Values

        bool TryGetRawValue(Dictionary<string, object> values, string propertyName, out object value)
        {
            if (values.TryGetValue(propertyName, out value)) return true;
            DomainTypeInfo ti = TypeInfo;
            DomainPropertyInfo pi = ti == null ? null : (ti.Properties[propertyName] ?? ti.ExtensionProperties[propertyName]);
            return pi != null && pi.UnderlyingPropertyName != propertyName && values.TryGetValue(pi.UnderlyingPropertyName, out value);
        }

        /// <summary>
        /// The stored value of a property (in database data mode), else its current value.
        /// </summary>
        public object GetRawValue(string propertyName)
        {
            object value;
            if (!ServerData.IsInDatabaseDataMode() && TryGetRawValue(data, propertyName, out value)) return value;
            if (TryGetRawValue(persistentData, propertyName, out value)) return value;
            return null;
        }

        /// <summary>
        /// The value of a property, converted from its stored form and formatted by its constraints.
        /// </summary>
        public object GetValue(string propertyName)
        {
            object value = GetRawValue(propertyName);
            DomainTypeInfo ti = TypeInfo;
            DomainPropertyInfo pi = ti == null ? null : (ti.Properties[propertyName] ?? ti.ExtensionProperties[propertyName]);
            if (pi != null)
            {
                value = pi.ConvertFromRawValue(value);
                value = pi.Constraints.Format(this, value);
            }
            return value;
        }

        public Guid GetGuidValue(string propertyName)
        {
            object value = GetValue(propertyName);
            return value == null ? Guid.Empty : (Guid)value;
        }

        /// <summary>
        /// Sets a property as an undoable change: the scopes holding the object record it.
        /// </summary>
        public void SetValue(string propertyName, object value)
        {
            DomainTypeInfo ti = TypeInfo;
            DomainPropertyInfo pi = ti == null ? null : (ti.Properties[propertyName] ?? ti.ExtensionProperties[propertyName]);
            if (pi != null) value = pi.ConvertToRawValue(value);

            object oldValue = GetRawValue(propertyName);
            if (Equals(oldValue, value)) return;

            UndoRedoCommand command = new UndoRedoPropertyChangedCommand(this, propertyName, oldValue, value);
            command.Execute();
            foreach (DataScope scope in dataScopes)
                if (scope.UndoRedoStack != null)
                    scope.UndoRedoStack.TrackCommand(command);
        }

        /// <summary>
        /// Sets a property's uncommitted value without recording an undo step.
        /// </summary>
        internal void SetRawValue(string propertyName, object value)
        {
            // An edit back to the stored value is no longer a change.
            object stored;
            if (persistentData.TryGetValue(propertyName, out stored) && Equals(stored, value))
                data.Remove(propertyName);
            else
                data[propertyName] = value;
            changeTimestamp = ServerData.GetTimestamp();
            OnValueChanged(propertyName);
        }

        /// <summary>
        /// Sets a stored value (defaults of a new object, keys), which is not a change.
        /// </summary>
        protected internal void SetPersistentRawValue(string propertyName, object value)
        {
            persistentData[propertyName] = value;
        }

        /// <summary>
        /// The object that a pair of type Guid and Uid properties refers to.
        /// </summary>
        public DomainObjectWithUid GetRef(string typeGuidPropertyName, string uidPropertyName)
        {
            return ServerData.RequestDomainObject(GetGuidValue(typeGuidPropertyName), GetGuidValue(uidPropertyName));
        }

        public void SetRef(string typeGuidPropertyName, string uidPropertyName, DomainObjectWithUid value)
        {
            SetValue(typeGuidPropertyName, value == null ? Guid.Empty : value.GetType().GUID);
            SetValue(uidPropertyName, value == null ? Guid.Empty : value.Uid);
        }

        /// <summary>
        /// The object of a known type that a Uid property refers to.
        /// </summary>
        public T GetRef<T>(string uidPropertyName) where T : DomainObjectWithUid
        {
            return (T)ServerData.RequestDomainObject(typeof(T), GetGuidValue(uidPropertyName));
        }

        public void SetRef<T>(string uidPropertyName, T value) where T : DomainObjectWithUid
        {
            SetValue(uidPropertyName, value == null ? Guid.Empty : value.Uid);
        }

        protected virtual void OnValueChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
            DomainTypeInfo ti = TypeInfo;
            List<string> dependent;
            if (ti != null && ti.propertyInfluenceLookup.TryGetValue(propertyName, out dependent))
                foreach (string name in dependent)
                    OnPropertyChanged(name);
            OnChanged();
        }

        protected virtual void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        internal void AcceptAssociationChanged(DomainAssociationObject association)
        {
            OnChanged();
        }

        public event EventHandler Changed;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Validation

        /// <summary>
        /// Checks the object's rules: its properties' constraints and what OnValidate adds.
        /// </summary>
        public ValidationResult Validate()
        {
            ValidationResult result = new ValidationResult(this);
            OnValidate(result);
            return result;
        }

        protected virtual void OnValidate(ValidationResult result)
        {
            DomainTypeInfo ti = TypeInfo;
            if (ti == null) return;
            foreach (DomainPropertyInfo pi in ti.Properties)
                pi.Constraints.Validate(this, GetValue(pi.PropertyName), result);
        }

        #endregion

        #region Commit, rollback, delete

        /// <summary>
        /// Validates the object and stores its changes: an editing copy passes them to its
        /// original, which is committed in turn; an invalid object throws ValidationException.
        /// </summary>
        public void Commit()
        {
            if (isDeleted || isForbidden) return;
            if (!HaveUncommittedChanges()) return;

            ValidationResult result = Validate();
            if (!result.IsValid)
            {
                ServerData.RaiseValidationFails(result);
                throw new ValidationException(result);
            }

            state = DataScopeState.Committing;
            try
            {
                CommitValidated();
            }
            finally
            {
                state = DataScopeState.Opened;
            }
            OnPropertyChanged(string.Empty);
        }

        void CommitValidated()
        {
            OnCommitting();

            if (parentObject != null)
            {
                foreach (var kv in data)
                    parentObject.SetRawValue(kv.Key, kv.Value);
                foreach (var kv in data)
                    persistentData[kv.Key] = kv.Value;
                data.Clear();
                if (deleteMark)
                {
                    deleteMark = false;
                    isDeleted = true;
                    parentObject.Delete();
                }
                parentObject.Commit();
            }
            else if (!existInDatabase && deleteMark)
            {
                // Created and deleted before it was ever stored: nothing to write.
                deleteMark = false;
                isDeleted = true;
                data.Clear();
            }
            else
            {
                if (!existInDatabase)
                {
                    foreach (var kv in data)
                        persistentData[kv.Key] = kv.Value;
                    data.Clear();
                }
                ServerData.CommitChangesIntoDatabase(this);
            }
        }

        /// <summary>
        /// Called when the object is being committed.
        /// </summary>
        protected virtual void OnCommitting()
        {
        }

        internal void OnCommittedIntoDatabase()
        {
            foreach (var kv in data)
                persistentData[kv.Key] = kv.Value;
            data.Clear();
            existInDatabase = true;
        }

        internal void OnDeletedFromDatabase()
        {
            deleteMark = false;
            isDeleted = true;
            data.Clear();
        }

        /// <summary>
        /// Drops the uncommitted changes: a new object ceases to exist, a deleted one comes back.
        /// </summary>
        public void Rollback()
        {
            if (isDeleted || isForbidden) return;
            state = DataScopeState.Rollbacking;
            try
            {
                OnRollbacking();
            }
            finally
            {
                state = DataScopeState.Opened;
            }
            data.Clear();
            if (!existInDatabase && parentObject == null)
            {
                isForbidden = true;
                ServerData.OnUndoObjectCreated(this);
                OnUndoObjectCreated();
            }
            else if (deleteMark)
            {
                deleteMark = false;
                ServerData.OnUndoObjectDeleted(this);
                OnUndoObjectDeleted();
            }
            OnPropertyChanged(string.Empty);
            OnChanged();
        }

        /// <summary>
        /// Called when the object is being rolled back.
        /// </summary>
        protected virtual void OnRollbacking()
        {
        }

        protected virtual void OnUndoObjectCreated()
        {
        }

        protected virtual void OnUndoObjectDeleted()
        {
        }

        /// <summary>
        /// Marks the object for deletion (an undoable change); the deletion is stored on commit.
        /// </summary>
        public void Delete()
        {
            if (deleteMark || isDeleted || isForbidden) return;
            UndoRedoCommand command = new UndoRedoDeleteObjectCommand(this);
            OnDeleting();
            deleteMark = true;
            changeTimestamp = ServerData.GetTimestamp();
            ServerData.OnObjectDeleted(this);
            foreach (DataScope scope in dataScopes)
                if (scope.UndoRedoStack != null)
                    scope.UndoRedoStack.TrackCommand(command);
            OnChanged();
        }

        /// <summary>
        /// Called before the object is marked for deletion.
        /// </summary>
        protected virtual void OnDeleting()
        {
        }

        internal DomainObject_Memento GetMemento()
        {
            DomainObject_Memento memento = new DomainObject_Memento();
            memento.data = new Dictionary<string, object>(data);
            memento.existsInDatabase = existInDatabase;
            memento.deleteMark = deleteMark;
            return memento;
        }

        /// <summary>
        /// Brings a rolled-back or deleted object back in the state the memento holds.
        /// </summary>
        internal void Resurrect(DomainObject_Memento memento)
        {
            data = new Dictionary<string, object>(memento.data);
            existInDatabase = memento.existsInDatabase;
            deleteMark = memento.deleteMark;
            isForbidden = false;
            isDeleted = false;
            changeTimestamp = ServerData.GetTimestamp();
            ServerData.OnUndoObjectDeleted(this);
            OnPropertyChanged(string.Empty);
            OnChanged();
        }

        #endregion

        #region Editing copies

        /// <summary>
        /// Makes an editing copy: it shows the object's current values and keeps its key; its
        /// commit passes the changes to this object.
        /// </summary>
        public DomainObject Edit(DataScope inScope)
        {
            DomainObject copy = (DomainObject)MemberwiseClone();
            copy.parentObject = this;
            copy.persistentData = new Dictionary<string, object>(persistentData);
            foreach (var kv in data)
                copy.persistentData[kv.Key] = kv.Value;
            copy.data = new Dictionary<string, object>();
            copy.dataScopes = new List<DataScope>();
            copy.PropertyChanged = null;
            copy.Changed = null;
            OnCopyCreated(copy);
            if (inScope != null)
                inScope.AddObject(copy);
            return copy;
        }

        public DomainObject Edit()
        {
            return Edit(null);
        }

        /// <summary>
        /// Called when an editing copy of the object has been made.
        /// </summary>
        protected virtual void OnCopyCreated(DomainObject copy)
        {
        }

        #endregion
    }

    /// <summary>
    /// A domain object identified by a Guid.
    /// </summary>
    public abstract class DomainObjectWithUid : DomainObject
    {
        protected DomainObjectWithUid()
            : base()
        {
        }

        protected DomainObjectWithUid(params object[] constructorParams)
            : base(constructorParams)
        {
        }

        protected DomainObjectWithUid(EafUri uri)
            : base(uri)
        {
        }

        public abstract Guid Uid { get; }
    }

    /// <summary>
    /// The address of a stored object: its type and Uid.
    /// </summary>
    public class EafUri
    {
        Type referenceType;
        Guid uid;

        public EafUri(Type referenceType, Guid uid)
        {
            this.referenceType = referenceType;
            this.uid = uid;
        }

        public Type ReferenceType { get { return referenceType; } }

        public Guid Uid { get { return uid; } }
    }

    /// <summary>
    /// An object that can be addressed by an EafUri.
    /// </summary>
    public interface IUriAccessible
    {
        EafUri GetUri();
    }
}
