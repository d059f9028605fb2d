/*
 * A thread-safe collection of documents keyed by their Id. It offers many linear filters that each
 * build a new DocumentCollection, a case-insensitive word search over document properties, custom
 * fields, user names, items and tables, and a sort by priority. When UseHashing is set, it also
 * keeps a processing index up to date: documents enter the index on insert, leave it on remove,
 * and are refreshed through the Doc_ hooks. The collection serializes itself as an item array plus
 * a count.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using System.Reflection;
using Alnotor.Collections;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.DocumentCollectionIndex;
using System.Runtime.InteropServices;


namespace Alnotor.Warehouse
{
	/// <summary>
	/// Case-insensitive substring helpers used by the word search.
	/// </summary>
	public static class StringExtension
	{
		public static bool ContainsCurrentCultureIgnoreCase( this string str, string word)
		{
		    // A null or empty source never matches. An empty word matches any non-empty string,
		    // because IndexOf returns 0 for it.
		    if (string.IsNullOrEmpty(str)) return false;
			return str.IndexOf(word, System.StringComparison.CurrentCultureIgnoreCase) >= 0;
		}

		public static bool FieldsContainsWord( this IExpandable ie, string word)
		{
			// Only string-valued fields are searched; values of other types are skipped.
			foreach(FieldValue field in ie.Fields)
			{
				string strVal = field.Value as string;
				if (strVal != null && strVal.ContainsCurrentCultureIgnoreCase(word)) return true;
			}
			return false;
		}
	}

	[EntityTypeAttribute(EntityTypeCode.DocumentCollection)]
	[ProgId("Alnotor.Warehouse.DocumentCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class DocumentCollection : ThreadSafeCollection<Document>, ISerializable
    {
        /// <summary>
        /// Fixed while the collection holds items, see UseHashing.
        /// </summary>
        bool _useHashing = false;
        /// <summary>
        /// Created lazily by ForProcessingHash and filled only while UseHashing is true.
        /// </summary>
        IndexByGetProcessingRequest _forProcessingHash;

        private bool CheckContainsWordDocumentItem( DocumentItem element, string word)
		{
			// Item properties are tested in order, and the first hit ends the check.
			if ( element.PackingName.ContainsCurrentCultureIgnoreCase(word)) return true;
		    if ( element.PackingId.ContainsCurrentCultureIgnoreCase(word)) return true;
			if ( element.ProductId.ContainsCurrentCultureIgnoreCase(word)) return true;
			if ( element.ProductMarking.ContainsCurrentCultureIgnoreCase(word)) return true;
			if ( element.ProductName.ContainsCurrentCultureIgnoreCase(word)) return true;
			if ( element.SecondStorageBarcode.ContainsCurrentCultureIgnoreCase(word)) return true;
			if ( element.SecondStorageId.ContainsCurrentCultureIgnoreCase(word)) return true;
			if (element.FieldsContainsWord(word)) return true;

			return false;
		}

		private bool CheckContainsWordDocumentCollection( DocumentItemCollection dic, string word)
		{
			foreach(DocumentItem di in dic)
			{
				if (CheckContainsWordDocumentItem(di, word)) return true;
			}
			return false;
		}

		private bool CheckContainsWordDocumentItemCollections( Document element, string word)
		{
			// Declared items are checked before current items.
			if (CheckContainsWordDocumentCollection(element.DeclaredItems, word)) return true;
			if (CheckContainsWordDocumentCollection(element.CurrentItems, word)) return true;
			return false;
		}

		private bool  CheckContainsWordDocumentTables( Document element, string word)
		{
			foreach(DocumentTable table in element.Tables)
			{
				foreach(Row row in table.Rows)
				{
					if ( row.FieldsContainsWord( word)) return true;
				}
			}
			return false;
		}

		private bool FindInAppoinment( string userId,  string word, Dictionary<string,string> usersMap)
		{
			// Appointment holds user ids separated by '|'. Each id is looked up in the map and its
			// user name is searched. For example, "u1|u2" with u2 mapped to "Ivanov" matches the
			// word "iva". Ids missing from the map are ignored.
			if (string.IsNullOrEmpty(userId)) return false;

			string[] values = userId.Split(new char[]{'|'});
			foreach(string id in values)
			{
				if (usersMap.ContainsKey(id))
				{
					string name = usersMap[id];
					if ( name.ContainsCurrentCultureIgnoreCase(word)) return true;
				}
			}
			return false;
		}

		private bool CheckContainsWordDocument( Document element, string word, Dictionary<string,string> usersMap, bool fullSearch)
		{
			// The cheap header properties are checked first. Items and tables, which can be large,
			// are scanned only when fullSearch is set.
			if ( element.Name.ContainsCurrentCultureIgnoreCase(word)) return true;
			if ( element.DocumentTypeName.ContainsCurrentCultureIgnoreCase(word)) return true;
			if ( element.Id.ContainsCurrentCultureIgnoreCase(word)) return true;
			if ( element.Barcode.ContainsCurrentCultureIgnoreCase(word)) return true;
			if ( element.Description.ContainsCurrentCultureIgnoreCase(word)) return true;
			if ( element.UserName.ContainsCurrentCultureIgnoreCase(word)) return true;
			if ( element.UserId.ContainsCurrentCultureIgnoreCase(word)) return true;
			// The raw Appointment text is matched first, and then the names of the users it refers
			// to.
			if ( element.Appointment.ContainsCurrentCultureIgnoreCase(word)) return true;
			if ( FindInAppoinment( element.Appointment, word, usersMap)) return true;
			if ( element.WarehouseId.ContainsCurrentCultureIgnoreCase(word)) return true;
			if (element.FieldsContainsWord(word)) return true;
			if (fullSearch)
			{
				if (CheckContainsWordDocumentItemCollections(element, word)) return true;
				if (CheckContainsWordDocumentTables(element, word)) return true;
			}
			return false;
		}

		private Dictionary<string,string> GetUsersMap(UserCollection users)
		{
			// A null user list yields an empty map, so no appointment can match by name. A
			// duplicate Id keeps the last name seen.
			Dictionary<string,string> result = new Dictionary<string,string>();
			if (users == null) return result;
			foreach(User u in users)
			{
				result[u.Id] = u.Name;		
			}
			return result;
		}

		public DocumentCollection FindByAnyPropContainsWord(string word, UserCollection users, bool fullSearch)
		{
			// Results go into a new collection without hashing. The documents themselves are
			// shared with this collection, not copied.
			if (Count == 0) return new DocumentCollection();

			Dictionary<string,string> userMap = GetUsersMap(users);
			DocumentCollection result = new DocumentCollection();
			foreach(Document d in this)
			{
				if ( CheckContainsWordDocument(d, word, userMap, fullSearch))
				{
					result.Add(d);
				}
			}
			return result;
		}

        //Если включен UseHashing, то этот объект получает актуальную информацию по документам.
        IndexByGetProcessingRequest ForProcessingHash
        {
            get 
            {
                if (_forProcessingHash == null)
                {
                    _forProcessingHash = new IndexByGetProcessingRequest();
                }
                return _forProcessingHash; 
            }
        }


        [Alnotor.DataCollection.Xml.XmlSerializableAttribute(Alnotor.DataCollection.Xml.XmlSerializationType.Element)]
        public bool UseHashing
        {
            get { return _useHashing; }
            set 
            {
                // The flag may change only while the collection is empty, because insert is the
                // only place where documents are connected and indexed. Documents added earlier
                // would be missing from the index.
                if (Count != 0) throw new NotSupportedException("Смена флага UseHashing возможна только для пустой коллекции.");
                _useHashing = value; 
            }
        }

        void ConnectHashingParent(Document doc)
        {
            if (!UseHashing) return;
            // Disconnecting first clears any earlier owner link, and then the document is linked
            // to this collection.
            DisconnectHashingParent(doc);
            doc.SetDocumentHashCollection(this);
        }

        void DisconnectHashingParent(Document doc)
        {
            if (!UseHashing) return;
            doc.SetDocumentHashCollection(null);
        }

        protected override void OnInsert(int index, Document doc)
        {
            // The base insert runs first, and then the document is connected and added to the
            // processing index.
            base.OnInsert(index, doc);
            if (UseHashing)
            {
                ConnectHashingParent(doc);
                ForProcessingHash.Add(doc);
            }
        }

        protected override void OnRemove(int index, Document value)
        {
            // The document leaves the processing index and loses its link to this collection when
            // it is removed.
            base.OnRemove(index, value);
            if (UseHashing)
            {
                DisconnectHashingParent(value);
                ForProcessingHash.Remove(value);
            }
        }

        /// <summary>
        /// Adds the document to the index again. Together with Doc_GetInProcessingHashChanging,
        /// which removes it, this lets a document's index entry be rebuilt around a change to its
        /// state.
        /// </summary>
        public void Doc_GetInProcessingHashChanged(Document doc)
        {
            if (!UseHashing) return;
            ForProcessingHash.Add(doc);
        }

        public void Doc_GetInProcessingHashChanging(Document doc)
        {
            if (!UseHashing) return;
            ForProcessingHash.Remove(doc);
        }

        public DocumentCollection FindByProcessingDocumentsUsingHash( string warehouseId, bool inProcess, bool finished, bool distributedByBarcode, bool serverHosted, string appointment)
        {
            // Without hashing there is no index to query, so the call throws rather than scanning.
            if (!UseHashing) throw new NotImplementedException("Используйте UseHashing, если вызываете FindByProcessingDocuments");
            return ForProcessingHash.Get(warehouseId, inProcess, finished, distributedByBarcode, serverHosted, appointment);
        }

		public DocumentCollection( bool useHashing) : base()
		{
            _useHashing = useHashing;
		}


		public DocumentCollection() : base() 
		{
		}

		/// <summary> Create a new collection filled with the provided collection (140's copy of this class has it). </summary>
		public DocumentCollection(ICollection collection) : base()
		{
			if (collection == null) { throw new ArgumentNullException("collection"); }
			foreach (Document document in collection) Add(document);
		}

		// Десериализация
		private DocumentCollection( SerializationInfo info, StreamingContext context) 
		{
			// Restores the items by setting the private "list" field of CollectionBase through
			// reflection to a new ArrayList of the saved array.
			System.Array items = info.GetValue("_items", typeof(object)) as System.Array;
			int count = (int)Convertion.Convert( info.GetValue("_count", typeof(string)), typeof(int));

			System.Reflection.FieldInfo fi = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
			fi.SetValue(this, new ArrayList(items));
		}

		// ISerializable
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context) 
		{	
			// Writes the same two names that the deserialization constructor reads.
			info.AddValue("_items", ToArray());
			info.AddValue("_count", Count);
		}

		protected override string GetKey(Document  obj)
		{
			// The base collection keys each document by its Id, which FindById looks up.
			return obj.Id;
		}

		public Document FindById( string id)
		{
            // Returns null both for an empty collection and for an unknown id.
            if (Count == 0) return null;

			Document result = null;
			if (base.TryFindById(id, out result))
			{
				return result;
			}
			return null;
		}

		public DocumentCollection FindByName(string name) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				if (doc.Name == name) result.Add(doc);
			}

			return result;
		}

		public DocumentCollection FindByUserId(string userId) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				if (doc.UserId == userId) result.Add(doc);
			}

			return result;
		}

		public DocumentCollection FindByUserIdInProcess(string userId) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				// Documents that are not server-hosted are matched by their single UserId.
				// Server-hosted documents ask the document whether this user's state is in
				// process.
				if (!doc.ServerHosted)
				{
					if (doc.InProcess && doc.UserId == userId) result.Add(doc);
				}
				else
				{
					if (doc.InProcess && doc.GetStateInProcess(userId)) result.Add(doc);
				}

			}

			return result;
		}

		public DocumentCollection FindByUserName(string userName) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				if (doc.UserName == userName) result.Add(doc);
			}

			return result;
		}

		public DocumentCollection FindByAppointment(string appointment) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				// Documents without an appointment are skipped. The break after the first equal
				// entry adds each document at most once per call.
				if (doc.Appointment != null)
				{
					string[] appointments = doc.GetSplittedAppointments();
					foreach(string app in appointments)
					{
						if (app == appointment)
						{ 
							result.AddSafe(doc); 
							break; 
						} 
					}
				}
			}

			return result;
		}

		public DocumentCollection FindByAllAppointments(string userId) 
		{

            DocumentCollection result = new DocumentCollection();
            User user = null;
            user = Environment.Instance.Users.FindById(userId);

            // An unknown user gets an empty result.
            if (user == null) return result;

			foreach(Document doc in this)
			{
				// A document with no appointment is open to everyone and is always included.
				if (string.IsNullOrEmpty(doc.Appointment)) result.AddSafe(doc);
				else 
				{
					// Each '|'-separated entry may name the user, by Id or Name, or the user's
					// group, by Name or Id. AddSafe is called for each matching entry; there is no
					// break here.
					string[] appointments = doc.Appointment.Split(new char[]{'|'});
					UserGroup userGroup = user.Group;
					foreach(string appointment in appointments)
					{
						if (user.Id == appointment || user.Name == appointment)
						{ 
							result.AddSafe(doc); 
						}
						else if (userGroup != null)
						{
							if (userGroup.Name == appointment || userGroup.Id == appointment)
								result.AddSafe(doc);
						}
					}
				}
			}

			return result;
		}

		public DocumentCollection FindByField(string strFieldName, object objFieldValue) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				object docFldValue = doc.GetField(strFieldName);
				// A missing or null field matches only a null search value. Otherwise
				// object.Equals decides, so a boxed int 5 does not equal a boxed long 5.
				if (docFldValue == null)
				{
					if (objFieldValue == null) result.Add(doc);
				}
				else if (docFldValue.Equals(objFieldValue)) result.Add(doc);
			}

			return result;
		}

		public DocumentCollection FindByCreateDate(DateTime createDate)
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				if (doc.CreateDate == createDate) result.Add(doc);
			}

			return result;
		}

		public DocumentCollection FindByObsolescencePeriod(TimeSpan obsolescencePeriod)
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			DateTime dtNow = DateTime.UtcNow;
			foreach(Document doc in this)
			{
				// Both times are compared in UTC. For example, with a last change at 10:00 UTC, a
				// period of 2 hours and the current time 12:30 UTC, 12:00 <= 12:30, so the
				// document is included.
				if (doc.LastChangeDate.ToUniversalTime() + obsolescencePeriod <= dtNow)
					result.Add(doc);
			}

			return result;
		}
		
		public DocumentCollection FindByDocumentTypeName(string documentTypeName)
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				if (doc.DocumentTypeName == documentTypeName) result.Add(doc);
			}

			return result;
		}

		public DocumentCollection FindByModified(bool modified) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				if (doc.Modified == modified) result.Add(doc);
			}

			return result;
		}

		public DocumentCollection FindByInProcess(bool inProcess) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				if (doc.InProcess == inProcess) result.Add(doc);
			}

			return result;
		}

		public DocumentCollection FindByInUpdatingState(bool inUpdState) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
                if (doc.IsInUpdatingState == inUpdState) result.Add(doc);
			}

			return result;
		}

		public DocumentCollection FindByFinished(bool finished) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				if (doc.Finished == finished) result.Add(doc);
			}

			return result;
		}

		public DocumentCollection FindByFinished(string userId, bool finished) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				// With finished=true, a document is included if it is finished as a whole or if
				// this user's state is finished. With finished=false, finished documents are
				// skipped, and a document is included if the user has no state or the user's state
				// is not finished.
				if (finished)
				{
					if (doc.Finished) 
					{
						result.Add(doc);
						continue;
					}
				}
				else
				{
					if (doc.Finished) 
					{
						continue;
					}
				}

				DocumentState state = doc.States.FindByUserId(userId);
				if (finished)
				{
					if (state != null)
						if (state.Finished) result.Add(doc);
				}
				else
				{
					if (state == null || !state.Finished) result.Add(doc);
				}

			}

			return result;
		}

		public DocumentCollection FindByWarehouseId(string warehouseId) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				if (doc.WarehouseId == warehouseId) result.Add(doc);
			}

			return result;
		}

		public DocumentCollection FindByBarcode(string barcode) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				if (doc.Barcode == barcode) result.Add(doc);
			}

			return result;
		}

		public DocumentCollection FindByPriority(int priority) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				if (doc.Priority == priority) result.Add(doc);
			}

			return result;
		}

		public DocumentCollection FindByDescription(string description)
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				if (doc.Description == description) result.Add(doc);
			}

			return result;
		}

		[Obsolete]
		public DocumentCollection FindByDistributeByBarcode(bool distributeByBarcode) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				if (doc.DistributeByBarcode == distributeByBarcode) result.Add(doc);
			}

			return result;
		}

		public DocumentCollection FindByServerHosted(bool serverHosted) 
		{
			DocumentCollection result = new DocumentCollection();
			if (Count == 0) return result;

			foreach(Document doc in this)
			{
				if (doc.ServerHosted == serverHosted) result.Add(doc);
			}

			return result;
		}

		public void Sort()
		{
			// A bubble sort that moves items with Remove and Insert, repeating passes until one
			// pass makes no swap.
			if (Count <= 1) return;
			bool unordered = true;
			while(unordered)
			{
				unordered = false;
				for(int i = 0; i < Count - 1; i++)
				{
					// Unfinished documents get 1000 added to their priority, so they sort before
					// finished ones unless the priorities differ by more than 1000. For example,
					// an unfinished document with priority 1 scores 1001 and comes before a
					// finished one with priority 5, which scores 5.
					int pr1 = this[i].Finished ? this[i].Priority : this[i].Priority + 1000;
					int pr2 = this[i+1].Finished ? this[i+1].Priority : this[i+1].Priority + 1000;

					// Higher scores come first; a lower score is moved one place down.
					if (pr1 < pr2)
					{
						Document doc = this[i];
						Remove(this[i]);
						Insert(i+1, doc);
						unordered = true;
					}
					else if (pr1 == pr2)
					{
						// Equal scores are ordered by CreateDate, with the older document first.
						if (this[i].CreateDate > this[i+1].CreateDate)
						{
							Document doc = this[i];
							Remove(this[i]);
							Insert(i+1, doc);
							unordered = true;
						}
					}
				}
			}
		}

	}
}
