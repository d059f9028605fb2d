/*
 * Records one accepted document item as a change that can be replayed on a Document later. The
 * constructor turns the prefilter declared lines into their positions in the source document's
 * DeclaredItems, so Apply can rebuild the prefilter from whichever document it receives. The XML
 * constructor and WriteObjectData carry the same state through serialization. Apply commits
 * through either CommitItemOnlyInCurrentItems or CommitItem, then marks the document modified once
 * both user and time are known.
 */
using System;
using Alnotor.DataCollection.Xml;
using System.Collections;
using Alnotor.DataCollection;
using System.Collections.Specialized;

namespace Alnotor.Warehouse
{
	public class AcceptInDocumentChange : Change, IXmlSelfSerializable
	{
		DocumentItem addingItem;
		/// <summary>
		/// Holds positions in DeclaredItems, not item references. Null means no prefilter is passed
		/// on, while an empty list still becomes an empty, non-null collection in Apply.
		/// </summary>
		ArrayList prefilterDeclaredLineIndexes;
		StringCollection comparingFields;
		bool ignoreDeclaredFieldValues;
		bool combineCurrentItems;
		/// <summary>
		/// When true, Apply ignores comparingFields, ignoreDeclaredFieldValues and the prefilter,
		/// and commits through CommitItemOnlyInCurrentItems.
		/// </summary>
		bool onlyInCurrentItems;
		StringCollection comparingFieldsForCurrentItems;

		/// <summary>
		/// Time and UserId stay at their defaults here and must be set before Apply can mark the
		/// document modified.
		/// </summary>
		public AcceptInDocumentChange(Document doc, DocumentItem addingItem,
												DocumentItemCollection prefilterDeclaredLines,
												StringCollection comparingFields,
												bool ignoreDeclaredFieldValues,
												bool combineCurrentItems,
												bool onlyInCurrentItems,
												StringCollection comparingFieldsForCurrentItems)
		{
			this.addingItem = addingItem;
			this.comparingFields = comparingFields;
			this.ignoreDeclaredFieldValues = ignoreDeclaredFieldValues;
			this.combineCurrentItems = combineCurrentItems;
			this.comparingFieldsForCurrentItems = comparingFieldsForCurrentItems;
			this.onlyInCurrentItems = onlyInCurrentItems;

			if (prefilterDeclaredLines != null)
			{
				this.prefilterDeclaredLineIndexes = new ArrayList();
				foreach (DocumentItem docitem in prefilterDeclaredLines)
				{
					// Lines that are not in the document's DeclaredItems (IndexOf gives -1) are
					// dropped; lines at positions 0 and 3 plus a foreign line give [0, 3].
					int ind = doc.DeclaredItems.IndexOf(docitem);
					if (ind >= 0)
					{
						this.prefilterDeclaredLineIndexes.Add(ind);
					}
				}
			}
		}

		/// <summary>
		/// The flags come from attributes, and the members stored as nodes come back through as
		/// casts, so a node that reads as another type leaves its field null.
		/// </summary>
		public AcceptInDocumentChange(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			this.combineCurrentItems = Convertion.ToBoolean(formater.ReadAttribute(schema, "combineCurrentItems", false));
			this.ignoreDeclaredFieldValues = Convertion.ToBoolean(formater.ReadAttribute(schema, "ignoreDeclaredFieldValues", false));
			this.onlyInCurrentItems = Convertion.ToBoolean(formater.ReadAttribute(schema, "onlyInCurrentItems", false));
			this.Time = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "time", false), typeof(DateTime));
			this.UserId = formater.ReadAttribute(schema, "userId", false);

			this.addingItem = formater.ReadNode(this, schema, "AddingItem", false) as DocumentItem;
			this.comparingFields = formater.ReadNode(this, schema, "ComparingFields", false) as StringCollection;
			this.comparingFieldsForCurrentItems = formater.ReadNode(this, schema, "ComparingFieldsForCurrentItems", false) as StringCollection;
			this.prefilterDeclaredLineIndexes = formater.ReadNode(this, schema, "PrefilterDeclaredLineIndexes", false) as System.Collections.ArrayList;
		}

		#region IXmlSelfSerializable Members

		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteAttribute(schema, "combineCurrentItems", this.combineCurrentItems, false);
			formater.WriteAttribute(schema, "ignoreDeclaredFieldValues", this.ignoreDeclaredFieldValues, false);
			formater.WriteAttribute(schema, "onlyInCurrentItems", this.onlyInCurrentItems, false);
			formater.WriteAttribute(schema, "time", this.Time, false);
			formater.WriteAttribute(schema, "userId", this.UserId, false);

			// Each reference member is written as a child node only when it is non-null, so a null
			// prefilter leaves no node at all instead of an empty list.
			if (this.addingItem != null)
				formater.WriteNode(schema, "AddingItem", this.addingItem, true);

			if (this.comparingFields != null)
				formater.WriteNode(schema, "ComparingFields", this.comparingFields, true);

			if (this.comparingFieldsForCurrentItems != null)
				formater.WriteNode(schema, "ComparingFieldsForCurrentItems", this.comparingFieldsForCurrentItems, true);

			if (this.prefilterDeclaredLineIndexes != null)
				formater.WriteNode(schema, "PrefilterDeclaredLineIndexes", this.prefilterDeclaredLineIndexes, true);
		}

		#endregion

		public override void Apply(Document document)
		{
			if (document == null) return;

			if (onlyInCurrentItems)
			{
				document.CommitItemOnlyInCurrentItems(this.addingItem, combineCurrentItems, comparingFieldsForCurrentItems, null);
			}
			else
			{
				DocumentItemCollection prefilterDeclaredLines = null;
				// Indexes beyond the target's DeclaredItems are skipped; with stored [0, 3] and
				// two declared items, only item 0 enters the prefilter.
				if (prefilterDeclaredLineIndexes != null)
				{
					prefilterDeclaredLines = new DocumentItemCollection();
					foreach (int index in prefilterDeclaredLineIndexes)
					{
						if (index < document.DeclaredItems.Count)
							prefilterDeclaredLines.Add(document.DeclaredItems[index]);
					}
				}

				document.CommitItem(null, addingItem, prefilterDeclaredLines, comparingFields, ignoreDeclaredFieldValues, combineCurrentItems, comparingFieldsForCurrentItems, null);
			}


			// DateTime.MinValue is the unset default from Change, so a change with no recorded
			// time leaves the modified state alone.
			if (!String.IsNullOrEmpty(UserId) && Time != DateTime.MinValue)
				document.SetStateModified(UserId, true, Time);
		}

		public override void Rollback(Document document)
		{
			throw new NotImplementedException();
		}
	}

}
