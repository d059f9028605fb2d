using System;
using System.Linq;

namespace Alnotor.Eaf
{
	/// <summary>
	/// A base class for business objects bound to business entities.
	/// </summary>
	public abstract class EntryObject : DomainObjectWithUid
	{
		/// <summary>
		/// Holds both the entry's own uid and the uid of its owning entity.
		/// </summary>
		internal Alnotor.Eaf.Model.EntryTypeInfo.Key key;

		internal abstract DomainObject EntityInternal
		{
			get;
		}

		/// <summary>
		/// Creates an entry.
		/// </summary>
		/// <param name="constructorParams">Constructor parameters. The first parameter must be an instance of EntityObject.</param>
		protected EntryObject(params object[] constructorParams)
			: base(constructorParams)
		{
			// The key is still default here; OnCreateNew assigns it after this slot is registered.
			this.SetPersistentRawValue("Uid", key.uid);
		}

		/// <summary>
		/// Initializes a new entry.
		/// </summary>
		/// <param name="constructorParams">Constructor parameters. The first parameter must be an instance of EntityObject.</param>
		protected override void OnCreateNew(object[] constructorParams)
		{
			this.key.uid = Guid.NewGuid();
			// The first constructor parameter must be an EntityObject; otherwise this throws
			// NullReferenceException.
			this.key.entityUid = (constructorParams[0] as EntityObject).Uid;
			base.OnCreateNew(constructorParams);
		}

		/// <summary>
		/// Uid value for an entry.
		/// </summary>
		/// <remarks>
		/// Some external tools require that entries are accessed by their Uid. It is recommended, however, to create non-technical keys for your entries.
		/// </remarks>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
		public override Guid Uid
		{
			get
			{
				return this.key.uid;
			}
		}

		/// <summary>
		/// Field value required by the base class.
		/// </summary>
		public override object Key
		{
			get
			{
				return this.key.uid;
			}
		}

		/// <summary>
		/// Points to the position of the entry in the entry list.
		/// </summary>
		public int Index
		{
			get
			{
				return Convert.ToInt32(this.GetValue("Index"));
			}
			internal set
			{
				SetRawValue("Index", value);
			}
		}

		/// <summary>
		/// Used internally to assign proper field value.
		/// </summary>
		/// <param name="key">Guid value of the field.</param>
		internal override void AssignKey_Internal(object key)
		{
			// The key is assigned before the empty check, so on failure the entry already holds
			// the rejected key.
			this.key = (Alnotor.Eaf.Model.EntryTypeInfo.Key)key;
			Guid empty = Guid.Empty;
			if (empty.Equals(this.key.uid))
				throw new ArgumentException("Value cannot be an empty Guid.", "uid");
		}

		/// <summary>
		/// Executes a CLR-to-SQL many-to-many query on self-provided base of associations.
		/// </summary>
		/// <typeparam name="TEntryObject">Essentially refers to 'this'.</typeparam>
		/// <typeparam name="TAssociation">The association class.</typeparam>
		/// <param name="referencingMember">'this' reference in the association.</param>
		/// <returns>Objects on the association's other end.</returns>
		protected IQueryable<TAssociation> QueryAssociation<TEntryObject, TAssociation>( string referencingMember)
			where TEntryObject : EntryObject
			where TAssociation : DomainObject
		{
			return GetAssociation<TEntryObject, TAssociation>( referencingMember ).Select();
		}

		/// <summary>
		/// Executes a CLR-to-SQL many-to-many query on self-provided base of associations.
		/// </summary>
		/// <typeparam name="TEntryObject">Essentially refers to 'this'.</typeparam>
		/// <typeparam name="TAssociation">The association class.</typeparam>
		/// <typeparam name="TOtherEnd">Type of objects in the association's other end.</typeparam>
		/// <param name="referencingMember">'this' reference in the association.</param>
		/// <param name="resultMember">Reference to objects on the association's other end.</param>
		/// <returns>Objects on the association's other end.</returns>
		protected IQueryable<TOtherEnd> QueryAssociation<TEntryObject, TAssociation, TOtherEnd>( string referencingMember, string resultMember)
			where TEntryObject : EntryObject
			where TAssociation : DomainObject
		{
			DomainAssociationSet<TEntryObject, TAssociation, TOtherEnd> association = GetAssociation<TEntryObject, TAssociation, TOtherEnd>( referencingMember, resultMember );
			return association.Select();
		}

		/// <summary>
		/// Gets an association collection on self-provided base of associations.
		/// </summary>
		/// <typeparam name="TEntryObject">Essentially refers to 'this'.</typeparam>
		/// <typeparam name="TAssociation">The association class.</typeparam>
		/// <param name="referencingMember">'this' reference in the association.</param>
		/// <returns>An association set.</returns>
		protected DomainAssociationSet<TEntryObject, TAssociation> GetAssociation<TEntryObject, TAssociation>( string referencingMember)
			where TEntryObject : EntryObject
			where TAssociation : DomainObject
		{
			return new DomainAssociationSet<TEntryObject, TAssociation>(this as TEntryObject, referencingMember);
		}

		/// <summary>
		/// Gets an association collection on self-provided base of associations.
		/// </summary>
		/// <typeparam name="TEntryObject">Essentially refers to 'this'.</typeparam>
		/// <typeparam name="TAssociation">The association class.</typeparam>
		/// <typeparam name="TOtherEnd">Type of objects in the association's other end.</typeparam>
		/// <param name="referencingMember">'this' reference in the association.</param>
		/// <param name="resultMember">Reference to objects on the association's other end.</param>
		/// <returns>An association set.</returns>
		protected DomainAssociationSet<TEntryObject, TAssociation, TOtherEnd> GetAssociation<TEntryObject, TAssociation, TOtherEnd>( string referencingMember, string resultMember)
			where TEntryObject : EntryObject
			where TAssociation : DomainObject
		{
			return new DomainAssociationSet<TEntryObject, TAssociation, TOtherEnd>(this as TEntryObject, referencingMember, resultMember);
		}
	}
}
