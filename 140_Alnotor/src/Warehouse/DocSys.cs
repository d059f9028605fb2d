/*
 * Pairs a document's ID and creation time with its file, and lets lists of such items be sorted by
 * creation time.
 */
using System;
using System.IO;

namespace Alnotor.Warehouse
{
	public class DocInfoItem
	{
		public string ID;
		public DateTime CreateDoc;
		public FileInfo FI;

		public DocInfoItem(string ID, DateTime CreateDoc, FileInfo FI)
		{
			this.ID = ID;
			this.CreateDoc = CreateDoc;
			this.FI = FI;
		}
	}
	public class DocInfoItemComparer : System.Collections.Generic.IComparer<DocInfoItem>
	{
		public int Compare(DocInfoItem x, DocInfoItem y)
		{
			// Ascending order: the item with the earlier CreateDoc sorts first.
			return x.CreateDoc.CompareTo(y.CreateDoc);
		}
	}
}
