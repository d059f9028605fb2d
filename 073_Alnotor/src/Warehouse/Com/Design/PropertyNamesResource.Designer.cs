namespace Alnotor.Warehouse.Com.Design {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан генерирующим классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы изменить имя этого класса, отредактируйте свойство "Имя рода" в задаче ResGen.
    // Чтобы добавить или удалить член, измените файл .resx и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class PropertyNamesResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PropertyNamesResource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Alnotor.Warehouse.Com.Design.PropertyNamesResource", typeof(PropertyNamesResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AcceptBufferAction_CheckDocumentInfill {
            get {
                return ResourceManager.GetString("AcceptBufferAction.CheckDocumentInfill", resourceCulture);
            }
        }

        internal static string AcceptBufferAction_CombineEqualCurrentItems {
            get {
                return ResourceManager.GetString("AcceptBufferAction.CombineEqualCurrentItems", resourceCulture);
            }
        }

        internal static string AcceptBufferAction_ComparingFieldNames {
            get {
                return ResourceManager.GetString("AcceptBufferAction.ComparingFieldNames", resourceCulture);
            }
        }

        internal static string AcceptBufferAction_ComparingFieldNamesForCurrentItems {
            get {
                return ResourceManager.GetString("AcceptBufferAction.ComparingFieldNamesForCurrentItems", resourceCulture);
            }
        }

        internal static string AcceptBufferAction_IgnoreFieldsInDeclaredItems {
            get {
                return ResourceManager.GetString("AcceptBufferAction.IgnoreFieldsInDeclaredItems", resourceCulture);
            }
        }

        internal static string AcceptBufferAction_OnlyInCurrentItems {
            get {
                return ResourceManager.GetString("AcceptBufferAction.OnlyInCurrentItems", resourceCulture);
            }
        }

        internal static string AcceptInDocumentAction_CheckDocumentInfill {
            get {
                return ResourceManager.GetString("AcceptInDocumentAction.CheckDocumentInfill", resourceCulture);
            }
        }

        internal static string AcceptInDocumentAction_CheckQuantity {
            get {
                return ResourceManager.GetString("AcceptInDocumentAction.CheckQuantity", resourceCulture);
            }
        }

        internal static string AcceptInDocumentAction_CombineEqualCurrentItems {
            get {
                return ResourceManager.GetString("AcceptInDocumentAction.CombineEqualCurrentItems", resourceCulture);
            }
        }

        internal static string AcceptInDocumentAction_ComparingFieldNames {
            get {
                return ResourceManager.GetString("AcceptInDocumentAction.ComparingFieldNames", resourceCulture);
            }
        }

        internal static string AcceptInDocumentAction_ComparingFieldNamesForCurrentItems {
            get {
                return ResourceManager.GetString("AcceptInDocumentAction.ComparingFieldNamesForCurrentItems", resourceCulture);
            }
        }

        internal static string AcceptInDocumentAction_DeclaredExpression {
            get {
                return ResourceManager.GetString("AcceptInDocumentAction.DeclaredExpression", resourceCulture);
            }
        }

        internal static string AcceptInDocumentAction_ErrorQuantityMessage {
            get {
                return ResourceManager.GetString("AcceptInDocumentAction.ErrorQuantityMessage", resourceCulture);
            }
        }

        internal static string AcceptInDocumentAction_IgnoreFieldsInDocument {
            get {
                return ResourceManager.GetString("AcceptInDocumentAction.IgnoreFieldsInDocument", resourceCulture);
            }
        }

        internal static string AcceptInDocumentAction_NoProductErrorDirection {
            get {
                return ResourceManager.GetString("AcceptInDocumentAction.NoProductErrorDirection", resourceCulture);
            }
        }

        internal static string AcceptInDocumentAction_NoProductInDocumentMessage {
            get {
                return ResourceManager.GetString("AcceptInDocumentAction.NoProductInDocumentMessage", resourceCulture);
            }
        }

        internal static string AcceptInDocumentAction_OnlyInCurrentItems {
            get {
                return ResourceManager.GetString("AcceptInDocumentAction.OnlyInCurrentItems", resourceCulture);
            }
        }

        internal static string AcceptInDocumentAction_OverrideDeclared {
            get {
                return ResourceManager.GetString("AcceptInDocumentAction.OverrideDeclared", resourceCulture);
            }
        }

        internal static string AcceptInDocumentAction_QuantityErrorDirection {
            get {
                return ResourceManager.GetString("AcceptInDocumentAction.QuantityErrorDirection", resourceCulture);
            }
        }

        internal static string AcceptInDocumentAction_UseSelectedLine {
            get {
                return ResourceManager.GetString("AcceptInDocumentAction.UseSelectedLine", resourceCulture);
            }
        }

        internal static string Alias {
            get {
                return ResourceManager.GetString("Alias", resourceCulture);
            }
        }

        internal static string AssignAction_Expression {
            get {
                return ResourceManager.GetString("AssignAction.Expression", resourceCulture);
            }
        }

        internal static string AssignAction_SourceValue {
            get {
                return ResourceManager.GetString("AssignAction.SourceValue", resourceCulture);
            }
        }

        internal static string AssignAction_TargetValue {
            get {
                return ResourceManager.GetString("AssignAction.TargetValue", resourceCulture);
            }
        }

        internal static string Atol_AccessPassword {
            get {
                return ResourceManager.GetString("Atol.AccessPassword", resourceCulture);
            }
        }

        internal static string Atol_AdText1 {
            get {
                return ResourceManager.GetString("Atol.AdText1", resourceCulture);
            }
        }

        internal static string Atol_AdText2 {
            get {
                return ResourceManager.GetString("Atol.AdText2", resourceCulture);
            }
        }

        internal static string Atol_AdText3 {
            get {
                return ResourceManager.GetString("Atol.AdText3", resourceCulture);
            }
        }

        internal static string Atol_ClicheText1 {
            get {
                return ResourceManager.GetString("Atol.ClicheText1", resourceCulture);
            }
        }

        internal static string Atol_ClicheText10 {
            get {
                return ResourceManager.GetString("Atol.ClicheText10", resourceCulture);
            }
        }

        internal static string Atol_ClicheText11 {
            get {
                return ResourceManager.GetString("Atol.ClicheText11", resourceCulture);
            }
        }

        internal static string Atol_ClicheText12 {
            get {
                return ResourceManager.GetString("Atol.ClicheText12", resourceCulture);
            }
        }

        internal static string Atol_ClicheText13 {
            get {
                return ResourceManager.GetString("Atol.ClicheText13", resourceCulture);
            }
        }

        internal static string Atol_ClicheText14 {
            get {
                return ResourceManager.GetString("Atol.ClicheText14", resourceCulture);
            }
        }

        internal static string Atol_ClicheText15 {
            get {
                return ResourceManager.GetString("Atol.ClicheText15", resourceCulture);
            }
        }

        internal static string Atol_ClicheText16 {
            get {
                return ResourceManager.GetString("Atol.ClicheText16", resourceCulture);
            }
        }

        internal static string Atol_ClicheText17 {
            get {
                return ResourceManager.GetString("Atol.ClicheText17", resourceCulture);
            }
        }

        internal static string Atol_ClicheText2 {
            get {
                return ResourceManager.GetString("Atol.ClicheText2", resourceCulture);
            }
        }

        internal static string Atol_ClicheText3 {
            get {
                return ResourceManager.GetString("Atol.ClicheText3", resourceCulture);
            }
        }

        internal static string Atol_ClicheText4 {
            get {
                return ResourceManager.GetString("Atol.ClicheText4", resourceCulture);
            }
        }

        internal static string Atol_ClicheText5 {
            get {
                return ResourceManager.GetString("Atol.ClicheText5", resourceCulture);
            }
        }

        internal static string Atol_ClicheText6 {
            get {
                return ResourceManager.GetString("Atol.ClicheText6", resourceCulture);
            }
        }

        internal static string Atol_ClicheText7 {
            get {
                return ResourceManager.GetString("Atol.ClicheText7", resourceCulture);
            }
        }

        internal static string Atol_ClicheText8 {
            get {
                return ResourceManager.GetString("Atol.ClicheText8", resourceCulture);
            }
        }

        internal static string Atol_ClicheText9 {
            get {
                return ResourceManager.GetString("Atol.ClicheText9", resourceCulture);
            }
        }

        internal static string Atol_CutCheck {
            get {
                return ResourceManager.GetString("Atol.CutCheck", resourceCulture);
            }
        }

        internal static string Atol_FontHeight {
            get {
                return ResourceManager.GetString("Atol.FontHeight", resourceCulture);
            }
        }

        internal static string Atol_FooterText {
            get {
                return ResourceManager.GetString("Atol.FooterText", resourceCulture);
            }
        }

        internal static string Atol_HeaderText {
            get {
                return ResourceManager.GetString("Atol.HeaderText", resourceCulture);
            }
        }

        internal static string Atol_PrintCashierName {
            get {
                return ResourceManager.GetString("Atol.PrintCashierName", resourceCulture);
            }
        }

        internal static string Atol_PrintDocumentNumber {
            get {
                return ResourceManager.GetString("Atol.PrintDocumentNumber", resourceCulture);
            }
        }

        internal static string Atol_PrintOpeningShiftDocument {
            get {
                return ResourceManager.GetString("Atol.PrintOpeningShiftDocument", resourceCulture);
            }
        }

        internal static string Atol_PrintSaleCheckName {
            get {
                return ResourceManager.GetString("Atol.PrintSaleCheckName", resourceCulture);
            }
        }

        internal static string Atol_PrintSectionName {
            get {
                return ResourceManager.GetString("Atol.PrintSectionName", resourceCulture);
            }
        }

        internal static string Atol_PrintSectionNumber {
            get {
                return ResourceManager.GetString("Atol.PrintSectionNumber", resourceCulture);
            }
        }

        internal static string Atol_Spacing {
            get {
                return ResourceManager.GetString("Atol.Spacing", resourceCulture);
            }
        }

        internal static string Atol_ZeroingCheckCounter {
            get {
                return ResourceManager.GetString("Atol.ZeroingCheckCounter", resourceCulture);
            }
        }

        internal static string BaloonAction_IsError {
            get {
                return ResourceManager.GetString("BaloonAction.IsError", resourceCulture);
            }
        }

        internal static string BaloonAction_Seconds {
            get {
                return ResourceManager.GetString("BaloonAction.Seconds", resourceCulture);
            }
        }

        internal static string BaloonAction_Text {
            get {
                return ResourceManager.GetString("BaloonAction.Text", resourceCulture);
            }
        }

        internal static string Barcode {
            get {
                return ResourceManager.GetString("Barcode", resourceCulture);
            }
        }

        internal static string BarcodeLogin {
            get {
                return ResourceManager.GetString("BarcodeLogin", resourceCulture);
            }
        }

        internal static string BarcodeTemplate_Template {
            get {
                return ResourceManager.GetString("BarcodeTemplate.Template", resourceCulture);
            }
        }

        internal static string BluetoothSelectAction_BindAfterSelected {
            get {
                return ResourceManager.GetString("BluetoothSelectAction.BindAfterSelected", resourceCulture);
            }
        }

        internal static string BluetoothSelectAction_ButtonText {
            get {
                return ResourceManager.GetString("BluetoothSelectAction.ButtonText", resourceCulture);
            }
        }

        internal static string BluetoothSelectAction_DevicePredicate {
            get {
                return ResourceManager.GetString("BluetoothSelectAction.DevicePredicate", resourceCulture);
            }
        }

        internal static string BluetoothSelectAction_SearchDevicesMessage {
            get {
                return ResourceManager.GetString("BluetoothSelectAction.SearchDevicesMessage", resourceCulture);
            }
        }

        internal static string BluetoothSelectAction_SelectedDeviceKey {
            get {
                return ResourceManager.GetString("BluetoothSelectAction.SelectedDeviceKey", resourceCulture);
            }
        }

        internal static string BluetoothSelectAction_WelcomeText {
            get {
                return ResourceManager.GetString("BluetoothSelectAction.WelcomeText", resourceCulture);
            }
        }

        internal static string ButtonBlock_Direction {
            get {
                return ResourceManager.GetString("ButtonBlock.Direction", resourceCulture);
            }
        }

        internal static string ButtonBlock_Text {
            get {
                return ResourceManager.GetString("ButtonBlock.Text", resourceCulture);
            }
        }

        internal static string CancelAction_Immediately {
            get {
                return ResourceManager.GetString("CancelAction.Immediately", resourceCulture);
            }
        }

        internal static string CancelText {
            get {
                return ResourceManager.GetString("CancelText", resourceCulture);
            }
        }

        internal static string CancelType {
            get {
                return ResourceManager.GetString("CancelType", resourceCulture);
            }
        }

        internal static string CashRegister_AdminPassword {
            get {
                return ResourceManager.GetString("CashRegister.AdminPassword", resourceCulture);
            }
        }

        internal static string CashRegister_CashRegisterName {
            get {
                return ResourceManager.GetString("CashRegister.CashRegisterName", resourceCulture);
            }
        }

        internal static string CashRegister_MessageCloseShift {
            get {
                return ResourceManager.GetString("CashRegister.MessageCloseShift", resourceCulture);
            }
        }

        internal static string CashRegister_MessageOpenShift {
            get {
                return ResourceManager.GetString("CashRegister.MessageOpenShift", resourceCulture);
            }
        }

        internal static string CashRegister_MessageOpenShift24 {
            get {
                return ResourceManager.GetString("CashRegister.MessageOpenShift24", resourceCulture);
            }
        }

        internal static string CashRegister_SectionName1 {
            get {
                return ResourceManager.GetString("CashRegister.SectionName1", resourceCulture);
            }
        }

        internal static string CashRegister_SectionName10 {
            get {
                return ResourceManager.GetString("CashRegister.SectionName10", resourceCulture);
            }
        }

        internal static string CashRegister_SectionName11 {
            get {
                return ResourceManager.GetString("CashRegister.SectionName11", resourceCulture);
            }
        }

        internal static string CashRegister_SectionName12 {
            get {
                return ResourceManager.GetString("CashRegister.SectionName12", resourceCulture);
            }
        }

        internal static string CashRegister_SectionName13 {
            get {
                return ResourceManager.GetString("CashRegister.SectionName13", resourceCulture);
            }
        }

        internal static string CashRegister_SectionName14 {
            get {
                return ResourceManager.GetString("CashRegister.SectionName14", resourceCulture);
            }
        }

        internal static string CashRegister_SectionName15 {
            get {
                return ResourceManager.GetString("CashRegister.SectionName15", resourceCulture);
            }
        }

        internal static string CashRegister_SectionName2 {
            get {
                return ResourceManager.GetString("CashRegister.SectionName2", resourceCulture);
            }
        }

        internal static string CashRegister_SectionName3 {
            get {
                return ResourceManager.GetString("CashRegister.SectionName3", resourceCulture);
            }
        }

        internal static string CashRegister_SectionName4 {
            get {
                return ResourceManager.GetString("CashRegister.SectionName4", resourceCulture);
            }
        }

        internal static string CashRegister_SectionName5 {
            get {
                return ResourceManager.GetString("CashRegister.SectionName5", resourceCulture);
            }
        }

        internal static string CashRegister_SectionName6 {
            get {
                return ResourceManager.GetString("CashRegister.SectionName6", resourceCulture);
            }
        }

        internal static string CashRegister_SectionName7 {
            get {
                return ResourceManager.GetString("CashRegister.SectionName7", resourceCulture);
            }
        }

        internal static string CashRegister_SectionName8 {
            get {
                return ResourceManager.GetString("CashRegister.SectionName8", resourceCulture);
            }
        }

        internal static string CashRegister_SectionName9 {
            get {
                return ResourceManager.GetString("CashRegister.SectionName9", resourceCulture);
            }
        }

        internal static string CashRegister_UserPassword {
            get {
                return ResourceManager.GetString("CashRegister.UserPassword", resourceCulture);
            }
        }

        internal static string Cell_ClassificatorIds {
            get {
                return ResourceManager.GetString("Cell.ClassificatorIds", resourceCulture);
            }
        }

        internal static string Cell_Description {
            get {
                return ResourceManager.GetString("Cell.Description", resourceCulture);
            }
        }

        internal static string Cell_Name {
            get {
                return ResourceManager.GetString("Cell.Name", resourceCulture);
            }
        }

        internal static string CellSelectAction_CheckInDocument {
            get {
                return ResourceManager.GetString("CellSelectAction.CheckInDocument", resourceCulture);
            }
        }

        internal static string CellSelectAction_NotExistedCellErrorText {
            get {
                return ResourceManager.GetString("CellSelectAction.NotExistedCellErrorText", resourceCulture);
            }
        }

        internal static string CellSelectAction_NotFoundInDocErrorDirection {
            get {
                return ResourceManager.GetString("CellSelectAction.NotFoundInDocErrorDirection", resourceCulture);
            }
        }

        internal static string CellSelectAction_NotFoundInDocErrorText {
            get {
                return ResourceManager.GetString("CellSelectAction.NotFoundInDocErrorText", resourceCulture);
            }
        }

        internal static string CellSelectAction_SelectingStorage {
            get {
                return ResourceManager.GetString("CellSelectAction.SelectingStorage", resourceCulture);
            }
        }

        internal static string CellSelectAction_SelectionText {
            get {
                return ResourceManager.GetString("CellSelectAction.SelectionText", resourceCulture);
            }
        }

        internal static string CellSelectAction_SetForBuffer {
            get {
                return ResourceManager.GetString("CellSelectAction.SetForBuffer", resourceCulture);
            }
        }

        internal static string CellSelectAction_SucsessSelectCellDirection {
            get {
                return ResourceManager.GetString("CellSelectAction.SucsessSelectCellDirection", resourceCulture);
            }
        }

        internal static string ClassificatorCondition_ExclusiveIds {
            get {
                return ResourceManager.GetString("ClassificatorCondition.ExclusiveIds", resourceCulture);
            }
        }

        internal static string ClassificatorCondition_InclusiveIds {
            get {
                return ResourceManager.GetString("ClassificatorCondition.InclusiveIds", resourceCulture);
            }
        }

        internal static string ClassificatorCondition_Object {
            get {
                return ResourceManager.GetString("ClassificatorCondition.Object", resourceCulture);
            }
        }

        internal static string ClassificatorCondition_SearchInDocument {
            get {
                return ResourceManager.GetString("ClassificatorCondition.SearchInDocument", resourceCulture);
            }
        }

        internal static string ClassificatorId {
            get {
                return ResourceManager.GetString("ClassificatorId", resourceCulture);
            }
        }

        internal static string ClassificatorType_Exclusive {
            get {
                return ResourceManager.GetString("ClassificatorType.Exclusive", resourceCulture);
            }
        }

        internal static string ClassificatorUsingAction_NotFoundErrorText {
            get {
                return ResourceManager.GetString("ClassificatorUsingAction.NotFoundErrorText", resourceCulture);
            }
        }

        internal static string ClassificatorUsingAction_SetForDocument {
            get {
                return ResourceManager.GetString("ClassificatorUsingAction.SetForDocument", resourceCulture);
            }
        }

        internal static string ClassificatorUsingAction_SetForFirstStorage {
            get {
                return ResourceManager.GetString("ClassificatorUsingAction.SetForFirstStorage", resourceCulture);
            }
        }

        internal static string ClassificatorUsingAction_SetForProduct {
            get {
                return ResourceManager.GetString("ClassificatorUsingAction.SetForProduct", resourceCulture);
            }
        }

        internal static string ClassificatorUsingAction_SetForSecondStorage {
            get {
                return ResourceManager.GetString("ClassificatorUsingAction.SetForSecondStorage", resourceCulture);
            }
        }

        internal static string ClassificatorUsingAction_TypeId {
            get {
                return ResourceManager.GetString("ClassificatorUsingAction.TypeId", resourceCulture);
            }
        }

        internal static string ClearSessionAction_All {
            get {
                return ResourceManager.GetString("ClearSessionAction.All", resourceCulture);
            }
        }

        internal static string ClearSessionAction_KeyNames {
            get {
                return ResourceManager.GetString("ClearSessionAction.KeyNames", resourceCulture);
            }
        }

        internal static string CloudLiteConnector_UploadPartSize {
            get {
                return ResourceManager.GetString("CloudLiteConnector.UploadPartSize", resourceCulture);
            }
        }

        internal static string ColumnLabelBlock_Columns {
            get {
                return ResourceManager.GetString("ColumnLabelBlock.Columns", resourceCulture);
            }
        }

        internal static string Comment {
            get {
                return ResourceManager.GetString("Comment", resourceCulture);
            }
        }

        internal static string ConditionAction_CombineType {
            get {
                return ResourceManager.GetString("ConditionAction.CombineType", resourceCulture);
            }
        }

        internal static string ConditionAction_Expression {
            get {
                return ResourceManager.GetString("ConditionAction.Expression", resourceCulture);
            }
        }

        internal static string ConditionAction_NoDirection {
            get {
                return ResourceManager.GetString("ConditionAction.NoDirection", resourceCulture);
            }
        }

        internal static string ConditionAction_YesDirection {
            get {
                return ResourceManager.GetString("ConditionAction.YesDirection", resourceCulture);
            }
        }

        internal static string CRAction_AccessPassword {
            get {
                return ResourceManager.GetString("CRAction.AccessPassword", resourceCulture);
            }
        }

        internal static string CRAction_ActionData {
            get {
                return ResourceManager.GetString("CRAction.ActionData", resourceCulture);
            }
        }

        internal static string CRAction_AdminPassword {
            get {
                return ResourceManager.GetString("CRAction.AdminPassword", resourceCulture);
            }
        }

        internal static string CRAction_AdText1 {
            get {
                return ResourceManager.GetString("CRAction.AdText1", resourceCulture);
            }
        }

        internal static string CRAction_AdText2 {
            get {
                return ResourceManager.GetString("CRAction.AdText2", resourceCulture);
            }
        }

        internal static string CRAction_AdText3 {
            get {
                return ResourceManager.GetString("CRAction.AdText3", resourceCulture);
            }
        }

        internal static string CRAction_AnotherSum {
            get {
                return ResourceManager.GetString("CRAction.AnotherSum", resourceCulture);
            }
        }

        internal static string CRAction_CashIn {
            get {
                return ResourceManager.GetString("CRAction.CashIn", resourceCulture);
            }
        }

        internal static string CRAction_CashRegisterUserName {
            get {
                return ResourceManager.GetString("CRAction.CashRegisterUserName", resourceCulture);
            }
        }

        internal static string CRAction_CashRegisterUserPassword {
            get {
                return ResourceManager.GetString("CRAction.CashRegisterUserPassword", resourceCulture);
            }
        }

        internal static string CRAction_ClientINN {
            get {
                return ResourceManager.GetString("CRAction.ClientINN", resourceCulture);
            }
        }

        internal static string CRAction_ClientName {
            get {
                return ResourceManager.GetString("CRAction.ClientName", resourceCulture);
            }
        }

        internal static string CRAction_CloseCheck {
            get {
                return ResourceManager.GetString("CRAction.CloseCheck", resourceCulture);
            }
        }

        internal static string CRAction_CloseCheckText {
            get {
                return ResourceManager.GetString("CRAction.CloseCheckText", resourceCulture);
            }
        }

        internal static string CRAction_CorrectionReceiptName {
            get {
                return ResourceManager.GetString("CRAction.CorrectionReceiptName", resourceCulture);
            }
        }

        internal static string CRAction_CorrectionReceiptSourceDocDate {
            get {
                return ResourceManager.GetString("CRAction.CorrectionReceiptSourceDocDate", resourceCulture);
            }
        }

        internal static string CRAction_CorrectionReceiptSourceDocNumber {
            get {
                return ResourceManager.GetString("CRAction.CorrectionReceiptSourceDocNumber", resourceCulture);
            }
        }

        internal static string CRAction_CorrectionReceiptType {
            get {
                return ResourceManager.GetString("CRAction.CorrectionReceiptType", resourceCulture);
            }
        }

        internal static string CRAction_CreditSum {
            get {
                return ResourceManager.GetString("CRAction.CreditSum", resourceCulture);
            }
        }

        internal static string CRAction_DocumentNumber {
            get {
                return ResourceManager.GetString("CRAction.DocumentNumber", resourceCulture);
            }
        }

        internal static string CRAction_ElectronicMoney {
            get {
                return ResourceManager.GetString("CRAction.ElectronicMoney", resourceCulture);
            }
        }

        internal static string CRAction_ErrorCashDirection {
            get {
                return ResourceManager.GetString("CRAction.ErrorCashDirection", resourceCulture);
            }
        }

        internal static string CRAction_ErrorCRNotSelected {
            get {
                return ResourceManager.GetString("CRAction.ErrorCRNotSelected", resourceCulture);
            }
        }

        internal static string CRAction_ErrorCRSettingsNotSelected {
            get {
                return ResourceManager.GetString("CRAction.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        internal static string CRAction_ErrorDirection {
            get {
                return ResourceManager.GetString("CRAction.ErrorDirection", resourceCulture);
            }
        }

        internal static string CRAction_ExciseSum {
            get {
                return ResourceManager.GetString("CRAction.ExciseSum", resourceCulture);
            }
        }

        internal static string CRAction_FooterText {
            get {
                return ResourceManager.GetString("CRAction.FooterText", resourceCulture);
            }
        }

        internal static string CRAction_HeaderText {
            get {
                return ResourceManager.GetString("CRAction.HeaderText", resourceCulture);
            }
        }

        internal static string CRAction_OperationBuyerNotifyAddress {
            get {
                return ResourceManager.GetString("CRAction.OperationBuyerNotifyAddress", resourceCulture);
            }
        }

        internal static string CRAction_OperationDoNotPrint {
            get {
                return ResourceManager.GetString("CRAction.OperationDoNotPrint", resourceCulture);
            }
        }

        internal static string CRAction_OperationPrice {
            get {
                return ResourceManager.GetString("CRAction.OperationPrice", resourceCulture);
            }
        }

        internal static string CRAction_OperationQuantity {
            get {
                return ResourceManager.GetString("CRAction.OperationQuantity", resourceCulture);
            }
        }

        internal static string CRAction_OperationSection {
            get {
                return ResourceManager.GetString("CRAction.OperationSection", resourceCulture);
            }
        }

        internal static string CRAction_OperationTaxRate {
            get {
                return ResourceManager.GetString("CRAction.OperationTaxRate", resourceCulture);
            }
        }

        internal static string CRAction_OperationText {
            get {
                return ResourceManager.GetString("CRAction.OperationText", resourceCulture);
            }
        }

        internal static string CRAction_OperationType {
            get {
                return ResourceManager.GetString("CRAction.OperationType", resourceCulture);
            }
        }

        internal static string CRAction_PayAgentFee {
            get {
                return ResourceManager.GetString("CRAction.PayAgentFee", resourceCulture);
            }
        }

        internal static string CRAction_PayAgentPhone {
            get {
                return ResourceManager.GetString("CRAction.PayAgentPhone", resourceCulture);
            }
        }

        internal static string CRAction_PayBankAgentFee {
            get {
                return ResourceManager.GetString("CRAction.PayBankAgentFee", resourceCulture);
            }
        }

        internal static string CRAction_PayBankAgentOperationName {
            get {
                return ResourceManager.GetString("CRAction.PayBankAgentOperationName", resourceCulture);
            }
        }

        internal static string CRAction_PayBankAgentPhone {
            get {
                return ResourceManager.GetString("CRAction.PayBankAgentPhone", resourceCulture);
            }
        }

        internal static string CRAction_PayBankAgentTransmitOperatorAddress {
            get {
                return ResourceManager.GetString("CRAction.PayBankAgentTransmitOperatorAddress", resourceCulture);
            }
        }

        internal static string CRAction_PayBankAgentTransmitOperatorINN {
            get {
                return ResourceManager.GetString("CRAction.PayBankAgentTransmitOperatorINN", resourceCulture);
            }
        }

        internal static string CRAction_PayBankAgentTransmitOperatorName {
            get {
                return ResourceManager.GetString("CRAction.PayBankAgentTransmitOperatorName", resourceCulture);
            }
        }

        internal static string CRAction_PayBankAgentTransmitOperatorPhone {
            get {
                return ResourceManager.GetString("CRAction.PayBankAgentTransmitOperatorPhone", resourceCulture);
            }
        }

        internal static string CRAction_PayBankSubAgentOperationName {
            get {
                return ResourceManager.GetString("CRAction.PayBankSubAgentOperationName", resourceCulture);
            }
        }

        internal static string CRAction_PayBankSubAgentPhone {
            get {
                return ResourceManager.GetString("CRAction.PayBankSubAgentPhone", resourceCulture);
            }
        }

        internal static string CRAction_PayRecvOperatorPhone {
            get {
                return ResourceManager.GetString("CRAction.PayRecvOperatorPhone", resourceCulture);
            }
        }

        internal static string CRAction_PaySubAgentPhone {
            get {
                return ResourceManager.GetString("CRAction.PaySubAgentPhone", resourceCulture);
            }
        }

        internal static string CRAction_PlaceOfPayment {
            get {
                return ResourceManager.GetString("CRAction.PlaceOfPayment", resourceCulture);
            }
        }

        internal static string CRAction_PositionDiscount {
            get {
                return ResourceManager.GetString("CRAction.PositionDiscount", resourceCulture);
            }
        }

        internal static string CRAction_PositionPaymentType {
            get {
                return ResourceManager.GetString("CRAction.PositionPaymentType", resourceCulture);
            }
        }

        internal static string CRAction_PositionSum {
            get {
                return ResourceManager.GetString("CRAction.PositionSum", resourceCulture);
            }
        }

        internal static string CRAction_PositionType {
            get {
                return ResourceManager.GetString("CRAction.PositionType", resourceCulture);
            }
        }

        internal static string CRAction_PrepaymentSum {
            get {
                return ResourceManager.GetString("CRAction.PrepaymentSum", resourceCulture);
            }
        }

        internal static string CRAction_PrintSlip {
            get {
                return ResourceManager.GetString("CRAction.PrintSlip", resourceCulture);
            }
        }

        internal static string CRAction_PrintSlipCount {
            get {
                return ResourceManager.GetString("CRAction.PrintSlipCount", resourceCulture);
            }
        }

        internal static string CRAction_PrintTemplateCount {
            get {
                return ResourceManager.GetString("CRAction.PrintTemplateCount", resourceCulture);
            }
        }

        internal static string CRAction_PrintTemplateName {
            get {
                return ResourceManager.GetString("CRAction.PrintTemplateName", resourceCulture);
            }
        }

        internal static string CRAction_ReceiptData {
            get {
                return ResourceManager.GetString("CRAction.ReceiptData", resourceCulture);
            }
        }

        internal static string CRAction_Register {
            get {
                return ResourceManager.GetString("CRAction.Register", resourceCulture);
            }
        }

        internal static string CRAction_RegisterSettings {
            get {
                return ResourceManager.GetString("CRAction.RegisterSettings", resourceCulture);
            }
        }

        internal static string CRAction_TextAfterOpenCheck {
            get {
                return ResourceManager.GetString("CRAction.TextAfterOpenCheck", resourceCulture);
            }
        }

        internal static string CRAction_UserPassword {
            get {
                return ResourceManager.GetString("CRAction.UserPassword", resourceCulture);
            }
        }

        internal static string CRAction_Value {
            get {
                return ResourceManager.GetString("CRAction.Value", resourceCulture);
            }
        }

        internal static string CRAction_WareCode {
            get {
                return ResourceManager.GetString("CRAction.WareCode", resourceCulture);
            }
        }

        internal static string CRAction_WareDeclarationNumber {
            get {
                return ResourceManager.GetString("CRAction.WareDeclarationNumber", resourceCulture);
            }
        }

        internal static string CRAction_WareMadeIn {
            get {
                return ResourceManager.GetString("CRAction.WareMadeIn", resourceCulture);
            }
        }

        internal static string CRCashboxAction_AccessPassword {
            get {
                return ResourceManager.GetString("CRCashboxAction.AccessPassword", resourceCulture);
            }
        }

        internal static string CRCashboxAction_AdminPassword {
            get {
                return ResourceManager.GetString("CRCashboxAction.AdminPassword", resourceCulture);
            }
        }

        internal static string CRCashboxAction_ErrorCRNotSelected {
            get {
                return ResourceManager.GetString("CRCashboxAction.ErrorCRNotSelected", resourceCulture);
            }
        }

        internal static string CRCashboxAction_ErrorCRSettingsNotSelected {
            get {
                return ResourceManager.GetString("CRCashboxAction.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        internal static string CRCashboxAction_ErrorDirection {
            get {
                return ResourceManager.GetString("CRCashboxAction.ErrorDirection", resourceCulture);
            }
        }

        internal static string CRCashboxAction_OperationSum {
            get {
                return ResourceManager.GetString("CRCashboxAction.OperationSum", resourceCulture);
            }
        }

        internal static string CRCashboxAction_OperationType {
            get {
                return ResourceManager.GetString("CRCashboxAction.OperationType", resourceCulture);
            }
        }

        internal static string CRCashboxAction_Register {
            get {
                return ResourceManager.GetString("CRCashboxAction.Register", resourceCulture);
            }
        }

        internal static string CRCashboxAction_RegisterSettings {
            get {
                return ResourceManager.GetString("CRCashboxAction.RegisterSettings", resourceCulture);
            }
        }

        internal static string CRCashboxAction_UserPassword {
            get {
                return ResourceManager.GetString("CRCashboxAction.UserPassword", resourceCulture);
            }
        }

        internal static string CRCloseShiftAction_AccessPassword {
            get {
                return ResourceManager.GetString("CRCloseShiftAction.AccessPassword", resourceCulture);
            }
        }

        internal static string CRCloseShiftAction_AdminPassword {
            get {
                return ResourceManager.GetString("CRCloseShiftAction.AdminPassword", resourceCulture);
            }
        }

        internal static string CRCloseShiftAction_AutoCloseShift {
            get {
                return ResourceManager.GetString("CRCloseShiftAction.AutoCloseShift", resourceCulture);
            }
        }

        internal static string CRCloseShiftAction_ErrorCRNotSelected {
            get {
                return ResourceManager.GetString("CRCloseShiftAction.ErrorCRNotSelected", resourceCulture);
            }
        }

        internal static string CRCloseShiftAction_ErrorCRSettingsNotSelected {
            get {
                return ResourceManager.GetString("CRCloseShiftAction.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        internal static string CRCloseShiftAction_ErrorDirection {
            get {
                return ResourceManager.GetString("CRCloseShiftAction.ErrorDirection", resourceCulture);
            }
        }

        internal static string CRCloseShiftAction_Register {
            get {
                return ResourceManager.GetString("CRCloseShiftAction.Register", resourceCulture);
            }
        }

        internal static string CRCloseShiftAction_RegisterSettings {
            get {
                return ResourceManager.GetString("CRCloseShiftAction.RegisterSettings", resourceCulture);
            }
        }

        internal static string CRCloseShiftAction_UserPassword {
            get {
                return ResourceManager.GetString("CRCloseShiftAction.UserPassword", resourceCulture);
            }
        }

        internal static string CROpenShiftAction_AccessPassword {
            get {
                return ResourceManager.GetString("CROpenShiftAction.AccessPassword", resourceCulture);
            }
        }

        internal static string CROpenShiftAction_AdminPassword {
            get {
                return ResourceManager.GetString("CROpenShiftAction.AdminPassword", resourceCulture);
            }
        }

        internal static string CROpenShiftAction_AutoOpenShift {
            get {
                return ResourceManager.GetString("CROpenShiftAction.AutoOpenShift", resourceCulture);
            }
        }

        internal static string CROpenShiftAction_ErrorCRNotSelected {
            get {
                return ResourceManager.GetString("CROpenShiftAction.ErrorCRNotSelected", resourceCulture);
            }
        }

        internal static string CROpenShiftAction_ErrorCRSettingsNotSelected {
            get {
                return ResourceManager.GetString("CROpenShiftAction.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        internal static string CROpenShiftAction_ErrorDirection {
            get {
                return ResourceManager.GetString("CROpenShiftAction.ErrorDirection", resourceCulture);
            }
        }

        internal static string CROpenShiftAction_Register {
            get {
                return ResourceManager.GetString("CROpenShiftAction.Register", resourceCulture);
            }
        }

        internal static string CROpenShiftAction_RegisterSettings {
            get {
                return ResourceManager.GetString("CROpenShiftAction.RegisterSettings", resourceCulture);
            }
        }

        internal static string CROpenShiftAction_UserPassword {
            get {
                return ResourceManager.GetString("CROpenShiftAction.UserPassword", resourceCulture);
            }
        }

        internal static string CRPrintByDate_BySectionOrShift {
            get {
                return ResourceManager.GetString("CRPrintByDate.BySectionOrShift", resourceCulture);
            }
        }

        internal static string CRPrintByDate_DateFrom {
            get {
                return ResourceManager.GetString("CRPrintByDate.DateFrom", resourceCulture);
            }
        }

        internal static string CRPrintByDate_DateTo {
            get {
                return ResourceManager.GetString("CRPrintByDate.DateTo", resourceCulture);
            }
        }

        internal static string CRPrintByDate_ErrorCRNotSelected {
            get {
                return ResourceManager.GetString("CRPrintByDate.ErrorCRNotSelected", resourceCulture);
            }
        }

        internal static string CRPrintByDate_ErrorCRSettingsNotSelected {
            get {
                return ResourceManager.GetString("CRPrintByDate.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        internal static string CRPrintByDate_ErrorDirection {
            get {
                return ResourceManager.GetString("CRPrintByDate.ErrorDirection", resourceCulture);
            }
        }

        internal static string CRPrintByDate_FullReport {
            get {
                return ResourceManager.GetString("CRPrintByDate.FullReport", resourceCulture);
            }
        }

        internal static string CRPrintByDate_Register {
            get {
                return ResourceManager.GetString("CRPrintByDate.Register", resourceCulture);
            }
        }

        internal static string CRPrintByDate_RegisterSettings {
            get {
                return ResourceManager.GetString("CRPrintByDate.RegisterSettings", resourceCulture);
            }
        }

        internal static string CRPrintByShift_BySectionOrShift {
            get {
                return ResourceManager.GetString("CRPrintByShift.BySectionOrShift", resourceCulture);
            }
        }

        internal static string CRPrintByShift_ErrorCRNotSelected {
            get {
                return ResourceManager.GetString("CRPrintByShift.ErrorCRNotSelected", resourceCulture);
            }
        }

        internal static string CRPrintByShift_ErrorCRSettingsNotSelected {
            get {
                return ResourceManager.GetString("CRPrintByShift.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        internal static string CRPrintByShift_ErrorDirection {
            get {
                return ResourceManager.GetString("CRPrintByShift.ErrorDirection", resourceCulture);
            }
        }

        internal static string CRPrintByShift_FullReport {
            get {
                return ResourceManager.GetString("CRPrintByShift.FullReport", resourceCulture);
            }
        }

        internal static string CRPrintByShift_Register {
            get {
                return ResourceManager.GetString("CRPrintByShift.Register", resourceCulture);
            }
        }

        internal static string CRPrintByShift_RegisterSettings {
            get {
                return ResourceManager.GetString("CRPrintByShift.RegisterSettings", resourceCulture);
            }
        }

        internal static string CRPrintByShift_ShiftFrom {
            get {
                return ResourceManager.GetString("CRPrintByShift.ShiftFrom", resourceCulture);
            }
        }

        internal static string CRPrintByShift_ShiftTo {
            get {
                return ResourceManager.GetString("CRPrintByShift.ShiftTo", resourceCulture);
            }
        }

        internal static string CRPrintDocumentByNumber_DocumentNumber {
            get {
                return ResourceManager.GetString("CRPrintDocumentByNumber.DocumentNumber", resourceCulture);
            }
        }

        internal static string CRPrintDocumentByNumber_ErrorCRNotSelected {
            get {
                return ResourceManager.GetString("CRPrintDocumentByNumber.ErrorCRNotSelected", resourceCulture);
            }
        }

        internal static string CRPrintDocumentByNumber_ErrorCRSettingsNotSelected {
            get {
                return ResourceManager.GetString("CRPrintDocumentByNumber.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        internal static string CRPrintDocumentByNumber_ErrorDirection {
            get {
                return ResourceManager.GetString("CRPrintDocumentByNumber.ErrorDirection", resourceCulture);
            }
        }

        internal static string CRPrintDocumentByNumber_Register {
            get {
                return ResourceManager.GetString("CRPrintDocumentByNumber.Register", resourceCulture);
            }
        }

        internal static string CRPrintDocumentByNumber_RegisterSettings {
            get {
                return ResourceManager.GetString("CRPrintDocumentByNumber.RegisterSettings", resourceCulture);
            }
        }

        internal static string CRPrintShiftTotal_ErrorCRNotSelected {
            get {
                return ResourceManager.GetString("CRPrintShiftTotal.ErrorCRNotSelected", resourceCulture);
            }
        }

        internal static string CRPrintShiftTotal_ErrorCRSettingsNotSelected {
            get {
                return ResourceManager.GetString("CRPrintShiftTotal.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        internal static string CRPrintShiftTotal_ErrorDirection {
            get {
                return ResourceManager.GetString("CRPrintShiftTotal.ErrorDirection", resourceCulture);
            }
        }

        internal static string CRPrintShiftTotal_Register {
            get {
                return ResourceManager.GetString("CRPrintShiftTotal.Register", resourceCulture);
            }
        }

        internal static string CRPrintShiftTotal_RegisterSettings {
            get {
                return ResourceManager.GetString("CRPrintShiftTotal.RegisterSettings", resourceCulture);
            }
        }

        internal static string CRPrintShiftTotal_ShiftNumber {
            get {
                return ResourceManager.GetString("CRPrintShiftTotal.ShiftNumber", resourceCulture);
            }
        }

        internal static string CRPrintTotalCalcStatus_ErrorCRNotSelected {
            get {
                return ResourceManager.GetString("CRPrintTotalCalcStatus.ErrorCRNotSelected", resourceCulture);
            }
        }

        internal static string CRPrintTotalCalcStatus_ErrorCRSettingsNotSelected {
            get {
                return ResourceManager.GetString("CRPrintTotalCalcStatus.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        internal static string CRPrintTotalCalcStatus_ErrorDirection {
            get {
                return ResourceManager.GetString("CRPrintTotalCalcStatus.ErrorDirection", resourceCulture);
            }
        }

        internal static string CRPrintTotalCalcStatus_Register {
            get {
                return ResourceManager.GetString("CRPrintTotalCalcStatus.Register", resourceCulture);
            }
        }

        internal static string CRPrintTotalCalcStatus_RegisterSettings {
            get {
                return ResourceManager.GetString("CRPrintTotalCalcStatus.RegisterSettings", resourceCulture);
            }
        }

        internal static string CRPrintXReport_ErrorCRNotSelected {
            get {
                return ResourceManager.GetString("CRPrintXReport.ErrorCRNotSelected", resourceCulture);
            }
        }

        internal static string CRPrintXReport_ErrorCRSettingsNotSelected {
            get {
                return ResourceManager.GetString("CRPrintXReport.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        internal static string CRPrintXReport_ErrorDirection {
            get {
                return ResourceManager.GetString("CRPrintXReport.ErrorDirection", resourceCulture);
            }
        }

        internal static string CRPrintXReport_NeedPrint {
            get {
                return ResourceManager.GetString("CRPrintXReport.NeedPrint", resourceCulture);
            }
        }

        internal static string CRPrintXReport_Register {
            get {
                return ResourceManager.GetString("CRPrintXReport.Register", resourceCulture);
            }
        }

        internal static string CRPrintXReport_RegisterSettings {
            get {
                return ResourceManager.GetString("CRPrintXReport.RegisterSettings", resourceCulture);
            }
        }

        internal static string CRPrintXReport_ReportData {
            get {
                return ResourceManager.GetString("CRPrintXReport.ReportData", resourceCulture);
            }
        }

        internal static string CRSelectAction_SelectedCashRegister {
            get {
                return ResourceManager.GetString("CRSelectAction.SelectedCashRegister", resourceCulture);
            }
        }

        internal static string CRSelectTemplateAction_ErrorCRNotSelected {
            get {
                return ResourceManager.GetString("CRSelectTemplateAction.ErrorCRNotSelected", resourceCulture);
            }
        }

        internal static string CRSelectTemplateAction_Register {
            get {
                return ResourceManager.GetString("CRSelectTemplateAction.Register", resourceCulture);
            }
        }

        internal static string CRSelectTemplateAction_SelectedCashRegister {
            get {
                return ResourceManager.GetString("CRSelectTemplateAction.SelectedCashRegister", resourceCulture);
            }
        }

        internal static string CRSelectTemplateAction_WelcomeText {
            get {
                return ResourceManager.GetString("CRSelectTemplateAction.WelcomeText", resourceCulture);
            }
        }

        internal static string csv_ctrl_str {
            get {
                return ResourceManager.GetString("csv_ctrl_str", resourceCulture);
            }
        }

        internal static string DataBackupPlugin_BackupCells {
            get {
                return ResourceManager.GetString("DataBackupPlugin.BackupCells", resourceCulture);
            }
        }

        internal static string DataBackupPlugin_BackupPath {
            get {
                return ResourceManager.GetString("DataBackupPlugin.BackupPath", resourceCulture);
            }
        }

        internal static string DataBackupPlugin_BackupProducts {
            get {
                return ResourceManager.GetString("DataBackupPlugin.BackupProducts", resourceCulture);
            }
        }

        internal static string DataBackupPlugin_BackupTables {
            get {
                return ResourceManager.GetString("DataBackupPlugin.BackupTables", resourceCulture);
            }
        }

        internal static string DataBackupPlugin_Period {
            get {
                return ResourceManager.GetString("DataBackupPlugin.Period", resourceCulture);
            }
        }

        internal static string DataBackupPlugin_StartTime {
            get {
                return ResourceManager.GetString("DataBackupPlugin.StartTime", resourceCulture);
            }
        }

        internal static string DateTimeAction_DateNumber {
            get {
                return ResourceManager.GetString("DateTimeAction.DateNumber", resourceCulture);
            }
        }

        internal static string DateTimeAction_DateTarget {
            get {
                return ResourceManager.GetString("DateTimeAction.DateTarget", resourceCulture);
            }
        }

        internal static string DateTimeAction_Format {
            get {
                return ResourceManager.GetString("DateTimeAction.Format", resourceCulture);
            }
        }

        internal static string DateTimeAction_RememberPreviousValue {
            get {
                return ResourceManager.GetString("DateTimeAction.RememberPreviousValue", resourceCulture);
            }
        }

        internal static string DateTimeAction_SetCurrentDate {
            get {
                return ResourceManager.GetString("DateTimeAction.SetCurrentDate", resourceCulture);
            }
        }

        internal static string DateTimeAction_SetForBuffer {
            get {
                return ResourceManager.GetString("DateTimeAction.SetForBuffer", resourceCulture);
            }
        }

        internal static string DocumentAdded {
            get {
                return ResourceManager.GetString("DocumentAdded", resourceCulture);
            }
        }

        internal static string DocumentAdding {
            get {
                return ResourceManager.GetString("DocumentAdding", resourceCulture);
            }
        }

        internal static string DocumentAppointed {
            get {
                return ResourceManager.GetString("DocumentAppointed", resourceCulture);
            }
        }

        internal static string DocumentAppointing {
            get {
                return ResourceManager.GetString("DocumentAppointing", resourceCulture);
            }
        }

        internal static string DocumentChanged {
            get {
                return ResourceManager.GetString("DocumentChanged", resourceCulture);
            }
        }

        internal static string DocumentCompleted {
            get {
                return ResourceManager.GetString("DocumentCompleted", resourceCulture);
            }
        }

        internal static string DocumentInfoAction_FilterByFirstStorage {
            get {
                return ResourceManager.GetString("DocumentInfoAction.FilterByFirstStorage", resourceCulture);
            }
        }

        internal static string DocumentInfoAction_FilterBySecondStorage {
            get {
                return ResourceManager.GetString("DocumentInfoAction.FilterBySecondStorage", resourceCulture);
            }
        }

        internal static string DocumentInfoAction_OpenContent {
            get {
                return ResourceManager.GetString("DocumentInfoAction.OpenContent", resourceCulture);
            }
        }

        internal static string DocumentInfoAction_ShowCurrentItems {
            get {
                return ResourceManager.GetString("DocumentInfoAction.ShowCurrentItems", resourceCulture);
            }
        }

        internal static string DocumentQuery_WhereExpression {
            get {
                return ResourceManager.GetString("DocumentQuery.WhereExpression", resourceCulture);
            }
        }

        internal static string DocumentRemoved {
            get {
                return ResourceManager.GetString("DocumentRemoved", resourceCulture);
            }
        }

        internal static string DocumentTableInfo_AutoExchangeDeviceOnUpdate {
            get {
                return ResourceManager.GetString("DocumentTableInfo.AutoExchangeDeviceOnUpdate", resourceCulture);
            }
        }

        internal static string DocumentTableInfo_DeviceSide {
            get {
                return ResourceManager.GetString("DocumentTableInfo.DeviceSide", resourceCulture);
            }
        }

        internal static string DocumentTableInfo_ErpSide {
            get {
                return ResourceManager.GetString("DocumentTableInfo.ErpSide", resourceCulture);
            }
        }

        internal static string DocumentTableInfo_IsSQLTable {
            get {
                return ResourceManager.GetString("DocumentTableInfo.IsSQLTable", resourceCulture);
            }
        }

        internal static string DocumentTableInfo_Method {
            get {
                return ResourceManager.GetString("DocumentTableInfo.Method", resourceCulture);
            }
        }

        internal static string DocumentTableInfo_MultiColumnSearchIndexList {
            get {
                return ResourceManager.GetString("DocumentTableInfo.MultiColumnSearchIndexList", resourceCulture);
            }
        }

        internal static string DocumentTableInfo_OnlyLocal {
            get {
                return ResourceManager.GetString("DocumentTableInfo.OnlyLocal", resourceCulture);
            }
        }

        internal static string DocumentTableInfo_SearchOrder {
            get {
                return ResourceManager.GetString("DocumentTableInfo.SearchOrder", resourceCulture);
            }
        }

        internal static string DocumentTableInfo_ServerSearchPriority {
            get {
                return ResourceManager.GetString("DocumentTableInfo.ServerSearchPriority", resourceCulture);
            }
        }

        internal static string DocumentTableInfo_ServerSide {
            get {
                return ResourceManager.GetString("DocumentTableInfo.ServerSide", resourceCulture);
            }
        }

        internal static string DocumentTableInfo_ServerTable {
            get {
                return ResourceManager.GetString("DocumentTableInfo.ServerTable", resourceCulture);
            }
        }

        internal static string DocumentTableInfo_UpdatePeriod {
            get {
                return ResourceManager.GetString("DocumentTableInfo.UpdatePeriod", resourceCulture);
            }
        }

        internal static string DocumentType_AllowExchangeDataForServerDocs {
            get {
                return ResourceManager.GetString("DocumentType.AllowExchangeDataForServerDocs", resourceCulture);
            }
        }

        internal static string DocumentType_AllowRemoveDocuments {
            get {
                return ResourceManager.GetString("DocumentType.AllowRemoveDocuments", resourceCulture);
            }
        }

        internal static string DocumentType_AskWarehouseBeforeDocumentSelection {
            get {
                return ResourceManager.GetString("DocumentType.AskWarehouseBeforeDocumentSelection", resourceCulture);
            }
        }

        internal static string DocumentType_AutoCreateNewDocument {
            get {
                return ResourceManager.GetString("DocumentType.AutoCreateNewDocument", resourceCulture);
            }
        }

        internal static string DocumentType_AutoOpenSigleDocument {
            get {
                return ResourceManager.GetString("DocumentType.AutoOpenSigleDocument", resourceCulture);
            }
        }

        internal static string DocumentType_AutoStartNewDocumentCreation {
            get {
                return ResourceManager.GetString("DocumentType.AutoStartNewDocumentCreation", resourceCulture);
            }
        }

        internal static string DocumentType_AutoStartNewDocumentCreationForEmptyList {
            get {
                return ResourceManager.GetString("DocumentType.AutoStartNewDocumentCreationForEmptyList", resourceCulture);
            }
        }

        internal static string DocumentType_BarcodeDocumentSelection {
            get {
                return ResourceManager.GetString("DocumentType.BarcodeDocumentSelection", resourceCulture);
            }
        }

        internal static string DocumentType_BeforeDocumentOpeningOperation {
            get {
                return ResourceManager.GetString("DocumentType.BeforeDocumentOpeningOperation", resourceCulture);
            }
        }

        internal static string DocumentType_ButtonColor {
            get {
                return ResourceManager.GetString("DocumentType.ButtonColor", resourceCulture);
            }
        }

        internal static string DocumentType_CheckServerBarcodes {
            get {
                return ResourceManager.GetString("DocumentType.CheckServerBarcodes", resourceCulture);
            }
        }

        internal static string DocumentType_ClientCreating {
            get {
                return ResourceManager.GetString("DocumentType.ClientCreating", resourceCulture);
            }
        }

        internal static string DocumentType_Cyclic {
            get {
                return ResourceManager.GetString("DocumentType.Cyclic", resourceCulture);
            }
        }

        internal static string DocumentType_DefaultMainButtonHeight {
            get {
                return ResourceManager.GetString("DocumentType.DefaultMainButtonHeight", resourceCulture);
            }
        }

        internal static string DocumentType_DocumentSelectionText {
            get {
                return ResourceManager.GetString("DocumentType.DocumentSelectionText", resourceCulture);
            }
        }

        internal static string DocumentType_Enabled {
            get {
                return ResourceManager.GetString("DocumentType.Enabled", resourceCulture);
            }
        }

        internal static string DocumentType_FilterForSendingFromDevice {
            get {
                return ResourceManager.GetString("DocumentType.FilterForSendingFromDevice", resourceCulture);
            }
        }

        internal static string DocumentType_FilterForSendingToDevice {
            get {
                return ResourceManager.GetString("DocumentType.FilterForSendingToDevice", resourceCulture);
            }
        }

        internal static string DocumentType_FilterForShowingInList {
            get {
                return ResourceManager.GetString("DocumentType.FilterForShowingInList", resourceCulture);
            }
        }

        internal static string DocumentType_InaccessibleForDocumentAbsence {
            get {
                return ResourceManager.GetString("DocumentType.InaccessibleForDocumentAbsence", resourceCulture);
            }
        }

        internal static string DocumentType_ItemFormat {
            get {
                return ResourceManager.GetString("DocumentType.ItemFormat", resourceCulture);
            }
        }

        internal static string DocumentType_ManualDocumentSelection {
            get {
                return ResourceManager.GetString("DocumentType.ManualDocumentSelection", resourceCulture);
            }
        }

        internal static string DocumentType_ManualExit {
            get {
                return ResourceManager.GetString("DocumentType.ManualExit", resourceCulture);
            }
        }

        internal static string DocumentType_NeedExchangeDataBeforeOpen {
            get {
                return ResourceManager.GetString("DocumentType.NeedExchangeDataBeforeOpen", resourceCulture);
            }
        }

        internal static string DocumentType_OnUploadDocumentToServer {
            get {
                return ResourceManager.GetString("DocumentType.OnUploadDocumentToServer", resourceCulture);
            }
        }

        internal static string DocumentType_PlayFinishSound {
            get {
                return ResourceManager.GetString("DocumentType.PlayFinishSound", resourceCulture);
            }
        }

        internal static string DocumentType_RefreshTimeForServerList {
            get {
                return ResourceManager.GetString("DocumentType.RefreshTimeForServerList", resourceCulture);
            }
        }

        internal static string DocumentType_RemoveAfterFinish {
            get {
                return ResourceManager.GetString("DocumentType.RemoveAfterFinish", resourceCulture);
            }
        }

        internal static string DocumentType_RemovingDelay {
            get {
                return ResourceManager.GetString("DocumentType.RemovingDelay", resourceCulture);
            }
        }

        internal static string DocumentType_RunDataExchangeOnDocumentCompleted {
            get {
                return ResourceManager.GetString("DocumentType.RunDataExchangeOnDocumentCompleted", resourceCulture);
            }
        }

        internal static string DocumentType_ShowDeclaredQuantities {
            get {
                return ResourceManager.GetString("DocumentType.ShowDeclaredQuantities", resourceCulture);
            }
        }

        internal static string DocumentType_ShowDocumentsFromServerInList {
            get {
                return ResourceManager.GetString("DocumentType.ShowDocumentsFromServerInList", resourceCulture);
            }
        }

        internal static string DocumentType_ShowFinishedServerDocuments {
            get {
                return ResourceManager.GetString("DocumentType.ShowFinishedServerDocuments", resourceCulture);
            }
        }

        internal static string DocumentType_ShowInProcessServerDocuments {
            get {
                return ResourceManager.GetString("DocumentType.ShowInProcessServerDocuments", resourceCulture);
            }
        }

        internal static string DocumentType_SortingInList {
            get {
                return ResourceManager.GetString("DocumentType.SortingInList", resourceCulture);
            }
        }

        internal static string DocumentType_Virtual {
            get {
                return ResourceManager.GetString("DocumentType.Virtual", resourceCulture);
            }
        }

        internal static string DocumentType_Visible {
            get {
                return ResourceManager.GetString("DocumentType.Visible", resourceCulture);
            }
        }

        internal static string DocumentType_WriteChangeInfoToDocument {
            get {
                return ResourceManager.GetString("DocumentType.WriteChangeInfoToDocument", resourceCulture);
            }
        }

        internal static string DynamicTableBlock_Columns {
            get {
                return ResourceManager.GetString("DynamicTableBlock.Columns", resourceCulture);
            }
        }

        internal static string DynamicTableBlock_ViewItems {
            get {
                return ResourceManager.GetString("DynamicTableBlock.ViewItems", resourceCulture);
            }
        }

        internal static string EmptyPageBlock_Height {
            get {
                return ResourceManager.GetString("EmptyPageBlock.Height", resourceCulture);
            }
        }

        internal static string EmptyString {
            get {
                return ResourceManager.GetString("EmptyString", resourceCulture);
            }
        }

        internal static string Environment_AndroidClientVersion {
            get {
                return ResourceManager.GetString("Environment.AndroidClientVersion", resourceCulture);
            }
        }

        internal static string Environment_AskReleaseDocumentsOnLogoff {
            get {
                return ResourceManager.GetString("Environment.AskReleaseDocumentsOnLogoff", resourceCulture);
            }
        }

        internal static string Environment_AutoReleaseDocuments {
            get {
                return ResourceManager.GetString("Environment.AutoReleaseDocuments", resourceCulture);
            }
        }

        internal static string Environment_CellSearchOrder {
            get {
                return ResourceManager.GetString("Environment.CellSearchOrder", resourceCulture);
            }
        }

        internal static string Environment_ClientVersion {
            get {
                return ResourceManager.GetString("Environment.ClientVersion", resourceCulture);
            }
        }

        internal static string Environment_DesignerVersion {
            get {
                return ResourceManager.GetString("Environment.DesignerVersion", resourceCulture);
            }
        }

        internal static string Environment_LastUpdate {
            get {
                return ResourceManager.GetString("Environment.LastUpdate", resourceCulture);
            }
        }

        internal static string Environment_OwnerUserMachineName {
            get {
                return ResourceManager.GetString("Environment.OwnerUserMachineName", resourceCulture);
            }
        }

        internal static string Environment_OwnerUserName {
            get {
                return ResourceManager.GetString("Environment.OwnerUserName", resourceCulture);
            }
        }

        internal static string Environment_ServerVersion {
            get {
                return ResourceManager.GetString("Environment.ServerVersion", resourceCulture);
            }
        }

        internal static string Environment_ShowDetailedMessages {
            get {
                return ResourceManager.GetString("Environment.ShowDetailedMessages", resourceCulture);
            }
        }

        internal static string Environment_ShowServerDocumentsCount {
            get {
                return ResourceManager.GetString("Environment.ShowServerDocumentsCount", resourceCulture);
            }
        }

        internal static string Environment_UseBaloons {
            get {
                return ResourceManager.GetString("Environment.UseBaloons", resourceCulture);
            }
        }

        internal static string Environment_Version {
            get {
                return ResourceManager.GetString("Environment.Version", resourceCulture);
            }
        }

        internal static string Environment_WarehouseSelectionText {
            get {
                return ResourceManager.GetString("Environment.WarehouseSelectionText", resourceCulture);
            }
        }

        internal static string Error_AskDescription {
            get {
                return ResourceManager.GetString("Error.AskDescription", resourceCulture);
            }
        }

        internal static string Error_Description {
            get {
                return ResourceManager.GetString("Error.Description", resourceCulture);
            }
        }

        internal static string Error_Fatal {
            get {
                return ResourceManager.GetString("Error.Fatal", resourceCulture);
            }
        }

        internal static string ErrorAddAction_AutoErrorId {
            get {
                return ResourceManager.GetString("ErrorAddAction.AutoErrorId", resourceCulture);
            }
        }

        internal static string ErrorAddAction_Automatic {
            get {
                return ResourceManager.GetString("ErrorAddAction.Automatic", resourceCulture);
            }
        }

        internal static string ErrorAddAction_NotFoundErrorText {
            get {
                return ResourceManager.GetString("ErrorAddAction.NotFoundErrorText", resourceCulture);
            }
        }

        internal static string ExcelCsvConnector_ConnectionString {
            get {
                return ResourceManager.GetString("ExcelCsvConnector.ConnectionString", resourceCulture);
            }
        }

        internal static string ExcelCsvConnector_ConverterType {
            get {
                return ResourceManager.GetString("ExcelCsvConnector.ConverterType", resourceCulture);
            }
        }

        internal static string ExcelCsvConnector_CsvCheckLine {
            get {
                return ResourceManager.GetString("ExcelCsvConnector.CsvCheckLine", resourceCulture);
            }
        }

        internal static string ExcelCsvConnector_CsvSeparator {
            get {
                return ResourceManager.GetString("ExcelCsvConnector.CsvSeparator", resourceCulture);
            }
        }

        internal static string ExcelCsvConnector_FromTerminalFolder {
            get {
                return ResourceManager.GetString("ExcelCsvConnector.FromTerminalFolder", resourceCulture);
            }
        }

        internal static string ExcelCsvConnector_TemplatesFolder {
            get {
                return ResourceManager.GetString("ExcelCsvConnector.TemplatesFolder", resourceCulture);
            }
        }

        internal static string ExcelCsvConnector_ToTerminalFolder {
            get {
                return ResourceManager.GetString("ExcelCsvConnector.ToTerminalFolder", resourceCulture);
            }
        }

        internal static string ExitPassword {
            get {
                return ResourceManager.GetString("ExitPassword", resourceCulture);
            }
        }

        internal static string FieldEditAction_Columns {
            get {
                return ResourceManager.GetString("FieldEditAction.Columns", resourceCulture);
            }
        }

        internal static string FieldEditAction_EanAI {
            get {
                return ResourceManager.GetString("FieldEditAction.EanAI", resourceCulture);
            }
        }

        internal static string FieldEditAction_EditType {
            get {
                return ResourceManager.GetString("FieldEditAction.EditType", resourceCulture);
            }
        }

        internal static string FieldEditAction_FieldName {
            get {
                return ResourceManager.GetString("FieldEditAction.FieldName", resourceCulture);
            }
        }

        internal static string FieldEditAction_Format {
            get {
                return ResourceManager.GetString("FieldEditAction.Format", resourceCulture);
            }
        }

        internal static string FieldEditAction_ListCaption {
            get {
                return ResourceManager.GetString("FieldEditAction.ListCaption", resourceCulture);
            }
        }

        internal static string FieldEditAction_ListItemFormat {
            get {
                return ResourceManager.GetString("FieldEditAction.ListItemFormat", resourceCulture);
            }
        }

        internal static string FieldEditAction_RememberPreviousValue {
            get {
                return ResourceManager.GetString("FieldEditAction.RememberPreviousValue", resourceCulture);
            }
        }

        internal static string FieldEditAction_SetForBuffer {
            get {
                return ResourceManager.GetString("FieldEditAction.SetForBuffer", resourceCulture);
            }
        }

        internal static string FieldEditAction_ShowEditBox {
            get {
                return ResourceManager.GetString("FieldEditAction.ShowEditBox", resourceCulture);
            }
        }

        internal static string FieldEditAction_ShowList {
            get {
                return ResourceManager.GetString("FieldEditAction.ShowList", resourceCulture);
            }
        }

        internal static string FieldEditAction_SizeType {
            get {
                return ResourceManager.GetString("FieldEditAction.SizeType", resourceCulture);
            }
        }

        internal static string FieldEditAction_ViewItems {
            get {
                return ResourceManager.GetString("FieldEditAction.ViewItems", resourceCulture);
            }
        }

        internal static string FieldEditLine_AllowEmpty {
            get {
                return ResourceManager.GetString("FieldEditLine.AllowEmpty", resourceCulture);
            }
        }

        internal static string FieldEditLine_Condition {
            get {
                return ResourceManager.GetString("FieldEditLine.Condition", resourceCulture);
            }
        }

        internal static string FieldEditLine_DataSource {
            get {
                return ResourceManager.GetString("FieldEditLine.DataSource", resourceCulture);
            }
        }

        internal static string FieldEditLine_Enabled {
            get {
                return ResourceManager.GetString("FieldEditLine.Enabled", resourceCulture);
            }
        }

        internal static string FieldEditLine_FieldType {
            get {
                return ResourceManager.GetString("FieldEditLine.FieldType", resourceCulture);
            }
        }

        internal static string FieldEditLine_Focused {
            get {
                return ResourceManager.GetString("FieldEditLine.Focused", resourceCulture);
            }
        }

        internal static string FieldEditLine_FontSize {
            get {
                return ResourceManager.GetString("FieldEditLine.FontSize", resourceCulture);
            }
        }

        internal static string FieldEditLine_FooterText {
            get {
                return ResourceManager.GetString("FieldEditLine.FooterText", resourceCulture);
            }
        }

        internal static string FieldEditLine_Format {
            get {
                return ResourceManager.GetString("FieldEditLine.Format", resourceCulture);
            }
        }

        internal static string FieldEditLine_Hint {
            get {
                return ResourceManager.GetString("FieldEditLine.Hint", resourceCulture);
            }
        }

        internal static string FieldEditLine_ListItemFormat {
            get {
                return ResourceManager.GetString("FieldEditLine.ListItemFormat", resourceCulture);
            }
        }

        internal static string FieldEditLine_Password {
            get {
                return ResourceManager.GetString("FieldEditLine.Password", resourceCulture);
            }
        }

        internal static string FieldEditLine_Path {
            get {
                return ResourceManager.GetString("FieldEditLine.Path", resourceCulture);
            }
        }

        internal static string FieldEditLine_SelectedItem {
            get {
                return ResourceManager.GetString("FieldEditLine.SelectedItem", resourceCulture);
            }
        }

        internal static string FieldEditLine_SizeType {
            get {
                return ResourceManager.GetString("FieldEditLine.SizeType", resourceCulture);
            }
        }

        internal static string FieldEditLine_WelcomeText {
            get {
                return ResourceManager.GetString("FieldEditLine.WelcomeText", resourceCulture);
            }
        }

        internal static string FieldInfo_Alias {
            get {
                return ResourceManager.GetString("FieldInfo.Alias", resourceCulture);
            }
        }

        internal static string FieldInfo_IsSQLIndex {
            get {
                return ResourceManager.GetString("FieldInfo.IsSQLIndex", resourceCulture);
            }
        }

        internal static string FieldInfo_IsSQLKeyIndex {
            get {
                return ResourceManager.GetString("FieldInfo.IsSQLKeyIndex", resourceCulture);
            }
        }

        internal static string FieldInfo_IsSQLSubstringIndex {
            get {
                return ResourceManager.GetString("FieldInfo.IsSQLSubstringIndex", resourceCulture);
            }
        }

        internal static string FieldInfo_TemplateExecutionMode {
            get {
                return ResourceManager.GetString("FieldInfo.TemplateExecutionMode", resourceCulture);
            }
        }

        internal static string FieldInfo_ValueTemplate {
            get {
                return ResourceManager.GetString("FieldInfo.ValueTemplate", resourceCulture);
            }
        }

        internal static string FieldName {
            get {
                return ResourceManager.GetString("FieldName", resourceCulture);
            }
        }

        internal static string FieldType {
            get {
                return ResourceManager.GetString("FieldType", resourceCulture);
            }
        }

        internal static string FieldValue_FieldName {
            get {
                return ResourceManager.GetString("FieldValue.FieldName", resourceCulture);
            }
        }

        internal static string FieldValue_ValueTemplate {
            get {
                return ResourceManager.GetString("FieldValue.ValueTemplate", resourceCulture);
            }
        }

        internal static string FillBufferAction_BufferName {
            get {
                return ResourceManager.GetString("FillBufferAction.BufferName", resourceCulture);
            }
        }

        internal static string FillBufferAction_CheckQuantity {
            get {
                return ResourceManager.GetString("FillBufferAction.CheckQuantity", resourceCulture);
            }
        }

        internal static string FillBufferAction_CombineItems {
            get {
                return ResourceManager.GetString("FillBufferAction.CombineItems", resourceCulture);
            }
        }

        internal static string FillBufferAction_ComparingFieldNames {
            get {
                return ResourceManager.GetString("FillBufferAction.ComparingFieldNames", resourceCulture);
            }
        }

        internal static string FillBufferAction_ErrorQuantityMessage {
            get {
                return ResourceManager.GetString("FillBufferAction.ErrorQuantityMessage", resourceCulture);
            }
        }

        internal static string FillBufferAction_FillWithRemains {
            get {
                return ResourceManager.GetString("FillBufferAction.FillWithRemains", resourceCulture);
            }
        }

        internal static string FillBufferAction_IgnoreFieldsInDocument {
            get {
                return ResourceManager.GetString("FillBufferAction.IgnoreFieldsInDocument", resourceCulture);
            }
        }

        internal static string FillBufferAction_NoProductErrorDirection {
            get {
                return ResourceManager.GetString("FillBufferAction.NoProductErrorDirection", resourceCulture);
            }
        }

        internal static string FillBufferAction_NoProductInDocumentMessage {
            get {
                return ResourceManager.GetString("FillBufferAction.NoProductInDocumentMessage", resourceCulture);
            }
        }

        internal static string FillBufferAction_OverrideDeclared {
            get {
                return ResourceManager.GetString("FillBufferAction.OverrideDeclared", resourceCulture);
            }
        }

        internal static string FillBufferAction_QuantityErrorDirection {
            get {
                return ResourceManager.GetString("FillBufferAction.QuantityErrorDirection", resourceCulture);
            }
        }

        internal static string FillBufferAction_UseSelectedLine {
            get {
                return ResourceManager.GetString("FillBufferAction.UseSelectedLine", resourceCulture);
            }
        }

        internal static string FindProductsByPartOfName {
            get {
                return ResourceManager.GetString("FindProductsByPartOfName", resourceCulture);
            }
        }

        internal static string FinishAction_Immediately {
            get {
                return ResourceManager.GetString("FinishAction.Immediately", resourceCulture);
            }
        }

        internal static string FooterText {
            get {
                return ResourceManager.GetString("FooterText", resourceCulture);
            }
        }

        internal static string ForeachAction_Items {
            get {
                return ResourceManager.GetString("ForeachAction.Items", resourceCulture);
            }
        }

        internal static string FormattedPageAction_BackColor {
            get {
                return ResourceManager.GetString("FormattedPageAction.BackColor", resourceCulture);
            }
        }

        internal static string FormattedPageAction_Blocks {
            get {
                return ResourceManager.GetString("FormattedPageAction.Blocks", resourceCulture);
            }
        }

        internal static string FormattedPageAction_SinglePage {
            get {
                return ResourceManager.GetString("FormattedPageAction.SinglePage", resourceCulture);
            }
        }

        internal static string FormattedPageBlock_AllBorder {
            get {
                return ResourceManager.GetString("FormattedPageBlock.AllBorder", resourceCulture);
            }
        }

        internal static string FormattedPageBlock_BackColor {
            get {
                return ResourceManager.GetString("FormattedPageBlock.BackColor", resourceCulture);
            }
        }

        internal static string FormattedPageBlock_BottomBorder {
            get {
                return ResourceManager.GetString("FormattedPageBlock.BottomBorder", resourceCulture);
            }
        }

        internal static string FormattedPageBlock_ForeColor {
            get {
                return ResourceManager.GetString("FormattedPageBlock.ForeColor", resourceCulture);
            }
        }

        internal static string FormattedPageBlock_LeftBorder {
            get {
                return ResourceManager.GetString("FormattedPageBlock.LeftBorder", resourceCulture);
            }
        }

        internal static string FormattedPageBlock_RightBorder {
            get {
                return ResourceManager.GetString("FormattedPageBlock.RightBorder", resourceCulture);
            }
        }

        internal static string FormattedPageBlock_TopBorder {
            get {
                return ResourceManager.GetString("FormattedPageBlock.TopBorder", resourceCulture);
            }
        }

        internal static string Fullscreen {
            get {
                return ResourceManager.GetString("Fullscreen", resourceCulture);
            }
        }

        internal static string FullscreenValue {
            get {
                return ResourceManager.GetString("FullscreenValue", resourceCulture);
            }
        }

        internal static string GetDocument {
            get {
                return ResourceManager.GetString("GetDocument", resourceCulture);
            }
        }

        internal static string GetDocumentByBarcode {
            get {
                return ResourceManager.GetString("GetDocumentByBarcode", resourceCulture);
            }
        }

        internal static string GetDocumentsList {
            get {
                return ResourceManager.GetString("GetDocumentsList", resourceCulture);
            }
        }

        internal static string GetProductsList {
            get {
                return ResourceManager.GetString("GetProductsList", resourceCulture);
            }
        }

        internal static string GroupAction_ButtonExit {
            get {
                return ResourceManager.GetString("GroupAction.ButtonExit", resourceCulture);
            }
        }

        internal static string GroupAction_CanFinishAlways {
            get {
                return ResourceManager.GetString("GroupAction.CanFinishAlways", resourceCulture);
            }
        }

        internal static string GroupAction_Cyclic {
            get {
                return ResourceManager.GetString("GroupAction.Cyclic", resourceCulture);
            }
        }

        internal static string GroupAction_ExitButtonText {
            get {
                return ResourceManager.GetString("GroupAction.ExitButtonText", resourceCulture);
            }
        }

        internal static string GroupAction_ExitGroupCode {
            get {
                return ResourceManager.GetString("GroupAction.ExitGroupCode", resourceCulture);
            }
        }

        internal static string GroupAction_LockObjects {
            get {
                return ResourceManager.GetString("GroupAction.LockObjects", resourceCulture);
            }
        }

        internal static string HeaderText {
            get {
                return ResourceManager.GetString("HeaderText", resourceCulture);
            }
        }

        internal static string Id {
            get {
                return ResourceManager.GetString("Id", resourceCulture);
            }
        }

        internal static string InfoString_EmptyString {
            get {
                return ResourceManager.GetString("InfoString.EmptyString", resourceCulture);
            }
        }

        internal static string InfoString_KeyName {
            get {
                return ResourceManager.GetString("InfoString.KeyName", resourceCulture);
            }
        }

        internal static string InfoString_Prefix {
            get {
                return ResourceManager.GetString("InfoString.Prefix", resourceCulture);
            }
        }

        internal static string InfoString_ShowEmpty {
            get {
                return ResourceManager.GetString("InfoString.ShowEmpty", resourceCulture);
            }
        }

        internal static string InvokeAsync {
            get {
                return ResourceManager.GetString("InvokeAsync", resourceCulture);
            }
        }

        internal static string InvokeMethodAction_ClassName {
            get {
                return ResourceManager.GetString("InvokeMethodAction.ClassName", resourceCulture);
            }
        }

        internal static string InvokeMethodAction_ConnectorId {
            get {
                return ResourceManager.GetString("InvokeMethodAction.ConnectorId", resourceCulture);
            }
        }

        internal static string InvokeMethodAction_ErrorDirection {
            get {
                return ResourceManager.GetString("InvokeMethodAction.ErrorDirection", resourceCulture);
            }
        }

        internal static string InvokeMethodAction_InvokeParams {
            get {
                return ResourceManager.GetString("InvokeMethodAction.InvokeParams", resourceCulture);
            }
        }

        internal static string InvokeMethodAction_MethodName {
            get {
                return ResourceManager.GetString("InvokeMethodAction.MethodName", resourceCulture);
            }
        }

        internal static string InvokeMethodAction_Parameters {
            get {
                return ResourceManager.GetString("InvokeMethodAction.Parameters", resourceCulture);
            }
        }

        internal static string InvokeMethodAction_SessionVariable {
            get {
                return ResourceManager.GetString("InvokeMethodAction.SessionVariable", resourceCulture);
            }
        }

        internal static string InvokeMethodAction_ShowErrorText {
            get {
                return ResourceManager.GetString("InvokeMethodAction.ShowErrorText", resourceCulture);
            }
        }

        internal static string InvokeMethodAction_TimeoutDirection {
            get {
                return ResourceManager.GetString("InvokeMethodAction.TimeoutDirection", resourceCulture);
            }
        }

        internal static string InvokeMethodAction_TimeoutMessage {
            get {
                return ResourceManager.GetString("InvokeMethodAction.TimeoutMessage", resourceCulture);
            }
        }

        internal static string InvokeMethodAction_WaitingTime {
            get {
                return ResourceManager.GetString("InvokeMethodAction.WaitingTime", resourceCulture);
            }
        }

        internal static string ItemsColumn_Align {
            get {
                return ResourceManager.GetString("ItemsColumn.Align", resourceCulture);
            }
        }

        internal static string ItemsColumn_AllBorder {
            get {
                return ResourceManager.GetString("ItemsColumn.AllBorder", resourceCulture);
            }
        }

        internal static string ItemsColumn_BackColor {
            get {
                return ResourceManager.GetString("ItemsColumn.BackColor", resourceCulture);
            }
        }

        internal static string ItemsColumn_BottomBorder {
            get {
                return ResourceManager.GetString("ItemsColumn.BottomBorder", resourceCulture);
            }
        }

        internal static string ItemsColumn_Format {
            get {
                return ResourceManager.GetString("ItemsColumn.Format", resourceCulture);
            }
        }

        internal static string ItemsColumn_LeftBorder {
            get {
                return ResourceManager.GetString("ItemsColumn.LeftBorder", resourceCulture);
            }
        }

        internal static string ItemsColumn_RightBorder {
            get {
                return ResourceManager.GetString("ItemsColumn.RightBorder", resourceCulture);
            }
        }

        internal static string ItemsColumn_Title {
            get {
                return ResourceManager.GetString("ItemsColumn.Title", resourceCulture);
            }
        }

        internal static string ItemsColumn_TopBorder {
            get {
                return ResourceManager.GetString("ItemsColumn.TopBorder", resourceCulture);
            }
        }

        internal static string ItemsColumn_Width {
            get {
                return ResourceManager.GetString("ItemsColumn.Width", resourceCulture);
            }
        }

        internal static string ItemsViewAction_Columns {
            get {
                return ResourceManager.GetString("ItemsViewAction.Columns", resourceCulture);
            }
        }

        internal static string ItemsViewAction_FilterByFirstStorage {
            get {
                return ResourceManager.GetString("ItemsViewAction.FilterByFirstStorage", resourceCulture);
            }
        }

        internal static string ItemsViewAction_FilterBySecondStorage {
            get {
                return ResourceManager.GetString("ItemsViewAction.FilterBySecondStorage", resourceCulture);
            }
        }

        internal static string ItemsViewAction_Format {
            get {
                return ResourceManager.GetString("ItemsViewAction.Format", resourceCulture);
            }
        }

        internal static string ItemsViewAction_SelectedItem {
            get {
                return ResourceManager.GetString("ItemsViewAction.SelectedItem", resourceCulture);
            }
        }

        internal static string ItemsViewAction_ShowBuffer {
            get {
                return ResourceManager.GetString("ItemsViewAction.ShowBuffer", resourceCulture);
            }
        }

        internal static string ItemsViewAction_ShowCurrentItems {
            get {
                return ResourceManager.GetString("ItemsViewAction.ShowCurrentItems", resourceCulture);
            }
        }

        internal static string ItemsViewAction_ShowDeclaredItems {
            get {
                return ResourceManager.GetString("ItemsViewAction.ShowDeclaredItems", resourceCulture);
            }
        }

        internal static string ItemsViewAction_TilesCount {
            get {
                return ResourceManager.GetString("ItemsViewAction.TilesCount", resourceCulture);
            }
        }

        internal static string ItemsViewAction_ViewItems {
            get {
                return ResourceManager.GetString("ItemsViewAction.ViewItems", resourceCulture);
            }
        }

        internal static string KeyJumps {
            get {
                return ResourceManager.GetString("KeyJumps", resourceCulture);
            }
        }

        internal static string KeyToAction_Action {
            get {
                return ResourceManager.GetString("KeyToAction.Action", resourceCulture);
            }
        }

        internal static string KeyToAction_Barcode {
            get {
                return ResourceManager.GetString("KeyToAction.Barcode", resourceCulture);
            }
        }

        internal static string KeyToAction_Enabled {
            get {
                return ResourceManager.GetString("KeyToAction.Enabled", resourceCulture);
            }
        }

        internal static string KeyToAction_Key {
            get {
                return ResourceManager.GetString("KeyToAction.Key", resourceCulture);
            }
        }

        internal static string KeyToAction_Modifiers {
            get {
                return ResourceManager.GetString("KeyToAction.Modifiers", resourceCulture);
            }
        }

        internal static string LabelPageBlock_Align {
            get {
                return ResourceManager.GetString("LabelPageBlock.Align", resourceCulture);
            }
        }

        internal static string LabelPageBlock_Text {
            get {
                return ResourceManager.GetString("LabelPageBlock.Text", resourceCulture);
            }
        }

        internal static string LabelTypeName {
            get {
                return ResourceManager.GetString("LabelTypeName", resourceCulture);
            }
        }

        internal static string MainText {
            get {
                return ResourceManager.GetString("MainText", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_CISAutoEmissionDayCount {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.CISAutoEmissionDayCount", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_CISAutoEmissionDocCount {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.CISAutoEmissionDocCount", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_ContactPerson {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.ContactPerson", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_ContractDate {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.ContractDate", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_ContractNumber {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.ContractNumber", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_DeliveryAddress {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.DeliveryAddress", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_EmissionRegistrarId {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.EmissionRegistrarId", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_EmitOnlyRequestedCIS {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.EmitOnlyRequestedCIS", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_Emulator {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.Emulator", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_INN {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.INN", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_ISMPCertificateThumb {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.ISMPCertificateThumb", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_ISMPConnectionUrl {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.ISMPConnectionUrl", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_IsSb {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.IsSb", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_LabelTemplateId {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.LabelTemplateId", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_ProductGroup {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.ProductGroup", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_SUZAuthConnectionUrl {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.SUZAuthConnectionUrl", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_SUZClientToken {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.SUZClientToken", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_SUZConnectionId {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.SUZConnectionId", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_SUZConnectionIdDemo {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.SUZConnectionIdDemo", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_SUZConnectionIdProd {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.SUZConnectionIdProd", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_SUZConnectionUrl {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.SUZConnectionUrl", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_SUZOmsId {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.SUZOmsId", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_SUZOmsIdDemo {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.SUZOmsIdDemo", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_SUZOmsIdProd {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.SUZOmsIdProd", resourceCulture);
            }
        }

        internal static string MarcyroniaConnector_UriSignService {
            get {
                return ResourceManager.GetString("MarcyroniaConnector.UriSignService", resourceCulture);
            }
        }

        internal static string MaxConcurrentInvokes {
            get {
                return ResourceManager.GetString("MaxConcurrentInvokes", resourceCulture);
            }
        }

        internal static string MultilineFieldEditAction_Lines {
            get {
                return ResourceManager.GetString("MultilineFieldEditAction.Lines", resourceCulture);
            }
        }

        internal static string MultilineFieldEditAction_ProcessImmediately {
            get {
                return ResourceManager.GetString("MultilineFieldEditAction.ProcessImmediately", resourceCulture);
            }
        }

        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        internal static string NewPackingAction_DefaultPackingName {
            get {
                return ResourceManager.GetString("NewPackingAction.DefaultPackingName", resourceCulture);
            }
        }

        internal static string NewPackingAction_DefaultQuantity {
            get {
                return ResourceManager.GetString("NewPackingAction.DefaultQuantity", resourceCulture);
            }
        }

        internal static string NewPackingAction_NotFoundErrorText {
            get {
                return ResourceManager.GetString("NewPackingAction.NotFoundErrorText", resourceCulture);
            }
        }

        internal static string NewPackingAction_ProductSessionVariable {
            get {
                return ResourceManager.GetString("NewPackingAction.ProductSessionVariable", resourceCulture);
            }
        }

        internal static string NewPackingAction_SelectionListFormat {
            get {
                return ResourceManager.GetString("NewPackingAction.SelectionListFormat", resourceCulture);
            }
        }

        internal static string NewPackingAction_UseDefaultParams {
            get {
                return ResourceManager.GetString("NewPackingAction.UseDefaultParams", resourceCulture);
            }
        }

        internal static string NewProductAction_DefaultPackingName {
            get {
                return ResourceManager.GetString("NewProductAction.DefaultPackingName", resourceCulture);
            }
        }

        internal static string NewProductAction_DefaultQuantity {
            get {
                return ResourceManager.GetString("NewProductAction.DefaultQuantity", resourceCulture);
            }
        }

        internal static string NewProductAction_DefaultUnits {
            get {
                return ResourceManager.GetString("NewProductAction.DefaultUnits", resourceCulture);
            }
        }

        internal static string NewProductAction_UseDefaultParams {
            get {
                return ResourceManager.GetString("NewProductAction.UseDefaultParams", resourceCulture);
            }
        }

        internal static string NewProductCondition_DocumentItems {
            get {
                return ResourceManager.GetString("NewProductCondition.DocumentItems", resourceCulture);
            }
        }

        internal static string NextDirection {
            get {
                return ResourceManager.GetString("NextDirection", resourceCulture);
            }
        }

        internal static string OneC_77_Connector_V77ObjectName {
            get {
                return ResourceManager.GetString("OneC_77_Connector.V77ObjectName", resourceCulture);
            }
        }

        internal static string OneC_8_Connector_AuthMethod {
            get {
                return ResourceManager.GetString("OneC_8_Connector.AuthMethod", resourceCulture);
            }
        }

        internal static string OneC_8_Connector_AutoCloseHungSession {
            get {
                return ResourceManager.GetString("OneC_8_Connector.AutoCloseHungSession", resourceCulture);
            }
        }

        internal static string OneC_8_Connector_ComConnectorPoolTimeout {
            get {
                return ResourceManager.GetString("OneC_8_Connector.ComConnectorPoolTimeout", resourceCulture);
            }
        }

        internal static string OneC_8_Connector_ConsolePassword {
            get {
                return ResourceManager.GetString("OneC_8_Connector.ConsolePassword", resourceCulture);
            }
        }

        internal static string OneC_8_Connector_ConsoleUser {
            get {
                return ResourceManager.GetString("OneC_8_Connector.ConsoleUser", resourceCulture);
            }
        }

        internal static string OneC_8_Connector_Database {
            get {
                return ResourceManager.GetString("OneC_8_Connector.Database", resourceCulture);
            }
        }

        internal static string OneC_8_Connector_DataProcessorPath {
            get {
                return ResourceManager.GetString("OneC_8_Connector.DataProcessorPath", resourceCulture);
            }
        }

        internal static string OneC_8_Connector_Domain {
            get {
                return ResourceManager.GetString("OneC_8_Connector.Domain", resourceCulture);
            }
        }

        internal static string OneC_8_Connector_EnableStatCallsLog {
            get {
                return ResourceManager.GetString("OneC_8_Connector.EnableStatCallsLog", resourceCulture);
            }
        }

        internal static string OneC_8_Connector_MaxConcurrentWaitingConnections {
            get {
                return ResourceManager.GetString("OneC_8_Connector.MaxConcurrentWaitingConnections", resourceCulture);
            }
        }

        internal static string OneC_8_Connector_OneCTypeName {
            get {
                return ResourceManager.GetString("OneC_8_Connector.OneCTypeName", resourceCulture);
            }
        }

        internal static string OneC_8_Connector_OneCVer {
            get {
                return ResourceManager.GetString("OneC_8_Connector.OneCVer", resourceCulture);
            }
        }

        internal static string OneC_8_Connector_PermanentConnectionCount {
            get {
                return ResourceManager.GetString("OneC_8_Connector.PermanentConnectionCount", resourceCulture);
            }
        }

        internal static string OneC_8_Connector_ReservConnectionCount {
            get {
                return ResourceManager.GetString("OneC_8_Connector.ReservConnectionCount", resourceCulture);
            }
        }

        internal static string OneC_8_Connector_SerializationType {
            get {
                return ResourceManager.GetString("OneC_8_Connector.SerializationType", resourceCulture);
            }
        }

        internal static string OneC_81_DriverConnector_Database {
            get {
                return ResourceManager.GetString("OneC_81_DriverConnector.Database", resourceCulture);
            }
        }

        internal static string OneC_81_DriverConnector_DataProcessorPath {
            get {
                return ResourceManager.GetString("OneC_81_DriverConnector.DataProcessorPath", resourceCulture);
            }
        }

        internal static string OneC_ConnectorBase_Database {
            get {
                return ResourceManager.GetString("OneC_ConnectorBase.Database", resourceCulture);
            }
        }

        internal static string Operation_Lock {
            get {
                return ResourceManager.GetString("Operation.Lock", resourceCulture);
            }
        }

        internal static string Operation_ServerHosted {
            get {
                return ResourceManager.GetString("Operation.ServerHosted", resourceCulture);
            }
        }

        internal static string Operation_Shared {
            get {
                return ResourceManager.GetString("Operation.Shared", resourceCulture);
            }
        }

        internal static string OperationAction_AbortDirection {
            get {
                return ResourceManager.GetString("OperationAction.AbortDirection", resourceCulture);
            }
        }

        internal static string OperationAction_IsAsync {
            get {
                return ResourceManager.GetString("OperationAction.IsAsync", resourceCulture);
            }
        }

        internal static string OperationAction_NextDirection {
            get {
                return ResourceManager.GetString("OperationAction.NextDirection", resourceCulture);
            }
        }

        internal static string OperationAction_OnAsyncDirection {
            get {
                return ResourceManager.GetString("OperationAction.OnAsyncDirection", resourceCulture);
            }
        }

        internal static string OperationAction_OperationName {
            get {
                return ResourceManager.GetString("OperationAction.OperationName", resourceCulture);
            }
        }

        internal static string OperationAction_Params {
            get {
                return ResourceManager.GetString("OperationAction.Params", resourceCulture);
            }
        }

        internal static string OperationAction_Returns {
            get {
                return ResourceManager.GetString("OperationAction.Returns", resourceCulture);
            }
        }

        internal static string OrangeDataSettings_Address {
            get {
                return ResourceManager.GetString("OrangeDataSettings.Address", resourceCulture);
            }
        }

        internal static string OrangeDataSettings_BaseURL {
            get {
                return ResourceManager.GetString("OrangeDataSettings.BaseURL", resourceCulture);
            }
        }

        internal static string OrangeDataSettings_CertFileName {
            get {
                return ResourceManager.GetString("OrangeDataSettings.CertFileName", resourceCulture);
            }
        }

        internal static string OrangeDataSettings_CertPass {
            get {
                return ResourceManager.GetString("OrangeDataSettings.CertPass", resourceCulture);
            }
        }

        internal static string OrangeDataSettings_DefaultTimeout {
            get {
                return ResourceManager.GetString("OrangeDataSettings.DefaultTimeout", resourceCulture);
            }
        }

        internal static string OrangeDataSettings_Group {
            get {
                return ResourceManager.GetString("OrangeDataSettings.Group", resourceCulture);
            }
        }

        internal static string OrangeDataSettings_INN {
            get {
                return ResourceManager.GetString("OrangeDataSettings.INN", resourceCulture);
            }
        }

        internal static string OrangeDataSettings_PrintStringTemplateFileName {
            get {
                return ResourceManager.GetString("OrangeDataSettings.PrintStringTemplateFileName", resourceCulture);
            }
        }

        internal static string OrangeDataSettings_PrKeyFileName {
            get {
                return ResourceManager.GetString("OrangeDataSettings.PrKeyFileName", resourceCulture);
            }
        }

        internal static string OrangeDataSettings_ReceiptTeplateFileName {
            get {
                return ResourceManager.GetString("OrangeDataSettings.ReceiptTeplateFileName", resourceCulture);
            }
        }

        internal static string OrangeDataSettings_SlipTemplateFileName {
            get {
                return ResourceManager.GetString("OrangeDataSettings.SlipTemplateFileName", resourceCulture);
            }
        }

        internal static string Pallet_ClassificatorIds {
            get {
                return ResourceManager.GetString("Pallet.ClassificatorIds", resourceCulture);
            }
        }

        internal static string PalletSelectAction_NotExistedCellErrorText {
            get {
                return ResourceManager.GetString("PalletSelectAction.NotExistedCellErrorText", resourceCulture);
            }
        }

        internal static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }

        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }

        internal static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }

        internal static string PhotoAction_Aiming {
            get {
                return ResourceManager.GetString("PhotoAction.Aiming", resourceCulture);
            }
        }

        internal static string PhotoAction_CameraType {
            get {
                return ResourceManager.GetString("PhotoAction.CameraType", resourceCulture);
            }
        }

        internal static string PhotoAction_ErrorDirection {
            get {
                return ResourceManager.GetString("PhotoAction.ErrorDirection", resourceCulture);
            }
        }

        internal static string PhotoAction_Height {
            get {
                return ResourceManager.GetString("PhotoAction.Height", resourceCulture);
            }
        }

        internal static string PhotoAction_Illumination {
            get {
                return ResourceManager.GetString("PhotoAction.Illumination", resourceCulture);
            }
        }

        internal static string PhotoAction_PathTemplate {
            get {
                return ResourceManager.GetString("PhotoAction.PathTemplate", resourceCulture);
            }
        }

        internal static string PhotoAction_Quality {
            get {
                return ResourceManager.GetString("PhotoAction.Quality", resourceCulture);
            }
        }

        internal static string PhotoAction_Width {
            get {
                return ResourceManager.GetString("PhotoAction.Width", resourceCulture);
            }
        }

        internal static string PinpadAction_Amount {
            get {
                return ResourceManager.GetString("PinpadAction.Amount", resourceCulture);
            }
        }

        internal static string PinpadAction_BluetoothDevice {
            get {
                return ResourceManager.GetString("PinpadAction.BluetoothDevice", resourceCulture);
            }
        }

        internal static string PinpadAction_ClientEmail {
            get {
                return ResourceManager.GetString("PinpadAction.ClientEmail", resourceCulture);
            }
        }

        internal static string PinpadAction_ClientPhone {
            get {
                return ResourceManager.GetString("PinpadAction.ClientPhone", resourceCulture);
            }
        }

        internal static string PinpadAction_Description {
            get {
                return ResourceManager.GetString("PinpadAction.Description", resourceCulture);
            }
        }

        internal static string PinpadAction_ErrorDirection {
            get {
                return ResourceManager.GetString("PinpadAction.ErrorDirection", resourceCulture);
            }
        }

        internal static string PinpadAction_Login {
            get {
                return ResourceManager.GetString("PinpadAction.Login", resourceCulture);
            }
        }

        internal static string PinpadAction_OperationType {
            get {
                return ResourceManager.GetString("PinpadAction.OperationType", resourceCulture);
            }
        }

        internal static string PinpadAction_Password {
            get {
                return ResourceManager.GetString("PinpadAction.Password", resourceCulture);
            }
        }

        internal static string PinpadAction_PinpadProvider {
            get {
                return ResourceManager.GetString("PinpadAction.PinpadProvider", resourceCulture);
            }
        }

        internal static string PinpadAction_PinpadPurchaseResultKey {
            get {
                return ResourceManager.GetString("PinpadAction.PinpadPurchaseResultKey", resourceCulture);
            }
        }

        internal static string PinpadAction_PinpadTransactionIdKey {
            get {
                return ResourceManager.GetString("PinpadAction.PinpadTransactionIdKey", resourceCulture);
            }
        }

        internal static string PinpadAction_RequestScreenSignature {
            get {
                return ResourceManager.GetString("PinpadAction.RequestScreenSignature", resourceCulture);
            }
        }

        internal static string PlayVideoAction_Stretching {
            get {
                return ResourceManager.GetString("PlayVideoAction.Stretching", resourceCulture);
            }
        }

        internal static string PlayVideoAction_Video {
            get {
                return ResourceManager.GetString("PlayVideoAction.Video", resourceCulture);
            }
        }

        internal static string PlayVideoAction_Volume {
            get {
                return ResourceManager.GetString("PlayVideoAction.Volume", resourceCulture);
            }
        }

        internal static string Printer_ConnectionString {
            get {
                return ResourceManager.GetString("Printer.ConnectionString", resourceCulture);
            }
        }

        internal static string Printer_DevModeData {
            get {
                return ResourceManager.GetString("Printer.DevModeData", resourceCulture);
            }
        }

        internal static string Printer_DirPrintLabelImage {
            get {
                return ResourceManager.GetString("Printer.DirPrintLabelImage", resourceCulture);
            }
        }

        internal static string Printer_PrinterModel {
            get {
                return ResourceManager.GetString("Printer.PrinterModel", resourceCulture);
            }
        }

        internal static string Printer_PrinterName {
            get {
                return ResourceManager.GetString("Printer.PrinterName", resourceCulture);
            }
        }

        internal static string PrinterMapping_DocumentTypeName {
            get {
                return ResourceManager.GetString("PrinterMapping.DocumentTypeName", resourceCulture);
            }
        }

        internal static string PrinterMapping_LabelName {
            get {
                return ResourceManager.GetString("PrinterMapping.LabelName", resourceCulture);
            }
        }

        internal static string PrinterMapping_PrinterId {
            get {
                return ResourceManager.GetString("PrinterMapping.PrinterId", resourceCulture);
            }
        }

        internal static string PrinterMapping_UserName {
            get {
                return ResourceManager.GetString("PrinterMapping.UserName", resourceCulture);
            }
        }

        internal static string PrinterMapping_WarehouseId {
            get {
                return ResourceManager.GetString("PrinterMapping.WarehouseId", resourceCulture);
            }
        }

        internal static string PrinterSelectAction_PrintersSource {
            get {
                return ResourceManager.GetString("PrinterSelectAction.PrintersSource", resourceCulture);
            }
        }

        internal static string PrinterSelectAction_SelectedPrinter {
            get {
                return ResourceManager.GetString("PrinterSelectAction.SelectedPrinter", resourceCulture);
            }
        }

        internal static string PrintersSource_PrintersBinding {
            get {
                return ResourceManager.GetString("PrintersSource.PrintersBinding", resourceCulture);
            }
        }

        internal static string PrintLabelAction_Copies {
            get {
                return ResourceManager.GetString("PrintLabelAction.Copies", resourceCulture);
            }
        }

        internal static string PrintLabelAction_ErrorDirection {
            get {
                return ResourceManager.GetString("PrintLabelAction.ErrorDirection", resourceCulture);
            }
        }

        internal static string PrintLabelAction_ItemsForPrint {
            get {
                return ResourceManager.GetString("PrintLabelAction.ItemsForPrint", resourceCulture);
            }
        }

        internal static string PrintLabelAction_Keys {
            get {
                return ResourceManager.GetString("PrintLabelAction.Keys", resourceCulture);
            }
        }

        internal static string PrintLabelAction_LabelName {
            get {
                return ResourceManager.GetString("PrintLabelAction.LabelName", resourceCulture);
            }
        }

        internal static string PrintLabelAction_Printer {
            get {
                return ResourceManager.GetString("PrintLabelAction.Printer", resourceCulture);
            }
        }

        internal static string PrintLabelAction_Values {
            get {
                return ResourceManager.GetString("PrintLabelAction.Values", resourceCulture);
            }
        }

        internal static string ProductNotFound {
            get {
                return ResourceManager.GetString("ProductNotFound", resourceCulture);
            }
        }

        internal static string ProductSchema_AutoExchangeDeviceOnUpdate {
            get {
                return ResourceManager.GetString("ProductSchema.AutoExchangeDeviceOnUpdate", resourceCulture);
            }
        }

        internal static string ProductSchema_AutoExchangeWhileInProcess {
            get {
                return ResourceManager.GetString("ProductSchema.AutoExchangeWhileInProcess", resourceCulture);
            }
        }

        internal static string ProductSchema_BarcodeExtendedSearchMode {
            get {
                return ResourceManager.GetString("ProductSchema.BarcodeExtendedSearchMode", resourceCulture);
            }
        }

        internal static string ProductSchema_CommonTemplates {
            get {
                return ResourceManager.GetString("ProductSchema.CommonTemplates", resourceCulture);
            }
        }

        internal static string ProductSchema_DeviceSide {
            get {
                return ResourceManager.GetString("ProductSchema.DeviceSide", resourceCulture);
            }
        }

        internal static string ProductSchema_DocumentProductsSavingMode {
            get {
                return ResourceManager.GetString("ProductSchema.DocumentProductsSavingMode", resourceCulture);
            }
        }

        internal static string ProductSchema_ErpSide {
            get {
                return ResourceManager.GetString("ProductSchema.ErpSide", resourceCulture);
            }
        }

        internal static string ProductSchema_Method {
            get {
                return ResourceManager.GetString("ProductSchema.Method", resourceCulture);
            }
        }

        internal static string ProductSchema_ProductsXmlSizeForSupportUpdates {
            get {
                return ResourceManager.GetString("ProductSchema.ProductsXmlSizeForSupportUpdates", resourceCulture);
            }
        }

        internal static string ProductSchema_SearchOrder {
            get {
                return ResourceManager.GetString("ProductSchema.SearchOrder", resourceCulture);
            }
        }

        internal static string ProductSchema_ServerSearchPriority {
            get {
                return ResourceManager.GetString("ProductSchema.ServerSearchPriority", resourceCulture);
            }
        }

        internal static string ProductSchema_ServerSide {
            get {
                return ResourceManager.GetString("ProductSchema.ServerSide", resourceCulture);
            }
        }

        internal static string ProductSchema_UpdateMaxSize {
            get {
                return ResourceManager.GetString("ProductSchema.UpdateMaxSize", resourceCulture);
            }
        }

        internal static string ProductsNotFound {
            get {
                return ResourceManager.GetString("ProductsNotFound", resourceCulture);
            }
        }

        internal static string Query {
            get {
                return ResourceManager.GetString("Query", resourceCulture);
            }
        }

        internal static string QuestionAction_Buttons {
            get {
                return ResourceManager.GetString("QuestionAction.Buttons", resourceCulture);
            }
        }

        internal static string QuestionAction_DefaultButtonHeight {
            get {
                return ResourceManager.GetString("QuestionAction.DefaultButtonHeight", resourceCulture);
            }
        }

        internal static string QuestionAction_ShowAsMsgBox {
            get {
                return ResourceManager.GetString("QuestionAction.ShowAsMsgBox", resourceCulture);
            }
        }

        internal static string QuestionYesNoAction_Message {
            get {
                return ResourceManager.GetString("QuestionYesNoAction.Message", resourceCulture);
            }
        }

        internal static string QuestionYesNoAction_NoDirection {
            get {
                return ResourceManager.GetString("QuestionYesNoAction.NoDirection", resourceCulture);
            }
        }

        internal static string QuestionYesNoAction_YesDirection {
            get {
                return ResourceManager.GetString("QuestionYesNoAction.YesDirection", resourceCulture);
            }
        }

        internal static string RemoveDocumentLineAction_ComparingFieldNames {
            get {
                return ResourceManager.GetString("RemoveDocumentLineAction.ComparingFieldNames", resourceCulture);
            }
        }

        internal static string RemoveDocumentLineAction_Packing {
            get {
                return ResourceManager.GetString("RemoveDocumentLineAction.Packing", resourceCulture);
            }
        }

        internal static string RemoveDocumentLineAction_Quantity {
            get {
                return ResourceManager.GetString("RemoveDocumentLineAction.Quantity", resourceCulture);
            }
        }

        internal static string RemoveDocumentLineAction_QuantityErrorDirection {
            get {
                return ResourceManager.GetString("RemoveDocumentLineAction.QuantityErrorDirection", resourceCulture);
            }
        }

        internal static string RemoveDocumentLineAction_SessionVariable {
            get {
                return ResourceManager.GetString("RemoveDocumentLineAction.SessionVariable", resourceCulture);
            }
        }

        internal static string ReturnFieldInfo_ReturnNull {
            get {
                return ResourceManager.GetString("ReturnFieldInfo.ReturnNull", resourceCulture);
            }
        }

        internal static string RfidReadAction_BeforeUpdateDirection {
            get {
                return ResourceManager.GetString("RfidReadAction.BeforeUpdateDirection", resourceCulture);
            }
        }

        internal static string RfidReadAction_CleanTagsBeforeNewReading {
            get {
                return ResourceManager.GetString("RfidReadAction.CleanTagsBeforeNewReading", resourceCulture);
            }
        }

        internal static string RfidReadAction_Columns {
            get {
                return ResourceManager.GetString("RfidReadAction.Columns", resourceCulture);
            }
        }

        internal static string RfidReadAction_ErrorDirection {
            get {
                return ResourceManager.GetString("RfidReadAction.ErrorDirection", resourceCulture);
            }
        }

        internal static string RfidReadAction_ListBoxItems {
            get {
                return ResourceManager.GetString("RfidReadAction.ListBoxItems", resourceCulture);
            }
        }

        internal static string RfidReadAction_MaxTagsPerReading {
            get {
                return ResourceManager.GetString("RfidReadAction.MaxTagsPerReading", resourceCulture);
            }
        }

        internal static string RfidReadAction_Mode {
            get {
                return ResourceManager.GetString("RfidReadAction.Mode", resourceCulture);
            }
        }

        internal static string RfidReadAction_OnTagScanned {
            get {
                return ResourceManager.GetString("RfidReadAction.OnTagScanned", resourceCulture);
            }
        }

        internal static string RfidReadAction_PlayFailSounds {
            get {
                return ResourceManager.GetString("RfidReadAction.PlayFailSounds", resourceCulture);
            }
        }

        internal static string RfidReadAction_PlaySuccessSounds {
            get {
                return ResourceManager.GetString("RfidReadAction.PlaySuccessSounds", resourceCulture);
            }
        }

        internal static string RfidReadAction_PowerValue {
            get {
                return ResourceManager.GetString("RfidReadAction.PowerValue", resourceCulture);
            }
        }

        internal static string RfidReadAction_RfidCommand {
            get {
                return ResourceManager.GetString("RfidReadAction.RfidCommand", resourceCulture);
            }
        }

        internal static string RfidReadAction_ScannedTag {
            get {
                return ResourceManager.GetString("RfidReadAction.ScannedTag", resourceCulture);
            }
        }

        internal static string RfidReadAction_ScannedTags {
            get {
                return ResourceManager.GetString("RfidReadAction.ScannedTags", resourceCulture);
            }
        }

        internal static string RfidReadAction_SelectedItem {
            get {
                return ResourceManager.GetString("RfidReadAction.SelectedItem", resourceCulture);
            }
        }

        internal static string RfidReadAction_TriggerMode {
            get {
                return ResourceManager.GetString("RfidReadAction.TriggerMode", resourceCulture);
            }
        }

        internal static string RfidReadAction_UseRepetitiveTagReads {
            get {
                return ResourceManager.GetString("RfidReadAction.UseRepetitiveTagReads", resourceCulture);
            }
        }

        internal static string RfidWriteAction_OnWriteFailed {
            get {
                return ResourceManager.GetString("RfidWriteAction.OnWriteFailed", resourceCulture);
            }
        }

        internal static string RfidWriteAction_OnWriteSuccessed {
            get {
                return ResourceManager.GetString("RfidWriteAction.OnWriteSuccessed", resourceCulture);
            }
        }

        internal static string RfidWriteAction_PlayErrorSound {
            get {
                return ResourceManager.GetString("RfidWriteAction.PlayErrorSound", resourceCulture);
            }
        }

        internal static string RfidWriteAction_PlaySuccessSound {
            get {
                return ResourceManager.GetString("RfidWriteAction.PlaySuccessSound", resourceCulture);
            }
        }

        internal static string RfidWriteAction_PowerValue {
            get {
                return ResourceManager.GetString("RfidWriteAction.PowerValue", resourceCulture);
            }
        }

        internal static string RfidWriteAction_RfidCommand {
            get {
                return ResourceManager.GetString("RfidWriteAction.RfidCommand", resourceCulture);
            }
        }

        internal static string RfidWriteAction_StartImmediately {
            get {
                return ResourceManager.GetString("RfidWriteAction.StartImmediately", resourceCulture);
            }
        }

        internal static string SaveDocumentAction_ErrorDirection {
            get {
                return ResourceManager.GetString("SaveDocumentAction.ErrorDirection", resourceCulture);
            }
        }

        internal static string ScanAction_AutoSelectSingleProduct {
            get {
                return ResourceManager.GetString("ScanAction.AutoSelectSingleProduct", resourceCulture);
            }
        }

        internal static string ScanAction_AutoShowSelectionList {
            get {
                return ResourceManager.GetString("ScanAction.AutoShowSelectionList", resourceCulture);
            }
        }

        internal static string ScanAction_BarcodeConvertion {
            get {
                return ResourceManager.GetString("ScanAction.BarcodeConvertion", resourceCulture);
            }
        }

        internal static string ScanAction_BarcodeSessionVariable {
            get {
                return ResourceManager.GetString("ScanAction.BarcodeSessionVariable", resourceCulture);
            }
        }

        internal static string ScanAction_CanManualShowProductList {
            get {
                return ResourceManager.GetString("ScanAction.CanManualShowProductList", resourceCulture);
            }
        }

        internal static string ScanAction_CanSelectCell {
            get {
                return ResourceManager.GetString("ScanAction.CanSelectCell", resourceCulture);
            }
        }

        internal static string ScanAction_CanSelectPallet {
            get {
                return ResourceManager.GetString("ScanAction.CanSelectPallet", resourceCulture);
            }
        }

        internal static string ScanAction_CellDirection {
            get {
                return ResourceManager.GetString("ScanAction.CellDirection", resourceCulture);
            }
        }

        internal static string ScanAction_ErrorSelectDirection {
            get {
                return ResourceManager.GetString("ScanAction.ErrorSelectDirection", resourceCulture);
            }
        }

        internal static string ScanAction_ExcludeClassificators {
            get {
                return ResourceManager.GetString("ScanAction.ExcludeClassificators", resourceCulture);
            }
        }

        internal static string ScanAction_IgnoreBaseBarcodes {
            get {
                return ResourceManager.GetString("ScanAction.IgnoreBaseBarcodes", resourceCulture);
            }
        }

        internal static string ScanAction_IgnoreQuantityPolicy {
            get {
                return ResourceManager.GetString("ScanAction.IgnoreQuantityPolicy", resourceCulture);
            }
        }

        internal static string ScanAction_IncludeClassificators {
            get {
                return ResourceManager.GetString("ScanAction.IncludeClassificators", resourceCulture);
            }
        }

        internal static string ScanAction_NotFoundErrorText {
            get {
                return ResourceManager.GetString("ScanAction.NotFoundErrorText", resourceCulture);
            }
        }

        internal static string ScanAction_PalletDirection {
            get {
                return ResourceManager.GetString("ScanAction.PalletDirection", resourceCulture);
            }
        }

        internal static string ScanAction_PlayAudioOnError {
            get {
                return ResourceManager.GetString("ScanAction.PlayAudioOnError", resourceCulture);
            }
        }

        internal static string ScanAction_ProcessSessionBarcode {
            get {
                return ResourceManager.GetString("ScanAction.ProcessSessionBarcode", resourceCulture);
            }
        }

        internal static string ScanAction_ProductsListHeaderText {
            get {
                return ResourceManager.GetString("ScanAction.ProductsListHeaderText", resourceCulture);
            }
        }

        internal static string ScanAction_QuickSelectProduct {
            get {
                return ResourceManager.GetString("ScanAction.QuickSelectProduct", resourceCulture);
            }
        }

        internal static string ScanAction_SearchingProducts {
            get {
                return ResourceManager.GetString("ScanAction.SearchingProducts", resourceCulture);
            }
        }

        internal static string ScanAction_SearchPreviousSelected {
            get {
                return ResourceManager.GetString("ScanAction.SearchPreviousSelected", resourceCulture);
            }
        }

        internal static string ScanAction_SelectionCellText {
            get {
                return ResourceManager.GetString("ScanAction.SelectionCellText", resourceCulture);
            }
        }

        internal static string ScanAction_SelectionListFormat {
            get {
                return ResourceManager.GetString("ScanAction.SelectionListFormat", resourceCulture);
            }
        }

        internal static string ScanAction_SelectionPalletText {
            get {
                return ResourceManager.GetString("ScanAction.SelectionPalletText", resourceCulture);
            }
        }

        internal static string ScanAction_SelectionStorageVariable {
            get {
                return ResourceManager.GetString("ScanAction.SelectionStorageVariable", resourceCulture);
            }
        }

        internal static string ScanAction_SucsessSelectDirection {
            get {
                return ResourceManager.GetString("ScanAction.SucsessSelectDirection", resourceCulture);
            }
        }

        internal static string ScanAction_TreeTypeIds {
            get {
                return ResourceManager.GetString("ScanAction.TreeTypeIds", resourceCulture);
            }
        }

        internal static string ScanAction_UseOnlyDocumentProducts {
            get {
                return ResourceManager.GetString("ScanAction.UseOnlyDocumentProducts", resourceCulture);
            }
        }

        internal static string ScanAction_WaitImage {
            get {
                return ResourceManager.GetString("ScanAction.WaitImage", resourceCulture);
            }
        }

        internal static string ScanAction_WithoutControls {
            get {
                return ResourceManager.GetString("ScanAction.WithoutControls", resourceCulture);
            }
        }

        internal static string SelectDocumentLineAction_SessionVariable {
            get {
                return ResourceManager.GetString("SelectDocumentLineAction.SessionVariable", resourceCulture);
            }
        }

        internal static string SelectDocumentLinesAction_SessionVariable {
            get {
                return ResourceManager.GetString("SelectDocumentLinesAction.SessionVariable", resourceCulture);
            }
        }

        internal static string Server {
            get {
                return ResourceManager.GetString("Server", resourceCulture);
            }
        }

        internal static string ServerEvents_AddSessionToEventCalls {
            get {
                return ResourceManager.GetString("ServerEvents.AddSessionToEventCalls", resourceCulture);
            }
        }

        internal static string ServerEvents_DocumentReleased {
            get {
                return ResourceManager.GetString("ServerEvents.DocumentReleased", resourceCulture);
            }
        }

        internal static string ServerEvents_GetCollection {
            get {
                return ResourceManager.GetString("ServerEvents.GetCollection", resourceCulture);
            }
        }

        internal static string ServerEvents_GetCollectionCount {
            get {
                return ResourceManager.GetString("ServerEvents.GetCollectionCount", resourceCulture);
            }
        }

        internal static string ServerEvents_GetCollectionItems {
            get {
                return ResourceManager.GetString("ServerEvents.GetCollectionItems", resourceCulture);
            }
        }

        internal static string ServerEvents_ProcessRequest {
            get {
                return ResourceManager.GetString("ServerEvents.ProcessRequest", resourceCulture);
            }
        }

        internal static string ServerTask_Method {
            get {
                return ResourceManager.GetString("ServerTask.Method", resourceCulture);
            }
        }

        internal static string ServerTask_Parameters {
            get {
                return ResourceManager.GetString("ServerTask.Parameters", resourceCulture);
            }
        }

        internal static string ServerTask_Period {
            get {
                return ResourceManager.GetString("ServerTask.Period", resourceCulture);
            }
        }

        internal static string SetClassificatorAction_SetForDocument {
            get {
                return ResourceManager.GetString("SetClassificatorAction.SetForDocument", resourceCulture);
            }
        }

        internal static string SetClassificatorAction_SetForFirstStorage {
            get {
                return ResourceManager.GetString("SetClassificatorAction.SetForFirstStorage", resourceCulture);
            }
        }

        internal static string SetClassificatorAction_SetForProduct {
            get {
                return ResourceManager.GetString("SetClassificatorAction.SetForProduct", resourceCulture);
            }
        }

        internal static string SetClassificatorAction_SetForSecondStorage {
            get {
                return ResourceManager.GetString("SetClassificatorAction.SetForSecondStorage", resourceCulture);
            }
        }

        internal static string SetClassificatorAction_Source {
            get {
                return ResourceManager.GetString("SetClassificatorAction.Source", resourceCulture);
            }
        }

        internal static string SetClassificatorAction_Target {
            get {
                return ResourceManager.GetString("SetClassificatorAction.Target", resourceCulture);
            }
        }

        internal static string Shtrih_AdText1 {
            get {
                return ResourceManager.GetString("Shtrih.AdText1", resourceCulture);
            }
        }

        internal static string Shtrih_AdText2 {
            get {
                return ResourceManager.GetString("Shtrih.AdText2", resourceCulture);
            }
        }

        internal static string Shtrih_AdText3 {
            get {
                return ResourceManager.GetString("Shtrih.AdText3", resourceCulture);
            }
        }

        internal static string Shtrih_AutoShutdownTime {
            get {
                return ResourceManager.GetString("Shtrih.AutoShutdownTime", resourceCulture);
            }
        }

        internal static string Shtrih_AutoZeroingCash {
            get {
                return ResourceManager.GetString("Shtrih.AutoZeroingCash", resourceCulture);
            }
        }

        internal static string Shtrih_CashRegisterName {
            get {
                return ResourceManager.GetString("Shtrih.CashRegisterName", resourceCulture);
            }
        }

        internal static string Shtrih_ChargingTaxes {
            get {
                return ResourceManager.GetString("Shtrih.ChargingTaxes", resourceCulture);
            }
        }

        internal static string Shtrih_ClicheText1 {
            get {
                return ResourceManager.GetString("Shtrih.ClicheText1", resourceCulture);
            }
        }

        internal static string Shtrih_ClicheText10 {
            get {
                return ResourceManager.GetString("Shtrih.ClicheText10", resourceCulture);
            }
        }

        internal static string Shtrih_ClicheText11 {
            get {
                return ResourceManager.GetString("Shtrih.ClicheText11", resourceCulture);
            }
        }

        internal static string Shtrih_ClicheText2 {
            get {
                return ResourceManager.GetString("Shtrih.ClicheText2", resourceCulture);
            }
        }

        internal static string Shtrih_ClicheText3 {
            get {
                return ResourceManager.GetString("Shtrih.ClicheText3", resourceCulture);
            }
        }

        internal static string Shtrih_ClicheText4 {
            get {
                return ResourceManager.GetString("Shtrih.ClicheText4", resourceCulture);
            }
        }

        internal static string Shtrih_ClicheText5 {
            get {
                return ResourceManager.GetString("Shtrih.ClicheText5", resourceCulture);
            }
        }

        internal static string Shtrih_ClicheText6 {
            get {
                return ResourceManager.GetString("Shtrih.ClicheText6", resourceCulture);
            }
        }

        internal static string Shtrih_ClicheText7 {
            get {
                return ResourceManager.GetString("Shtrih.ClicheText7", resourceCulture);
            }
        }

        internal static string Shtrih_ClicheText8 {
            get {
                return ResourceManager.GetString("Shtrih.ClicheText8", resourceCulture);
            }
        }

        internal static string Shtrih_ClicheText9 {
            get {
                return ResourceManager.GetString("Shtrih.ClicheText9", resourceCulture);
            }
        }

        internal static string Shtrih_DisableErrorSound {
            get {
                return ResourceManager.GetString("Shtrih.DisableErrorSound", resourceCulture);
            }
        }

        internal static string Shtrih_FontAd {
            get {
                return ResourceManager.GetString("Shtrih.FontAd", resourceCulture);
            }
        }

        internal static string Shtrih_FontChange {
            get {
                return ResourceManager.GetString("Shtrih.FontChange", resourceCulture);
            }
        }

        internal static string Shtrih_FontCheck {
            get {
                return ResourceManager.GetString("Shtrih.FontCheck", resourceCulture);
            }
        }

        internal static string Shtrih_FontCheckHeader {
            get {
                return ResourceManager.GetString("Shtrih.FontCheckHeader", resourceCulture);
            }
        }

        internal static string Shtrih_FontCheckTotal {
            get {
                return ResourceManager.GetString("Shtrih.FontCheckTotal", resourceCulture);
            }
        }

        internal static string Shtrih_FontCloseCheck {
            get {
                return ResourceManager.GetString("Shtrih.FontCloseCheck", resourceCulture);
            }
        }

        internal static string Shtrih_FontCloseCheckDiscount {
            get {
                return ResourceManager.GetString("Shtrih.FontCloseCheckDiscount", resourceCulture);
            }
        }

        internal static string Shtrih_FontCloseCheckTotal {
            get {
                return ResourceManager.GetString("Shtrih.FontCloseCheckTotal", resourceCulture);
            }
        }

        internal static string Shtrih_FontDiscount1 {
            get {
                return ResourceManager.GetString("Shtrih.FontDiscount1", resourceCulture);
            }
        }

        internal static string Shtrih_FontDiscount2 {
            get {
                return ResourceManager.GetString("Shtrih.FontDiscount2", resourceCulture);
            }
        }

        internal static string Shtrih_FontExtraCharge1 {
            get {
                return ResourceManager.GetString("Shtrih.FontExtraCharge1", resourceCulture);
            }
        }

        internal static string Shtrih_FontExtraCharge2 {
            get {
                return ResourceManager.GetString("Shtrih.FontExtraCharge2", resourceCulture);
            }
        }

        internal static string Shtrih_FontOperation1 {
            get {
                return ResourceManager.GetString("Shtrih.FontOperation1", resourceCulture);
            }
        }

        internal static string Shtrih_FontOperation2 {
            get {
                return ResourceManager.GetString("Shtrih.FontOperation2", resourceCulture);
            }
        }

        internal static string Shtrih_FontOperation3 {
            get {
                return ResourceManager.GetString("Shtrih.FontOperation3", resourceCulture);
            }
        }

        internal static string Shtrih_FontPaymentType {
            get {
                return ResourceManager.GetString("Shtrih.FontPaymentType", resourceCulture);
            }
        }

        internal static string Shtrih_FontReversalDiscount1 {
            get {
                return ResourceManager.GetString("Shtrih.FontReversalDiscount1", resourceCulture);
            }
        }

        internal static string Shtrih_FontReversalDiscount2 {
            get {
                return ResourceManager.GetString("Shtrih.FontReversalDiscount2", resourceCulture);
            }
        }

        internal static string Shtrih_FontReversalExtraCharge1 {
            get {
                return ResourceManager.GetString("Shtrih.FontReversalExtraCharge1", resourceCulture);
            }
        }

        internal static string Shtrih_FontReversalExtraCharge2 {
            get {
                return ResourceManager.GetString("Shtrih.FontReversalExtraCharge2", resourceCulture);
            }
        }

        internal static string Shtrih_FontTaxes {
            get {
                return ResourceManager.GetString("Shtrih.FontTaxes", resourceCulture);
            }
        }

        internal static string Shtrih_FontTaxTotal {
            get {
                return ResourceManager.GetString("Shtrih.FontTaxTotal", resourceCulture);
            }
        }

        internal static string Shtrih_FooterText {
            get {
                return ResourceManager.GetString("Shtrih.FooterText", resourceCulture);
            }
        }

        internal static string Shtrih_HeaderText {
            get {
                return ResourceManager.GetString("Shtrih.HeaderText", resourceCulture);
            }
        }

        internal static string Shtrih_LongDailyReport {
            get {
                return ResourceManager.GetString("Shtrih.LongDailyReport", resourceCulture);
            }
        }

        internal static string Shtrih_PrintAdText {
            get {
                return ResourceManager.GetString("Shtrih.PrintAdText", resourceCulture);
            }
        }

        internal static string Shtrih_PrintCheckHeader {
            get {
                return ResourceManager.GetString("Shtrih.PrintCheckHeader", resourceCulture);
            }
        }

        internal static string Shtrih_PrintFullCheckWhenClosing {
            get {
                return ResourceManager.GetString("Shtrih.PrintFullCheckWhenClosing", resourceCulture);
            }
        }

        internal static string Shtrih_PrintSingleQuantity {
            get {
                return ResourceManager.GetString("Shtrih.PrintSingleQuantity", resourceCulture);
            }
        }

        internal static string Shtrih_PrintTaxes {
            get {
                return ResourceManager.GetString("Shtrih.PrintTaxes", resourceCulture);
            }
        }

        internal static string Shtrih_TaxGroup1 {
            get {
                return ResourceManager.GetString("Shtrih.TaxGroup1", resourceCulture);
            }
        }

        internal static string Shtrih_TaxGroup2 {
            get {
                return ResourceManager.GetString("Shtrih.TaxGroup2", resourceCulture);
            }
        }

        internal static string Shtrih_TaxGroup3 {
            get {
                return ResourceManager.GetString("Shtrih.TaxGroup3", resourceCulture);
            }
        }

        internal static string Shtrih_TaxGroup4 {
            get {
                return ResourceManager.GetString("Shtrih.TaxGroup4", resourceCulture);
            }
        }

        internal static string Shtrih_TaxName1 {
            get {
                return ResourceManager.GetString("Shtrih.TaxName1", resourceCulture);
            }
        }

        internal static string Shtrih_TaxName2 {
            get {
                return ResourceManager.GetString("Shtrih.TaxName2", resourceCulture);
            }
        }

        internal static string Shtrih_TaxName3 {
            get {
                return ResourceManager.GetString("Shtrih.TaxName3", resourceCulture);
            }
        }

        internal static string Shtrih_TaxName4 {
            get {
                return ResourceManager.GetString("Shtrih.TaxName4", resourceCulture);
            }
        }

        internal static string Shtrih_TaxValue1 {
            get {
                return ResourceManager.GetString("Shtrih.TaxValue1", resourceCulture);
            }
        }

        internal static string Shtrih_TaxValue2 {
            get {
                return ResourceManager.GetString("Shtrih.TaxValue2", resourceCulture);
            }
        }

        internal static string Shtrih_TaxValue3 {
            get {
                return ResourceManager.GetString("Shtrih.TaxValue3", resourceCulture);
            }
        }

        internal static string Shtrih_TaxValue4 {
            get {
                return ResourceManager.GetString("Shtrih.TaxValue4", resourceCulture);
            }
        }

        internal static string SignAction_PictureResult {
            get {
                return ResourceManager.GetString("SignAction.PictureResult", resourceCulture);
            }
        }

        internal static string SimpleQuantityAction_QuantityObject {
            get {
                return ResourceManager.GetString("SimpleQuantityAction.QuantityObject", resourceCulture);
            }
        }

        internal static string TableBlockColumn_Align {
            get {
                return ResourceManager.GetString("TableBlockColumn.Align", resourceCulture);
            }
        }

        internal static string TableBlockColumn_AllBorder {
            get {
                return ResourceManager.GetString("TableBlockColumn.AllBorder", resourceCulture);
            }
        }

        internal static string TableBlockColumn_BackColor {
            get {
                return ResourceManager.GetString("TableBlockColumn.BackColor", resourceCulture);
            }
        }

        internal static string TableBlockColumn_BottomBorder {
            get {
                return ResourceManager.GetString("TableBlockColumn.BottomBorder", resourceCulture);
            }
        }

        internal static string TableBlockColumn_ForeColor {
            get {
                return ResourceManager.GetString("TableBlockColumn.ForeColor", resourceCulture);
            }
        }

        internal static string TableBlockColumn_LeftBorder {
            get {
                return ResourceManager.GetString("TableBlockColumn.LeftBorder", resourceCulture);
            }
        }

        internal static string TableBlockColumn_RightBorder {
            get {
                return ResourceManager.GetString("TableBlockColumn.RightBorder", resourceCulture);
            }
        }

        internal static string TableBlockColumn_TopBorder {
            get {
                return ResourceManager.GetString("TableBlockColumn.TopBorder", resourceCulture);
            }
        }

        internal static string TableBlockColumn_Width {
            get {
                return ResourceManager.GetString("TableBlockColumn.Width", resourceCulture);
            }
        }

        internal static string TableSlicerConnector_OnErrorBehaviour {
            get {
                return ResourceManager.GetString("TableSlicerConnector.OnErrorBehaviour", resourceCulture);
            }
        }

        internal static string TableSlicerConnector_SliceExpression {
            get {
                return ResourceManager.GetString("TableSlicerConnector.SliceExpression", resourceCulture);
            }
        }

        internal static string TableSlicerConnector_TableColumn {
            get {
                return ResourceManager.GetString("TableSlicerConnector.TableColumn", resourceCulture);
            }
        }

        internal static string TableSlicerConnector_TableName {
            get {
                return ResourceManager.GetString("TableSlicerConnector.TableName", resourceCulture);
            }
        }

        internal static string Timeout {
            get {
                return ResourceManager.GetString("Timeout", resourceCulture);
            }
        }

        internal static string TimeoutBehavaior {
            get {
                return ResourceManager.GetString("TimeoutBehavaior", resourceCulture);
            }
        }

        internal static string TransactionNotch {
            get {
                return ResourceManager.GetString("TransactionNotch", resourceCulture);
            }
        }

        internal static string UnknownConnector_Description {
            get {
                return ResourceManager.GetString("UnknownConnector.Description", resourceCulture);
            }
        }

        internal static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }

        internal static string ValueCondition_ConditionType {
            get {
                return ResourceManager.GetString("ValueCondition.ConditionType", resourceCulture);
            }
        }

        internal static string ValueCondition_DataType {
            get {
                return ResourceManager.GetString("ValueCondition.DataType", resourceCulture);
            }
        }

        internal static string ValueCondition_FirstValue {
            get {
                return ResourceManager.GetString("ValueCondition.FirstValue", resourceCulture);
            }
        }

        internal static string ValueCondition_SecondValue {
            get {
                return ResourceManager.GetString("ValueCondition.SecondValue", resourceCulture);
            }
        }

        internal static string VisualAction_AutoCloseDirection {
            get {
                return ResourceManager.GetString("VisualAction.AutoCloseDirection", resourceCulture);
            }
        }

        internal static string VisualAction_AutoCloseTime {
            get {
                return ResourceManager.GetString("VisualAction.AutoCloseTime", resourceCulture);
            }
        }

        internal static string VisualAction_BackgroundImage {
            get {
                return ResourceManager.GetString("VisualAction.BackgroundImage", resourceCulture);
            }
        }

        internal static string VisualAction_Title {
            get {
                return ResourceManager.GetString("VisualAction.Title", resourceCulture);
            }
        }

        internal static string VisualUserAction_Transparent {
            get {
                return ResourceManager.GetString("VisualUserAction.Transparent", resourceCulture);
            }
        }

        internal static string WebKassa_BaseURL {
            get {
                return ResourceManager.GetString("WebKassa.BaseURL", resourceCulture);
            }
        }

        internal static string WebKassa_DepositTemplateFileName {
            get {
                return ResourceManager.GetString("WebKassa.DepositTemplateFileName", resourceCulture);
            }
        }

        internal static string WebKassa_Login {
            get {
                return ResourceManager.GetString("WebKassa.Login", resourceCulture);
            }
        }

        internal static string WebKassa_Password {
            get {
                return ResourceManager.GetString("WebKassa.Password", resourceCulture);
            }
        }

        internal static string WebKassa_PayoutTemplateFileName {
            get {
                return ResourceManager.GetString("WebKassa.PayoutTemplateFileName", resourceCulture);
            }
        }

        internal static string WebKassa_PrintStringTemplateFileName {
            get {
                return ResourceManager.GetString("WebKassa.PrintStringTemplateFileName", resourceCulture);
            }
        }

        internal static string WebKassa_ReceiptTeplateFileName {
            get {
                return ResourceManager.GetString("WebKassa.ReceiptTeplateFileName", resourceCulture);
            }
        }

        internal static string WebKassa_ShiftTotalTemplateFileName {
            get {
                return ResourceManager.GetString("WebKassa.ShiftTotalTemplateFileName", resourceCulture);
            }
        }

        internal static string WebKassa_SlipTemplateFileName {
            get {
                return ResourceManager.GetString("WebKassa.SlipTemplateFileName", resourceCulture);
            }
        }

        internal static string WebKassa_UniqueCashboxNumber {
            get {
                return ResourceManager.GetString("WebKassa.UniqueCashboxNumber", resourceCulture);
            }
        }

        internal static string WebKassa_ZXReportTemplateFileName {
            get {
                return ResourceManager.GetString("WebKassa.ZXReportTemplateFileName", resourceCulture);
            }
        }

        internal static string WelcomeText {
            get {
                return ResourceManager.GetString("WelcomeText", resourceCulture);
            }
        }

        internal static string Where {
            get {
                return ResourceManager.GetString("Where", resourceCulture);
            }
        }

        internal static string Zebra_FooterText {
            get {
                return ResourceManager.GetString("Zebra.FooterText", resourceCulture);
            }
        }

        internal static string Zebra_HeaderText {
            get {
                return ResourceManager.GetString("Zebra.HeaderText", resourceCulture);
            }
        }
    }
}
