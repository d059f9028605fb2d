/*
 * Keeps a list of User objects on CollectionBase, refusing anything else, and offers linear
 * lookups by name, id, password, description, group and barcode. For serialization it writes the
 * inner items as an array plus a count. The private constructor rebuilds from that array by
 * reflection. The exposed ReaderWriterLock is only handed out; no method here takes it.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using Alnotor.DataCollection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

namespace Alnotor.Warehouse
{
	[EntityType(EntityTypeCode.User)]
	[Intellisense(true)]
	public class UserCollection : CollectionBase, ISerializable
	{
		string version = "";
		readonly System.Threading.ReaderWriterLock locker = new System.Threading.ReaderWriterLock();

		/// <summary>Guards the list while the data server's provider (077) serializes it.</summary>
		[Intellisense(false)]
		public System.Threading.ReaderWriterLock Locker { get { return locker; } }

		[Intellisense(false)]
		public UserCollection()
		{
		}

		[Intellisense(false)]
		public String Version
		{
			get { return version; }
			set { version = value; } 
		}

		[Intellisense(false)]
		public UserCollection(ICollection collection)
		{
			// Every element is checked before any is added, so one bad element leaves the new list
			// empty.
			if (collection == null)
			{
				throw new ArgumentNullException("collection");
			}
			foreach (Object o in collection)
			{
				OnValidate(o);
			}
			InnerList.AddRange(collection);
		}

		UserCollection(SerializationInfo info, StreamingContext context)
		{
			var items = info.GetValue("_items", typeof(Object)) as Array;
			int count = (Int32)Convertion.Convert(info.GetValue("_count", typeof(String)), typeof(Int32));

			// CollectionBase holds its ArrayList in a private field named list. This swaps in one
			// filled from the saved items, and those items bypass OnValidate.
			var listField = typeof(System.Collections.CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			listField.SetValue(this, new ArrayList(items));
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// These keys, _items and _count, are the ones the serialization constructor reads
			// back.
			info.AddValue("_items", InnerList.ToArray());
			info.AddValue("_count", InnerList.Count);
		}

		protected override void OnValidate(Object element)
		{
			// Null is refused. Subclasses of User pass, since IsAssignableFrom accepts derived
			// types.
			if (element == null || !typeof(User).IsAssignableFrom(element.GetType()))
			{
				throw new ArgumentException(this.GetType().ToString()+" cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(User).FullName + " type");
			}
			base.OnValidate(element);
		}

		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
			throw new NotSupportedException();
		}

		[Intellisense(false)]
		public int Add(User user)
		{
			return List.Add(user);
		}

		public int IndexOf(User user)
		{
			return List.IndexOf(user);
		}

		public bool Contains(User user)
		{
			return List.Contains(user);
		}

		[Intellisense(false)]
		public void Remove(User user)
		{
			List.Remove(user);
		}

		public User this[int index]
		{
			get { return List[index] as User; }
		}

		public User FindByName(string name)
		{
			if (Count == 0) return null;
			foreach (User user in this)
			{
				// Comparison ignores case under the invariant culture, so "ADMIN" finds "admin".
				// Users with a null Name are skipped, and the first match in list order wins.
				if (user.Name != null && user.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
				{
					return user;
				}
			}
			return null;
		}

		/// <summary>
		/// Puts a user in place of the stored one with its id (added when there is none) and returns it (114's
		/// external sign-in).
		/// </summary>
		public User UpdateUser(User user)
		{
			User stored = FindById(user.Id);
			// With no stored user for this id, the user is appended through Add and so passes
			// OnValidate.
			if (stored == null)
				Add(user);
			else if (!ReferenceEquals(stored, user))
				List[IndexOf(stored)] = user;
			return user;
		}

		public User FindById(string id)
		{
			if (Count == 0) return null;
			foreach (User user in this)
			{
				// Plain string equality, so case matters. A null id matches the first user whose
				// Id is null.
				if (user.Id == id)
				{
					return user;
				}
			}
			return null;
		}

		public UserCollection FindByPassword(string password)
		{
			// The lookups that return collections give an empty collection, never null, when
			// nothing matches.
			if (Count == 0) return new UserCollection();
			UserCollection users = new UserCollection();
			foreach (User user in this)
			{
				if (user.Password == password)
				{
					users.Add(user);
				}
			}
			return users;
		}

		public UserCollection FindByDescription(string description)
		{
			if (Count == 0) return new UserCollection();
			UserCollection users = new UserCollection();
			foreach (User user in this)
			{
				if (user.Description == description)
				{
					users.Add(user);
				}
			}
			return users;
		}

        public User FindByBarcode(string barcode)
        {
            if (Count == 0) return null;
            

            foreach (User user in this)
            {
                // RealBarcode is checked first, across all users, before any password fallback.
                if (user.RealBarcode == barcode) return user;
            }

            // Fallback reads the input as a password. It returns a user only when exactly one has
            // it and that user's barcode field is null or empty; two users sharing the password
            // give null.
            UserCollection uc = FindByPassword(barcode);
            if (uc.Count == 1 && string.IsNullOrEmpty(uc[0].barcode))
            {
                return uc[0];

            }    
            return null;
        }

        public UserCollection FindByGroupId(string groupId)
		{
			if (Count == 0) return new UserCollection();
			UserCollection users = new UserCollection();
			foreach (User user in this)
			{
				if (user.GroupId == groupId)
				{
					users.Add(user);
				}
			}
			return users;
		}

		[System.Runtime.InteropServices.ComVisible(false)]
		public User FindByBarcodeOnly(string barcode)
		{
			if (this.Count == 0)
				return null;
			// The stored barcode matches either the raw input or the value MD5.CreatePassword
			// returns for it.
			string encr = MD5.CreatePassword(barcode);
			foreach (User u in this)
				if (u.barcode == barcode || u.barcode == encr)
					return u;
			return null;
		}//FindByBarcodeOnly

		// Typed, so that callers walking the users with foreach var get User items.
		public new System.Collections.Generic.IEnumerator<User> GetEnumerator()
		{
			// The cast holds because OnValidate admits only User instances.
			IEnumerator e = base.GetEnumerator();
			while (e.MoveNext())
				yield return (User)e.Current;
		}
	}
}
