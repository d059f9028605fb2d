namespace Alnotor.Warehouse.Com.Design.Editors
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    
    
    /// <summary>
    ///     Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    public class EnumNamesResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EnumNamesResource() {
        }
        
        /// <summary>
        ///     Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Alnotor.Warehouse.Com.Design.Editors.EnumNamesResource", typeof(EnumNamesResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///     Переопределяет свойство CurrentUICulture текущего потока для всех
        ///     обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ActiveMQModel_PointToPoint {
            get {
                return ResourceManager.GetString("ActiveMQModel.PointToPoint", resourceCulture);
            }
        }
        
        public static string ActiveMQModel_PublisherSubscriber {
            get {
                return ResourceManager.GetString("ActiveMQModel.PublisherSubscriber", resourceCulture);
            }
        }

        public static string CancelType_AllDocument {
            get {
                return ResourceManager.GetString("CancelType.AllDocument", resourceCulture);
            }
        }
        
        public static string CancelType_EndSub {
            get {
                return ResourceManager.GetString("CancelType.EndSub", resourceCulture);
            }
        }
        
        public static string CancelType_None {
            get {
                return ResourceManager.GetString("CancelType.None", resourceCulture);
            }
        }
        
        public static string CancelType_OneAction {
            get {
                return ResourceManager.GetString("CancelType.OneAction", resourceCulture);
            }
        }
        
        public static string CancelType_ToStart {
            get {
                return ResourceManager.GetString("CancelType.ToStart", resourceCulture);
            }
        }
        
        public static string CombineType_And {
            get {
                return ResourceManager.GetString("CombineType.And", resourceCulture);
            }
        }
        
        public static string CombineType_Or {
            get {
                return ResourceManager.GetString("CombineType.Or", resourceCulture);
            }
        }
        
        public static string CompareType_Equals {
            get {
                return ResourceManager.GetString("CompareType.Equals", resourceCulture);
            }
        }
        
        public static string CompareType_Less {
            get {
                return ResourceManager.GetString("CompareType.Less", resourceCulture);
            }
        }
        
        public static string CompareType_LessOrEquals {
            get {
                return ResourceManager.GetString("CompareType.LessOrEquals", resourceCulture);
            }
        }
        
        public static string CompareType_More {
            get {
                return ResourceManager.GetString("CompareType.More", resourceCulture);
            }
        }
        
        public static string CompareType_MoreOrEquals {
            get {
                return ResourceManager.GetString("CompareType.MoreOrEquals", resourceCulture);
            }
        }
        
        public static string CompareType_NotEquals {
            get {
                return ResourceManager.GetString("CompareType.NotEquals", resourceCulture);
            }
        }
        
        public static string ConnectorTypeName_Application {
            get {
                return ResourceManager.GetString("ConnectorTypeName.Application", resourceCulture);
            }
        }
        
        public static string ConnectorTypeName_ComConnector {
            get {
                return ResourceManager.GetString("ConnectorTypeName.ComConnector", resourceCulture);
            }
        }
        
        public static string ConnectorTypeName_ManyComConnector {
            get {
                return ResourceManager.GetString("ConnectorTypeName.ManyComConnector", resourceCulture);
            }
        }
        
        public static string CRCorrectionType_Direction {
            get {
                return ResourceManager.GetString("CRCorrectionType.Direction", resourceCulture);
            }
        }
        
        public static string CRCorrectionType_Own {
            get {
                return ResourceManager.GetString("CRCorrectionType.Own", resourceCulture);
            }
        }
        
        public static string CROperationType_CorrectionPurchase {
            get {
                return ResourceManager.GetString("CROperationType.CorrectionPurchase", resourceCulture);
            }
        }
        
        public static string CROperationType_CorrectionRefundPurchase {
            get {
                return ResourceManager.GetString("CROperationType.CorrectionRefundPurchase", resourceCulture);
            }
        }
        
        public static string CROperationType_CorrectionRefundSale {
            get {
                return ResourceManager.GetString("CROperationType.CorrectionRefundSale", resourceCulture);
            }
        }
        
        public static string CROperationType_CorrectionSale {
            get {
                return ResourceManager.GetString("CROperationType.CorrectionSale", resourceCulture);
            }
        }
        
        public static string CROperationType_PrintOFDStatus {
            get {
                return ResourceManager.GetString("CROperationType.PrintOFDStatus", resourceCulture);
            }
        }
        
        public static string CROperationType_PrintTemplate {
            get {
                return ResourceManager.GetString("CROperationType.PrintTemplate", resourceCulture);
            }
        }
        
        public static string CROperationType_Purchase {
            get {
                return ResourceManager.GetString("CROperationType.Purchase", resourceCulture);
            }
        }
        
        public static string CROperationType_RefundPurchase {
            get {
                return ResourceManager.GetString("CROperationType.RefundPurchase", resourceCulture);
            }
        }
        
        public static string CROperationType_RefundSale {
            get {
                return ResourceManager.GetString("CROperationType.RefundSale", resourceCulture);
            }
        }
        
        public static string CROperationType_Sale {
            get {
                return ResourceManager.GetString("CROperationType.Sale", resourceCulture);
            }
        }
        
        public static string DataSearchMode_Device {
            get {
                return ResourceManager.GetString("DataSearchMode.Device", resourceCulture);
            }
        }
        
        public static string DataSearchMode_Erp {
            get {
                return ResourceManager.GetString("DataSearchMode.Erp", resourceCulture);
            }
        }
        
        public static string DataSearchMode_Server {
            get {
                return ResourceManager.GetString("DataSearchMode.Server", resourceCulture);
            }
        }
        
        public static string DateTarget_ExpiredDate {
            get {
                return ResourceManager.GetString("DateTarget.ExpiredDate", resourceCulture);
            }
        }
        
        public static string DateTarget_RegistrationDate {
            get {
                return ResourceManager.GetString("DateTarget.RegistrationDate", resourceCulture);
            }
        }
        
        public static string DocumentProductsSavingMode_Auto {
            get {
                return ResourceManager.GetString("DocumentProductsSavingMode.Auto", resourceCulture);
            }
        }
        
        public static string DocumentProductsSavingMode_No {
            get {
                return ResourceManager.GetString("DocumentProductsSavingMode.No", resourceCulture);
            }
        }
        
        public static string DocumentProductsSavingMode_Yes {
            get {
                return ResourceManager.GetString("DocumentProductsSavingMode.Yes", resourceCulture);
            }
        }
        
        public static string DocumentProductsSavingMode_YesWithSearch {
            get {
                return ResourceManager.GetString("DocumentProductsSavingMode.YesWithSearch", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI00 {
            get {
                return ResourceManager.GetString("Ean128AI.AI00", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI01 {
            get {
                return ResourceManager.GetString("Ean128AI.AI01", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI02 {
            get {
                return ResourceManager.GetString("Ean128AI.AI02", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI10 {
            get {
                return ResourceManager.GetString("Ean128AI.AI10", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI11 {
            get {
                return ResourceManager.GetString("Ean128AI.AI11", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI13 {
            get {
                return ResourceManager.GetString("Ean128AI.AI13", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI15 {
            get {
                return ResourceManager.GetString("Ean128AI.AI15", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI17 {
            get {
                return ResourceManager.GetString("Ean128AI.AI17", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI20 {
            get {
                return ResourceManager.GetString("Ean128AI.AI20", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI21 {
            get {
                return ResourceManager.GetString("Ean128AI.AI21", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI23x {
            get {
                return ResourceManager.GetString("Ean128AI.AI23x", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI240 {
            get {
                return ResourceManager.GetString("Ean128AI.AI240", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI250 {
            get {
                return ResourceManager.GetString("Ean128AI.AI250", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI30 {
            get {
                return ResourceManager.GetString("Ean128AI.AI30", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI310y {
            get {
                return ResourceManager.GetString("Ean128AI.AI310y", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI311y {
            get {
                return ResourceManager.GetString("Ean128AI.AI311y", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI330y {
            get {
                return ResourceManager.GetString("Ean128AI.AI330y", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI37 {
            get {
                return ResourceManager.GetString("Ean128AI.AI37", resourceCulture);
            }
        }
        
        public static string Ean128AI_AI7003 {
            get {
                return ResourceManager.GetString("Ean128AI.AI7003", resourceCulture);
            }
        }
        
        public static string Ean128AI_None {
            get {
                return ResourceManager.GetString("Ean128AI.None", resourceCulture);
            }
        }
        
        public static string ExtendedProductSearchMode_Auto {
            get {
                return ResourceManager.GetString("ExtendedProductSearchMode.Auto", resourceCulture);
            }
        }
        
        public static string ExtendedProductSearchMode_OriginalBarcodeOnly {
            get {
                return ResourceManager.GetString("ExtendedProductSearchMode.OriginalBarcodeOnly", resourceCulture);
            }
        }
        
        public static string FieldEditType_DocumentColumn {
            get {
                return ResourceManager.GetString("FieldEditType.DocumentColumn", resourceCulture);
            }
        }
        
        public static string FieldEditType_DocumentField {
            get {
                return ResourceManager.GetString("FieldEditType.DocumentField", resourceCulture);
            }
        }
        
        public static string FieldEditType_Session {
            get {
                return ResourceManager.GetString("FieldEditType.Session", resourceCulture);
            }
        }
        
        public static string FieldTemplateExecutionMode_False {
            get {
                return ResourceManager.GetString("FieldTemplateExecutionMode.False", resourceCulture);
            }
        }
        
        public static string FieldTemplateExecutionMode_True {
            get {
                return ResourceManager.GetString("FieldTemplateExecutionMode.True", resourceCulture);
            }
        }
        
        public static string InheritableBool_False {
            get {
                return ResourceManager.GetString("InheritableBool.False", resourceCulture);
            }
        }
        
        public static string InheritableBool_Inherit {
            get {
                return ResourceManager.GetString("InheritableBool.Inherit", resourceCulture);
            }
        }
        
        public static string InheritableBool_True {
            get {
                return ResourceManager.GetString("InheritableBool.True", resourceCulture);
            }
        }
        
        public static string KeyToActionViewType_ButtonInHeader {
            get {
                return ResourceManager.GetString("KeyToActionViewType.ButtonInHeader", resourceCulture);
            }
        }
        
        public static string KeyToActionViewType_FloatingActionButton {
            get {
                return ResourceManager.GetString("KeyToActionViewType.FloatingActionButton", resourceCulture);
            }
        }
        
        public static string KeyToActionViewType_InMenu {
            get {
                return ResourceManager.GetString("KeyToActionViewType.InMenu", resourceCulture);
            }
        }
        
        public static string KeyToActionViewType_None {
            get {
                return ResourceManager.GetString("KeyToActionViewType.None", resourceCulture);
            }
        }
        
        public static string KeyToActionViewType_Search {
            get {
                return ResourceManager.GetString("KeyToActionViewType.Search", resourceCulture);
            }
        }
        
        public static string NeedExchangeForDocumentType_No {
            get {
                return ResourceManager.GetString("NeedExchangeForDocumentType.No", resourceCulture);
            }
        }
        
        public static string NeedExchangeForDocumentType_OnlyForServer {
            get {
                return ResourceManager.GetString("NeedExchangeForDocumentType.OnlyForServer", resourceCulture);
            }
        }
        
        public static string NeedExchangeForDocumentType_Yes {
            get {
                return ResourceManager.GetString("NeedExchangeForDocumentType.Yes", resourceCulture);
            }
        }
        
        public static string NewDocumentCreationMode_No {
            get {
                return ResourceManager.GetString("NewDocumentCreationMode.No", resourceCulture);
            }
        }
        
        public static string NewDocumentCreationMode_ShowNewDocumentFormAlways {
            get {
                return ResourceManager.GetString("NewDocumentCreationMode.ShowNewDocumentFormAlways", resourceCulture);
            }
        }
        
        public static string NewDocumentCreationMode_ShowNewDocumentFormIfEmptyList {
            get {
                return ResourceManager.GetString("NewDocumentCreationMode.ShowNewDocumentFormIfEmptyList", resourceCulture);
            }
        }
        
        public static string OneCVersion_OneC_81 {
            get {
                return ResourceManager.GetString("OneCVersion.OneC_81", resourceCulture);
            }
        }
        
        public static string OneCVersion_OneC_82 {
            get {
                return ResourceManager.GetString("OneCVersion.OneC_82", resourceCulture);
            }
        }
        
        public static string OneCVersion_OneC_83 {
            get {
                return ResourceManager.GetString("OneCVersion.OneC_83", resourceCulture);
            }
        }
        
        public static string PinpadOperationType_PaymentReversal {
            get {
                return ResourceManager.GetString("PinpadOperationType.PaymentReversal", resourceCulture);
            }
        }
        
        public static string PinpadOperationType_Purchase {
            get {
                return ResourceManager.GetString("PinpadOperationType.Purchase", resourceCulture);
            }
        }
        
        public static string PinpadOperationType_Reconciliation {
            get {
                return ResourceManager.GetString("PinpadOperationType.Reconciliation", resourceCulture);
            }
        }
        
        public static string PrintersSource_All {
            get {
                return ResourceManager.GetString("PrintersSource.All", resourceCulture);
            }
        }
        
        public static string PrintersSource_PrintersBinding {
            get {
                return ResourceManager.GetString("PrintersSource.PrintersBinding", resourceCulture);
            }
        }
        
        public static string PrintSlipType_DoNotPrint {
            get {
                return ResourceManager.GetString("PrintSlipType.DoNotPrint", resourceCulture);
            }
        }
        
        public static string PrintSlipType_PrintAfterRegister {
            get {
                return ResourceManager.GetString("PrintSlipType.PrintAfterRegister", resourceCulture);
            }
        }
        
        public static string PrintSlipType_PrintBeforeRegister {
            get {
                return ResourceManager.GetString("PrintSlipType.PrintBeforeRegister", resourceCulture);
            }
        }
        
        public static string PrintTaxesParam_No {
            get {
                return ResourceManager.GetString("PrintTaxesParam.No", resourceCulture);
            }
        }
        
        public static string PrintTaxesParam_PrintFull {
            get {
                return ResourceManager.GetString("PrintTaxesParam.PrintFull", resourceCulture);
            }
        }
        
        public static string PrintTaxesParam_PrintNames {
            get {
                return ResourceManager.GetString("PrintTaxesParam.PrintNames", resourceCulture);
            }
        }
        
        public static string ProductGroup_bicycle {
            get {
                return ResourceManager.GetString("ProductGroup.bicycle", resourceCulture);
            }
        }
        
        public static string ProductGroup_electronics {
            get {
                return ResourceManager.GetString("ProductGroup.electronics", resourceCulture);
            }
        }
        
        public static string ProductGroup_lp {
            get {
                return ResourceManager.GetString("ProductGroup.lp", resourceCulture);
            }
        }
        
        public static string ProductGroup_milk {
            get {
                return ResourceManager.GetString("ProductGroup.milk", resourceCulture);
            }
        }
        
        public static string ProductGroup_otp {
            get {
                return ResourceManager.GetString("ProductGroup.otp", resourceCulture);
            }
        }
        
        public static string ProductGroup_perfumery {
            get {
                return ResourceManager.GetString("ProductGroup.perfumery", resourceCulture);
            }
        }
        
        public static string ProductGroup_pharma {
            get {
                return ResourceManager.GetString("ProductGroup.pharma", resourceCulture);
            }
        }
        
        public static string ProductGroup_shoes {
            get {
                return ResourceManager.GetString("ProductGroup.shoes", resourceCulture);
            }
        }
        
        public static string ProductGroup_tires {
            get {
                return ResourceManager.GetString("ProductGroup.tires", resourceCulture);
            }
        }
        
        public static string ProductGroup_tobacco {
            get {
                return ResourceManager.GetString("ProductGroup.tobacco", resourceCulture);
            }
        }
        
        public static string ProductGroup_water {
            get {
                return ResourceManager.GetString("ProductGroup.water", resourceCulture);
            }
        }
        
        public static string ProductGroup_wheelchairs {
            get {
                return ResourceManager.GetString("ProductGroup.wheelchairs", resourceCulture);
            }
        }
        
        public static string RfidReadMode_StartProcStopUpd {
            get {
                return ResourceManager.GetString("RfidReadMode.StartProcStopUpd", resourceCulture);
            }
        }
        
        public static string RfidReadMode_StartProcUpdStop {
            get {
                return ResourceManager.GetString("RfidReadMode.StartProcUpdStop", resourceCulture);
            }
        }
        
        public static string RfidReadMode_StartStopProcUpd {
            get {
                return ResourceManager.GetString("RfidReadMode.StartStopProcUpd", resourceCulture);
            }
        }
        
        public static string RfidTriggerMode_OnOffStartOnOffStop {
            get {
                return ResourceManager.GetString("RfidTriggerMode.OnOffStartOnOffStop", resourceCulture);
            }
        }
        
        public static string RfidTriggerMode_OnStartOffStop {
            get {
                return ResourceManager.GetString("RfidTriggerMode.OnStartOffStop", resourceCulture);
            }
        }
        
        public static string ShowNewDocumentCreationFormMode_AutoCreate {
            get {
                return ResourceManager.GetString("ShowNewDocumentCreationFormMode.AutoCreate", resourceCulture);
            }
        }
        
        public static string ShowNewDocumentCreationFormMode_ShowForm {
            get {
                return ResourceManager.GetString("ShowNewDocumentCreationFormMode.ShowForm", resourceCulture);
            }
        }
        
        public static string StorageType_FirstStorage {
            get {
                return ResourceManager.GetString("StorageType.FirstStorage", resourceCulture);
            }
        }
        
        public static string StorageType_SecondStorage {
            get {
                return ResourceManager.GetString("StorageType.SecondStorage", resourceCulture);
            }
        }
        
        public static string StorageType_SSCC {
            get {
                return ResourceManager.GetString("StorageType.SSCC", resourceCulture);
            }
        }
        
        public static string StringConvertionType_None {
            get {
                return ResourceManager.GetString("StringConvertionType.None", resourceCulture);
            }
        }
        
        public static string StringConvertionType_ToLower {
            get {
                return ResourceManager.GetString("StringConvertionType.ToLower", resourceCulture);
            }
        }
        
        public static string StringConvertionType_ToUpper {
            get {
                return ResourceManager.GetString("StringConvertionType.ToUpper", resourceCulture);
            }
        }
        
        public static string SymbolSizeType_LowerCase {
            get {
                return ResourceManager.GetString("SymbolSizeType.LowerCase", resourceCulture);
            }
        }
        
        public static string SymbolSizeType_Normal {
            get {
                return ResourceManager.GetString("SymbolSizeType.Normal", resourceCulture);
            }
        }
        
        public static string SymbolSizeType_UpperCase {
            get {
                return ResourceManager.GetString("SymbolSizeType.UpperCase", resourceCulture);
            }
        }
        
        public static string TableErrorEnumBehavior_FullTable {
            get {
                return ResourceManager.GetString("TableErrorEnumBehavior.FullTable", resourceCulture);
            }
        }
        
        public static string TableErrorEnumBehavior_None {
            get {
                return ResourceManager.GetString("TableErrorEnumBehavior.None", resourceCulture);
            }
        }
        
        public static string TimeoutBehavaior_ReInvoke {
            get {
                return ResourceManager.GetString("TimeoutBehavaior.ReInvoke", resourceCulture);
            }
        }
        
        public static string TimeoutBehavaior_ThrowException {
            get {
                return ResourceManager.GetString("TimeoutBehavaior.ThrowException", resourceCulture);
            }
        }
        
        public static string UseOnlyDocumentProducts_False {
            get {
                return ResourceManager.GetString("UseOnlyDocumentProducts.False", resourceCulture);
            }
        }
        
        public static string UseOnlyDocumentProducts_YesForListBox {
            get {
                return ResourceManager.GetString("UseOnlyDocumentProducts.YesForListBox", resourceCulture);
            }
        }
        
        public static string UseOnlyDocumentProducts_YesForListBoxAndAction {
            get {
                return ResourceManager.GetString("UseOnlyDocumentProducts.YesForListBoxAndAction", resourceCulture);
            }
        }
        
        public static string UseTaxGroupParam_No {
            get {
                return ResourceManager.GetString("UseTaxGroupParam.No", resourceCulture);
            }
        }
        
        public static string UseTaxGroupParam_Tax1 {
            get {
                return ResourceManager.GetString("UseTaxGroupParam.Tax1", resourceCulture);
            }
        }
        
        public static string UseTaxGroupParam_Tax2 {
            get {
                return ResourceManager.GetString("UseTaxGroupParam.Tax2", resourceCulture);
            }
        }
        
        public static string UseTaxGroupParam_Tax3 {
            get {
                return ResourceManager.GetString("UseTaxGroupParam.Tax3", resourceCulture);
            }
        }
        
        public static string UseTaxGroupParam_Tax4 {
            get {
                return ResourceManager.GetString("UseTaxGroupParam.Tax4", resourceCulture);
            }
        }
    }
}
