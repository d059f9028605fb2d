using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using Alnotor.Eaf.Core;
using Alnotor.Reflect;

namespace Alnotor.Eaf
{
	/// <summary>
	/// A base class for persistent business objects.
	/// </summary>
	public abstract class EntityObject : DomainObjectWithUid, IUriAccessible, System.Runtime.InteropServices.Expando.IExpando, IReflect
	{
		/// <summary>
		/// Uid value for an entity.
		/// </summary>
		private Guid uid;

		/// <summary>
		/// Creates a new entity.
		/// </summary>
		protected EntityObject() : base()
		{
			// The field still holds Guid.Empty here because OnCreateNew has not run yet; only the
			// "Uid" slot is registered, not the final value.
			SetPersistentRawValue("Uid", uid);
		}

		/// <summary>
		/// Loads a persisted entity.
		/// </summary>
		/// <param name="uri">Database key to load entity from.</param>
		protected EntityObject( EafUri uri )
			: base(uri)
		{
			SetPersistentRawValue("Uid", uid);
		}

		/// <summary>
		/// Initialization procedure for newly created entities.
		/// </summary>
		/// <param name="constructorParams">Constructor parameters.</param>
		protected override void OnCreateNew(object[] constructorParams)
		{
			// A new entity gets a fresh Guid, so AssignKey_Internal's empty-Guid check is never
			// hit by freshly created objects.
			uid = Guid.NewGuid();
			base.OnCreateNew (constructorParams);
		}

		/// <summary>
		/// Initialization procedure for newly loaded instances.
		/// </summary>
		internal override void OnCreateNew(EafUri uri)
		{
			// The URI must describe this exact runtime type; a URI for a base or sibling type
			// would load the wrong row shape.
			Debug.Assert(uri.ReferenceType.GUID == this.GetType().GUID);

			// The URI is kept so GetUri returns the key this instance was loaded from; newly
			// created entities leave it null.
			this.uri = uri;
			uid = uri.Uid;

			base.OnCreateNew (uri);
		}

		/// <summary>
		/// Uid value for an entity.
		/// </summary>
		/// <remarks>
		/// Some external tools require that entities are accessed by their Uid. It is recommended, however, to create semantic keys for your entities.
		/// </remarks>
		[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1721:PropertyNamesShouldNotMatchGetMethods" )]
		public override Guid Uid
		{
			get
			{
				return uid;
			}
		}

		/// <summary>
		/// Field value required by the base class.
		/// </summary>
		public override object Key
		{
			get
			{
				return uid;
			}
		}

		/// <summary>
		/// Used internally to assign proper field value.
		/// </summary>
		/// <param name="key">Guid value of the field.</param>
		internal override void AssignKey_Internal(object key)
		{
			// Throws InvalidCastException if the key is not a Guid.
			Guid value = (Guid)key;
			if (Guid.Empty.Equals(value))
				throw new ArgumentException("Value cannot be the empty Guid.", "uid");
			this.uid = value;
		}

		/// <summary>
		/// Called when the object has been deserialized.
		/// </summary>
		internal override void AfterDeserializedFromDatabase_Internal()
		{
			base.AfterDeserializedFromDatabase_Internal();

			// Entry lists are built lazily, so an entity whose lists were never requested has
			// nothing to refresh.
			if (entryListLookup != null)
				foreach (EntryList item in entryListLookup.Values)
					item.Refresh();
		}

		/// <summary>
		/// Creates a copy of the entity, using reflection to copy property values.
		/// </summary>
		/// <remarks>
		/// The copied entity is marked as a new object.Uid cannot be set.
		/// </remarks>
		/// <param name="inScope">Scope in which to create a copy.</param>
		/// <returns>A copy of the entity.</returns>
		public new EntityObject Edit(DataScope inScope)
		{
			return base.Edit(inScope) as EntityObject;
		}

		/// <summary>
		/// Creates a copy of the entity, using reflection to copy property values.
		/// </summary>
		/// <remarks>
		/// The copied entity is marked as a new object. Uid cannot be set.
		/// </remarks>
		/// <returns>A copy of the entity.</returns>
		public new EntityObject Edit()
		{
			return base.Edit() as EntityObject;
		}

		/// <summary>
		/// Called when an instance of the class has been copied.
		/// </summary>
		/// <param name="copy">Copy that has been created.</param>
		protected override void OnCopyCreated(DomainObject copy)
		{
			(copy as EntityObject).entryListLookup = new Dictionary<Type, EntryList>();
			base.OnCopyCreated(copy);
		}

		/// <summary>
		/// Collection of entries.
		/// </summary>
		DomainObjectCollection uncommittedEntries;

		/// <summary>
		/// Collection of entries.
		/// </summary>
		protected DomainObjectCollection UncommittedEntries
		{
			get
			{
				return uncommittedEntries;
			}
		}

		/// <summary>
		/// Registers an entry once and adds it to every data scope this entity belongs to, so
		/// scopes track the entry's changes too.
		/// </summary>
		internal new void AcceptUncommittedEntry(EntryObject entry)
		{
			if (uncommittedEntries==null)
				uncommittedEntries=new DomainObjectCollection();
			// Duplicates are ignored, so repeated change notifications for the same entry do not
			// add it to the scopes again.
			if (!uncommittedEntries.Contains(entry))
			{
				uncommittedEntries.Add(entry);
				foreach (DataScope scope in dataScopes)
					scope.AddObject(entry);
			}
		}

		/// <summary>
		/// Order matters: the entry is registered before the list and the entity raise their
		/// notifications, so handlers already see it as uncommitted.
		/// </summary>
		internal void AcceptEntryChanged(EntryObject entry, string propertyName)
		{
			AcceptUncommittedEntry(entry);

			EntryList entryList = GetEntryList(entry.GetType());
			if (entryList!=null)
				entryList.OnEntryChanged(entry, propertyName);

			OnEntryChanged(entry, propertyName);
			OnChanged();
		}

		protected virtual void OnEntryChanged(EntryObject entry, string propertyName)
		{
		}

		public override bool HaveUncommittedChanges(ulong timestamp)
		{
			// True if the entity itself or any pending entry changed since the timestamp; returns
			// on the first match.
			if (base.HaveUncommittedChanges (timestamp))
				return true;
			if (uncommittedEntries!=null)
				foreach (DomainObject obj in uncommittedEntries)
					if (obj.HaveUncommittedChanges(timestamp))
						return true;
			return false;
		}

		/// <summary>
		/// Called when the object is being committed.
		/// </summary>
		protected override void OnCommitting()
		{
			// Entries are committed before the entity's own commit; deleted entries are dropped,
			// and the rest stay tracked for later changes.
			if (uncommittedEntries!=null)
			{
				DomainObjectCollection committedEntries = new DomainObjectCollection();
				foreach (DomainObject entry in uncommittedEntries)
				{
					entry.Commit();
					if (!entry.IsDeleted)
						committedEntries.Add(entry);
				}
				uncommittedEntries = committedEntries;
			}
			base.OnCommitting ();
		}

		protected override void OnValidate(ValidationResult result)
		{
			// Each entry's validation result is nested under this entity's result before the
			// entity's own rules are added.
			if (uncommittedEntries!=null)
				foreach (DomainObject entry in uncommittedEntries)
					result.NestedResults.Add(entry.Validate());
			base.OnValidate (result);
		}

		/// <summary>
		/// Called when the object is being rolled back.
		/// </summary>
		protected override void OnRollbacking()
		{
			// Rolled-back entries that became forbidden are dropped; all others remain tracked.
			if (uncommittedEntries!=null)
			{
				DomainObjectCollection committedEntries = new DomainObjectCollection();
				foreach (DomainObject entry in uncommittedEntries)
				{
					entry.Rollback();
					if (!entry.IsForbidden)
						committedEntries.Add(entry);
				}
				uncommittedEntries = committedEntries;
			}

			base.OnRollbacking ();
		}

		/// <summary>
		/// Maintains referential integrity.
		/// </summary>
		protected override void OnDeleting()
		{
			// Every public EntryList property is found by reflection and its entries are deleted
			// before the entity, so child rows go first.
			foreach (System.Reflection.PropertyInfo info in GetType().GetProperties())
			{
				if (typeof(EntryList).IsAssignableFrom(info.PropertyType))
				{
					// Throws NullReferenceException if an EntryList property returns null.
					EntryList entryList = info.GetValue(this, null) as EntryList;
					// The entries are copied first because deleting an entry can change the list
					// being enumerated.
					List<EntryObject> entries = new List<EntryObject>(entryList.OfType<EntryObject>());
					//NOTE: Do NOT simplify to entryList.Clear() - the resulting code will fail with error 547 (Foreign key violation).
					foreach (EntryObject entry in entries)
						entry.Delete();
				}
			}
			base.OnDeleting ();
		}

		/// <summary>
		/// Executes a CLR-to-SQL many-to-many query on self-provided base of associations.
		/// </summary>
		/// <typeparam name="TEntityObject">Essentially refers to 'this'.</typeparam>
		/// <typeparam name="TAssociation">The association class.</typeparam>
		/// <param name="referencingMember">'this' reference in the association.</param>
		/// <returns>Objects on the association's other end.</returns>
		protected IQueryable<TAssociation> QueryAssociation<TEntityObject, TAssociation>( string referencingMember)
			where TEntityObject : EntityObject
			where TAssociation : DomainObject
		{
			return GetAssociation<TEntityObject, TAssociation>( referencingMember ).Select();
		}

		/// <summary>
		/// Executes a CLR-to-SQL many-to-many query on self-provided base of associations.
		/// </summary>
		/// <typeparam name="TEntityObject">Essentially refers to 'this'.</typeparam>
		/// <typeparam name="TAssociation">The association class.</typeparam>
		/// <typeparam name="TOtherEnd">Type of objects in the association's other end.</typeparam>
		/// <param name="referencingMember">'this' reference in the association.</param>
		/// <param name="resultMember">Reference to objects on the association's other end.</param>
		/// <returns>Objects on the association's other end.</returns>
		protected IQueryable<TOtherEnd> QueryAssociation<TEntityObject, TAssociation, TOtherEnd>( string referencingMember, string resultMember)
			where TEntityObject : EntityObject
			where TAssociation : DomainObject
		{
			DomainAssociationSet<TEntityObject, TAssociation, TOtherEnd> association = GetAssociation<TEntityObject, TAssociation, TOtherEnd>( referencingMember, resultMember );
			return association.Select();
		}

		/// <summary>
		/// Gets an association collection on self-provided base of associations.
		/// </summary>
		/// <typeparam name="TEntityObject">Essentially refers to 'this'.</typeparam>
		/// <typeparam name="TAssociation">The association class.</typeparam>
		/// <param name="referencingMember">'this' reference in the association.</param>
		/// <returns>An association set.</returns>
		protected DomainAssociationSet<TEntityObject, TAssociation> GetAssociation<TEntityObject, TAssociation>( string referencingMember)
			where TEntityObject : EntityObject
			where TAssociation : DomainObject
		{
			return new DomainAssociationSet<TEntityObject, TAssociation>(this as TEntityObject, referencingMember);
		}

		/// <summary>
		/// Gets an association collection on self-provided base of associations.
        /// </summary>
		/// <typeparam name="TEntityObject">Essentially refers to 'this'.</typeparam>
		/// <typeparam name="TAssociation">The association class.</typeparam>
		/// <typeparam name="TOtherEnd">Type of objects in the association's other end.</typeparam>
		/// <param name="referencingMember">'this' reference in the association.</param>
		/// <param name="resultMember">Reference to objects on the association's other end.</param>
		/// <returns>An association set.</returns>
		protected DomainAssociationSet<TEntityObject, TAssociation, TOtherEnd> GetAssociation<TEntityObject, TAssociation, TOtherEnd>( string referencingMember, string resultMember)
			where TEntityObject : EntityObject
			where TAssociation : DomainObject
		{
                return new DomainAssociationSet<TEntityObject, TAssociation, TOtherEnd>(this as TEntityObject, referencingMember, resultMember);
		}

		Dictionary<Type,EntryList> entryListLookup;

		/// <summary>
		/// Gets an association collection on self-provided base of associations.
		/// </summary>
		/// <typeparam name="TEntity">An essential part of self.</typeparam>
		/// <typeparam name="TEntry">Type of objects in the collection.</typeparam>
		/// <returns>An EntryList object linking the two types.</returns>
		protected internal EntryList<TEntity,TEntry> GetEntryList<TEntity, TEntry>()
			where TEntity : EntityObject
			where TEntry : EntryObject<TEntity>
		{
			// Looked up and added under a lock on this: the lookup and each list are created at
			// most once per entity and entry type.
			EntryList list;
			if (entryListLookup==null)
				lock (this)
					if (entryListLookup==null)
						entryListLookup = new Dictionary<Type, EntryList>();
			lock (this)
				if (!entryListLookup.TryGetValue(typeof(TEntry), out list))
				{
					list = new EntryList<TEntity,TEntry>((TEntity)(object)this);
					entryListLookup.Add( typeof(TEntry), list );
				}
			// Lists are keyed by entry type, so one entry type always maps to the same list,
			// created on first request.
			return (EntryList<TEntity, TEntry>)list;
		}

		/// <summary>
		/// Returns an EntryList for a given entry type, or null if there are no such entries.
		/// </summary>
		/// <param name="entryType">A concrete class inherited from EntryObject&lt;TEntity&gt;</param>
		/// <returns>EntryList containing entries of the specified type.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures" )]
		protected internal EntryList GetEntryList( Type entryType )
		{
			// Unlike the generic overload this never creates a list; it returns null when none was
			// requested yet.
			EntryList list;
			if (entryListLookup == null || !entryListLookup.TryGetValue(entryType, out list))
				return null;
			else
				return list;
		}

		internal new void OnEntryCreating(EntryObject entry)
		{
			AcceptUncommittedEntry(entry);

			// With no lists created there is nobody to notify, and OnChanged is skipped as well;
			// the entry is still registered above.
			if (entryListLookup==null)
				return;

			EntryList entryList = GetEntryList(entry.GetType());
			if (entryList!=null)
				entryList.OnEntryCreating(entry);

			OnChanged();
		}

		internal new void OnEntryDeleting(EntryObject entry)
		{
			AcceptUncommittedEntry(entry);

			if (entryListLookup==null)
				return;

			EntryList entryList = GetEntryList(entry.GetType());
			if (entryList!=null)
				entryList.OnEntryDeleting(entry);

			OnChanged();
		}

		public EafUri GetUri()
		{
			return uri;
		}

		EafUri uri;

		#region IReflect Members

		/// <summary>
		/// All reflection members are answered by the proxy for the runtime type, so late-bound
		/// callers see its aliased members.
		/// </summary>
		public PropertyInfo GetProperty(string name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers)
		{
			return ReflectionAliases.GetProxy(this.GetType()).GetProperty(name, bindingAttr, binder, returnType, types, modifiers);
		}

		PropertyInfo IReflect.GetProperty(string name, BindingFlags bindingAttr)
		{
			return ((IReflect)ReflectionAliases.GetProxy(this.GetType())).GetProperty(name, bindingAttr);
		}

		public FieldInfo[] GetFields(BindingFlags bindingAttr)
		{
			return ReflectionAliases.GetProxy(this.GetType()).GetFields(bindingAttr);
		}

		public FieldInfo GetField(string name, BindingFlags bindingAttr)
		{
			return ReflectionAliases.GetProxy(this.GetType()).GetField(name, bindingAttr);
		}

		public MemberInfo[] GetMembers(BindingFlags bindingAttr)
		{
			return ReflectionAliases.GetProxy(this.GetType()).GetMembers(bindingAttr);
		}

		public object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args, ParameterModifier[] modifiers, System.Globalization.CultureInfo culture, string[] namedParameters)
		{
			return ReflectionAliases.GetProxy(this.GetType()).InvokeMember(name, invokeAttr, binder, target, args, modifiers, culture, namedParameters);
		}

		public PropertyInfo[] GetProperties(BindingFlags bindingAttr)
		{
			return ReflectionAliases.GetProxy(this.GetType()).GetProperties(bindingAttr);
		}

		public MethodInfo GetMethod(string name, BindingFlags bindingAttr)
		{
			return ReflectionAliases.GetProxy(this.GetType()).GetMethod(name, bindingAttr);
		}

		MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers)
		{
			return ((IReflect)ReflectionAliases.GetProxy(this.GetType())).GetMethod(name, bindingAttr, binder, types, modifiers);
		}

		public MethodInfo[] GetMethods(BindingFlags bindingAttr)
		{
			return ReflectionAliases.GetProxy(this.GetType()).GetMethods(bindingAttr);
		}

		public MemberInfo[] GetMember(string name, BindingFlags bindingAttr)
		{
			return ReflectionAliases.GetProxy(this.GetType()).GetMember(name, bindingAttr);
		}

		[Browsable(false)]
		[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations" )]
		[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate" )]
		public Type UnderlyingSystemType
		{
			// Returns the runtime type of the entity itself, not the proxy.
			get { return GetType(); }
		}

		#endregion

		#region IExpando Members

		/// <summary>
		/// Members cannot be added or removed at run time; all IExpando mutators throw.
		/// </summary>
		public FieldInfo AddField(string name)
		{
			throw new NotSupportedException();
		}

		public MethodInfo AddMethod(string name, Delegate method)
		{
			throw new NotSupportedException();
		}

		public PropertyInfo AddProperty(string name)
		{
			throw new NotSupportedException();
		}

		public void RemoveMember(MemberInfo m)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
