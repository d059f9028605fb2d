/*
 * Models a stock product and a typed list of products, plus two comparers that order field values
 * and packings by name or Id. InventoryItem holds scalar product data, a packing collection bound
 * back to the item, classifier ids and a quantity policy, and lazily resolves and caches its base
 * packing from that collection. The quantity and line properties look up this item's lines in the
 * document of the active session, and the Pack overloads wrap the item with a packing. Items are
 * serialized by hand: WriteObjectData emits simple values as attributes and collections as child
 * nodes, and the schema/formatter constructor reads them back in the same order.
 * InventoryItemCollection restricts its contents to InventoryItem and offers linear-scan lookups
 * that each return a fresh collection.
 */
namespace Alnotor.Warehouse {
    using Alnotor.Barcoding;
    using Alnotor.DataCollection;
    using Alnotor.DataCollection.Xml;
    using Alnotor.Platform;
    using Alnotor.Platform.Data;
    using Alnotor.Platform.Metadata;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Text;
    
    [EntityType(EntityTypeCode.InventoryItem), EntityBind("Alnotor.Warehouse.Product"), Guid("090763ae-4ebd-45e0-afee-0bccc537c580"), Summary("Inventory item","")]
    [Intellisense(true)]
    public class InventoryItem : Expandable, IXmlSelfSerializable {
    
        private Platform.Data.SourceType sourceType;
    
        private String id;
    
        internal Compact.TrieProductsWrapper SourceTrie;
    
        internal int Offset;
    
        private String name;
    
        private String unitId;
    
        private Double unitConvertionRate = default(Double);
    
        private String barcode;
    
        private String unitOfMeasureId;
    
        private String marking;

        private string sku;
    
        private QuantityPolicy quantityPolicy = default(QuantityPolicy);
    
        private int versionNumber;
    
        /// <summary>
        /// Created here for every constructor; the default constructor binds it to this item, and
        /// the XML constructor may replace it with the collection it reads.
        /// </summary>
        private UnitOfMeasureCollection packings = new UnitOfMeasureCollection();
    
        private StringCollection classificatorIds = new StringCollection();
    
        /// <summary>
        /// Cache for the UnitOfMeasure getter. It is cleared when UnitOfMeasureId changes and can
        /// be set directly through InternalSetBasePacking.
        /// </summary>
        private UnitOfMeasure _basePacking;
    
        /// <summary>
        /// Subset of packings that, when non-empty, is written to XML in place of the full Packings
        /// collection. It is created lazily by SetImportantPacking and dropped by
        /// ClearImportantPackings.
        /// </summary>
        private UnitOfMeasureCollection importantTriePackings;

        /// <summary>
        /// Starts as true and is exposed read-only through AllPackingsLoaded.
        /// </summary>
        private bool allpackingsLoaded = true;
        
        public InventoryItem() {
            // Links the packing collection back to its owning item before any packing is added.
            packings.InternalSetProduct(this);
        }

        [PrimaryAttribute, DataCollection.LocalizedName("Source type", ""), DataCollection.LocalizedName("Источник данных", "ru-RU")]
        public Platform.Data.SourceType SourceType {
            get {
                return sourceType;
            }
            set {
                sourceType = value;
            }
        }

        [PrimaryAttribute, DataCollection.LocalizedName("Id", ""), DataCollection.LocalizedName("Ид", "ru-RU"), Summary("The unique identifier of the product.","")]
        public String Id {
            get {
                return id;
            }
            set {
                // String inequality compares values, so assigning an equal string leaves the field
                // as it is and raises no change hook.
                if ((id != value)) {
                    id = value;
                    OnIdChanged();
                }
            }
        }
        
        /// <summary>
        /// Empty change hooks like this one exist so a subclass can react after the backing field
        /// has been updated.
        /// </summary>
        protected virtual void OnIdChanged() {
        }

        [ComVisibleAttribute(false)]
        public HashCodeObjectsCalculator GetCheckSum() {
            HashCodeObjectsCalculator calc = new HashCodeObjectsCalculator();
            try {
                calc.Add(Barcode);
                calc.Add(UnitOfMeasureId);
                calc.Add(Id);
                calc.Add(Name);
                calc.Add(PartNumber);
                // Adding null when there is no policy keeps the number of added values fixed, so
                // the values after it stay in the same positions.
                if ((QuantityPolicy != null)) {
                    calc.Add(QuantityPolicy.Id);
                }
                else {
                    calc.Add(null);
                }
                calc.AddFields(Fields);
                if ((Packings.Count > 0)) {
                    List<UnitOfMeasure> packingsList = new List<UnitOfMeasure>();
                    foreach (UnitOfMeasure packing in Packings) {
                        // Null entries in the packing collection are left out of the hash instead
                        // of causing an exception.
                        if ((packing != null)) {
                            packingsList.Add(packing);
                        }
                    }
                    // Sorting by Id makes the hash independent of the stored packing order:
                    // packings stored as "B","A" hash the same as "A","B".
                    packingsList.Sort(new PackingByIdComparer());
                    foreach (UnitOfMeasure packing in packingsList) {
                        calc.Add(packing.Barcode);
                        calc.Add(packing.Id);
                        calc.Add(packing.PartNumber);
                        calc.Add(packing.Name);
                        calc.Add(packing.UnitsQuantity);
                        calc.Add(packing.UnitsQuantity);
                        calc.AddFields(packing.Fields);
                        calc.AddStrings(packing.Barcodes);
                    }
                }
                return calc;
            }
            catch (System.Exception) {
            }
            // Reached only after an exception inside the try block.
            return calc;
        }
        
        /// <summary>
        /// Identity is decided by Id alone. Two items with the same Id are equal even when their
        /// names or packings differ, and two items whose Ids are both null are also equal.
        /// </summary>
        public override bool Equals(object obj) {
            InventoryItem other = (obj as InventoryItem);
            if ((other == null)) {
                return false;
            }
            if ((Id == other.Id)) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Hashes only Id, which keeps it consistent with Equals.
        /// </summary>
        public override int GetHashCode() {
            HashCodeObjectsCalculator calc = new HashCodeObjectsCalculator();
            calc.Add(Id);
            return calc.GetHashCode();
        }

        [DataCollection.LocalizedName("Name", ""), DataCollection.LocalizedName("Имя", "ru-RU"), Summary("The name of the product.","")]
        public String Name {
            get {
                return name;
            }
            set {
                if ((name != value)) {
                    name = value;
                    OnNameChanged();
                }
            }
        }
        
        protected virtual void OnNameChanged() {
        }

        [DataCollection.LocalizedName("Units", ""), DataCollection.LocalizedName("БазоваяЕдиница", "ru-RU"), Summary("The unit identifier for the product.","")]
        public String UnitId {
            get {
                return unitId;
            }
            set {
                if ((unitId != value)) {
                    unitId = value;
                    OnUnitIdChanged();
                }
            }
        }
        
        protected virtual void OnUnitIdChanged() {
        }

        [DataCollection.LocalizedName("UnitsConvertionRate", ""), DataCollection.LocalizedName("КоэффПересчетаЕдиниц", "ru-RU"), Summary("The coefficient for converting a unit of measurement from a weight unit to a volume unit, or vice versa, depending on the value of the <see cref=\"Alnotor property.Warehouse.Unit.IsWeight\">Unit.IsWeight</see>.","")]
        public Double UnitConvertionRate {
            get {
                return unitConvertionRate;
            }
            set {
                if ((unitConvertionRate != value)) {
                    unitConvertionRate = value;
                    OnUnitConvertionRateChanged();
                }
            }
        }
        
        protected virtual void OnUnitConvertionRateChanged() {
        }

        [DataCollection.LocalizedName("Packings", ""), DataCollection.LocalizedName("Упаковки", "ru-RU"), DefaultValueAttribute("code: new Alnotor.Warehouse.PackingCollection()"), Summary("Collection of packaging types for the product. For more information, see <see cref=\"Alnotor.Warehouse.Packing\">Packing</see>.","")]
        public UnitOfMeasureCollection Packings {
            get {
                return packings;
            }
            set {
                packings = value;
            }
        }

        [XmlSerializable(XmlSerializationType.ByReference)]
        public UnitOfMeasureCollection ItemUnitsOfMeasure {
            get {
                return Packings;
            }
        }

        [DataCollection.LocalizedName("Barcode", ""), DataCollection.LocalizedName("Штрихкод", "ru-RU"), Summary("The main barcode of the product.","")]
        public String Barcode {
            get {
                return barcode;
            }
            set {
                if ((barcode != value)) {
                    // The stored value is trimmed, but the comparison above uses the untrimmed
                    // input. Assigning " 123" over a stored "123" therefore stores "123" again and
                    // still raises OnBarcodeChanged.
                    barcode = value.Trim();
                    OnBarcodeChanged();
                }
            }
        }

        /// <summary>
        /// Returns the item's own barcode as a GTIN when it is 8, 13 or 14 characters long and
        /// BarcodeData yields a base that does not start with "02". Otherwise it returns the first
        /// non-empty GTINBarcode among the packings, and "" when none has one. A 12-character own
        /// barcode, for example, goes straight to the packing search.
        /// </summary>
        public string GTINBarcode {
            get {
                if (!string.IsNullOrEmpty(barcode)) {
                    if ((((barcode.Length == 14) 
                                || (barcode.Length == 13)) 
                                || (barcode.Length == 8))) {
                        BarcodeData data = new BarcodeData(barcode);
                        string b = data.GTINBase;
                        if ((!string.IsNullOrEmpty(b) && !b.StartsWith("02")))
                        {
                            return b;
                        }
                    }
                }
                // Packings are searched in collection order, so the first packing with a GTIN
                // decides the result.
                foreach (UnitOfMeasure packing in Packings) {
                    string gtin = packing.GTINBarcode;
                    if (!string.IsNullOrEmpty(gtin))
                    {
                        return gtin;
                    }
                }
                return "";
            }
        }
        
        protected virtual void OnBarcodeChanged() {
        }

        public String UnitOfMeasureId {
            get {
                return unitOfMeasureId;
            }
            set {
                if ((unitOfMeasureId != value)) {
                    unitOfMeasureId = value;
                    // Drops the cached base packing so that the next UnitOfMeasure read looks it
                    // up again under the new Id.
                    OnBasePackingIdChanged();
                }
            }
        }
        
        /// <summary>
        /// Replaces the collection as given. The cached base packing is left as it is.
        /// </summary>
        public void InternalSetPackingCollection(UnitOfMeasureCollection packingCollection) {
            packings = packingCollection;
        }
        
        protected virtual void OnBasePackingIdChanged() {
            // Clears the cache that the UnitOfMeasure getter fills.
            _basePacking = null;
        }

        [DataCollection.LocalizedName("Marking", ""), Summary("Item number.","")]
        public String PartNumber {
            get {
                return marking;
            }
            set {
                if ((marking != value)) {
                    marking = value.Trim();
                    OnMarkingChanged();
                }
            }
        }

        /// <summary>
        /// Trimmed like PartNumber, but it raises no change hook.
        /// </summary>
        public String SKU {
            get {
                return sku;
            }
            set {
                if ((sku != value)) {
                    sku = value.Trim();
                }
            }
        }

        protected virtual void OnMarkingChanged() {
        }

        [DataCollection.LocalizedName("QuantityPolicy", ""), Summary("Quantity Management Policy","")]
        public QuantityPolicy QuantityPolicy {
            get {
                return quantityPolicy;
            }
            set {
                // Compared by reference, so assigning a different policy object with the same
                // content still counts as a change.
                if (!ReferenceEquals(quantityPolicy, value)) {
                    quantityPolicy = value;
                    OnQuantityPolicyChanged();
                }
            }
        }
        
        protected virtual void OnQuantityPolicyChanged() {
        }

        [Intellisense(false), DataCollection.LocalizedName("VersionNumber", "")]
        public int VersionNumber {
            get {
                return versionNumber;
            }
            set {
                if ((versionNumber != value)) {
                    versionNumber = value;
                    OnVersionNumberChanged();
                }
            }
        }
        
        protected virtual void OnVersionNumberChanged() {
        }
        
        public override string ToString() {
            return Name;
        }
        
        /// <summary>
        /// Resolves the base packing in this order: the cached value; the first packing when
        /// UnitOfMeasureId is null or empty; otherwise the packing found by Id. When the Id is
        /// empty and there are no packings, it throws instead of returning null. When the Id is set
        /// but FindById finds nothing, null is cached, so every later read repeats the lookup.
        /// </summary>
        public UnitOfMeasure UnitOfMeasure {
            get {
                if ((_basePacking != null)) {
                    return _basePacking;
                }
                if (((unitOfMeasureId == null) 
                            || (unitOfMeasureId == ""))) {
                    if ((Packings.Count > 0)) {
                        _basePacking = Packings[0];
                        return _basePacking;
                    }
                    throw new System.Exception(string.Format(LR.GetLog("The base package was not found. The product \'{0} \' with the code \'{1}\' has no packaging."), Name, Id));
                }
                _basePacking = Packings.FindById(unitOfMeasureId);
                return _basePacking;
            }
        }

        /// <summary>
        /// Sets the cache directly, without a lookup. The value stays until UnitOfMeasureId
        /// changes.
        /// </summary>
        public void InternalSetBasePacking(UnitOfMeasure packing) {
            _basePacking = packing;
        }

        [Intellisense(false)]
        public StringCollection ClassificatorIds {
            get {
                return classificatorIds;
            }
        }

        /// <summary>
        /// Without an active session or document the result is zero. Otherwise it adds up the
        /// current quantity of each actual line for this Id, converted into the base packing, and
        /// rounds the total once at the end through AdvancedOps.Round. Reading it can throw through
        /// the UnitOfMeasure getter when the item has neither a base packing Id nor packings.
        /// </summary>
        public decimal ActualQuantity {
            get {
                if (((Compact.ActionSession.ActiveSession == null) 
                            || (Compact.ActionSession.ActiveSession.Document == null))) {
                    return decimal.Zero;
                }
                decimal actual = default(decimal);
                foreach (DocumentItem line in Compact.ActionSession.ActiveSession.Document.ActualLines.FindByInventoryItemId(Id)) {
                    actual = (actual + line.GetCurrentQuantityInPackingNoRound(this.UnitOfMeasure));
                }
                return Compact.AdvancedOps.Round(actual);
            }
        }

        /// <summary>
        /// Returns an empty collection when there is no session or document. Server-hosted
        /// documents are searched by product Id through the ServerHostedDocument cast, and all
        /// other documents by inventory item Id.
        /// </summary>
        [XmlSerializable(XmlSerializationType.ByReference)]
        public ICollection ActualLines {
            get {
                if (((Compact.ActionSession.ActiveSession == null) 
                            || (Compact.ActionSession.ActiveSession.Document == null))) {
                    return new DocumentItemCollection();
                }
                if ((Compact.ActionSession.ActiveSession.Document.ServerHosted == true)) {
                    return ((ServerHostedDocument)Compact.ActionSession.ActiveSession.Document).ActualLines.FindByProductId(Id);
                }
                return Compact.ActionSession.ActiveSession.Document.ActualLines.FindByInventoryItemId(Id);
            }
        }

        /// <summary>
        /// Follows the same session and server-hosted branching as ActualLines, but over the
        /// expected lines.
        /// </summary>
        [XmlSerializable(XmlSerializationType.ByReference)]
        public ICollection ExpectedLines {
            get {
                if (((Compact.ActionSession.ActiveSession == null) 
                            || (Compact.ActionSession.ActiveSession.Document == null))) {
                    return new DocumentItemCollection();
                }
                if ((Compact.ActionSession.ActiveSession.Document.ServerHosted == true)) {
                    return ((ServerHostedDocument)Compact.ActionSession.ActiveSession.Document).ExpectedLines.FindByProductId(Id);
                }
                return Compact.ActionSession.ActiveSession.Document.ExpectedLines.FindByInventoryItemId(Id);
            }
        }

        /// <summary>
        /// Adds up the declared quantities of expected lines in the base packing. Unlike
        /// ActualQuantity, the total is not rounded.
        /// </summary>
        public decimal ExpectedQuantity {
            get {
                if (((Compact.ActionSession.ActiveSession == null) 
                            || (Compact.ActionSession.ActiveSession.Document == null))) {
                    return decimal.Zero;
                }
                decimal expected = default(decimal);
                foreach (DocumentItem line in Compact.ActionSession.ActiveSession.Document.ExpectedLines.FindByInventoryItemId(Id)) {
                    expected = (expected + line.GetDeclaredQuantityInPacking(this.UnitOfMeasure));
                }
                return expected;
            }
        }

        /// <summary>
        /// Each read evaluates both totals again. With 12 actual and 10 expected this gives 2, and
        /// Underload gives -2; either property can be negative.
        /// </summary>
        public decimal Overload {
            get {
                return (ActualQuantity - ExpectedQuantity);
            }
        }

        public decimal Underload {
            get {
                return (ExpectedQuantity - ActualQuantity);
            }
        }

        /// <summary>
        /// Scans the actual lines of the document and checks each line's own Overload rather than
        /// this item's totals. It is true as soon as one matching line reports a positive value.
        /// </summary>
        public bool Overloaded {
            get {
                if (((Compact.ActionSession.ActiveSession == null) 
                            || (Compact.ActionSession.ActiveSession.Document == null))) {
                    return false;
                }
                foreach (DocumentItem expected in Compact.ActionSession.ActiveSession.Document.ActualLines) {
                    if (((expected.InventoryItemId == Id) 
                                && (expected.Overload > decimal.Zero))) {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Mirrors Overloaded, using the per-line Underload of the actual lines.
        /// </summary>
        public bool Underloaded {
            get {
                if (((Compact.ActionSession.ActiveSession == null) 
                            || (Compact.ActionSession.ActiveSession.Document == null))) {
                    return false;
                }
                foreach (DocumentItem expected in Compact.ActionSession.ActiveSession.Document.ActualLines) {
                    if (((expected.InventoryItemId == Id) 
                                && (expected.Underload > decimal.Zero))) {
                        return true;
                    }
                }
                return false;
            }
        }
        
        [Intellisense(false)]
        public PackedProduct PackDefault() {
            if ((this.UnitOfMeasure != null)) {
                return new PackedProduct(this, UnitOfMeasure);
            }
            return null;
        }

        public PackedProduct Pack() {
            return PackDefault();
        }

        /// <summary>
        /// A null packing falls back to the base packing through PackDefault.
        /// </summary>
        public PackedProduct Pack(UnitOfMeasure packing) {
            if ((packing == null)) {
                return PackDefault();
            }
            return new PackedProduct(this, packing);
        }
        
        /// <summary>
        /// Same base packing rules as PackDefault, with the quantity set on the returned
        /// PackedProduct.
        /// </summary>
        public PackedProduct Pack(decimal quantity) {
            if ((this.UnitOfMeasure != null)) {
                return new PackedProduct(this, UnitOfMeasure) { Quantity = quantity };
            }
            return null;
        }
        
        /// <summary>
        /// The packing is looked up among this item's packings by Id. An unknown Id returns null
        /// and does not fall back to the base packing.
        /// </summary>
        public PackedProduct Pack(string packingId, decimal quantity) {
            UnitOfMeasure packing = Packings.FindById(packingId);
            if ((packing == null)) {
                return null;
            }
            return new PackedProduct(this, packing) { Quantity = quantity };
        }

        [Intellisense(false)]
        public override FieldInfo GetAssociatedFieldInfo(String fieldName) {
            InventoryItemFieldInfo field = Environment.ProductSchema.Fields.FindByFieldName(fieldName);
            if ((field != null)) {
                return field;
            }
            return base.GetAssociatedFieldInfo(fieldName);
        }
        
        [Intellisense(false)]
        public override FieldGroup GetAssociatedFieldGroup(string groupName) {
            // Groups are resolved from the product schema fields first, then from the base class.
            FieldGroup groupField = this.GetFieldGroup<InventoryItemFieldInfo>(groupName, Environment.ProductSchema.Fields);
            if ((groupField != null)) {
                return groupField;
            }
            return base.GetAssociatedFieldGroup(groupName);
        }
        
        [Intellisense(false)]
        public override object GetField(string fieldName) {
            if ((string.Equals(fieldName, "id", StringComparison.OrdinalIgnoreCase) == true)) {
                return this.Id;
            }
            return base.GetField(fieldName);
        }

        /// <summary>
        /// False without an active session or document; otherwise the expected-lines collection
        /// decides whether it contains this item.
        /// </summary>
        public bool ContainsInExpected {
            get {
                if (((Compact.ActionSession.ActiveSession == null) 
                            || (Compact.ActionSession.ActiveSession.Document == null))) {
                    return false;
                }
                return Compact.ActionSession.ActiveSession.Document.ExpectedLines.Contains(this);
            }
        }

        /// <summary>
        /// Same as ContainsInExpected, but over the actual lines.
        /// </summary>
        public bool ContainsInActual {
            get {
                if (((Compact.ActionSession.ActiveSession == null) 
                            || (Compact.ActionSession.ActiveSession.Document == null))) {
                    return false;
                }
                return Compact.ActionSession.ActiveSession.Document.ActualLines.Contains(this);
            }
        }

        public bool ContainsIn(DocumentItemCollection coll) {
            return coll.Contains(this);
        }

        [Intellisense(false)]
        public bool AllPackingsLoaded {
            get {
                return this.allpackingsLoaded;
            }
        }

        /// <summary>
        /// The packing must not be null. Packings are de-duplicated by Id, so adding a second
        /// packing with an Id already present has no effect.
        /// </summary>
        [Intellisense(false)]
        internal void SetImportantPacking(UnitOfMeasure packing) {
            if ((this.importantTriePackings == null)) {
                this.importantTriePackings = new UnitOfMeasureCollection();
            }
            if ((this.importantTriePackings.FindById(packing.Id) == null)) {
                this.importantTriePackings.Add(packing);
            }
        }
        
        [Intellisense(false)]
        internal void ClearImportantPackings() {
            this.importantTriePackings = null;
        }
 
        /// <summary>
        /// Rebuilds an item from the formatter by assigning backing fields directly, so values are
        /// not trimmed and no change hooks run. Attribute names without an underscore map to known
        /// properties, and any other such name becomes a string custom field. Names with an
        /// underscore are typed custom fields written as "TypeName_FieldName".
        /// </summary>
        [Intellisense(false)]
        public InventoryItem(XmlSerializationSchema schema, XmlSerializationFormatter formater) {
            string name = "";
            string value = "";
            int packingsCount = 0;
            while (formater.ReadAttribute(out name, out value)) {
                int tpos = name.IndexOf('_');
                if ((tpos < 0)) {
                    if ((name == "barcode")) {
                        this.barcode = value;
                    }
                    else {
                        if ((name == "basePackingId")) {
                            this.unitOfMeasureId = value;
                        }
                        else {
                            if ((name == "id")) {
                                this.id = value;
                            }
                            else {
                                if ((name == "marking")) {
                                    this.marking = value;
                                }
                                else {
                                    if ((name == "sku"))
                                    {
                                        this.sku = value;
                                    }
                                    else {
                                        if ((name == "name")) {
                                            this.name = value;
                                        }
                                        else {
                                            if ((name == "pcnt")) {
                                                if (!string.IsNullOrEmpty(value)) {
                                                    // Empty values leave the count at zero.
                                                    packingsCount = Convertion.ToInt32(value);
                                                }
                                            }
                                            else {
                                                if ((name == "sourceType")) {
                                                    if (string.IsNullOrEmpty(value)) {
                                                        // An empty value maps to SourceType.Unknown instead
                                                        // of failing the enum conversion.
                                                        this.SourceType = Platform.Data.SourceType.Unknown;
                                                    }
                                                    else {
                                                        this.SourceType = ((Platform.Data.SourceType)(Convertion.ConvertEnumFromString(value, typeof(Platform.Data.SourceType))));
                                                    }
                                                }
                                                else {
                                                    if ((name == "unitConvertionRate")) {
                                                        // Parsed with the invariant culture, matching how
                                                        // numbers are written regardless of device locale.
                                                        this.unitConvertionRate = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
                                                    }
                                                    else {
                                                        if ((name == "versionNumber")) {
                                                            versionNumber = System.Convert.ToInt32(value);
                                                        }
                                                        else {
                                                            FieldValue field = new FieldValue();
                                                            field.FieldName = name;
                                                            field.Value = value;
                                                            this.fields.Add(field);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // The text before the first underscore is tried as a type name.
                    // "Int32_Weight", for example, becomes field "Weight" with a converted value
                    // when the provider knows "Int32". A string field such as "lot_no" whose
                    // prefix is not a known type keeps its whole name and its string value.
                    string schemaName = name.Substring(0, tpos);
                    string fieldName = "";
                    Type valueType = formater.TypeProvider.GetType(schemaName);
                    if ((valueType == null)) {
                        valueType = typeof(string);
                        fieldName = name;
                    }
                    else {
                        fieldName = name.Substring((tpos + 1));
                    }
                    object typedValue = Convertion.Convert(value, valueType);
                    // When conversion yields null, the raw attribute text is stored instead, so
                    // the field is never dropped.
                    if ((typedValue == null)) {
                        typedValue = value;
                    }
                    FieldValue field = new FieldValue();
                    field.FieldName = fieldName;
                    field.Value = typedValue;
                    this.fields.Add(field);
                }
            }
            // The writer emits at most four child nodes: ClassificatorIds, Fields, QuantityPolicy
            // and Packings, in that order. The loop therefore reads up to four and stops after
            // Packings, which comes last.
            int maxIterationCount = 4;
            for (int i = 0; (i < maxIterationCount); i = (i + 1)) {
                object nodeValue = null;
                string nodeName = "";
                formater.PeekNode(out nodeName);
                // A null name means there are no more child nodes for this element.
                if ((nodeName == null)) {
                    break;
                }
                if ((string.Compare(nodeName, "Packings", true) == 0)) {
                    // A failure while reading packings is logged rather than rethrown. The item is
                    // still built with an empty collection, which is then bound to this item.
                    try {
                        formater.ReadNode(this, schema, out nodeName, out nodeValue);
                        this.packings = ( nodeValue as UnitOfMeasureCollection );
                    }
                    catch (Exception errPacks) {
                        Log.Write(errPacks);
                    }
                    if ((packings == null)) {
                        packings = new UnitOfMeasureCollection();
                    }
                    packings.InternalSetProduct( this );
                    break;
                }
                else {
                    // Nodes with names not matched below are read and discarded, which keeps the
                    // formatter positioned on the next node.
                    formater.ReadNode(this, schema, out nodeName, out nodeValue);
                    if ((string.Compare(nodeName, "ClassificatorIds", true) == 0)) {
                        // A node of an unexpected type becomes null here and is replaced with an
                        // empty collection after the loop.
                        this.classificatorIds = (nodeValue as StringCollection);
                    }
                    else {
                        if ((string.Compare(nodeName, "Fields", true) == 0)) {
                            FieldValueCollection fColl = ( nodeValue as FieldValueCollection );
                            if ((fColl != null)) {
                                foreach (FieldValue field in fColl) {
                                    fields.Add(field);
                                }
                            }
                        }
                        else {
                            if ((string.Compare(nodeName, "QuantityPolicy", true) == 0)) {
                                this.quantityPolicy = (nodeValue as QuantityPolicy);
                            }
                        }
                    }
                }
            }
            // Whatever was or was not read, the item leaves the constructor with non-null
            // collections.
            if ((this.classificatorIds == null)) {
                this.classificatorIds = new StringCollection();
            }
            if ((fields == null)) {
                fields = new FieldValueCollection();
            }
            if ((packings == null)) {
                packings = new UnitOfMeasureCollection();
            }
        }

        /// <summary>
        /// Writes simple values as attributes first and collections as child nodes after them. This
        /// ordering is what the reading constructor expects, with Packings last.
        /// </summary>
        void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater) {
            formater.WriteAttribute(schema, "barcode", barcode, false);
            formater.WriteAttribute(schema, "basePackingId", unitOfMeasureId, false);
            formater.WriteAttribute(schema, "id", id, false);
            formater.WriteAttribute(schema, "marking", marking, false);
            formater.WriteAttribute(schema, "sku", sku, false);
            formater.WriteAttribute(schema, "name", name, false);
            formater.WriteAttribute(schema, "unitConvertionRate", unitConvertionRate, false);
            formater.WriteAttribute(schema, "sourceType", SourceType, false);
            formater.WriteAttribute(schema, "versionNumber", versionNumber, false);
            FieldValueCollection complexFields = new FieldValueCollection();
            // Null-valued custom fields are not written at all, so they are absent after a round
            // trip.
            foreach (FieldValue field in fields) {
                if ((field.Value != null)) {
                    Type vtype = field.Value.GetType();
                    if ((((vtype.IsPrimitive == true) 
                                || (vtype == typeof(DateTime))) 
                                || (vtype == typeof(decimal)))) {
                        // Primitives, DateTime and decimal carry their type in the attribute name:
                        // a decimal field "Price" becomes "Decimal_Price". This lets the reader
                        // convert the value back.
                        String nodeName = (vtype.Name + ("_" + field.FieldName));
                        formater.WriteAttribute(schema, nodeName, field.Value, false);
                    }
                    else {
                        // Strings are written under their plain field name; values of any other
                        // type are gathered into the Fields node.
                        if ((vtype == typeof(String))) {
                            formater.WriteAttribute(schema, field.FieldName, field.Value);
                        }
                        else {
                            complexFields.Add(field);
                        }
                    }
                }
            }
            // Empty classifier lists and empty complex-field sets are omitted; the reader then
            // supplies empty collections.
            if ((ClassificatorIds.Count > 0)) {
                formater.WriteNode(schema, "ClassificatorIds", classificatorIds, false);
            }
            if ((complexFields.Count > 0)) {
                formater.WriteNode(schema, "Fields", complexFields, false);
            }
            if ((this.QuantityPolicy != null)) {
                formater.WriteNode(schema, "QuantityPolicy", quantityPolicy, false);
            }
            // When important trie packings exist, only that subset is written as Packings, so an
            // item read back from this output has just those packings.
            lock (this) {
                if (((this.importantTriePackings != null) 
                            && (importantTriePackings.Count > 0))) {
                    formater.WriteNode(schema, "Packings", importantTriePackings, false);
                }
                else {
                    if ((Packings.Count > 0)) {
                        formater.WriteNode(schema, "Packings", packings, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Typed list of InventoryItem built on CollectionBase. Insertions are type-checked while
    /// ValidateInsertion is true, and replacing an element by index is rejected through OnSet.
    /// </summary>
    [EntityType(EntityTypeCode.InventoryItemCollection), Intellisense(true)]
    public class InventoryItemCollection : CollectionBase {
        
        private bool validateInsertion = true;

        public InventoryItemCollection() : 
                base() {
        }

        /// <summary>
        /// Every element is validated before any is added, so one invalid element leaves the new
        /// collection empty. AddRange on InnerList skips the CollectionBase insert hooks, which is
        /// why validation is called explicitly here.
        /// </summary>
        public InventoryItemCollection(ICollection collection) : 
                base() {
            if ((collection == null)) {
                throw new ArgumentNullException("collection");
            }
            foreach (object coll in collection) {
                OnValidate(coll);
            }
            this.InnerList.AddRange(collection);
        }

        [Intellisense(false), XmlSerializable(XmlSerializationType.ByReference)]
        public bool ValidateInsertion {
            get {
                return validateInsertion;
            }
            set {
                validateInsertion = value;
            }
        }
        
        /// <summary>
        /// While validation is on, null and objects that are not InventoryItem (subclasses
        /// included) raise ArgumentException. With it off, anything is accepted.
        /// </summary>
        protected override void OnValidate(object element) {
            if ((validateInsertion == true)) {
                if (((element == null) 
                            || (typeof(InventoryItem).IsAssignableFrom(element.GetType()) == false))) {
                    throw new ArgumentException((this.GetType().ToString() + (" cannot contain \'" + ((element == null) 
                                    ? "<null>"
                                    : element.ToString()) + "\'. It can only contain objects of " + typeof(InventoryItem).FullName + " type")));
                }
            }
            base.OnValidate(element);
        }

        protected override void OnSet(int index, object oldValue, object newValue) {
            // Assigning by index always throws, and the typed indexer below only has a getter.
            throw new NotSupportedException();
        }

        public int Add(InventoryItem product) {
            return this.List.Add(product);
        }

        public int IndexOf(InventoryItem product) {
            return this.List.IndexOf(product);
        }

        public bool Contains(InventoryItem product) {
            return this.List.Contains(product);
        }

        public void Remove(InventoryItem product) {
            this.List.Remove(product);
        }

        public virtual new InventoryItem this[int index] {
            get {
                // Returns null for an element that is not an InventoryItem, which can exist only
                // if validation was switched off.
                return ( this.List[index] as InventoryItem);
            }
        }

        /// <summary>
        /// Linear scan that returns the first item whose Id matches exactly, or null when none
        /// does.
        /// </summary>
        public InventoryItem FindById(string id) {
            if ((Count == 0)) {
                return null;
            }
            foreach (InventoryItem item in this) {
                if ((item.Id == id)) {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Like the other FindBy methods that return a collection, this never returns null: an
        /// empty collection means no match, and string matching is exact and case-sensitive.
        /// </summary>
        public InventoryItemCollection FindByName(string name) {
            if ((Count == 0)) {
                return new InventoryItemCollection();
            }
            InventoryItemCollection Coll = new InventoryItemCollection();
            foreach (InventoryItem item in this) {
                if ((item.Name == name)) {
                    Coll.Add(item);
                }
            }
            return Coll;
        }

        public InventoryItemCollection FindByUnitId(string unitId) {
            if ((Count == 0)) {
                return new InventoryItemCollection();
            }
            InventoryItemCollection Coll = new InventoryItemCollection();
            foreach (InventoryItem item in this) {
                if ((item.UnitId == unitId)) {
                    Coll.Add(item);
                }
            }
            return Coll;
        }

        [Intellisense(false)]
        public InventoryItemCollection FindByUnitConvertionRate(double unitConvertionRate) {
            if ((Count == 0)) {
                return new InventoryItemCollection();
            }
            InventoryItemCollection Coll = new InventoryItemCollection();
            foreach (InventoryItem item in this) {
                if ((item.UnitConvertionRate == unitConvertionRate)) {
                    Coll.Add(item);
                }
            }
            return Coll;
        }

        /// <summary>
        /// Matching rules live in BarcodeDataExtensions; the string overload below first parses the
        /// text into BarcodeData.
        /// </summary>
        public InventoryItemCollection FindByBarcode(BarcodeData barcodeData) {
            return BarcodeDataExtensions.FindProductsByProductBarcode(this, barcodeData);
        }
        
        public InventoryItemCollection FindByBarcode(string barcode) {
            return this.FindByBarcode(new BarcodeData(barcode));
        }

        public InventoryItemCollection FindByUnitOfMeasureId(string basePackingId) {
            if ((Count == 0)) {
                return new InventoryItemCollection();
            }
            InventoryItemCollection Coll = new InventoryItemCollection();
            foreach (InventoryItem item in this) {
                if ((item.UnitOfMeasureId == basePackingId)) {
                    Coll.Add(item);
                }
            }
            return Coll;
        }

        public InventoryItemCollection FindByPartNumber(string marking) {
            if ((Count == 0)) {
                return new InventoryItemCollection();
            }
            InventoryItemCollection Coll = new InventoryItemCollection();
            foreach (InventoryItem item in this) {
                if ((item.PartNumber == marking)) {
                    Coll.Add(item);
                }
            }
            return Coll;
        }

        public InventoryItemCollection FindBySKU(string sku) {
            if ((Count == 0)) {
                return new InventoryItemCollection();
            }
            InventoryItemCollection Coll = new InventoryItemCollection();
            foreach (InventoryItem item in this) {
                if ((item.SKU == sku)) {
                    Coll.Add(item);
                }
            }
            return Coll;
        }

        [Intellisense(false)]
        public InventoryItemCollection FindByQuantityPolicy(QuantityPolicy quantityPolicy) {
            if ((Count == 0)) {
                return new InventoryItemCollection();
            }
            InventoryItemCollection Coll = new InventoryItemCollection();
            foreach (InventoryItem item in this) {
                if (ReferenceEquals(item.QuantityPolicy, quantityPolicy)) {
                    Coll.Add(item);
                }
            }
            return Coll;
        }

        [Intellisense(false)]
        public InventoryItemCollection FindByVersionNumber(int versionNumber) {
            if ((Count == 0)) {
                return new InventoryItemCollection();
            }
            InventoryItemCollection Coll = new InventoryItemCollection();
            foreach (InventoryItem item in this) {
                if ((item.VersionNumber == versionNumber)) {
                    Coll.Add(item);
                }
            }
            return Coll;
        }

        /// <summary>
        /// Searches packing barcodes and returns item-and-packing pairs rather than bare items.
        /// </summary>
        public PackedProductCollection FindByUnitOfMeasureBarcode(BarcodeData barcodeData) {
            return BarcodeDataExtensions.FindProductsByPackingBarcode(this, barcodeData);
        }

        public PackedProductCollection FindByUnitOfMeasureBarcode(string barcode) {
            return this.FindByUnitOfMeasureBarcode(new BarcodeData(barcode));
        }
    }
    
    /// <summary>
    /// Orders field values by FieldName using String.Compare with culture-sensitive, case-sensitive
    /// rules. Null entries sort before all non-null entries, and two nulls are equal.
    /// </summary>
    public class FieldValueByFieldNameComparer : IComparer<FieldValue> {

        public int Compare(FieldValue x, FieldValue y) {
            if (((x == null) 
                        && (y == null))) {
                return 0;
            }
            if ((x == null)) {
                return -1;
            }
            if ((y == null)) {
                return 1;
            }
            return String.Compare(x.FieldName, y.FieldName);
        }
    }

    /// <summary>
    /// Orders packings by Id with nulls first. GetCheckSum uses it so that packing order does not
    /// change the hash.
    /// </summary>
    public class PackingByIdComparer : IComparer<UnitOfMeasure> {

        public int Compare(UnitOfMeasure x, UnitOfMeasure y) {
            if (((x == null) 
                        && (y == null))) {
                return 0;
            }
            if ((x == null)) {
                return -1;
            }
            if ((y == null)) {
                return 1;
            }
            return String.Compare(x.Id, y.Id);
        }
    }
}
