/*
 * Holds the UnitOfMeasure entries of one owning InventoryItem on top of CollectionBase, where
 * OnValidate admits only UnitOfMeasure objects. The owner set through InternalSetProduct is pushed
 * into every current entry, and Add passes it on to each entry added later. Lookups by property
 * return new collections of the matching entries. FindById searches in layers: units of new
 * products for ids starting with new_, then this list, then ProductsManager, whose result is added
 * to the owner's Packings.
 */
namespace Alnotor.Warehouse;

using System;
using System.Collections;
using System.Reflection;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Compact;
using Helpers = Alnotor.Device.Helpers;
using SaveReason = Alnotor.Device.SaveReason;
using CloseReason = Alnotor.Device.CloseReason;
using Device = Alnotor.Device;
using Message = Alnotor.Device.Message;
using OptionsPublicInformation = Alnotor.Device.ApplicationSettings.OptionsPublicInformation;
using PageUrl = Alnotor.Device.PageUrl;

[EntityTypeAttribute(EntityTypeCode.Aggregate)]
public class UnitOfMeasureCollection : CollectionBase, IEnumerable
{
    public UnitOfMeasureCollection()
    {}

    public UnitOfMeasureCollection(ICollection collection)
    {
        if (collection == null)
            throw new ArgumentNullException("collection");
        foreach (object t in collection)
            this.OnValidate(t);
        this.InnerList.AddRange(collection);
    }

    InventoryItem inventoryItem;

    [XmlSerializable(XmlSerializationType.Externally)]
    public InventoryItem InventoryItem
    {
        get { return this.inventoryItem; }
        protected set { this.inventoryItem = value; }
    }

    /// <summary>
    /// Sets the owner and pushes it into each entry. UnitOfMeasure.InternalSetProduct ignores null,
    /// so passing null clears only this collection's reference.
    /// </summary>
    internal void InternalSetProduct(InventoryItem product)
    {
        this.inventoryItem = product;
        foreach (UnitOfMeasure packing in this)
        {
            packing.InternalSetProduct(product);
        }
    }

    protected override void OnValidate(object element)
    {
        if (element == null || (!(typeof(UnitOfMeasure).IsAssignableFrom(element.GetType()))))
            throw new ArgumentException(this.GetType().ToString() + " cannot contain '" +
                                        (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " +
                                        typeof(UnitOfMeasure).FullName + " type");
        base.OnValidate(element);
    }

    protected override void OnSet(int index, object oldValue, object newValue)
    {
        throw new NotSupportedException();
    }

    public int Add(UnitOfMeasure packing)
    {
        // The entry takes this collection's owner before insertion; with no owner set, it keeps
        // whatever owner it had. A null argument still reaches List.Add, whose OnValidate throws
        // ArgumentException.
        if (packing != null)
            packing.InternalSetProduct(this.inventoryItem);
        return base.List.Add(packing);
    }

    public int IndexOf(UnitOfMeasure packing)
    {
        return base.List.IndexOf(packing);
    }

    virtual public bool Contains(UnitOfMeasure packing)
    {
        return base.List.Contains(packing);
    }

    virtual public bool Contains(string packingId)
    {
        // Looks only in new products and in this list, never in ProductsManager, so checking an id
        // never adds packings to the owner.
        if (this.FindById(packingId, true, true) == null)
            return false;
        return true;
    }

    public void Remove(UnitOfMeasure packing)
    {
        if (packing != null && this.inventoryItem != null)
            packing.InternalSetProduct(null);
        base.List.Remove(packing);
    }

    virtual public UnitOfMeasure this[int index]
    {
        get { return base.List[index] as UnitOfMeasure; }
    }

    public UnitOfMeasureCollection FindByName(string name)
    {
        if (this.Count == 0)
            return new UnitOfMeasureCollection();

        UnitOfMeasureCollection collection = new UnitOfMeasureCollection();

        foreach (UnitOfMeasure obj in this)
        {
            if (obj.Name == name)
                collection.Add(obj);
        }

        return collection;
    }

    public UnitOfMeasureCollection FindBySelfWeight(double selfWeight)
    {
        if (this.Count == 0)
            return new UnitOfMeasureCollection();

        UnitOfMeasureCollection collection = new UnitOfMeasureCollection();

        foreach (UnitOfMeasure obj in this)
        {
            // Weights and volumes are matched with exact double equality.
            if (obj.SelfWeight == selfWeight)
                collection.Add(obj);
        }

        return collection;
    }

    public UnitOfMeasureCollection FindBySelfVolume(double selfVolume)
    {
        if (this.Count == 0)
            return new UnitOfMeasureCollection();

        UnitOfMeasureCollection collection = new UnitOfMeasureCollection();

        foreach (UnitOfMeasure obj in this)
        {
            if (obj.SelfVolume == selfVolume)
                collection.Add(obj);
        }

        return collection;
    }

    public UnitOfMeasureCollection FindByUnitsQuantity(decimal unitsQuantity)
    {
        if (this.Count == 0)
            return new UnitOfMeasureCollection();

        UnitOfMeasureCollection collection = new UnitOfMeasureCollection();

        foreach (UnitOfMeasure obj in this)
        {
            if (obj.UnitsQuantity == unitsQuantity)
                collection.Add(obj);
        }

        return collection;
    }

    public UnitOfMeasureCollection FindByBarcode(string barcode)
    {
        if (this.Count == 0)
            return new UnitOfMeasureCollection();

        UnitOfMeasureCollection collection = new UnitOfMeasureCollection();

        foreach (UnitOfMeasure obj in this)
        {
            // Stored barcodes are trimmed before comparing but the argument is not. A unit is
            // added once even if several of its barcodes match.
            foreach (string bcode in obj.Barcodes)
            {
                if (bcode.Trim() == barcode)
                {
                    collection.Add(obj);
                    break;
                }
            }
        }

        return collection;
    }

    public UnitOfMeasure FindById(string id)
    {
        // Uses the full search, so it may query ProductsManager and add the unit it finds to the
        // owner's Packings.
        return this.FindById(id, false, true);
    }

    protected UnitOfMeasure FindNewById(string packingId)
    {
        // Only ids starting with new_, in a collection that has an owner, are searched here. The
        // active session's NewProducts is tried first, then
        // ProductsManager.FindByIdInDocumentProductsBase, both by the owner's Id.
        if (this.inventoryItem != null && packingId.StartsWith("new_"))
        {
            InventoryItem prod = null;
            if (ActionSession.ActiveSession != null)
            {
                prod = ActionSession.ActiveSession.NewProducts.FindById(this.inventoryItem.Id);
                if (prod != null)
                {
                    // Passing inNewProductsToo as false keeps the nested FindById from calling
                    // FindNewById again, and onlyLocal true keeps it from reaching
                    // ProductsManager.
                    UnitOfMeasure packing = prod.Packings.FindById(packingId, true, false);
                    if (packing != null)
                        return packing;
                }
            }
            prod = ProductsManager.FindByIdInDocumentProductsBase(this.inventoryItem.Id);
            if (prod != null)
            {
                UnitOfMeasure packing = prod.Packings.FindById(packingId, true, false);
                if (packing != null)
                    return packing;
            }
        }
        return null;
    }

    /// <summary>
    /// The search order is new products when inNewProductsToo is set, then this list, then
    /// ProductsManager unless onlyLocal is set. An empty collection returns null before the
    /// ProductsManager step.
    /// </summary>
    virtual public UnitOfMeasure FindById(string id, bool onlyLocal, bool inNewProductsToo)
    {
        if (inNewProductsToo)
        {
            UnitOfMeasure targetNew = this.FindNewById(id);
            if (targetNew != null)
                return targetNew;
        }
        if (this.Count == 0)
            return null;
        UnitOfMeasure target = this.FindByIdInList(id);
        if (target != null)
            return target;

        if (!onlyLocal && this.InventoryItem != null)
        {
            UnitOfMeasure newTarget = ProductsManager.FindPackingById(InventoryItem.Id, id);
            // A unit fetched from ProductsManager is added to the owner's Packings if no entry
            // with that id is there yet. The result is returned whether it was found or is null.
            if (newTarget != null && !InventoryItem.Packings.Contains(id))
                InventoryItem.Packings.Add(newTarget);
            return newTarget;
        }
        return null;
    }

    internal UnitOfMeasure FindByIdInList(string id)
    {
        foreach (UnitOfMeasure obj in this)
        {
            // Returns the first entry whose Id equals id by ordinal comparison, or null if none
            // does.
            if (obj.Id == id)
                return obj;
        }

        return null;
    }

    public UnitOfMeasureCollection FindByMarking(string marking)
    {
        if (this.Count == 0)
            return new UnitOfMeasureCollection();

        UnitOfMeasureCollection collection = new UnitOfMeasureCollection();

        foreach (UnitOfMeasure obj in this)
        {
            if (obj.PartNumber == marking)
                collection.Add(obj);
        }

        return collection;
    }

    /// <summary>
    /// foreach over a UnitOfMeasureCollection binds to this public method, and it is virtual so a
    /// derived collection can change the enumeration.
    /// </summary>
    virtual public IEnumerator GetEnumerator()
    {
        return base.GetEnumerator();
    }
}
