/*
 * Keeps a typed list of DocumentState objects that refuses nulls, other types, the same instance
 * twice and a second state with an already present UserId. Type checks run in OnValidate through
 * CollectionBase, while the duplicate checks sit in OnInsert, which list insertions pass through.
 * Replacing by index is refused, and each Find method builds a new collection of matches by flag
 * value or calendar day.
 */
using System;
using System.Collections;

namespace Alnotor.Warehouse
{
	[IntellisenseAttribute(true)]
	public class DocumentStateCollection: CollectionBase
	{
		[IntellisenseAttribute(false)]
		public DocumentStateCollection()
		{
		}
		[IntellisenseAttribute(false)]
		public DocumentStateCollection(ICollection collection)
		{
			if(collection == null)
				throw new ArgumentNullException("collection");
			
			foreach(object obj in collection)
				OnValidate(obj);
			
			// InnerList skips the OnInsert hook, so these items are type-checked above but not
			// checked for duplicates or repeated UserId.
			InnerList.AddRange(collection);
		}
		protected override void OnValidate(object element)
		{
			// IsAssignableFrom also lets subclasses of DocumentState in.
			if(element == null || !(typeof(DocumentState).IsAssignableFrom(element.GetType())))
				throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + ((element == null)?"<null>":element.ToString()) + "'. It can only contain objects of " + typeof(DocumentState).FullName + " type");
			
			base.OnValidate(element);
		}
		protected override void OnInsert(int index, object value)
		{
			// DocumentState does not override Equals, so this catches only the same instance added
			// twice.
			if( List.Contains(value) ) 
				throw new ArgumentException(this.GetType().ToString() + " cannot contain dublicates.");

			DocumentState DS = value as DocumentState;
			// Keeps UserId unique: a state whose UserId equals an existing one's, compared as
			// strings, is refused.
			if (FindByUserId(DS.UserId) != null)
				throw new ArgumentException("DocumentStateCollection already contains element with UserId = " + DS.UserId.ToString() + ".");
			

			base.OnInsert (index, value);
		}
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Replacement through the IList indexer always throws, so swapping an element needs
			// Remove then Add.
			throw new NotSupportedException();
		}
		public int Add(DocumentState documentState)
		{
			return List.Add(documentState);
		}
		public int IndexOf(DocumentState documentState)
		{
			return List.IndexOf(documentState);
		}
		public bool Contains(DocumentState documentState)
		{
			return List.Contains(documentState);
		}
		public void Remove(DocumentState documentState)
		{
			 List.Remove(documentState);
		}

		public DocumentState this[int index]
		{
			get
			{
				return List[index] as DocumentState;
			}
		}

		public DocumentState FindByUserId(string userId)
		{
			if (Count == 0)
				return null;

			// Linear scan returning the first match, or null when nothing matches.
			foreach (DocumentState DS in this)
			{
				if (DS.UserId == userId)
					return DS;
			}
			return null;
		}

		public DocumentStateCollection FindByModifiedDate(DateTime date)
		{
			if (this.Count == 0)
				return new DocumentStateCollection();
			DocumentStateCollection DSC = new DocumentStateCollection();
			// The result holds the same DocumentState instances, so changes made through it show
			// here too.
			foreach (DocumentState DS in this)
			{
				// Only the Date part is compared, so any time of day matches; a state whose date
				// was never set keeps DateTime.MinValue and matches only a query for 1 January
				// 0001.
				if (DS.ModifiedDate.Date == date.Date)
					DSC.Add(DS);
			}
			return DSC;
		}
		public DocumentStateCollection FindByInProcessDate(DateTime date)
		{
			if (this.Count == 0)
				return new DocumentStateCollection();
			DocumentStateCollection DSC = new DocumentStateCollection();
			foreach (DocumentState DS in this)
			{
				if (DS.InProcessDate.Date == date.Date)
					DSC.Add(DS);
			}
			return DSC;
		}
		public DocumentStateCollection FindByFinishedDate(DateTime date)
		{
			if (this.Count == 0)
				return new DocumentStateCollection();
			DocumentStateCollection DSC = new DocumentStateCollection();
			foreach (DocumentState DS in this)
			{
				if (DS.FinishedDate.Date == date.Date)
					DSC.Add(DS);
			}
			return DSC;
		}
		public DocumentStateCollection FindByModified(bool modified)
		{
			if (this.Count == 0)
				return new DocumentStateCollection();
			DocumentStateCollection DSC = new DocumentStateCollection();
			foreach (DocumentState DS in this)
			{
				if (DS.Modified == modified)
					DSC.Add(DS);
			}
			return DSC;
		}
		public DocumentStateCollection FindByInProcess(bool inProcess)
		{
			if (this.Count == 0)
				return new DocumentStateCollection();
			DocumentStateCollection DSC = new DocumentStateCollection();
			foreach (DocumentState DS in this)
			{
				if (DS.InProcess == inProcess)
					DSC.Add(DS);
			}
			return DSC;
		}
		public DocumentStateCollection FindByFinished(bool finished)
		{
			if(this.Count == 0)
				return new DocumentStateCollection();
			DocumentStateCollection DSC = new DocumentStateCollection();
			foreach (DocumentState DS in this)
			{
				if (DS.Finished == finished)
					DSC.Add(DS);
			}
			return DSC;
		}
	}
}
