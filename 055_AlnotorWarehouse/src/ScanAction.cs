/*
 * Resolves a scanned barcode to a product and routes the flow by the outcome. Begin requires
 * ProcessSessionBarcode and a BarcodeSessionVariable, and builds BarcodeData from that variable,
 * or reuses the session's BarcodeData when the variable is the standard scanned-barcode key. It
 * asks the products manager to search everywhere and stores the first match as a PackedProduct
 * under SessionKeys.SelectedProduct. A match goes to SucsessSelectDirection; no match or an empty
 * result collection goes to ErrorSelectDirection. Most other properties are configuration that
 * Begin does not read.
 */
using System;

namespace Alnotor.Warehouse
{
    using System.Collections.Specialized;
    using System.Runtime.InteropServices;
    using Barcoding;
    using Execution;

    /// <summary>
    /// GUID and ProgId identify the class to COM, and AutoDual exposes all its public members,
    /// including the stub properties, through a dual interface.
    /// </summary>
    [Guid("b5857bd0-f1d3-4d24-9768-36451f62c4a1"), ClassInterface(ClassInterfaceType.AutoDual), ProgId("Alnotor.Warehouse.ScanAction")]
    public class ScanAction : VisualAction, ISynchronousAction
    {
        /// <summary>
        /// Default on-screen texts. Begin itself shows neither.
        /// </summary>
        private string welcomeText = "Отсканируйте штрихкод товара:";
        private string notFoundErrorText = "товар не найден";
        private bool canSelectCell = false;
        private bool canSelectPallet = false;
        private bool quickSelectProduct = false;
        private UseOnlyDocumentProducts useOnlyDocumentProducts;
        private bool withoutControls = false;
        private bool ignoreQuantityPolicy = false;
        /// <summary>
        /// IgnoreBaseBarcodes is the only search flag that Begin passes to the product search.
        /// </summary>
        private bool ignoreBaseBarcodes = false;
        private bool searchPreviousSelected = false;
        private bool autoShowSelectionList = false;
        private bool processSessionBarcode = false;
        /// <summary>
        /// The scanned text is not converted by default.
        /// </summary>
        private StringConvertionType barcodeConvertion = StringConvertionType.None;
        private string selectionStorageVariable = "";
        private string selectionPalletText = "";
        private string selectionCellText = "";
        private string cellDirection = "";
        private string palletDirection = "";
        /// <summary>
        /// One of three flags that default to true, with PlayAudioOnError and
        /// AutoSelectSingleProduct. All other flags start false.
        /// </summary>
        private bool canManualShowProductList = true;
        private string selectionListFormat = "";
        /// <summary>
        /// Backs SucsessSelectDirection, while selectionErrorDirection backs ErrorSelectDirection.
        /// These are the only two routes Begin can return.
        /// </summary>
        private string sucsessSelectDirection = "";
        private string selectionErrorDirection = "";
        private bool playAudioOnError = true;
        private string searchingProducts = "";
        /// <summary>
        /// Three string lists that start empty and can be replaced wholesale through their setters,
        /// including with null.
        /// </summary>
        private StringCollection includeClassificators = new StringCollection();
        private StringCollection excludeClassificators = new StringCollection();
        private StringCollection treeTypeIds = new StringCollection();
        /// <summary>
        /// Name of the session variable or template holding the barcode. Begin requires it to be
        /// non-empty.
        /// </summary>
        private string barcodeSessionVariable = "";
        private string productsListHeaderText = "";
        private bool autoSelectSingleProduct = true;
        private string waitImage = "";

        public ScanAction()
        { }

        public string WelcomeText
        {
            get { return this.welcomeText; }
            set { this.welcomeText = value; }
        }

        public string NotFoundErrorText
        {
            get { return this.notFoundErrorText; }
            set { this.notFoundErrorText = value; }
        }

        public bool CanSelectCell
        {
            get { return this.canSelectCell; }
            set { this.canSelectCell = value; }
        }

        public bool CanSelectPallet
        {
            get { return this.canSelectPallet; }
            set { this.canSelectPallet = value; }
        }

        /// <summary>
        /// Accepts and discards any value and always reads 0. The two properties below likewise
        /// always read an empty string.
        /// </summary>
        public int SelectionCellNum
        {
            get { return 0; }
            set { }
        }

        public string SelectionFirstCellText
        {
            get { return ""; }
            set { }
        }

        public string SelectionSecondCellText
        {
            get { return ""; }
            set { }
        }

        public string SelectionStorageVariable
        {
            get { return this.selectionStorageVariable; }
            set { this.selectionStorageVariable = value; }
        }

        public string SelectionPalletText
        {
            get { return this.selectionPalletText; }
            set { this.selectionPalletText = value; }
        }

        public string SelectionCellText
        {
            get { return this.selectionCellText; }
            set { this.selectionCellText = value; }
        }

        public string CellDirection
        {
            get { return this.cellDirection; }
            set { this.cellDirection = value; }
        }

        public string PalletDirection
        {
            get { return this.palletDirection; }
            set { this.palletDirection = value; }
        }

        public bool QuickSelectProduct
        {
            get { return this.quickSelectProduct; }
            set { this.quickSelectProduct = value; }
        }

        public bool CanManualShowProductList
        {
            get { return this.canManualShowProductList; }
            set { this.canManualShowProductList = value; }
        }

        public string SelectionListFormat
        {
            get { return this.selectionListFormat; }
            set { this.selectionListFormat = value; }
        }

        public UseOnlyDocumentProducts UseOnlyDocumentProducts
        {
            get { return useOnlyDocumentProducts; }
            set { useOnlyDocumentProducts = value; }
        }

        public string SucsessSelectDirection
        {
            get { return this.sucsessSelectDirection; }
            set { this.sucsessSelectDirection = value; }
        }

        public string ErrorSelectDirection
        {
            get { return this.selectionErrorDirection; }
            set { this.selectionErrorDirection = value; }
        }

        public bool PlayAudioOnError
        {
            get { return this.playAudioOnError; }
            set { this.playAudioOnError = value; }
        }

        public bool WithoutControls
        {
            get { return withoutControls; }
            set { withoutControls = value; }
        }

        public bool IgnoreQuantityPolicy
        {
            get { return ignoreQuantityPolicy; }
            set { ignoreQuantityPolicy = value; }
        }

        public bool IgnoreBaseBarcodes
        {
            get { return ignoreBaseBarcodes; }
            set { ignoreBaseBarcodes = value; }
        }

        public bool SearchPreviousSelected
        {
            get { return searchPreviousSelected; }
            set { searchPreviousSelected = value; }
        }

        public string SearchingProducts
        {
            get { return searchingProducts; }
            set { searchingProducts = value; }
        }

        public StringCollection IncludeClassificators
        {
            get { return includeClassificators; }
            set { includeClassificators = value; }
        }

        public StringCollection ExcludeClassificators
        {
            get { return excludeClassificators; }
            set { excludeClassificators = value; }
        }

        public StringCollection TreeTypeIds
        {
            get { return treeTypeIds; }
            set { treeTypeIds = value; }
        }

        public bool AutoShowSelectionList
        {
            get { return autoShowSelectionList; }
            set { autoShowSelectionList = value; }
        }

        public bool ProcessSessionBarcode
        {
            get { return processSessionBarcode; }
            set { processSessionBarcode = value; }
        }

        public string BarcodeSessionVariable
        {
            get { return barcodeSessionVariable; }
            set { barcodeSessionVariable = value; }
        }

        public string ProductsListHeaderText
        {
            get { return productsListHeaderText; }
            set { productsListHeaderText = value; }
        }

        public bool AutoSelectSingleProduct
        {
            get { return autoSelectSingleProduct; }
            set { autoSelectSingleProduct = value; }
        }

        public StringConvertionType BarcodeConvertion
        {
            get { return barcodeConvertion; }
            set { barcodeConvertion = value; }
        }

        public string WaitImage
        {
            get { return waitImage; }
            set { waitImage = value; }
        }

        /// <summary>
        /// Needs no user input: the outcome depends only on session values and the product search.
        /// </summary>
        public ActionResult Begin(ActionSession session, SimpleApplication parentApp)
        {
            // Without ProcessSessionBarcode the action refuses to run at all, before any session
            // lookup.
            if (!this.processSessionBarcode)
                throw new Exception(LR.Get("Для корректной работы действия выбора номенклатуры в серверной операции должен быть включен режим поиска на по штрихкоды в сессии"));

            // Checked after ProcessSessionBarcode, so when both are missing the first error is the
            // one reported.
            if (this.BarcodeSessionVariable == null || this.BarcodeSessionVariable == string.Empty)
                throw new ApplicationException(LR.Get("Переменная, содержащая штрихкод для поиска не задана"));

            // берем переменную, содержащую штрихкод для поиска
            Barcoding.BarcodeData barcodeData = null;
            // A missing or null variable gives an empty barcode rather than an error, and the
            // search then runs on empty text.
            var barcode = session.FindTemplateValue(this.BarcodeSessionVariable, true)?.ToString() ?? "";
            
            // For any other variable the raw text is wrapped with BarcodeType.None. For the
            // standard scanned-barcode key, the BarcodeData held in session is preferred and
            // barcode becomes its BarcodeCleared text. Without that BarcodeData, the raw text is
            // wrapped the same way.
            if (this.BarcodeSessionVariable != SessionKeys.ScannedBarcode)
            {
                barcodeData = new BarcodeData(barcode, BarcodeType.None, false);
            }
            else
            {
                barcodeData = session.FindTemplateValue(SessionKeys.BarcodeData, true) as BarcodeData;
                if (barcodeData != null)
                    barcode = barcodeData.BarcodeCleared;
                else
                    barcodeData = new BarcodeData(barcode, BarcodeType.None, false);
            }


            if (barcodeData == null)
                throw new Exception(string.Format(LR.Get("Для корректной работы действия выбора номенклатуры в серверной операции должна быть заполнена переменная '{0}', содержащая штрихкод для поиска."), this.BarcodeSessionVariable));

            // Falls back to a server device info when there is no current server session or the
            // session has no device info.
            DeviceInfo deviceInfo = ServerSession.Get()?.DeviceInfo;
            if (deviceInfo == null)
                deviceInfo = DeviceInfo.CreateServerDeviceInfo();

            var productObject = BaseRuntimeContext.Current.ProductsManager.FindEverywhere(barcodeData, null, deviceInfo, this.IgnoreBaseBarcodes, true);

            // Null means no product was found, which is a normal routing outcome, not an error.
            if (productObject == null)
            {
                return new ActionResult(this.ErrorSelectDirection, ApplicationState.Normal);
            }
            else
            {
                // Checks run in this order, so a result matching several type tests takes the
                // first branch. Collections yield only their first element: two packed matches
                // still select just the first.
                if (productObject is PackedProductCollection)
                {
                    var packedProducts = productObject as PackedProductCollection;
                    if (packedProducts.Count == 0)
                    {
                        return new ActionResult(this.ErrorSelectDirection, ApplicationState.Normal);
                    }
                    else
                    {
                        // Stored through SetWithoutEvent, as in every success branch here.
                        session.SetWithoutEvent(SessionKeys.SelectedProduct, packedProducts[0]);
                        return new ActionResult(this.SucsessSelectDirection, ApplicationState.Normal);
                    }
                }
                else if (productObject is PackedProduct)
                {
                    // A packed result is stored as returned, without repacking.
                    session.SetWithoutEvent(SessionKeys.SelectedProduct, productObject);
                    return new ActionResult(this.SucsessSelectDirection, ApplicationState.Normal);
                }
                else if (productObject is ProductCollection)
                {
                    var prods = productObject as ProductCollection;
                    if (prods.Count == 0)
                    {
                        return new ActionResult(this.ErrorSelectDirection, ApplicationState.Normal);
                    }
                    else
                    {
                        // A plain product gets its BasePacking to form the PackedProduct stored in
                        // session, the same as in the single Product branch below.
                        var pp = new PackedProduct(prods[0], prods[0].BasePacking);
                        session.SetWithoutEvent(SessionKeys.SelectedProduct, pp);
                        return new ActionResult(this.SucsessSelectDirection, ApplicationState.Normal);
                    }
                }
                else if (productObject is Product)
                {
                    var pp = new PackedProduct(productObject as Product, (productObject as Product).BasePacking);
                    session.SetWithoutEvent(SessionKeys.SelectedProduct, pp);
                    return new ActionResult(this.SucsessSelectDirection, ApplicationState.Normal);
                }
                else 
                {
                    // Any other result type stops the action with an error that names the type.
                    throw new Exception(string.Format(LR.Get("Операция вернула неподдерживаемый тип результата '{0}'"), productObject.GetType().Name));
                }
            }
        }
    }
}
