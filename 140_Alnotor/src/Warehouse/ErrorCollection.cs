/*
 * Keeps an ordered list of Error objects on top of CollectionBase, whose insert and remove paths
 * pass each element through OnValidate, so nothing but an Error gets in. Binary serialization
 * stores the inner list as an array plus its count, and the private constructor rebuilds the inner
 * list from that array. Each FindBy method scans the list in order and copies the matching errors
 * by reference into a new collection. Callers therefore always get a non-null result, and changing
 * that result leaves this list as it is.
 */
namespace Alnotor.Warehouse;

using System;
using System.Collections;
using System.Data;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.Platform.Data;

[EntityTypeAttribute(EntityTypeCode.Aggregate)]
[LocalizedName("Error[]")]
public class ErrorCollection : CollectionBase, ISerializable
{
    public ErrorCollection()
    {}

    public ErrorCollection(ICollection collection)
    {
        // Every element is validated before AddRange, so one null or non-Error entry throws
        // ArgumentException and leaves the collection empty.
        if (collection == null)
            throw new ArgumentNullException("collection");
        foreach (object t in collection)
            this.OnValidate(t);
        this.InnerList.AddRange(collection);
    }

    ErrorCollection(SerializationInfo info, StreamingContext context)
    {
        Array items = info.GetValue("_items", typeof(object)) as System.Array;
        int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
        // CollectionBase keeps its items in a non-public instance field named list. That field is
        // replaced through reflection with an ArrayList filled from the stored array, so neither
        // OnValidate nor OnInsert runs while restoring.
        typeof(System.Collections.CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic |
            System.Reflection.BindingFlags.Instance).SetValue(this, new ArrayList(items));
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("_items", this.InnerList.ToArray());
        info.AddValue("_count", this.InnerList.Count);
    }

    protected override void OnValidate(object element)
    {
        // Rejects null and any object that is not an Error or a subclass of it; the message names
        // this collection type and the rejected value, or <null>.
        if (element == null || (!(typeof(Error).IsAssignableFrom(element.GetType()))))
            throw new ArgumentException(this.GetType().ToString() + " cannot contain '" +
                                        (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " +
                                        typeof(Error).FullName + " type");
        base.OnValidate(element);
    }

    protected override void OnSet(int index, object oldValue, object newValue)
    {
        // Replacing an element by index through the IList indexer always throws
        // NotSupportedException, and the typed indexer has no setter, so the list changes only by
        // adding, inserting or removing elements.
        throw new NotSupportedException();
    }

    public int Add(Error error)
    {
        return base.List.Add(error);
    }

    public int IndexOf(Error error)
    {
        return base.List.IndexOf(error);
    }

    public bool Contains(Error error)
    {
        return base.List.Contains(error);
    }

    public void Remove(Error error)
    {
        base.List.Remove(error);
    }

    public Error this[int index]
    {
        // An index out of range throws ArgumentOutOfRangeException from the inner list.
        get { return base.List[index] as Error; }
    }

    public ErrorCollection FindById(string id)
    {
        // Matching uses string ==, which is ordinal and case-sensitive, so a null id matches only
        // errors whose Id is null. The other FindBy methods follow the same pattern for their own
        // property.
        if (this.Count == 0)
            return new ErrorCollection();
        ErrorCollection collection = new ErrorCollection();
        foreach (Error t in this)
        {
            if (t.Id == id)
                collection.Add(t);
        }
        return collection;
    }

    public ErrorCollection FindByName(string name)
    {
        if (this.Count == 0)
            return new ErrorCollection();
        ErrorCollection collection = new ErrorCollection();
        foreach (Error t in this)
        {
            if (t.Name == name)
                collection.Add(t);
        }
        return collection;
    }

    public ErrorCollection FindByBarcode(string barcode)
    {
        if (this.Count == 0)
            return new ErrorCollection();
        ErrorCollection collection = new ErrorCollection();
        foreach (Error t in this)
        {
            if (t.Barcode == barcode)
                collection.Add(t);
        }
        return collection;
    }

    public ErrorCollection FindByFatal(bool fatal)
    {
        if (this.Count == 0)
            return new ErrorCollection();
        ErrorCollection collection = new ErrorCollection();
        foreach (Error t in this)
        {
            if (t.Fatal == fatal)
                collection.Add(t);
        }
        return collection;
    }

    public ErrorCollection FindByAskDescription(bool askDescription)
    {
        if (this.Count == 0)
            return new ErrorCollection();
        ErrorCollection collection = new ErrorCollection();
        foreach (Error t in this)
        {
            if (t.AskDescription == askDescription)
                collection.Add(t);
        }
        return collection;
    }

    public ErrorCollection FindByDescription(string description)
    {
        if (this.Count == 0)
            return new ErrorCollection();
        ErrorCollection collection = new ErrorCollection();
        foreach (Error t in this)
        {
            if (t.Description == description)
                collection.Add(t);
        }
        return collection;
    }
}
