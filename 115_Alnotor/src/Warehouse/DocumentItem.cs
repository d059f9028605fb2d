/*
 * Represents one line of a warehouse document. It holds product and packing ids, declared and
 * current quantities, two storage locations (each a cell or a pallet, kept as an id plus a
 * barcode), dates, an SSCC, a link to another line and extensible field values. A line is attached
 * to a DocumentItemCollection through InternalSetDocumentLines, and that collection's Document
 * supplies the document type for field metadata, the warehouse for cell lookup and the document id
 * for product lookup. State can be restored along two paths: an XML constructor that mirrors
 * WriteObjectData, and a SerializationInfo constructor. The text product fields can be resolved
 * into ids with the FillBy methods, and their getters fall back to the catalog Product and Packing
 * when the text is empty.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;
using Alnotor.Warehouse.DatabaseConnect;
using System.Linq;

namespace Alnotor.Warehouse
{
  /// <summary>
  /// Строка документа
  /// </summary>
  [EntityType(EntityTypeCode.Content)]
  [EntityBind("Alnotor.Warehouse.DocumentItem")]
  [ComVisible(true)]
  [Guid("9c98a9a9-099c-438d-a9ff-2e53fb789767")]
  [ProgId("Alnotor.Warehouse.DocumentItem")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  public class DocumentItem : Expandable, IXmlSelfSerializable
  {
    /// <summary>
    /// Lines built here are marked as created by the ERP. The deserializing constructors do not
    /// chain to this one, so they start from the field initializer's Unknown instead.
    /// </summary>
    public DocumentItem()
    {
      createdBy = CreatedBy.ERP;
    }

    /// <summary>
    /// Параметры документа из конфигурации
    /// </summary>
    public override FieldInfo GetAssociatedFieldInfo(string fieldName)
    {
      // The document type comes from the active session's document first and from the owning
      // collection's document second. A column found there under fieldName wins; with no
      // environment, no type or no matching column, the base lookup answers.
      if (Environment.Current != null)
      {
        DocumentType doctype = null;
        ActionSession session = ActionSession.ActiveSession;
        // GetField points the session document at this line's document before reading, so during
        // field reads this branch normally sees the line's own document type.
        if (session != null && session.Document != null)
        {
          Document document = session.Document;
          doctype = Environment.Current.DocumentTypes.FindByName(document.DocumentTypeName);
        }
        else if (lines != null && lines.Document != null)
        {
          Document document = lines.Document;
          doctype = Environment.Current.DocumentTypes.FindByName(document.DocumentTypeName);
        }
        if (doctype != null)
        {
          FieldInfo result = doctype.Columns.FindByFieldName(fieldName);
          if (result != null) return result;
        }
      }
      return base.GetAssociatedFieldInfo(fieldName);
    }


    /// <summary>
    /// The session document stays reassigned after the read returns, so anything else using the
    /// session afterwards sees this line's document.
    /// </summary>
    public override object GetField(string fieldName)
    {
      // The session document is pointed at this line's document before the base read, so
      // GetAssociatedFieldInfo resolves columns from the right document type. Nothing is set if
      // there is no active session.
      if (Lines != null && Lines.Document != null && ActionSession.ActiveSession != null)
        ActionSession.ActiveSession.Document = Lines.Document;
      return base.GetField(fieldName);
    }

    /// <summary>
    /// Every new instance gets a fresh GUID string. The XML constructor overwrites it with the
    /// stored "uid" attribute. The BindedLine setter uses this value to decide between binding by
    /// uid and binding by reference, and the uid can only be empty if it is set that way through
    /// Uid or read that way.
    /// </summary>
    [ComVisible(false)]
    internal string uid = Guid.NewGuid().ToString();

    public string Uid
    {
      get { return uid; }
      set { uid = value; }
    }

    /// <summary>
    /// This is the owning collection, and it stays null until InternalSetDocumentLines is called.
    /// Document-dependent lookups (field info, warehouse cells, product scope, BindedLine by uid)
    /// go through it and take their detached branch while it is null.
    /// </summary>
    DocumentItemCollection lines;

    [ComVisible(false)]
    public DocumentItemCollection Lines
    {
      get
      {
        return this.lines;
      }
    }

    [ComVisible(false)]
    public bool IsDeclaredItem
    {
      get
      {
        // A detached line is neither declared nor current. Otherwise the answer comes from the
        // kind of collection that holds it.
        if (this.lines == null) return false;
        else return this.lines.IsDeclaredItems;
      }
    }

    [ComVisible(false)]
    public bool IsCurrentItem
    {
      get
      {
        // This has the same detached rule as IsDeclaredItem, reporting the collection's
        // current-items flag instead.
        if (this.lines == null) return false;
        else return this.lines.IsCurrentItems;
      }
    }

    [ComVisible(false)]
    internal void InternalSetDocumentLines(DocumentItemCollection plines)
    {
      // A line already bound to a document is not moved into a non-null collection that has no
      // document; the call is silently ignored. Passing null still detaches it. Example: the line
      // is in a collection of document D, a collection with no Document is passed and lines stays
      // unchanged; null is passed and lines becomes null.
      if (plines != null && this.lines != null && this.lines.Document != null &&
        plines.Document == null)
        return;
      if (this.lines != plines)
        this.lines = plines;
    }

    #region Serialization

    internal DocumentItem(XmlSerializationSchema schema, XmlSerializationFormatter formater)
    {
      // This constructor reads XML attributes in the same names WriteObjectData writes. Storage,
      // date and packing-quantity attributes are each read inside their own try, so a failing read
      // leaves that field at its initializer. The other reads have no guard, and an exception from
      // them leaves the constructor.
      this.uid = formater.ReadAttribute(schema, "uid");
      this.productId = formater.ReadAttribute(schema, "productId");
      this.packingId = formater.ReadAttribute(schema, "packingId");
      // The quantities are parsed with the invariant culture, so "1.5" reads as one and a half on
      // any machine culture, matching how doubles are written back.
      this.currentQuantity = Convert.ToDouble(formater.ReadAttribute(schema, "currentQuantity"), CultureInfo.InvariantCulture);
      this.declaredQuantity = Convert.ToDouble(formater.ReadAttribute(schema, "declaredQuantity"), CultureInfo.InvariantCulture);
      string valueBarcodeFirstStorage = null, valueIdFirstStorage = null, valueBarcodeSecondStorage = null;
      string  valueIdSecondStorage = null;
      string valueFirstCellId = null, valueSecondCellId = null;

      try { valueFirstCellId = formater.ReadAttribute(schema, "firstCellId"); }
      catch { }
      try { valueIdFirstStorage = formater.ReadAttribute(schema, "firstStorageId"); }
      catch { }
      try { valueBarcodeFirstStorage = formater.ReadAttribute(schema, "firstStorageBarcode"); }
      catch { }
      // If either the firstStorageId or the firstStorageBarcode attribute is non-empty, both are
      // taken as read, even if one is null. Only when both are empty does firstCellId become the
      // barcode. Example: firstStorageId "A1" and firstCellId "X" give id "A1", a null barcode,
      // and "X" is ignored.
      if (!String.IsNullOrEmpty(valueIdFirstStorage) || !String.IsNullOrEmpty(valueBarcodeFirstStorage))
      {
          this.firstStorageId = valueIdFirstStorage ;
          this.firstStorageBarcode = valueBarcodeFirstStorage;
      }
      else
      {
          if (!String.IsNullOrEmpty(valueFirstCellId)) 
              this.firstStorageBarcode = valueFirstCellId;
      }

      try { valueSecondCellId = formater.ReadAttribute(schema, "secondCellId"); }
      catch { }
      try { valueIdSecondStorage = formater.ReadAttribute(schema, "secondStorageId"); }
      catch { }
      try { valueBarcodeSecondStorage = formater.ReadAttribute(schema, "secondStorageBarcode"); }
      catch { }
      // The second location follows the same precedence as the first: the id/barcode pair wins
      // over secondCellId, which fills only the barcode.
      if (!String.IsNullOrEmpty(valueIdSecondStorage) || !String.IsNullOrEmpty(valueBarcodeSecondStorage))
      {
          this.secondStorageId = valueIdSecondStorage;
          this.secondStorageBarcode = valueBarcodeSecondStorage;
      }
      else
      {
          if (!String.IsNullOrEmpty(valueSecondCellId)) 
              this.secondStorageBarcode = valueSecondCellId;
      }
     
      sSCC = formater.ReadAttribute(schema, "sSCC");

      // A missing or unparseable date leaves DateTime.MinValue. That is the value WriteObjectData
      // treats as "not set" and omits.
      try
      {
        string dt = formater.ReadAttribute(schema, "registeredDate");
        if (!String.IsNullOrEmpty(dt))
          this.registeredDate = (DateTime)Convertion.Convert(dt, typeof(DateTime));
      }
      catch { }
      try
      {
        string dt = formater.ReadAttribute(schema, "expiredDate");
        if (!String.IsNullOrEmpty(dt))
          this.expiredDate = (DateTime)Convertion.Convert(dt, typeof(DateTime));
      }
      catch { }
      productName = formater.ReadAttribute(schema, "productName");
      productMarking = formater.ReadAttribute(schema, "productMarking");
      productBarcode = formater.ReadAttribute(schema, "productBarcode");
      packingName = formater.ReadAttribute(schema, "packingName");
      // 0 stays as "not set". The writer omits 0, and the PackingUnitsQuantity getter then falls
      // back to the packing.
      try
      {
        string q = formater.ReadAttribute(schema, "packingUnitsQuantity");
        if (!String.IsNullOrEmpty(q))
          this.packingUnitsQuantity = (double)Convertion.Convert(q, typeof(double));
      }
      catch { }

      // A line binding is stored in one of two ways: a blUid attribute or a nested BindedLine
      // node. When a uid is present, the node is not read, which matches the writer never emitting
      // both.
      bool bindedByUid = false;

      bindedLineUid = formater.ReadAttribute(schema, "blUid");
      if (!String.IsNullOrEmpty(bindedLineUid))
        bindedByUid = true;

      string str;
      // A missing createdBy maps to Unknown. An unparseable value is swallowed and also stays
      // Unknown, because this constructor never passes through the ERP default.
      str = formater.ReadAttribute(schema, "createdBy");
      if (!String.IsNullOrEmpty(str))
      {
        try { this.createdBy = (CreatedBy)Convertion.ConvertEnumFromString(str, typeof(CreatedBy)); }
        catch { }
      }
      else this.createdBy = CreatedBy.Unknown;


      

      if (!bindedByUid)
      {
        try
        {
          // ReadNode gets this line as the owner of the nested line being read.
          this.bindedLine = formater.ReadNode(this, schema, "BindedLine") as DocumentItem;
        }
        catch { }
      }

      // After construction fields is never null. CopyTo clears and fills the target's fields
      // without a null check.
      fields = formater.ReadNode(this, schema, "Fields") as FieldValueCollection;
      if (fields == null)
        fields = new FieldValueCollection();
    }

    void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
    {
      // The uid is written only when non-empty. The reader then takes whatever the formatter
      // returns for a missing attribute.
      if (!String.IsNullOrEmpty(uid))
        formater.WriteAttribute(schema, "uid", uid);

      formater.WriteAttribute(schema, "productId", productId);
      formater.WriteAttribute(schema, "packingId", packingId);
      formater.WriteAttribute(schema, "currentQuantity", currentQuantity);
      formater.WriteAttribute(schema, "declaredQuantity", declaredQuantity);
      // When the id is empty, the barcode is written in the id slot as well. Example: id null and
      // barcode "B7" write both attributes as "B7", so reading back gives id "B7" and barcode
      // "B7".
      formater.WriteAttribute(schema, "firstStorageId",
          String.IsNullOrEmpty(this.firstStorageId) ? 
              this.firstStorageBarcode : this.firstStorageId);
      formater.WriteAttribute(schema, "firstStorageBarcode", this.firstStorageBarcode);
      formater.WriteAttribute(schema, "secondStorageId",
        String.IsNullOrEmpty(this.secondStorageId) ? 
            this.secondStorageBarcode : this.secondStorageId);
      formater.WriteAttribute(schema, "secondStorageBarcode", this.secondStorageBarcode);

      formater.WriteAttribute(schema, "sSCC", sSCC);
      // Default values (MinValue dates, a zero packing quantity, an Unknown createdBy) are left
      // out. The reader maps their absence back to the same defaults.
      if (registeredDate != DateTime.MinValue)
        formater.WriteAttribute(schema, "registeredDate", registeredDate);
      if (expiredDate != DateTime.MinValue)
        formater.WriteAttribute(schema, "expiredDate", expiredDate);
      formater.WriteAttribute(schema, "productName", productName);
      formater.WriteAttribute(schema, "productMarking", productMarking);
      formater.WriteAttribute(schema, "productBarcode", productBarcode);
      formater.WriteAttribute(schema, "packingName", packingName);
      if (packingUnitsQuantity != 0)
        formater.WriteAttribute(schema, "packingUnitsQuantity", packingUnitsQuantity);


      bool savedasID = false;

      if (!String.IsNullOrEmpty(bindedLineUid))
      {
        formater.WriteAttribute(schema, "blUid", bindedLineUid);
        savedasID = true;
      }

      if (createdBy != CreatedBy.Unknown)
        formater.WriteAttribute(schema, "createdBy", createdBy);

      // The nested line is written only when there is no uid binding, mirroring the reader's
      // choice between the two forms.
      if (!savedasID && bindedLine != null)
      {
        formater.WriteNode(schema, "BindedLine", bindedLine);
      }



      formater.WriteNode(schema, "Fields", fields);

    }

    /// <summary>
    /// The initializer value is the one both deserializing constructors keep unless the data
    /// overrides it. The public constructor replaces it with ERP.
    /// </summary>
    CreatedBy createdBy = CreatedBy.Unknown;

    /// <summary>
    /// Источник создания строки
    /// </summary>
    public CreatedBy CreatedBy
    {
      get { return createdBy; }
      set { createdBy = value; }
    }

    #endregion

    #region Serialization

    private DocumentItem(SerializationInfo info, StreamingContext context)
    {

      // Entries are copied into a table by name so each key can be tested before use. Keys that
      // are absent leave the field initializers in place. uid, createdBy, the binding, the index
      // and the text product fields are not read here at all.
      Hashtable values = new Hashtable();
      SerializationInfoEnumerator iter = info.GetEnumerator();
      while (iter.MoveNext())
      {
        SerializationEntry entry = iter.Current;
        values.Add(entry.Name, entry.Value);
      }

      if (values.Contains("productId"))
        this.productId = Convertion.Convert(
          values["productId"], typeof(string)) as string;

      if (values.Contains("declaredQuantity"))
        this.declaredQuantity = (double)Convertion.Convert(
          values["declaredQuantity"], typeof(double));

      if (values.Contains("currentQuantity"))
        this.currentQuantity = (double)Convertion.Convert(
          values["currentQuantity"], typeof(double));

      if (values.Contains("packingId"))
        this.packingId = Convertion.Convert(
          values["packingId"], typeof(string)) as string;

      if (values.Contains("sSCC"))
        this.sSCC = Convertion.Convert(
          values["sSCC"], typeof(string)) as string;

      if (values.Contains("registeredDate"))
        this.registeredDate = (DateTime)Convertion.Convert(
          values["registeredDate"], typeof(DateTime));

      if (values.Contains("expiredDate"))
        this.expiredDate = (DateTime)Convertion.Convert(
          values["expiredDate"], typeof(DateTime));

      // firstStorageBarcode is read only alongside firstStorageId. Without that key, firstCellId
      // fills the id here, whereas the XML constructor puts it into the barcode.
      if (values.Contains("firstStorageId"))
      {
          this.firstStorageId = Convertion.Convert(
            values["firstStorageId"], typeof(string)) as string;
          if (values.Contains("firstStorageBarcode"))
              this.firstStorageBarcode = Convertion.Convert(
                  values["firstStorageBarcode"], typeof(string)) as string;
      }
      else if (values.Contains("firstCellId"))
      {
          this.firstStorageId = Convertion.Convert(
            values["firstCellId"], typeof(string)) as string;
      }


      if (values.Contains("secondStorageId"))
      {
          this.secondStorageId = Convertion.Convert(
            values["secondStorageId"], typeof(string)) as string;
          if (values.Contains("secondStorageBarcode"))
              this.secondStorageBarcode = Convertion.Convert(
                  values["secondStorageBarcode"], typeof(string)) as string;
      }
      else {
          if (values.Contains("secondCellId"))
          {
              this.secondStorageId = Convertion.Convert(
                values["secondCellId"], typeof(string)) as string;
          }
      }

      // fields is always replaced with a new collection. Each element of the "fields" entry is
      // cast to FieldValue and added in order.
      this.fields = new FieldValueCollection();
      if (values.Contains("fields"))
      {
        foreach (FieldValue value in values["fields"] as IEnumerable)
          this.fields.Add(value);
      }
    }

    #endregion

    /// <summary>
    /// The FillBy methods and CopyTo write this field directly, so OnProductIdChanged fires only
    /// through the ProductId setter. The same holds for packingId and OnPackingIdChanged.
    /// </summary>
    string productId = null;

    /// <summary>
    /// Идентификатор товара
    /// </summary>
    public string ProductId
    {
      get
      {
        return productId;
      }
      set
      {
        if (this.productId != value)
        {
          this.productId = value;
          OnProductIdChanged();
        }
      }
    }

    /// <summary>
    /// This is an empty hook here, called only when the setter sees a different value. Subclasses
    /// can override it to react.
    /// </summary>
    protected virtual void OnProductIdChanged()
    {
    }

    double declaredQuantity = 0;

    /// <summary>
    /// Задекларированное количество.
    /// </summary>
    public double DeclaredQuantity
    {
      get
      {
        return declaredQuantity;
      }
      set
      {
        if (this.declaredQuantity != value)
        {
          this.declaredQuantity = value;
          OnDeclaredQuantityChanged();
        }
      }
    }

    protected virtual void OnDeclaredQuantityChanged()
    {
    }

    double currentQuantity = 0;

    /// <summary>
    /// Текущее количество.
    /// </summary>
    public double CurrentQuantity
    {
      get
      {
        return currentQuantity;
      }
      set
      {
        if (this.currentQuantity != value)
        {
          this.currentQuantity = value;
          OnCurrentQuantityChanged();
        }
      }
    }

    protected virtual void OnCurrentQuantityChanged()
    {
    }


    /// <summary>
    /// Each location is kept as an id plus a barcode. The Id and Barcode properties each fall back
    /// to the other field when their own is empty, so one of the two is enough to identify a
    /// location.
    /// </summary>
    string firstStorageId = null;
    string secondStorageId = null;
    string firstStorageBarcode = null;
    string secondStorageBarcode = null;

    /// <summary>
    /// Идентификатор 1й ячейки.
    /// </summary>
    public string FirstStorageId
    {
      // Example: firstStorageId null and firstStorageBarcode "B7" make FirstStorageId return "B7".
      // It returns null only when both are empty or null.
      get { if (string.IsNullOrEmpty(firstStorageId)) return firstStorageBarcode; else return firstStorageId; }
      set
      {
        // Only the id changes. A barcode set earlier stays and still wins in FirstStorageBarcode
        // and in the pallet barcode lookup.
        firstStorageId = value;
      }
    }


    [ComVisible(false)]
    public object FirstStorage
    {
        get
        {
            // The getter returns null when neither field is set. Otherwise a Cell is searched
            // first and a Pallet second, and null comes back if neither is found.
            if (String.IsNullOrEmpty(firstStorageId) && String.IsNullOrEmpty(firstStorageBarcode))
                return null;
            else
            {
                Cell firstStorageId = FindCellByStorage(true);
                if (firstStorageId != null)
                    return firstStorageId;
                else
                {
                    Pallet firstStoragePallet = FindPalletByStorage(true);
                    return firstStoragePallet;
                }
            }
        }
        set
        {
            if (value == null)
            {
                // Clearing uses empty strings. Every check in this class uses IsNullOrEmpty, so ""
                // behaves like null.
                this.firstStorageId = "";
                this.firstStorageBarcode = "";
            }
            else
            {
                if (value is Cell)
                {
                    this.firstStorageId = (value as Cell).Id;
                    this.firstStorageBarcode = null;
                }
                else if (value is Pallet)
                {
                    // A pallet is stored by its barcode in the id field. FindPalletByStorage
                    // therefore also tries the id as a pallet barcode.
                    this.firstStorageId = (value as Pallet).Barcode;
                    this.firstStorageBarcode = null;
                }
            }
        }
    }

    [ComVisible(false)]
    public object SecondStorage
    {
        get
        {
            // The getter has the same order as FirstStorage: null when both fields are empty, then
            // a cell, then a pallet.
            if (String.IsNullOrEmpty(secondStorageId) && String.IsNullOrEmpty(secondStorageBarcode))
                return null;
            else
            {
                Cell secondStorageId = FindCellByStorage(false);
                if (secondStorageId != null)
                    return secondStorageId;
                else
                {
                    Pallet secondStoragePallet = FindPalletByStorage(false);
                    return secondStoragePallet;
                }
            }
 
        }
        set
        {
            if (value == null)
            {
                this.secondStorageId = "";
                this.secondStorageBarcode = "";
            }
            else
            {
                // Unlike FirstStorage, this setter leaves secondStorageBarcode at its previous
                // value for both Cell and Pallet and changes only the id.
                if (value is Cell)
                {
                    this.secondStorageId = (value as Cell).Id;
                }
                else if (value is Pallet)
                {
                    this.secondStorageId = (value as Pallet).Barcode;
                }
            }
        }
    }

    private Cell FindCellByStorage(bool isFirstStorage)
    {
        // With a document, the warehouse comes from the document's WarehouseId. Its loaded cells
        // are searched by barcode template first, then the cell accessor is queried by Id and then
        // by Barcode for that warehouse. A detached line skips the loaded cells and queries with
        // an empty warehouse id. The first match wins.
        string id = isFirstStorage ? this.firstStorageId : this.secondStorageId;
        string barcode = isFirstStorage ? this.firstStorageBarcode : this.secondStorageBarcode;
        Cell cell = null;
        if (this.lines != null && this.lines.Document != null)
        {
            Alnotor.Warehouse.Warehouse warehouse =
              Environment.Instance.Warehouses.FindById(Lines.Document.WarehouseId);
            //сначала в прогруженной номенклатуре
            cell = warehouse.Cells.FindByBarcodeTemplate(barcode);
            if (cell == null)
            {
                //в кеше поиска
                cell = StorageConnector.Instance.GetCellsAccesor(Lines.Document.WarehouseId,
                    string.Format("Id=='{0}'", id)).FirstOrDefault();
                // The id query runs first, so a cell whose Id matches is preferred over one
                // matching only the barcode.
                if (cell == null) cell = StorageConnector.Instance.GetCellsAccesor(Lines.Document.WarehouseId,
                                      string.Format("Barcode=='{0}'", barcode)).FirstOrDefault();
            }
        }
        else
        {
            cell = StorageConnector.Instance.GetCellsAccesor("", string.Format("Id=='{0}'", id)).FirstOrDefault();
            if (cell == null) cell = StorageConnector.Instance.GetCellsAccesor("",
                                  string.Format("Barcode=='{0}'", barcode)).FirstOrDefault();
        }
        return cell;
    }

    private Pallet FindPalletByStorage(bool isFirstStorage)
    {
        // The barcode comes from the FirstStorageBarcode property for the first location, which
        // falls back to the id when the barcode is empty. The second location uses the raw field.
        string id = isFirstStorage ? this.firstStorageId : this.secondStorageId;
        string barcode = isFirstStorage ? this.FirstStorageBarcode : this.secondStorageBarcode;
        PalletsBook pallets = StorageConnector.Instance.GetPallets();
        // The order is an exact barcode match, then the id as an exact barcode (the storage
        // setters store pallets that way), then a barcode-template match on the barcode.
        Pallet pallet = pallets.Pallets.FindByBarcode(barcode);
        if (pallet == null)
        {
            pallet = pallets.Pallets.FindByBarcode(id);
            if (pallet == null)
            {
                pallet = pallets.Pallets.FindByBarcodeTemplate(barcode);
            }
        }
        return pallet;
    }


    
    /// <summary>
    /// Идентификатор 2й ячейки.
    /// </summary>
    public string SecondStorageId
    {
      // Example: secondStorageId "" and secondStorageBarcode "P9" make SecondStorageId return
      // "P9".
      get { if (string.IsNullOrEmpty(secondStorageId)) return secondStorageBarcode; else return secondStorageId; }
      set
      {
        secondStorageId = value;
      }
    }

    /// <summary>
    /// Штрихкод 1й ячейки.
    /// </summary>
    [XmlSerializable(XmlSerializationType.Attribute)]
    public string FirstStorageBarcode
    {
      // This is the mirror of FirstStorageId: the barcode wins, and the id is returned only when
      // the barcode is empty.
      get { if (string.IsNullOrEmpty(firstStorageBarcode)) return firstStorageId; else return firstStorageBarcode; }
      set {
          firstStorageBarcode = value;
      }
    }

    /// <summary>
    /// Штрихкод 2й ячейки.
    /// </summary>
    [XmlSerializable(XmlSerializationType.Attribute)]
    public string SecondStorageBarcode
    {
      get { if (string.IsNullOrEmpty(secondStorageBarcode)) return secondStorageId; else return secondStorageBarcode; }
      set {
          secondStorageBarcode = value;
      }
    }
    
    [Obsolete("Свойство устарело. Пользуйтесь FirstStorageId для ID ячейки/палеты.")]
    [Browsable(false)]
    public string FirstCellId
    {
      // This alias is marked obsolete. Reads go through FirstStorageBarcode, so they fall back to
      // the id. Writes set only the barcode field and fire OnFirstCellIdChanged when the raw field
      // changes.
      get { return FirstStorageBarcode; }
      set
      {
        if (firstStorageBarcode != value)
        {
          firstStorageBarcode = value;
          OnFirstCellIdChanged();
        }
      }
    }

    protected virtual void OnFirstCellIdChanged()
    {
    }

    [Obsolete("Свойство устарело. Пользуйтесь SecondStorageId для ID ячейки/палеты.")]
    [Browsable(false)]
    public string SecondCellId
    {
      // This is the same alias behaviour as FirstCellId, applied to the second location.
      get { return SecondStorageBarcode; }
      set
      {
        if (secondStorageBarcode != value)
        {
          secondStorageBarcode = value;
          OnSecondCellIdChanged();
        }
      }
    }

    protected virtual void OnSecondCellIdChanged()
    {
    }

    string packingId = null;

    /// <summary>
    /// Идентификатор упаковки.
    /// </summary>
    public string PackingId
    {
      get
      {
        return packingId;
      }
      set
      {
        if (this.packingId != value)
        {
          this.packingId = value;
          OnPackingIdChanged();
        }
      }
    }

    protected virtual void OnPackingIdChanged()
    {

    }

    #region Virtual PackedProduct

    /// <summary>
    /// These text fields describe a product and packing by name, marking or barcode before ids are
    /// known. Each getter prefers the stored text and otherwise reads the catalog object, so
    /// clearing the text after FillByVirtualProductPackingFields keeps the getters answering.
    /// </summary>
    string productName = null;
    string productMarking = null;
    string productBarcode = null;
    string packingName = null;
    double packingUnitsQuantity = 0;

    /// <summary>
    /// Наименование товара.
    /// </summary>
    [Reflect.ReflectionAlias("НаименованиеТовара")]
    public string ProductName
    {
      get
      {
        // The getter never returns null: it gives the stored text, else Product.Name, else an
        // empty string. Product itself is null when productId is empty.
        if (!String.IsNullOrEmpty(productName))
          return productName;
        Product prod = Product;
        if (prod != null)
        {
          return prod.Name;
        }
        return String.Empty;
      }
      set
      {
        productName = value;
      }
    }

    /// <summary>
    /// Автоматически заполняет свойства из поля <see cref="ProductName"/>, если не заполнен ProductId.
    /// </summary>
    public void FillByProductName()
    {
      // This does nothing once a product id exists, so it cannot overwrite an id resolved earlier
      // by barcode or marking.
      if (!String.IsNullOrEmpty(productId))
        return;

      if (!String.IsNullOrEmpty(productName))
      {
        // The name lookup wraps the found product with a null packing argument. The packing branch
        // below depends on what PackedProduct makes of that.
        PackedProduct pp = GetPackedProductByName(productName);
        if (pp != null)
        {
          if (pp.Product != null)
          {
            this.productId = pp.Product.Id;
          }
          if (pp.Packing != null)
          {
            this.packingId = pp.Packing.Id;
          }
        }
      }
    }

    /// <summary>
    /// Артикул товара.
    /// </summary>
    [Reflect.ReflectionAlias("АртикулТовара")]
    public string ProductMarking
    {
      get
      {
        if (!String.IsNullOrEmpty(productMarking))
          return productMarking;
        Product prod = Product;
        if (prod != null)
        {
          return prod.Marking;
        }
        return String.Empty;
      }
      set
      {
        productMarking = value;
      }
    }

    /// <summary>
    /// Автоматически заполняет свойства из поля <see cref="ProductMarking"/>, если не заполнен ProductId.
    /// </summary>
    public void FillByProductMarking()
    {
      // This works like FillByProductName but resolves through the marking and sets only
      // productId.
      if (!String.IsNullOrEmpty(productId))
        return;

      if (!String.IsNullOrEmpty(productMarking))
      {
        Product prod = GetProductByMarking(productMarking);
        if (prod != null)
        {
          productId = prod.Id;
        }
      }
    }

    /// <summary>
    /// Штрихкод товара.
    /// </summary>
    [Reflect.ReflectionAlias("ШтрихкодТовара")]
    public string ProductBarcode
    {
      get
      {
        // The order is the stored text, then the packing's barcode when it is non-empty, then the
        // product's barcode, then an empty string.
        if (!String.IsNullOrEmpty(productBarcode))
          return productBarcode;
        Packing packing = Packing;

        if (packing != null)
        {
          if (!String.IsNullOrEmpty(packing.Barcode))
            return packing.Barcode;
        }
        Product prod = Product;
        if (prod != null)
        {
          return prod.Barcode;
        }
        return String.Empty;
      }
      set
      {
        productBarcode = value;
      }
    }

    /// <summary>
    /// Автоматически заполняет свойства из поля <see cref="ProductBarcode"/>, если не заполнен ProductId.
    /// </summary>
    public void FillByProductBarcode()
    {
      if (!String.IsNullOrEmpty(productId))
        return;

      if (!String.IsNullOrEmpty(productBarcode))
      {
        // For a known product, the barcode lookup returns a PackedProduct straight from
        // ProductsBook. This path can therefore set the packing id as well as the product id.
        PackedProduct pp = GetPackedProductByBarcode(productBarcode);
        if (pp != null)
        {
          if (pp.Product != null)
            productId = pp.Product.Id;
          if (pp.Packing != null)
            packingId = pp.Packing.Id;
        }
      }
    }

    /// <summary>
    /// Наименование упаковки.
    /// </summary>
    [Reflect.ReflectionAlias("НаименованиеУпаковки")]
    public string PackingName
    {
      get
      {
        if (!String.IsNullOrEmpty(packingName))
          return packingName;
        Packing packing = Packing;
        if (packing != null)
        {
          return packing.Name;
        }
        return String.Empty;
      }
      set
      {
        packingName = value;
      }
    }

    /// <summary>
    /// Количество базовых единиц в упаковке.
    /// </summary>
    [Reflect.ReflectionAlias("КоличествоБазовыхЕдиницВУпаковке")]
    [Browsable(false)]
    public double PackingUnitsQuantity
    {
      get
      {
        // A stored non-zero value wins. Otherwise the value comes from Packing, which reports 1
        // when packingId does not match any packing of the product, and 0 when there is no packing
        // id or no product.
        if (packingUnitsQuantity != 0)
          return packingUnitsQuantity;
        Packing packing = Packing;
        if (packing != null)
        {
          return packing.UnitsQuantity;
        }
        return 0;
      }
      set
      {
        packingUnitsQuantity = value;
      }
    }

    /// <summary>
    /// Автоматически заполняет свойства из поля <see cref="PackingName"/>, если не заполнен PackingId.
    /// </summary>
    public void FillByPackingName()
    {
      if (!String.IsNullOrEmpty(packingId))
        return;

      // Both ids and text are needed. productId is usually set by an earlier FillBy step. When no
      // packing has that name, GetPackingIdByName returns an empty string, which still counts as
      // empty for later checks.
      if (!String.IsNullOrEmpty(productId) && !String.IsNullOrEmpty(packingName))
      {
        packingId = GetPackingIdByName(productId, packingName);
      }
    }

    private string GetPackingIdByName(string productId, string packingName)
    {
      string packingID = string.Empty;
      Product p = this.GetProductById(productId);
      if (p != null)
      {
        global::Alnotor.Warehouse.PackingCollection result = p.Packings.FindByName(packingName);
        // FindByName may match several packings; the first one is taken.
        if (result.Count > 0)
        {
          packingID = result[0].Id;
        }
      }
      return packingID;
    }

    /// <summary>
    /// Автоматически заполняет свойства из полей товара и упаковки.
    /// </summary>
    public void FillByVirtualProductPackingFields(bool clear)
    {
      // The order matters. Barcode runs first because it can set both ids; marking and name act
      // only while productId is still empty; the packing name needs the product id from those
      // steps. The product's base packing is used when nothing else gave a packing.
      this.FillByProductBarcode();
      this.FillByProductMarking();
      this.FillByProductName();
      this.FillByPackingName();
      if (!String.IsNullOrEmpty(productId) && String.IsNullOrEmpty(packingId))
      {
        if (this.Product != null)
          this.packingId = this.Product.BasePackingId;
      }

      // Clearing lets the text getters fall back to the resolved product and packing.
      if (clear)
        this.ClearVirtualProductPackingFields();
    }

    /// <summary>
    /// Автоматически заполняет свойства из полей товара и упаковки.
    /// </summary>
    public void FillByVirtualProductPackingFields()
    {
      FillByVirtualProductPackingFields(true);
    }

    /// <summary>
    /// Очищает поля VirtualProductPackingFields после вызова <see cref="FillByVirtualProductPackingFields"/>
    /// </summary>
    public void ClearVirtualProductPackingFields()
    {
      // packingUnitsQuantity is not cleared, so a stored non-zero value keeps overriding the
      // packing's units.
      productBarcode = null;
      productMarking = null;
      productName = null;
      packingName = null;
    }

    /// <summary>
    /// Проверяет, не задан ли товар.
    /// </summary>
    public bool IsWithoutProduct()
    {
      // The getters are used here. Without a product id, Product is null and the text getters
      // return only stored text, so the result is true exactly when the id and all three texts are
      // empty.
      return
      String.IsNullOrEmpty(this.ProductId) &&
      String.IsNullOrEmpty(this.ProductName) &&
      String.IsNullOrEmpty(this.ProductMarking) &&
      String.IsNullOrEmpty(this.ProductBarcode);
    }

    /// <summary>
    /// Проверяет, не задана ли упаковка.
    /// </summary>
    public bool IsWithoutPacking()
    {
      // PackingName falls back to Packing, which needs a packing id. The result is therefore true
      // when both packingId and the stored packing name are empty.
      return
      String.IsNullOrEmpty(this.PackingId) &&
      String.IsNullOrEmpty(this.PackingName);
    }

    #endregion

    string sSCC = null;

    /// <summary>
    /// Идентификатор места упаковки по стандарту SSCC.
    /// </summary>
    public string SSCC
    {
      get
      {
        return sSCC;
      }
      set
      {
        if (sSCC != value)
        {
          sSCC = value;
          OnSSCCChanged();
        }
      }
    }

    protected virtual void OnSSCCChanged()
    {
    }

    /// <summary>
    /// The index is not written by WriteObjectData, not restored by either constructor and not
    /// copied by CopyTo.
    /// </summary>
    int index = 0;

    /// <summary>
    /// Порядковый номер строки.
    /// </summary>
    public int Index
    {
      get { return this.index; }
      set { this.index = value; }
    }

    /// <summary>
    /// DateTime.MinValue means "not set" and is left out of XML output. ExpiredDate uses the same
    /// convention.
    /// </summary>
    DateTime registeredDate = DateTime.MinValue;

    /// <summary>
    /// Дата регистрации.
    /// </summary>
    [Browsable(false)]
    public DateTime RegisteredDate
    {
      get
      {
        return registeredDate;
      }
      set
      {
        if (registeredDate != value)
        {
          registeredDate = value;
          OnRegisteredDateChanged();
        }
      }
    }

    /// <summary>
    /// Дата регистрации.
    /// </summary>
    [XmlSerializable(XmlSerializationType.Attribute)]
    public DateTime RegistrationDate
    {
      // This alias goes through RegisteredDate, so OnRegisteredDateChanged fires for changes made
      // through either name.
      get { return RegisteredDate; }
      set { RegisteredDate = value; }
    }

    protected virtual void OnRegisteredDateChanged()
    {
    }

    DateTime expiredDate = DateTime.MinValue;

    /// <summary>
    /// Истечение срока годности
    /// </summary>
    public DateTime ExpiredDate
    {
      get
      {
        return expiredDate;
      }
      set
      {
        if (expiredDate != value)
        {
          expiredDate = value;
          OnExpiredDateChanged();
        }
      }
    }

    protected virtual void OnExpiredDateChanged()
    {
    }

    /// <summary>
    /// Перебор товара.
    /// </summary>
    public double Overload
    {
      get
      {
        // Example: declared 10 and current 12 give Overload 2, Underload -2 and
        // UnderloadedOrOverloaded true. The flag compares doubles exactly.
        return CurrentQuantity - DeclaredQuantity;
      }
    }

    /// <summary>
    /// Недобор товара.
    /// </summary>
    public double Underload
    {
      get
      {
        return DeclaredQuantity - CurrentQuantity;
      }
    }

    /// <summary>
    /// Перебор или недобор товара.
    /// </summary>
    public bool UnderloadedOrOverloaded
    {
      get
      {
        return CurrentQuantity != DeclaredQuantity;
      }
    }

    /// <summary>
    /// Получение значения задекларированного количества в определенной упаковке.
    /// </summary>
    /// <param name="product">Продукт</param>
    /// <param name="packing">Упаковка, в которой нужно представить количество</param>
    /// <returns>Искомое количество</returns>
    public double GetDeclaredQuantityInPacking(Product product, Packing packing)
    {
      // The product is required; the target packing is used without a check. Example with a line
      // packing of 12 units, a target of 6 and declared 3: (12 / 6) * 3 = 6. With no packing id,
      // or an id not among the product's packings, declared is taken as base units: 24 / 6 = 4.
      if (product == null)
        throw new Exception(MultiLang.TR.Translate("AmxG9Q-455", "product cannot be empty."));
      if (PackingId == null || PackingId == "")
        return DeclaredQuantity / packing.UnitsQuantity;

      Packing p = product.Packings.FindById(this.PackingId);
      if (p != null)
        return (p.UnitsQuantity / packing.UnitsQuantity) * this.DeclaredQuantity;

      return DeclaredQuantity / packing.UnitsQuantity;
    }

    /// <summary>
    /// Получение значения текущего количества в определенной упаковке.
    /// </summary>
    /// <param name="product">Продукт</param>
    /// <param name="packing">Упаковка, в которой нужно представить количество</param>
    /// <returns>Искомое количество</returns>
    public double GetCurrentQuantityInPacking(Product product, Packing packing)
    {
      if (product == null)
        throw new Exception(MultiLang.TR.Translate("AmxG9Q-455", "product cannot be empty."));
      // This is the same conversion as GetDeclaredQuantityInPacking, applied to the current
      // quantity.
      if (PackingId == null || PackingId == "")
        return CurrentQuantity / packing.UnitsQuantity;

      Packing p = product.Packings.FindById(this.PackingId);
      if (p != null)
        return (p.UnitsQuantity / packing.UnitsQuantity) * this.CurrentQuantity;

      return CurrentQuantity / packing.UnitsQuantity;
    }


    /// <summary>
    /// Создает копию строки документа.
    /// </summary>
    public DocumentItem Clone()
    {
      // The copy starts from the public constructor, so it gets a new uid and createdBy ERP.
      // CopyTo copies neither of these, nor the index, the text product fields, the binding or the
      // owning collection.
      DocumentItem result = new DocumentItem();
      CopyTo(result);
      return result;
    }

    public void CopyTo(DocumentItem item)
    {
      // Quantities, dates and ids are written to the fields directly, so none of the change hooks
      // fire on the target.
      item.currentQuantity = this.currentQuantity;
      item.declaredQuantity = this.declaredQuantity;
      item.expiredDate = this.expiredDate;
      item.registeredDate = this.registeredDate;
      item.sSCC = this.sSCC;
      // These go through the properties, whose getters fall back. An empty id is therefore copied
      // as the barcode value, and the raw barcode fields are then copied unchanged.
      item.FirstStorageId = this.FirstStorageId;
      item.SecondStorageId = this.SecondStorageId;
      item.firstStorageBarcode = this.firstStorageBarcode;
      item.secondStorageBarcode = this.secondStorageBarcode;
       
      item.packingId = this.packingId;
      item.productId = this.productId;

      // Existing target fields are dropped, and each source FieldValue is cloned rather than
      // shared.
      item.fields.Clear();
      foreach (FieldValue v in this.fields)
        item.fields.Add(v.Clone());
    }

    /// <summary>
    /// Доступно для перемещения.
    /// </summary>
    public double RemainsQuantity { get { return declaredQuantity - currentQuantity; } }

    /// <summary>
    /// A binding is held either as a direct reference (when the bound line has no uid) or as a uid
    /// that is resolved on each read. The setter keeps only one of the two.
    /// </summary>
    DocumentItem bindedLine = null;
    string bindedLineUid = "";

    [ComVisible(false)]
    internal string BindedLineUid
    {
      get { return bindedLineUid; }
      set { bindedLineUid = value; }
    }

    [Browsable(false)]
    [XmlSerializable(XmlSerializationType.Node)]
    public DocumentItem BindedLine
    {
      get
      {
        // A uid binding is looked up among the document's declared items. When the line is
        // detached or the uid is not found, the stored reference is returned, and that reference
        // is null after a uid binding.
        if (!String.IsNullOrEmpty(bindedLineUid) && this.Lines != null && this.Lines.Document != null)
        {
          //Попишем поиск бенедлайтов от корневого документа.  
          DocumentItem bl = this.Lines.Document.DeclaredItems.FindByUid(bindedLineUid);
          if (bl == null)
            return bindedLine;
          else
            return bl;
        }
        else return bindedLine;
      }
      set
      {
        // A line with a uid is bound by uid only, so the reference is dropped. A line without one
        // is held by reference and the uid is reset to empty.
        if (String.IsNullOrEmpty(value.uid))
        {
          bindedLine = value;
          bindedLineUid = "";
        }
        else
        {
          bindedLineUid = value.uid;
          bindedLine = null;
        }
      }
    }

    private Product GetProductById(string id)
    {
      // The unknown-product placeholder is matched by id before any catalog search. Other ids are
      // searched among loaded products, scoped to the owning document's id when attached and to
      // null otherwise.
      if (id == ServerProductsList.UnknownProduct.Id)
        return ServerProductsList.UnknownProduct;
      string dUid = null;
      if (lines != null && lines.Document != null)
        dUid = lines.Document.Id;
      return ProductsBook.FindProductInLoadedById(id, dUid);
    }

    private PackedProduct FeelPack(Product product)
    {
        // The product is paired with a null packing argument. This is used by the name lookup and
        // by the unknown-product cases.
        return new PackedProduct(product, null); 
    }

    private PackedProduct GetPackedProductByName(string name)
    {
      // The unknown product's name maps straight to the placeholder, without a catalog search.
      if (name == ServerProductsList.UnknownProduct.Name)
      {
        return FeelPack(ServerProductsList.UnknownProduct);
      }
      return FeelPack(ProductsBook.FindProductInLoadedByName(name));
    }

    private Product GetProductByMarking(string marking)
    {
      return ProductsBook.FindProductInLoadedByMarking(marking);
    }

    private PackedProduct GetPackedProductByBarcode(string barcode)
    {
      // This is the same placeholder check as for names, here on the unknown product's barcode.
      if (barcode == ServerProductsList.UnknownProduct.Barcode)
      {
        return FeelPack(ServerProductsList.UnknownProduct);
      }
      return ProductsBook.FindProductInLoadedByBarcode(barcode);
    }

    /// <summary>
    /// Товар.
    /// </summary>
    public Product Product
    {
      get
      {
        // The product is resolved again on each access, with no caching, so a changed productId
        // takes effect on the next read.
        if (String.IsNullOrEmpty(productId))
        {
          return null;
        }
        return GetProductById(productId);
      }
    }

    /// <summary>
    /// Упаковка.
    /// </summary>
    public Packing Packing
    {
      get
      {
        // This returns null without a packing id or product. An id that is not among the product's
        // packings yields a new Packing with UnitsQuantity 1, so unit conversions treat it as one
        // base unit.
        if (packingId == null || packingId == "")
          return null;
        if (this.Product == null)
          return null;
        Packing packing = Product.Packings.FindById(PackingId);
        if (packing == null)
        {
          packing = new Packing();
          packing.UnitsQuantity = 1;
        }
        return packing;
      }
    }

    /// <summary>
    /// Возвращает идентификатор пользователя который осуществил последнее изменения строки в документе
    /// </summary>
    public string LastEditBy { get; }
  }
}
