/*
 * Represents a warehouse document line that has its own string identifier and a link identifier,
 * and that writes itself to XML attributes and reads itself back from them. The default
 * constructor gives each new line a fresh GUID string. The schema-based constructor instead
 * restores the identifier, the link, the quantities, the dates, the cells, the packing, the
 * product and the SSCC from named attributes, then reads an optional Fields node. WriteObjectData
 * writes the same attribute names, so reading and writing must be changed together.
 */
using System;
using System.Text;
using Alnotor.DataCollection.Xml;
using System.Globalization;
using Alnotor;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    public class ServerDocumentItem: DocumentItem, IXmlSelfSerializable
    {
        /// <summary>
        /// Only the two constructors assign this, and there is no setter, so a line keeps the
        /// identifier it was created or deserialized with.
        /// </summary>
        string uid = "";
        public ServerDocumentItem(): base()
        {
            uid = Guid.NewGuid().ToString();
        }

        public string Uid
        {
            get { return uid; }
        }

        string bindedLineUid = "";
        public string BindedLineUid
        {
            get { return bindedLineUid; }
            set { bindedLineUid = value; }
        }


        public override DocumentItem BindedLine
        {
            get
            {
                // With no link identifier, no owning collection or no owning document, the line
                // has no bound partner and the getter returns null.
                if (string.IsNullOrEmpty(bindedLineUid) || Lines == null || Lines.Document == null) return null;
                // This is a linear scan of the document's declared items, and items of other
                // DocumentItem types are skipped.
                foreach (DocumentItem di in Lines.Document.DeclaredItems)
                {
                    if (!(di is ServerDocumentItem)) continue;
                    if ((di as ServerDocumentItem).bindedLineUid == bindedLineUid)
                        return di;
                }
                return null;
            }
            set
            {
                // A null value, or an item of another type, clears the link to an empty string,
                // because the type test is false for both.
                if (value is ServerDocumentItem)
                    bindedLineUid = (value as ServerDocumentItem).bindedLineUid;
                else
                    bindedLineUid = "";
            }
        }


        #region IXmlSelfSerializable Members

        /// <summary>
        /// Quantities are parsed with the invariant culture, so text such as "12.5" reads as twelve
        /// and a half under any locale.
        /// </summary>
        public ServerDocumentItem(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            uid = formater.ReadAttribute(schema, "uid", false);
            bindedLineUid = formater.ReadAttribute(schema, "bindedLineUid", false);
            this.CurrentQuantity = Convert.ToDecimal(formater.ReadAttribute(schema, "currentQuantity", false),CultureInfo.InvariantCulture);
            this.DeclaredQuantity = Convert.ToDecimal(formater.ReadAttribute(schema, "declaredQuantity", false), CultureInfo.InvariantCulture);
            this.ExpiredDate = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "expiredDate", false), typeof(DateTime));
            this.FirstCellId = formater.ReadAttribute(schema, "firstCellId", false);
            this.PackingId = formater.ReadAttribute(schema, "packingId", false);
            this.ProductId = formater.ReadAttribute(schema, "productId", false);
            this.RegisteredDate = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "registeredDate", false), typeof(DateTime));
            this.SecondCellId = formater.ReadAttribute(schema, "secondCellId", false);
            this.SSCC = formater.ReadAttribute(schema, "sSCC", false);
            // The as-cast yields null when the node does not give a FieldValueCollection, and the
            // fallback below keeps Fields non-null for the writer and for SyncLine.
            fields = formater.ReadNode(this, schema, "Fields", false) as FieldValueCollection;
            // не по формату
            if (fields == null)
                fields = new FieldValueCollection();
        }

        void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            formater.WriteAttribute(schema, "uid", uid, false);
            formater.WriteAttribute(schema, "bindedLineUid", bindedLineUid, false);
            formater.WriteAttribute(schema, "currentQuantity", this.CurrentQuantity, false);
            formater.WriteAttribute(schema, "declaredQuantity", this.DeclaredQuantity, false);
            formater.WriteAttribute(schema, "expiredDate", this.ExpiredDate, false);
            formater.WriteAttribute(schema, "firstCellId", this.FirstCellId, false);
            formater.WriteAttribute(schema, "packingId", this.PackingId, false);
            formater.WriteAttribute(schema, "productId", this.ProductId, false);
            formater.WriteAttribute(schema, "registeredDate", this.RegisteredDate, false);
            formater.WriteAttribute(schema, "secondCellId", this.SecondCellId, false);
            formater.WriteAttribute(schema, "sSCC", this.SSCC, false);
            // Fields is written only when it holds at least one value, and the reading constructor
            // copes with the missing node by creating an empty collection.
            if (Fields.Count > 0)
                formater.WriteNode(schema, "Fields", Fields, false);
        }

        #endregion
    }
}
