/*
 * Holds a collection of modified inventory items, a list of removed product ids and a version
 * string, and persists them in two ways. Through ISerializable, GetObjectData writes three named
 * entries and the private constructor reads back whichever of them are present. Through
 * XmlSerializationFormatter, the reading constructor and WriteObjectData use the Version attribute
 * and the ModifiedProducts and RemovedProductIds nodes.
 */
namespace Alnotor.Warehouse;

using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Helpers = Alnotor.Device.Helpers;
using SaveReason = Alnotor.Device.SaveReason;
using CloseReason = Alnotor.Device.CloseReason;
using Device = Alnotor.Device;
using Message = Alnotor.Device.Message;
using OptionsPublicInformation = Alnotor.Device.ApplicationSettings.OptionsPublicInformation;
using PageUrl = Alnotor.Device.PageUrl;

[EntityTypeAttribute(EntityTypeCode.DataEntity)]
[EntityBindAttribute("Alnotor.Warehouse.ProductsUpdate")]
[LocalizedName("ProductsUpdate")]
[Guid("44159788-bb00-422e-8777-aa0ec52c4495")]
public class ProductsUpdate : ISerializable
{
    InventoryItemCollection modifiedProducts = new InventoryItemCollection();
    StringCollection removedProductIds = new StringCollection();
    string version = "";

    public ProductsUpdate()
    { }

    /// <summary>
    /// Binary deserialization restores the modified products, removed ids and version
    /// written by GetObjectData.
    /// </summary>
    ProductsUpdate(SerializationInfo info, StreamingContext context)
    {
        Hashtable values = new Hashtable(); //use hashtable as fields can be rearranged in memory, so ordinals are not suitable
        SerializationInfoEnumerator enumerator = info.GetEnumerator();
        while (enumerator.MoveNext())
        {
            SerializationEntry entry = enumerator.Current;
            values.Add(entry.Name, entry.Value);
        }

        // Each of the three entries is optional; a missing one leaves its field as an empty
        // collection or an empty version.
        this.modifiedProducts = new InventoryItemCollection();
        if (values.Contains("modifiedProducts"))
        {
            foreach (InventoryItem product in values["modifiedProducts"] as IEnumerable)
            {
                this.modifiedProducts.Add(product);
            }
        }
        if (values.Contains("removedProductIds"))
        {
            foreach (string id in values["removedProductIds"] as IEnumerable)
            {
                this.removedProductIds.Add(id);
            }
        }
        if (values.Contains("version"))
        {
            // A stored version that is not a string leaves the version null.
            this.version = values["version"] as string;
        }
    }

    [LocalizedName("ModifiedProducts")]
    [DefaultValue("code: new Alnotor.Warehouse.ProductCollection()")]
    public InventoryItemCollection ModifiedProducts
    {
        // Both collections are exposed only through getters, so callers add and remove items in
        // these same instances, which are the ones serialized.
        get { return modifiedProducts; }
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("modifiedProducts", this.modifiedProducts);
        info.AddValue("removedProductIds", this.removedProductIds);
        info.AddValue("version", this.version);
    }

    public StringCollection RemovedProductIds
    {
        get { return this.removedProductIds; }
    }

    public string Version
    {
        get { return this.version; }
        set { this.version = value; }
    }

    public ProductsUpdate(Alnotor.DataCollection.Xml.XmlSerializationSchema schema, Alnotor.DataCollection.Xml.XmlSerializationFormatter formater)
    {
        this.version = formater.ReadAttribute(schema, "Version", false);
        // Both node reads are cast with as, so a null result or one of any other type leaves the
        // field null rather than the empty collection from the initializer.
        this.modifiedProducts = formater.ReadNode(this, schema, "ModifiedProducts") as InventoryItemCollection;
        this.removedProductIds = formater.ReadNode(this, schema, "RemovedProductIds") as StringCollection;
    }

    public void WriteObjectData(Alnotor.DataCollection.Xml.XmlSerializationSchema schema, Alnotor.DataCollection.Xml.XmlSerializationFormatter formater)
    {
        // Uses the same attribute and node names that the XML constructor reads back.
        formater.WriteAttribute(schema, "Version", this.version, false);
        formater.WriteNode(schema, "ModifiedProducts", this.modifiedProducts, false);
        formater.WriteNode(schema, "RemovedProductIds", this.removedProductIds, false);
    }
}
