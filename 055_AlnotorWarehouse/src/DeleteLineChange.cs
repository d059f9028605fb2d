/*
 * Records the deletion of current document lines by their positions and replays it on a Document.
 * The positions come from each item's Lines collection, and Apply looks them up again in the
 * target's CurrentItems. When a packing id is set, only the given quantity in that packing is
 * deleted, through the three-argument DeleteItems. The XML constructor and WriteObjectData carry
 * the indexes, packing, quantity, time and user.
 */
using System;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using System.Collections;

namespace Alnotor.Warehouse
{
	public class DeleteLineChange : Change, IXmlSelfSerializable
	{
		ArrayList deleteCurrentIndexes;
		string packingIndex = "";
		decimal quantity = 0.0m;

		/// <summary>
		/// A line that is not current leaves the index list null, and Apply then does nothing.
		/// </summary>
		public DeleteLineChange(DocumentItem item)
		{
			if (!item.IsCurrentItem)
				return;
			this.deleteCurrentIndexes = new ArrayList();
			this.deleteCurrentIndexes.Add(item.Lines.IndexOf(item));
		}

		public DeleteLineChange(DocumentItem item, decimal quantity, string packingId)
		{
			if (!item.IsCurrentItem)
				return;
			this.deleteCurrentIndexes = new ArrayList();
			this.deleteCurrentIndexes.Add(item.Lines.IndexOf(item));

			this.quantity = quantity;
			this.packingIndex = packingId;
		}

		/// <summary>
		/// Non-current items are skipped, so the list may end up empty; Apply then returns without
		/// deleting anything.
		/// </summary>
		public DeleteLineChange(DocumentItemCollection items, decimal quantity, string packingId)
		{
			this.deleteCurrentIndexes = new ArrayList();

			foreach (DocumentItem item in items)
			{
				if (item.IsCurrentItem)
					this.deleteCurrentIndexes.Add(item.Lines.IndexOf(item));
			}

			this.quantity = quantity;
			this.packingIndex = packingId;
		}

		public override void Apply(Document document)
		{
			if (document == null) return;

			DocumentItemCollection toDelete = null;
			if (deleteCurrentIndexes == null)
				return;

			toDelete = new DocumentItemCollection();
			foreach (int index in deleteCurrentIndexes)
			{
				if (index < document.CurrentItems.Count)
					toDelete.Add(document.CurrentItems[index]);
			}

			if (toDelete.Count == 0)
				return;

			if (packingIndex == null || packingIndex == "")
				document.DeleteItems(toDelete);
			else
			{
				// The packing is checked against the first line's product only, and a packing that
				// is not found throws with the packing id and the product's id and name.
				var packing = toDelete[0].Product.Packings.FindById(packingIndex);
				if (packing == null)
					throw new Exception(String.Format("Не найдена упаковка с идентификатором {0} для товара {1} - {2}",
													packingIndex, toDelete[0].Product.Id, toDelete[0].Product.Name));

				document.DeleteItems(toDelete, quantity, packingIndex);
			}
		}

		#region IXmlSelfSerializable Members

		public DeleteLineChange(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			this.packingIndex = formater.ReadAttribute(schema, "packingIndex", false);
			this.quantity = Convertion.ToDecimal(formater.ReadAttribute(schema, "quantity", false));
			this.Time = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "time", false), typeof(DateTime));
			this.UserId = formater.ReadAttribute(schema, "userId", false);

			this.deleteCurrentIndexes = formater.ReadNode(this, schema, "DeleteCurrentIndexes", false) as System.Collections.ArrayList;
		}

		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteAttribute(schema, "packingIndex", this.packingIndex, false);
			formater.WriteAttribute(schema, "quantity", this.quantity, false);
			formater.WriteAttribute(schema, "time", this.Time, false);
			formater.WriteAttribute(schema, "userId", this.UserId, false);

			if (this.deleteCurrentIndexes != null)
				formater.WriteNode(schema, "DeleteCurrentIndexes", this.deleteCurrentIndexes, true);
		}
		#endregion

		public override void Rollback(Document document)
		{
			throw new NotImplementedException();
		}
	}
}
