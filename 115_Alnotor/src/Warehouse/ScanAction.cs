/*
 * Holds the designer-set options of a scanning step. These cover prompt and error texts, whether a
 * cell or pallet may be chosen and where the choice is stored, and the success, error, cell and
 * pallet directions. They also cover product-list behaviour, classificator and tree-type filters,
 * and how a barcode taken from the session is converted. Nearly every member is a plain
 * field-backed property. Two properties store enums but expose them as strings, and three hidden
 * properties return a fixed value. The attributes name design-time editors and converters by
 * type-name strings, so this class needs no reference to the design assembly.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using ICSharpCode.SharpZipLib.Zip;
using MultiLang;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Design;
using Alnotor.DataCollection.Xml;
using Alnotor.Forms;
using Alnotor.Warehouse.Design;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Действие, отображающее основную форму сканирования.
    /// </summary>
    [ComVisible(false)]
    [ml_DisplayTypeName("BLMsnw-805", "Scan")]
    [ml_Description("BLL8Pg-501", "Inventory selection")]
    [Icon("Action - Сканирование штрихкода товара")]
    [ml_DisplayGroup("BLL74A-485", "Visual")]
    [ComponentModel.ServerHosted(true)]
    public class ScanAction : VisualAction
    {
        /// <summary>
        /// The default prompt is translated once, when the object is created, and stored as a plain
        /// string in the field.
        /// </summary>
        private string welcomeText = TR.Translate("AZA3Zg-38", "Scan the product barcode:");
        private string notFoundErrorText = TR.Translate("AZA2tg-31", "the item is not found");
        private bool canSelectCell = false;
        private bool canSelectPallet = false;
        /// <summary>
        /// Empty by default. Like the other string settings, it becomes null only if a caller
        /// assigns null.
        /// </summary>
        private string selectionStorageVariable = "";
        private string selectionPalletText = "";
        private string selectionCellText = "";
        private string cellDirection = "";
        private string palletDirection = "";
        private string waitImage = "";
        private bool quickSelectProduct = false;
        private bool canManualShowProductList = true;
        /// <summary>
        /// Stored as the enum but read and written through the string property
        /// UseOnlyDocumentProducts below.
        /// </summary>
        private UseOnlyDocumentProducts useOnlyDocumentProducts = Alnotor.Warehouse.UseOnlyDocumentProducts.No;
        private string onSucsessSelectDirection = "";
        private string onSelectionErrorDirection = "";
        private bool withoutControls = false; //отображать ли панельки с продуктом в сканере
        private bool ignoreQuantityPolicy = false;
        private bool ignoreBaseBarcodes = false;
        private bool playAudioOnError = true;
        private bool searchPreviousSelected = false;
        private string searchingProducts = "";
        /// <summary>
        /// The three collections start empty and are returned by reference, so editing a returned
        /// collection changes this action's settings directly.
        /// </summary>
        private StringCollection includeClassificators = new StringCollection();
        private StringCollection excludeClassificators = new StringCollection();
        private StringCollection treeTypeIds = new StringCollection();
        private bool autoShowSelectionList = false;
        private string selectionListFormat = "";
        private bool processSessionBarcode = false;
        /// <summary>
        /// Defaults to SessionKeys.ScannedBarcode, whose text is "ScannedBarcode".
        /// </summary>
        private string barcodeSessionVariable = SessionKeys.ScannedBarcode;
        private string productsListHeaderText = "";
        /// <summary>
        /// True by default, unlike most flags here. Of the twelve boolean fields, only this one,
        /// canManualShowProductList and playAudioOnError start true.
        /// </summary>
        private bool autoSelectSingleProduct = true;
        /// <summary>
        /// Starts at None. BarcodeConvertion exposes it as text.
        /// </summary>
        private StringConvertionType barcodeConvertion = StringConvertionType.None;

        /// <summary>
        /// Nothing to initialise: every setting takes its default from the field initializers
        /// above.
        /// </summary>
        public ScanAction()
        {
        }

        /// <summary>
        /// The editor is given by assembly-qualified name, so it is resolved only when the property
        /// grid edits the value.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string WelcomeText
        {
            get
            {
                return welcomeText;
            }
            set
            {
                welcomeText = value;
            }
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string NotFoundErrorText
        {
            get
            {
                return notFoundErrorText;
            }
            set
            {
                notFoundErrorText = value;
            }
        }

        /// <summary>
        /// The converter is also named by string. It handles the conversion between the bool and
        /// its text form in the designer.
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool CanSelectCell
        {
            get
            {
                return canSelectCell;
            }
            set
            {
                canSelectCell = value;
            }
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool CanSelectPallet
        {
            get
            {
                return canSelectPallet;
            }
            set
            {
                canSelectPallet = value;
            }
        }

        /// <summary>
        /// The setter stores any name as given, including empty or null, without checking that such
        /// a variable exists.
        /// </summary>
        [PropertyAccessor("Alnotor.Warehouse.Design.NamePropertyAccessor, Alnotor.ZalvaVik.Design")]
        public string SelectionStorageVariable
        {
            get
            {
                return selectionStorageVariable;
            }
            set
            {
                selectionStorageVariable = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid and fixed at 0: any assigned value is dropped, and reading
        /// always gives 0.
        /// </summary>
        [Browsable(false)]
        public int SelectionCellNum
        {
            get
            {
                return 0;
            }
            set { /* Nothing here :) */ }
        }

        /// <summary>
        /// Same pattern: always returns an empty string and ignores assignments.
        /// </summary>
        [Browsable(false)]
        public string SelectionFirstCellText
        {
            get
            {
                return "";
            }
            set { /* Nothing here :) */ }
        }

        /// <summary>
        /// Also hidden, always empty and ignoring assignments.
        /// </summary>
        [Browsable(false)]
        public string SelectionSecondCellText
        {
            get
            {
                return "";
            }
            set { /* Nothing here :) */ }
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string SelectionPalletText
        {
            get
            {
                return selectionPalletText;
            }
            set
            {
                selectionPalletText = value;
            }
        }
      
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string SelectionCellText
        {
            get
            {
                return selectionCellText;
            }
            set
            {
                selectionCellText = value;
            }
        }

        /// <summary>
        /// The direction is kept as a plain string. The named editor and converter act on it only
        /// at design time.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        [DefaultEmptyDirection]
        public string CellDirection
        {
            get
            {
                return cellDirection;
            }
            set
            {
                cellDirection = value;
            }
        }

        /// <summary>
        /// Same string storage as CellDirection, with the same editor, converter and
        /// DefaultEmptyDirection marker.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        [DefaultEmptyDirection]
        public string PalletDirection
        {
            get
            {
                return palletDirection;
            }
            set
            {
                palletDirection = value;
            }
        }

        /// <summary>
        /// Unlike the text properties, no editor or converter is attached, so the property grid
        /// edits it as an ordinary string.
        /// </summary>
        public string WaitImage
        {
            get
            {
                return waitImage;
            }
            set
            {
                waitImage = value;
            }
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool QuickSelectProduct
        {
            get
            {
                return quickSelectProduct;
            }
            set
            {
                quickSelectProduct = value;
            }
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool CanManualShowProductList
        {
            get
            {
                return canManualShowProductList;
            }
            set
            {
                canManualShowProductList = value;
            }
        }

        [Editor("Alnotor.Warehouse.Design.UseOnlyDocumentProductsEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.UseOnlyDocumentProductsConverter, Alnotor.ZalvaVik.Design")]
        public string UseOnlyDocumentProducts
        {
            // Returns the enum member's name, for example "No" for the default.
            get { return useOnlyDocumentProducts.ToString(); }
            set 
            { 
                // Enum.Parse runs with ignoreCase true, so "no" maps to No. An unknown name throws
                // ArgumentException and null throws ArgumentNullException; in both cases the
                // previous value stays.
                useOnlyDocumentProducts = (UseOnlyDocumentProducts)Enum.Parse(typeof(UseOnlyDocumentProducts), value, true); 
            }
        }

        /// <summary>
        /// Marked DirectionPriority(0), against 1 on ErrorSelectDirection. The accessors only store
        /// and return the string in onSucsessSelectDirection.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        [DirectionPriority(0)]
        public string SucsessSelectDirection
        {
            get
            {
                return onSucsessSelectDirection;
            }
            set
            {
                onSucsessSelectDirection = value;
            }
        }

        /// <summary>
        /// Unlike the success direction, this one also carries DefaultEmptyDirection, as
        /// CellDirection and PalletDirection do.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        [DefaultEmptyDirection]
        [DirectionPriority(1)]
        public string ErrorSelectDirection
        {
            get
            {
                return onSelectionErrorDirection;
            }
            set
            {
                onSelectionErrorDirection = value;
            }
        }

        /// <summary>
        /// Overridden only to add Browsable(false), which hides the inherited NextDirection from
        /// the property grid while the base class keeps the storage.
        /// </summary>
        [Browsable(false)]
        public override string NextDirection
        {
            get
            {
                return base.NextDirection;
            }
            set
            {
                base.NextDirection = value;
            }
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool WithoutControls
        {
            get
            {
                return withoutControls;
            }
            set
            {
                withoutControls = value;
            }
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool IgnoreQuantityPolicy
        {
            get
            {
                return ignoreQuantityPolicy;
            }
            set
            {
                ignoreQuantityPolicy = value;
            }
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool IgnoreBaseBarcodes
        {
            get
            {
                return ignoreBaseBarcodes;
            }
            set
            {
                ignoreBaseBarcodes = value;
            }
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool PlayAudioOnError
        {
            get
            {
                return playAudioOnError;
            }
            set
            {
                playAudioOnError = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid, so it is changed only from code.
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        [Browsable(false)]
        public bool SearchPreviousSelected
        {
            get { return searchPreviousSelected; }
            set { searchPreviousSelected = value; }
        }

        /// <summary>
        /// Uses the non-editable variant of the string editor, unlike the text properties above.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string SearchingProducts
        {
            get { return searchingProducts; }
            set { searchingProducts = value; }
        }

        /// <summary>
        /// Hidden from the grid. The setter replaces the whole collection and accepts null, so
        /// readers may get null after such an assignment.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.ListEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
        [Browsable(false)]
        public StringCollection IncludeClassificators
        {
            get { return includeClassificators; }
            set { includeClassificators = value; }
        }

        /// <summary>
        /// Same handling as IncludeClassificators, including acceptance of null.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.ListEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
        [Browsable(false)]
        public StringCollection ExcludeClassificators
        {
            get { return excludeClassificators; }
            set { excludeClassificators = value; }
        }

        /// <summary>
        /// Also replaceable and nullable, and starts as an empty StringCollection.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.ListEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
        [Browsable(false)]
        public StringCollection TreeTypeIds
        {
            get { return treeTypeIds; }
            set { treeTypeIds = value; }
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool AutoShowSelectionList
        {
            get { return autoShowSelectionList; }
            set { autoShowSelectionList = value; }
        }

        /// <summary>
        /// Stored unchanged; its content is not checked here.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string SelectionListFormat
        {
            get { return selectionListFormat; }
            set { selectionListFormat = value; }
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool ProcessSessionBarcode
        {
            get { return processSessionBarcode; }
            set { processSessionBarcode = value; }
        }
        /// <summary>
        /// Accepts any name. After construction it reads "ScannedBarcode" until changed.
        /// </summary>
        [PropertyAccessor("Alnotor.Warehouse.Design.NamePropertyAccessor, Alnotor.ZalvaVik.Design")]
        public string BarcodeSessionVariable
        {
            get { return barcodeSessionVariable; }
            set { barcodeSessionVariable = value; }
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ProductsListHeaderText
        {
            get { return productsListHeaderText; }
            set { productsListHeaderText = value; }
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool AutoSelectSingleProduct
        {
            get { return autoSelectSingleProduct; }
            set { autoSelectSingleProduct = value; }
        }

        [Editor("Alnotor.Warehouse.Design.StringConvertionTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.StringConvertionTypeConverter, Alnotor.ZalvaVik.Design")]
        public string BarcodeConvertion
        {
            // Returns the enum name, "None" by default.
            get { return barcodeConvertion.ToString(); }
            // Parsed case-insensitively into StringConvertionType, so "none" becomes None. An
            // unrecognised name throws, and the previous conversion stays.
            set { barcodeConvertion = (StringConvertionType)Enum.Parse(typeof(StringConvertionType), value, true); }
        }

    }
}
