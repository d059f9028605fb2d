/*
 * Models one packaging unit of an inventory item: its id, name, part number, barcode list, weight,
 * volume and the number of base units it holds, plus extra fields kept in the inherited fields
 * list. An owning InventoryItem can be attached through InternalSetProduct. GetField and Contains
 * fall back to that owner when this unit has no meaningful value of its own, and field metadata is
 * taken from the product schema first. ConvertTo and ConvertFrom rescale quantities by the ratio
 * of UnitsQuantity values. The XML constructor and WriteObjectData form a pair: built-in values
 * and simple extra fields travel as attributes, and other extra fields go into a Fields child
 * node.
 */
namespace Alnotor.Warehouse;

using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Alnotor.Barcoding;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Platform.Data;
using Alnotor.Warehouse.Compact;
using Helpers = Alnotor.Device.Helpers;
using SaveReason = Alnotor.Device.SaveReason;
using CloseReason = Alnotor.Device.CloseReason;
using Device = Alnotor.Device;
using Message = Alnotor.Device.Message;
using OptionsPublicInformation = Alnotor.Device.ApplicationSettings.OptionsPublicInformation;
using PageUrl = Alnotor.Device.PageUrl;
using Alnotor.Platform.Metadata;

[EntityTypeAttribute(EntityTypeCode.DataEntity)]
[EntityBindAttribute("Alnotor.Warehouse.Packing")]
[Summary("Type of product packaging")]
[Guid("15f7fdff-545f-4a77-8b6e-e98243da28b9")]
public class UnitOfMeasure : Expandable, IXmlSelfSerializable
{
    Alnotor.Platform.Data.SourceType sourceType;
    string name;
    double selfWeight;
    double selfVolume;
    /// <summary>
    /// Null means there are no barcodes. The Barcodes getter creates the list on first access, and
    /// the Barcode setter resets it to null when given an empty value.
    /// </summary>
    StringCollection barcodes;
    string id = null;
    string partNumber;
    /// <summary>
    /// The owning item is set only through InternalSetProduct, which ignores null, so once assigned
    /// it can be replaced but never cleared.
    /// </summary>
    InventoryItem product = null;

    public UnitOfMeasure()
    {
    }

    [Primary]
    [LocalizedName("Источник данных", "ru-RU")]
    [LocalizedName("Source type")]
    public SourceType SourceType
    {
        get { return sourceType; }
        set
        {
            sourceType = value;
        }
    }

    public override object GetField(string fieldName)
    {
        System.Type outTargetType;
        bool outIsStructured;
        Alnotor.Platform.Metadata.FieldInfo outInfo;
        object objValue = this._baseGetField(fieldName, true, false, out outTargetType, out outIsStructured, out outInfo);
        // This unit's own value wins only when it converts to something non-default. For example,
        // a stored Int32 0 or a false flag counts as absent, and the owner's value for the same
        // field name is returned instead.
        if (objValue != null)
        {
            objValue = GetNonDefaultOrNullFieldValue(objValue, outTargetType);
            if (objValue != null)
                return objValue;
        }

        if (this.product != null)
            return this.product.GetField(fieldName);

        // With no owner, the raw value is converted and returned as it is, so a zero or false
        // stored here is still reported.
        if (outTargetType != null)
        {
            return Convertion.Convert(objValue, outTargetType);
        }
        return objValue;
    }

    /// <summary>
    /// Returns the converted value, or null when that value is null or the default of its type:
    /// false, a numeric zero of one of the listed types, or DateTime.MinValue. Strings come back
    /// unchanged, the empty string included, because String has no case in the switch; Byte, SByte
    /// and Char zeros also pass through.
    /// </summary>
    object GetNonDefaultOrNullFieldValue(object objValue, Type outTargetType)
    {
        if (outTargetType != null)
        {
            objValue = Convertion.Convert(objValue, outTargetType);
        }
        if (objValue == null)
            return null;
        if (objValue is string && !string.IsNullOrEmpty(objValue as string))
            return objValue;
        switch (Type.GetTypeCode(objValue.GetType()))
        {
            case TypeCode.Boolean:
                if ((bool)objValue == false)
                    return null;
                break;
            case TypeCode.Decimal:
                if ((decimal)objValue == 0)
                    return null;
                break;
            case TypeCode.Double:
                if ((double)objValue == 0.0)
                    return null;
                break;
            case TypeCode.Single:
                if ((Single)objValue == 0.0)
                    return null;
                break;
            case TypeCode.Int16:
                if ((short)objValue == 0)
                    return null;
                break;
            case TypeCode.Int32:
                if ((int)objValue == 0)
                    return null;
                break;
            case TypeCode.Int64:
                if ((long)objValue == 0)
                    return null;
                break;
            case TypeCode.UInt16:
                if ((ushort)objValue == 0)
                    return null;
                break;
            case TypeCode.UInt32:
                if ((uint)objValue == 0)
                    return null;
                break;
            case TypeCode.UInt64:
                if ((ulong)objValue == 0)
                    return null;
                break;
            case TypeCode.DateTime:
                if ((DateTime)objValue == DateTime.MinValue)
                    return null;
                break;
        }
        return objValue;
    }

    public override bool Contains(string fieldName)
    {
        return base.Contains(fieldName) || (this.product != null && this.product.Contains(fieldName));
    }

    [LocalizedName("Имя", "ru-RU")]
    [LocalizedName("Name")]
    [Summary("Name of the package.")]
    public string Name
    {
        get { return name; }
        set
        {
            // Each change hook fires only when the new value actually differs from the stored one.
            if (name != value)
            {
                name = value;
                OnNameChanged();
            }
        }
    }

    protected virtual void OnNameChanged()
    {
    }

    [LocalizedName("СобственныйВес", "ru-RU")]
    [LocalizedName("SelfWeight")]
    [Summary("The net weight of the package.")]
    public double SelfWeight
    {
        get { return selfWeight; }
        set
        {
            if (selfWeight != value)
            {
                selfWeight = value;
                OnSelfWeightChanged();
            }
        }
    }

    protected virtual void OnSelfWeightChanged()
    {
    }

    [LocalizedName("СобственныйОбъем", "ru-RU")]
    [LocalizedName("SelfVolume")]
    [Summary("Own packaging volume.")]
    public double SelfVolume
    {
        get { return selfVolume; }
        set
        {
            if (selfVolume != value)
            {
                selfVolume = value;
                OnSelfVolumeChanged();
            }
        }
    }

    protected virtual void OnSelfVolumeChanged()
    {
    }

    [LocalizedName("КоличествоБазовыхЕдиниц", "ru-RU")]
    [LocalizedName("UnitsQuantity")]
    [Summary("The number of units of the product in the package. The unit of measurement of the product is set in <see cref=\"Alnotor.Warehouse.Product.UnitId\">Product.UnitId</see>.")]
    public decimal UnitsQuantity
    {
        get { return unitsQuantity; }
        set
        {
            if (unitsQuantity != value)
            {
                unitsQuantity = value;
                OnUnitsQuantityChanged();
            }
        }
    }

    /// <summary>
    /// Defaults to 1, so until it is set, ConvertTo and ConvertFrom with a null packing return the
    /// value unchanged.
    /// </summary>
    private decimal unitsQuantity = 1;

    protected virtual void OnUnitsQuantityChanged()
    {
    }

    public string Barcode
    {
        get
        {
            // Barcodes are joined with '|', the separator the setter splits on; a list holding 123
            // and 456 reads as 123|456.
            if (barcodes == null || this.barcodes.Count == 0)
                return "";
            return String.Join("|", this.Barcodes.ToArray());
        }
        set
        {
            // A null or empty value drops the list itself, so Barcodes later returns a new empty
            // list.
            if (string.IsNullOrEmpty(value))
            {
                barcodes = null;
                return;
            }

            if (barcodes != null)
                Barcodes.Clear();
            // Each piece is trimmed and empty pieces are dropped: ' 123 | |456' becomes 123 and
            // 456. A value made only of separators leaves an empty but non-null list.
            foreach (string barcode in value.Split('|'))
            {
                string newBarcode = barcode.Trim();
                if (!String.IsNullOrEmpty(newBarcode))
                    Barcodes.Add(newBarcode);
            }

        }
    }

    public string MainBarcode
    {
        get
        {
            if (barcodes == null || this.barcodes.Count == 0)
                return "";
            return barcodes[0];
        }
    }

    [ComVisible(false)]
    public bool AllBarcodesInAttribute
    {
        get { return barcodes == null || barcodes.Count <= 3; }
    }

    public string GTINBarcode
    {
        get
        {
            if (barcodes == null || this.barcodes.Count == 0)
                return "";
            foreach (string bcd in this.barcodes)
            {
                // Only codes of 8, 13 or 14 characters are parsed. The first one whose GTINBase is
                // non-empty and does not start with 02 is returned; otherwise the result is empty.
                if ((bcd.Length == 14) ||
                    (bcd.Length == 13) ||
                    (bcd.Length == 8))
                {
                    string gtinBase = new Alnotor.Barcoding.BarcodeData(bcd).GTINBase;
                    if (!String.IsNullOrEmpty(gtinBase) && !(gtinBase.StartsWith("02")))
                        return gtinBase;
                }
            }
            return "";
        }
    }

    public string EAN13Barcode
    {
        get
        {
            if (barcodes == null || this.barcodes.Count == 0)
                return "";
            foreach (string bcd in this.barcodes)
            {
                // Returns the first barcode that IsEAN13orUPC accepts, in the EAN-13 form produced
                // by GetEAN13.
                if (Alnotor.Barcoding.EANUPC.IsEAN13orUPC(bcd))
                    return Alnotor.Barcoding.EANUPC.GetEAN13(bcd);
            }
            return "";
        }
    }

    public StringCollection Barcodes
    {
        get
        {
            if (barcodes == null)
                barcodes = new StringCollection();
            return barcodes;
        }
    }

    protected virtual void OnBarcodeChanged()
    {
    }

    [Primary]
    [LocalizedName("Id", "ru-RU")]
    [LocalizedName("Id")]
    [Summary("Unique identifier of the package type.")]
    public string Id
    {
        get { return id; }
        set
        {
            if (id != value)
            {
                id = value;
                OnIdChanged();
            }
        }
    }

    protected virtual void OnIdChanged()
    {
    }

    [LocalizedName("Marking")]
    [Summary("Item number.")]
    public string PartNumber
    {
        get { return partNumber; }
        set
        {
            if (partNumber != value)
            {
                // The comparison uses the untrimmed value but the stored one is trimmed, so
                // setting ' A ' over 'A' fires the hook again. Setting null over a non-null part
                // number throws NullReferenceException from Trim.
                partNumber = value.Trim();
                OnMarkingChanged();
            }
        }
    }

    protected virtual void OnMarkingChanged()
    {
    }

    public override string ToString()
    {
        return name;
    }

    public override bool Equals(object obj)
    {
        // Compares id, part number, name, the joined barcode string, volume, weight and units
        // quantity; SourceType, extra fields and the owning item are not compared.
        UnitOfMeasure newPacking = obj as UnitOfMeasure;
        if (newPacking == null)
            return false;
        if (this.id != newPacking.id)
            return false;
        if (this.partNumber != newPacking.partNumber)
            return false;
        if (this.name != newPacking.name)
            return false;
        if (this.Barcode != newPacking.Barcode)
            return false;
        if (this.selfVolume != newPacking.selfVolume)
            return false;
        if (this.selfWeight != newPacking.selfWeight)
            return false;
        if (this.unitsQuantity != newPacking.unitsQuantity)
            return false;
        return true;
    }

    public override int GetHashCode()
    {
        // Hashes the checksum built from Id, UnitsQuantity, Name, PartNumber, the extra fields and
        // all barcodes.
        return GetCheckSum().GetHashCode();
    }

    /// <summary>
    /// Uses the same inputs as GetCheckSum() except that only the given barcode is added, not the
    /// whole list.
    /// </summary>
    [ComVisible(false)]
    public HashCodeObjectsCalculator GetCheckSum(string barcode)
    {
        HashCodeObjectsCalculator hash = new HashCodeObjectsCalculator();
        try
        {
            hash.Add(Id);
            hash.Add(UnitsQuantity);
            hash.Add(Name);
            hash.Add(PartNumber);
            hash.AddFields(this.Fields);
            hash.Add(barcode);
        }
        catch (Exception ex)
        {
            // A failure is logged, and the calculator is still returned holding whatever was added
            // before the exception.
            Log.Write(MultiLang.TR.Translate("BfodKA-452", "Product hash calculation error"), ex);
        }
        return hash;
    }

    [ComVisible(false)]
    public HashCodeObjectsCalculator GetCheckSum()
    {
        HashCodeObjectsCalculator hash = new HashCodeObjectsCalculator();
        try
        {
            hash.Add(Id);
            hash.Add(UnitsQuantity);
            hash.Add(Name);
            hash.Add(PartNumber);
            hash.AddFields(this.Fields);
            hash.AddStrings(this.Barcodes);
        }
        catch (Exception)
        {
        }
        // Exceptions are swallowed here without logging, so the result may cover only the values
        // added before the failure.
        return hash;
    }

    public bool CreatedByUser
    {
        // id starts out null, so reading this before Id is set throws NullReferenceException. Ids
        // starting with new_ are the ones that UnitOfMeasureCollection.FindNewById looks up among
        // new products.
        get { return id.StartsWith("new_"); }
    }

    [XmlSerializable(XmlSerializationType.Externally)]
    public InventoryItem InventoryItem
    {
        get { return this.product; }
    }

    internal void InternalSetProduct(InventoryItem product)
    {
        // Null is ignored, so an existing owner is kept.
        if (product != null)
            this.product = product;
    }

    /// <summary>
    /// Converts a quantity counted in this unit into the given unit, or into base units when
    /// packing is null. With this unit at 12, ConvertTo(3, null) gives 36 and ConvertTo(3, a unit
    /// of 6) gives 3 * 12 / 6 = 6. The same instance returns the value untouched, and a target
    /// UnitsQuantity of 0 throws DivideByZeroException.
    /// </summary>
    public decimal ConvertTo(decimal value, UnitOfMeasure packing)
    {
        if (packing == null)
        {
            return (value * this.unitsQuantity);
        }
        if (Object.ReferenceEquals(packing, this))
        {
            return value;
        }
        return (value * this.unitsQuantity / packing.unitsQuantity);
    }

    /// <summary>
    /// The inverse of ConvertTo: converts a quantity counted in packing, or in base units when
    /// packing is null, into this unit. With this unit at 12, ConvertFrom(36, null) gives 3 and
    /// ConvertFrom(6, a unit of 6) gives 6 * 6 / 12 = 3. A zero UnitsQuantity here throws
    /// DivideByZeroException.
    /// </summary>
    public decimal ConvertFrom(decimal value, UnitOfMeasure packing)
    {
        if (packing == null)
        {
            return (value / this.unitsQuantity);
        }
        if (Object.ReferenceEquals(packing, this))
        {
            return value;
        }
        return (value * packing.unitsQuantity / this.unitsQuantity);
    }

    public override Alnotor.Platform.Metadata.FieldInfo GetAssociatedFieldInfo(string fieldName)
    {
        // The product schema is checked first, so a field name defined there resolves to product
        // metadata even on a packing, and only names unknown to it reach the base lookup.
        Alnotor.Platform.Metadata.InventoryItemFieldInfo info = Environment.ProductSchema.Fields.FindByFieldName(fieldName);
        if (info != null)
            return info;
        return base.GetAssociatedFieldInfo(fieldName);
    }

    public override FieldGroup GetAssociatedFieldGroup(string groupName)
    {
        FieldGroup group = this.GetFieldGroup<Alnotor.Platform.Metadata.InventoryItemFieldInfo>(groupName, Environment.ProductSchema.Fields);
        if (group != null)
            return group;
        return base.GetAssociatedFieldGroup(groupName);
    }

    public UnitOfMeasure(XmlSerializationSchema schema, XmlSerializationFormatter formater)
    {
        string name = "";
        string value = "";
        while (formater.ReadAttribute(out name, out value))
        {
            // An underscore marks a type-prefixed extra field; names without one are built-in
            // values or plain string fields.
            int pos = name.IndexOf('_');
            if (pos < 0)
            {
                if (name == "barcode")
                {
                    // An empty barcode attribute leaves the list null. A non-empty one goes
                    // through the Barcode setter, so it is split on '|' and trimmed.
                    if (!String.IsNullOrEmpty(value))
                        this.Barcode = value;
                    continue;
                }
                // Built-in values are assigned to the fields directly, so no change hook runs and
                // marking is stored without the trim that PartNumber applies.
                if (name == "id")
                    this.id = value;
                else if (name == "marking")
                    this.partNumber = value;
                else if (name == "name")
                    this.name = value;
                else if (name == "unitsQuantity")
                    this.unitsQuantity = Convertion.ToDecimal(value);
                else if (name == "selfVolume")
                    this.selfVolume = Convertion.ToDouble(value);
                else if (name == "selfWeight")
                    this.selfWeight = Convertion.ToDouble(value);
                else if (name == "sourceType")
                {
                    // An empty sourceType gives SourceType.Unknown; otherwise the enum value is
                    // converted from its text.
                    if (string.IsNullOrEmpty(value))
                        this.SourceType = SourceType.Unknown;
                    else
                        this.SourceType = (SourceType)Convertion.ConvertEnumFromString(value, typeof(SourceType));
                }
                else
                {
                    FieldValue field = new FieldValue { FieldName = name, Value = value };
                    this.fields.Add(field);
                }
            }
            else
            {
                // The prefix before the first underscore is looked up as a type name. For example,
                // Int32_Count with value 5 becomes field Count if the provider resolves Int32. An
                // unresolved prefix keeps the whole name, such as my_note, and the value stays a
                // string; plain string fields whose names contain '_' come back this way too.
                string typename = name.Substring(0, pos);
                string fieldname = "";
                System.Type t = formater.TypeProvider.GetType(typename);
                if (t == null)
                {
                    t = typeof(string);
                    fieldname = name;
                }
                else
                    fieldname = name.Substring(pos + 1);
                object obj = Convertion.Convert(value, t);
                if (obj == null)
                    obj = value;
                FieldValue field = new FieldValue { FieldName = fieldname, Value = obj };
                this.fields.Add(field);
            }

        }

        // WriteObjectData omits name when it equals id, so an absent or empty name is restored
        // from id here.
        if (String.IsNullOrEmpty(this.name))
            this.name = this.id;

        // Reads child nodes until none is left. A node other than "Fields" or "Barcodes" is
        // skipped unread.
        while (true)
        {
            string nodeName = "";
            formater.PeekNode(out nodeName);
            if (nodeName == null)
                break;

            if (String.Compare(nodeName, "Fields", true) == 0)
            {
                FieldValueCollection val = null;
                try
                {
                    // A failure while reading the Fields node is swallowed, and that node then
                    // adds no fields.
                    val = formater.ReadNode(this, schema, "Fields", false) as FieldValueCollection;
                }
                catch
                { }

                if (val != null)
                {
                    foreach (FieldValue fv in val)
                    {
                        this.fields.Add(fv);
                    }
                }
            }
            else if (String.Compare(nodeName, "Barcodes", true) == 0)
            {
                // A Barcodes node is skipped, so barcodes come only from the barcode attribute.
                formater.Skip();
            }
            else
            {
                formater.Skip();
            }
        }
    }

    public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
    {
        // barcode, id, marking, sourceType, selfVolume and selfWeight are always written; name and
        // unitsQuantity are written only when they differ from what the reader would assume.
        formater.WriteAttribute(schema, "barcode", this.Barcode, false);
        formater.WriteAttribute(schema, "id", this.id, false);
        formater.WriteAttribute(schema, "marking", this.partNumber, false);
        formater.WriteAttribute(schema, "sourceType", this.SourceType, false);
        if (this.name != this.id)
            formater.WriteAttribute(schema, "name", this.name, false);
        formater.WriteAttribute(schema, "selfVolume", this.selfVolume, false);
        formater.WriteAttribute(schema, "selfWeight", this.selfWeight, false);
        // A quantity of 1 is left out because the reader's default is already 1. A quantity of 0
        // is left out too and therefore reads back as 1.
        if (this.unitsQuantity != 1 && this.unitsQuantity != 0)
            formater.WriteAttribute(schema, "unitsQuantity", this.unitsQuantity, false);

        FieldValueCollection collection = new FieldValueCollection();
        foreach (FieldValue fimtermation in this.fields)
        {
            if (fimtermation.Value != null)
            {
                System.Type t = fimtermation.Value.GetType();
                // Primitive, DateTime and decimal values get their CLR type name as a prefix, so
                // the reader can convert them back. An int field Count, for example, is written as
                // Int32_Count.
                if (t.IsPrimitive || t == typeof(DateTime) || t == typeof(decimal))
                {
                    string fieldname = t.Name + "_" + fimtermation.FieldName;
                    formater.WriteAttribute(schema, fieldname, fimtermation.Value, false);
                }
                else if (t == typeof(string))
                {
                    formater.WriteAttribute(schema, fimtermation.FieldName, fimtermation.Value);
                }
                else
                {
                    // Values of any other type, other than strings, are collected and written
                    // together as one Fields child node.
                    collection.Add(fimtermation);
                }
            }
        }
        if (collection.Count > 0)
            formater.WriteNode(schema, "Fields", collection, false);
    }
}
