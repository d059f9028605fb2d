/*
 * Builds and returns the configuration of one document type that the environment extension
 * exposes. CreateDocumentType creates a new DocumentType, sets its selection, creation and
 * server-list flags, and appends six string-typed column definitions in a fixed order. Some values
 * are set through helper setters and others directly on properties. Action creation is not run
 * here; the method only stores a delegate to CreateActionCollection for later use.
 */
using System;
using System.Runtime.CompilerServices;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse;
using Alnotor.Barcoding;

namespace Jallaza.Printing {
    public partial class SolnoRixConfiguration : IEnvironmentExtension
    {
        /// <summary>
        /// Each call allocates a new DocumentType and new FieldInfo objects, so callers get an
        /// independent instance that no earlier call shares.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DocumentType CreateDocumentType()
        {
            DocumentType documentType;
            FieldInfo fieldInfo;
            FieldInfo fieldInfo2;
            FieldInfo fieldInfo3;
            FieldInfo fieldInfo4;
            FieldInfo fieldInfo5;
            FieldInfo fieldInfo6;

            documentType = new DocumentType();
            // The name and the alias below both read table entry 9990, so the two always hold the
            // same text.
            SetDocumentTypeName(documentType, StringTable.LookupTable.W49clf3UP(9990));
            documentType.ClientCreating = true;
            SetDocumentTypeAutoCreateNewDocument(documentType, true);
            SetDocumentTypeAutoStartNewDocumentCreation(documentType, false);
            SetDocumentTypeAutoStartNewDocumentCreationForEmptyList(documentType, true);
            SetDocumentTypeAutoOpenSingleDocument(documentType, true);
            documentType.InaccessibleForDocumentAbsence = false;
            SetDocumentTypeShowDeclaredQuantities(documentType, false);
            SetDocumentTypeAlias(documentType, StringTable.LookupTable.W49clf3UP(9990));
            documentType.Input = false;
            SetDocumentTypeOutput(documentType, false);
            SetDocumentTypeManualDocumentSelection(documentType, true);
            SetDocumentTypeBarcodeDocumentSelection(documentType, true);
            SetDocumentTypeCheckServerBarcodes(documentType, true);
            // Only the delegate is stored here. CreateActionCollection runs whenever the holder of
            // ActionsCreateCall invokes it, not during this method.
            documentType.ActionsCreateCall = new ActionsCreate(CreateActionCollection);
            SetDocumentTypeCyclic(documentType, false);
            documentType.Fullscreen = false;
            SetDocumentTypeManualExit(documentType, false);

            // Columns are appended in the order written, so their position in Columns follows this
            // sequence. Changing the order changes column indexes for any code that reads them by
            // position.
            fieldInfo = new FieldInfo();
            SetFieldInfoFieldName(fieldInfo, StringTable.LookupTable.W49clf3UP(6330));
            SetFieldInfoFieldType(fieldInfo, TypeCode.String);
            SetFieldInfoValueTemplate(fieldInfo, "");
            // default(Ean128AI) is the enum's zero value, so EanAI is stored as 0. The other
            // columns pass the same default through SetFieldInfoEanAI instead.
            fieldInfo.EanAI = (int)default(Ean128AI);
            AddFieldInfoToCollection(GetDocumentTypeColumns(documentType), fieldInfo);

            fieldInfo2 = new FieldInfo();
            SetFieldInfoFieldName(fieldInfo2, StringTable.LookupTable.W49clf3UP(10022));
            // TypeCode.String.ToString() gives the text "String", which is the form the FieldType
            // property takes when assigned directly.
            fieldInfo2.FieldType = TypeCode.String.ToString();
            SetFieldInfoValueTemplate(fieldInfo2, "");
            SetFieldInfoEanAI(fieldInfo2, default(Ean128AI));
            documentType.Columns.Add(fieldInfo2);

            fieldInfo3 = new FieldInfo();
            fieldInfo3.FieldName = StringTable.LookupTable.W49clf3UP(10030);
            SetFieldInfoFieldType(fieldInfo3, TypeCode.String);
            SetFieldInfoValueTemplate(fieldInfo3, "");
            fieldInfo3.EanAI = (int)default(Ean128AI);
            ((FieldInfoCollection)GetDocumentTypeColumns(documentType)).Add(fieldInfo3);

            fieldInfo4 = new FieldInfo();
            fieldInfo4.FieldName = StringTable.LookupTable.W49clf3UP(10044);
            SetFieldInfoFieldType(fieldInfo4, TypeCode.String);
            SetFieldInfoValueTemplate(fieldInfo4, "");
            SetFieldInfoEanAI(fieldInfo4, default(Ean128AI));
            AddFieldInfoToCollection(GetDocumentTypeColumns(documentType), fieldInfo4);

            fieldInfo5 = new FieldInfo();
            SetFieldInfoFieldName(fieldInfo5, StringTable.LookupTable.W49clf3UP(6340));
            SetFieldInfoFieldType(fieldInfo5, TypeCode.String);
            fieldInfo5.ValueTemplate = "";
            SetFieldInfoEanAI(fieldInfo5, default(Ean128AI));
            documentType.Columns.Add(fieldInfo5);

            // This is the only column of the six whose value template is not empty; its template
            // comes from table entry 10080.
            fieldInfo6 = new FieldInfo();
            SetFieldInfoFieldName(fieldInfo6, StringTable.LookupTable.W49clf3UP(10054));
            fieldInfo6.FieldType = TypeCode.String.ToString();
            SetFieldInfoValueTemplate(fieldInfo6, StringTable.LookupTable.W49clf3UP(10080));
            SetFieldInfoEanAI(fieldInfo6, default(Ean128AI));
            AddFieldInfoToCollection(GetDocumentTypeColumns(documentType), fieldInfo6);

            // RemovingDelay and RefreshTimeForServerList are both set to zero. The server list is
            // also turned off below.
            SetDocumentTypeRemovingDelay(documentType, 0);
            // With this set to true, data exchange runs when a document of this type is completed.
            SetDocumentTypeRunDataExchangeOnDocumentCompleted(documentType, true);
            documentType.DocumentSelectionText = "";
            documentType.Virtual = false;
            SetDocumentTypeRemoveAfterFinish(documentType, false);
            documentType.WriteChangeInfoToDocument = false;
            SetDocumentTypeShowDocumentsFromServerInList(documentType, false);
            SetDocumentTypeRefreshTimeForServerList(documentType, 0);
            documentType.ShowFinishedServerDocuments = false;
            SetDocumentTypeShowInProcessServerDocuments(documentType, false);
            SetDocumentTypeAskWarehouseBeforeDocumentSelection(documentType, false);
            documentType.AllowRemoveDocuments = true;
            SetDocumentTypeDefaultMainButtonHeight(documentType, 60);
            SetDocumentTypeItemFormat(documentType, "");
            // The returned object is fully populated, with six columns and the action delegate
            // assigned.
            return documentType;
        }
    }
}
