/*
 * Keeps audit values for an entity (creation date, last change date and author, owner) stored as
 * values on the wrapped entity itself. The constructor stamps a new entity and then subscribes to
 * its PropertyChanged. After that, each ordinary property change on an opened entity refreshes the
 * last-change date and sets the author to the shared DefaultChagesAuthor. References to the author
 * and owner are stored as a type GUID plus Uid pair and resolved through GetRef.
 */
using System;
using System.Diagnostics;

namespace Alnotor.Eaf.Core
{
	public class EntityDescriptor
	{
		/// <summary>
		/// A static field, so one value is shared by every descriptor; the change handler stamps it
		/// as the author of each change.
		/// </summary>
		static EntityObject defaultChagesAuthor;
		private EntityObject entityObject;

		static EntityDescriptor()
		{
		}

		public EntityDescriptor(EntityObject entityObject)
			: this(entityObject, DateTime.Now)
		{
		}

		/// <summary>
		/// True while the handler writes LastChangesDate and LastChangesAuthor, so any
		/// PropertyChanged raised during those writes is ignored instead of re-entering.
		/// </summary>
		bool deafTo_entityObject_Changed = false;

		public EntityDescriptor(EntityObject entityObject, DateTime date)
		{
			if (entityObject == null)
				throw new ArgumentNullException("entityObject");

			this.entityObject = entityObject;

			// A new entity gets both dates set to date and itself as the last author. A loaded
			// entity only has CreationDate filled in when it has none, and its last-change values
			// stay as loaded.
			if (entityObject.IsNewObject)
			{
				entityObject.SetPersistentRawValue("CreationDate", date);
				entityObject.SetPersistentRawValue("LastChangesDate", date);
				entityObject.SetPersistentRawValue("LastChangesAuthorTypeGuid", entityObject.GetType().GUID);
				entityObject.SetPersistentRawValue("LastChangesAuthorObjectUid", entityObject.Uid);
			}
			else if (entityObject.GetValue("CreationDate") == null)
				entityObject.SetRawValue("CreationDate", date);

			// Subscribed only after the initial stamping, so the writes above are not handled as
			// user edits.
			this.entityObject.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(entityObject_PropertyChanged);
		}

		/// <summary>
		/// Records the owner as the type GUID and Uid pair that Owner reads back. A null owner
		/// leaves both values unset. A null entityObject has already thrown in the chained
		/// constructor.
		/// </summary>
		public EntityDescriptor(EntityObject entityObject, EntityObject owner)
			: this(entityObject)
		{
			Debug.Assert(entityObject != null);

			if (owner != null)
			{
				entityObject.SetPersistentRawValue("OwnerTypeGuid", owner.GetType().GUID);
				entityObject.SetPersistentRawValue("OwnerObjectUid", owner.Uid);
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
		public EntityDescriptor()
		{
			// Always throws, so every descriptor must wrap an entity.
			throw new NotSupportedException();
		}

		#region DefaultChagesAuthor property
		public static EntityObject DefaultChagesAuthor
		{
			get { return defaultChagesAuthor; }
			set { defaultChagesAuthor = value; }
		}
		#endregion

		public EntityObject EntityObject
		{
			get
			{
				return entityObject;
			}
		}

		/// <summary>
		/// These six names are the values the descriptor manages itself, and changes to them never
		/// count as edits of the entity.
		/// </summary>
		public static bool IsDescriptorProperty(string propertyName)
		{
			return propertyName == "CreationDate"
				|| propertyName == "LastChangesDate"
				|| propertyName == "LastChangesAuthorTypeGuid"
				|| propertyName == "LastChangesAuthorObjectUid"
				|| propertyName == "OwnerTypeGuid"
				|| propertyName == "OwnerObjectUid"
			;
		}

		void entityObject_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// For example, changing Name on an opened entity sets LastChangesDate to now and the
			// author to DefaultChagesAuthor. Changing OwnerObjectUid, or any change while State is
			// not Opened, does nothing.
			if (deafTo_entityObject_Changed || entityObject.State != DataScopeState.Opened) return;
			if (IsDescriptorProperty(e.PropertyName))
				return;
			deafTo_entityObject_Changed = true;
			// The finally block clears the flag even if a setter throws; otherwise this descriptor
			// would ignore every later change.
			try
			{
				LastChangesDate = DateTime.Now;
				LastChangesAuthor = defaultChagesAuthor;
			}
			finally
			{
				deafTo_entityObject_Changed = false;
			}
		}

		/// <summary>
		/// Gets the GUID of the descriptor's owner entity type
		/// </summary>
		public Guid OwnerTypeGuid
		{
			get { return entityObject.GetGuidValue("OwnerTypeGuid"); }
		}

		/// <summary>
		/// Gets the UID of the descriptor's owner entity
		/// </summary>
		public Guid OwnerObjectUid
		{
			get { return entityObject.GetGuidValue("OwnerObjectUid"); }
		}

		public EntityObject Owner
		{
			get
			{
				return entityObject.GetRef("OwnerTypeGuid", "OwnerObjectUid") as EntityObject;
			}
		}

		public DateTime CreationDate
		{
			get
			{
				// Convert.ToDateTime turns a null value into DateTime.MinValue rather than
				// throwing.
				return Convert.ToDateTime(entityObject.GetValue("CreationDate"));
			}
		}

		#region LastChangesDate property

		public DateTime LastChangesDate
		{
			get
			{
				return Convert.ToDateTime(entityObject.GetValue("LastChangesDate"));
			}
			set
			{
				entityObject.SetValue("LastChangesDate", value);
			}
		}

		#endregion

		public Guid LastChangesAuthorTypeGuid
		{
			get
			{
				return entityObject.GetGuidValue("LastChangesAuthorTypeGuid");
			}
			protected set
			{
				entityObject.SetValue("LastChangesAuthorTypeGuid", value);
			}
		}

		public Guid LastChangesAuthorObjectUid
		{
			get
			{
				return entityObject.GetGuidValue("LastChangesAuthorObjectUid");
			}
			protected set
			{
				entityObject.SetValue("LastChangesAuthorObjectUid", value);
			}
		}

		#region LastChangesAuthor property

		public EntityObject LastChangesAuthor
		{
			get
			{
				return entityObject.GetRef("LastChangesAuthorTypeGuid", "LastChangesAuthorObjectUid") as EntityObject;
			}
			set
			{
				entityObject.SetRef("LastChangesAuthorTypeGuid", "LastChangesAuthorObjectUid", value);
			}
		}
		#endregion

		/// <summary>
		/// Returns the string that represents the name of the descriptor
		/// </summary>
		/// <returns>The string represents the name of the descriptor</returns>
		public override string ToString()
		{
			EntityObject entity = this.EntityObject;
			if (entity == null)
				return "{null}";
			else
				return string.Format("{{Descriptor for {0} ({1})}}", entity.ToString(), LastChangesDate);
		}
	}
}
