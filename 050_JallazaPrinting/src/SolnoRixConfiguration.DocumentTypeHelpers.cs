/*
 * Lets callers that hold only plain object references configure clear-session actions, document
 * types, field descriptions and operations, and add fields and operations to their collections.
 * Each helper casts its target to one concrete type and then reads or writes a single member. A
 * wrong-typed target therefore throws InvalidCastException, and a null target throws
 * NullReferenceException; neither is silently ignored. The string-valued setters take object and
 * cast it to string, so null passes through but any other type throws. The getters hand back the
 * member objects themselves, so callers can inspect or fill them, and every method is marked
 * NoInlining so the runtime keeps it as its own call.
 */
using System;

using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse;

using Alnotor.Barcoding;
using System.Runtime.CompilerServices;

namespace Jallaza.Printing
{
    public partial class SolnoRixConfiguration : IEnvironmentExtension
    {
        /// <summary>
        /// Writes the All flag of a ClearSessionAction, and the target must be that exact type
        /// family or the cast fails before anything is written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetClearSessionAll(object target, bool value)
        {
            ((ClearSessionAction)target).All = value;
        }

        /// <summary>
        /// Returns KeyNames untyped, so the caller must cast it to its real type before it can read
        /// or change the key names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetClearSessionKeyNames(object target)
        {
            return ((ClearSessionAction)target).KeyNames;
        }

        /// <summary>
        /// The value is cast to string: passing null sets Name to null, while passing a boxed int
        /// throws InvalidCastException and leaves Name unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeName(object target, object value)
        {
            ((DocumentType)target).Name = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeAutoCreateNewDocument(object target, bool value)
        {
            ((DocumentType)target).AutoCreateNewDocument = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeAutoStartNewDocumentCreation(object target, bool value)
        {
            ((DocumentType)target).AutoStartNewDocumentCreation = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeAutoStartNewDocumentCreationForEmptyList(object target, bool value)
        {
            ((DocumentType)target).AutoStartNewDocumentCreationForEmptyList = value;
        }

        /// <summary>
        /// Maps the single-document auto-open setting onto the DocumentType property
        /// AutoOpenSigleDocument, using the name as that property is declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeAutoOpenSingleDocument(object target, bool value)
        {
            ((DocumentType)target).AutoOpenSigleDocument = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeShowDeclaredQuantities(object target, bool value)
        {
            ((DocumentType)target).ShowDeclaredQuantities = value;
        }

        /// <summary>
        /// Alias follows the same string-cast rule as Name, so null is stored as null and
        /// non-string values throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeAlias(object target, object value)
        {
            ((DocumentType)target).Alias = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeOutput(object target, bool value)
        {
            ((DocumentType)target).Output = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeManualDocumentSelection(object target, bool value)
        {
            ((DocumentType)target).ManualDocumentSelection = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeBarcodeDocumentSelection(object target, bool value)
        {
            ((DocumentType)target).BarcodeDocumentSelection = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeCheckServerBarcodes(object target, bool value)
        {
            ((DocumentType)target).CheckServerBarcodes = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeCyclic(object target, bool value)
        {
            ((DocumentType)target).Cyclic = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeManualExit(object target, bool value)
        {
            ((DocumentType)target).ManualExit = value;
        }

        /// <summary>
        /// FieldName takes the value only after a string cast, so a null value clears it and any
        /// other non-string type throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldInfoFieldName(object target, object value)
        {
            ((FieldInfo)target).FieldName = (string)value;
        }

        /// <summary>
        /// Stores the enum's name text, not its number: TypeCode.Int32 becomes "Int32" and
        /// TypeCode.String becomes "String".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldInfoFieldType(object target, TypeCode value)
        {
            ((FieldInfo)target).FieldType = value.ToString();
        }

        /// <summary>
        /// ValueTemplate is set through the same string cast as the other text setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldInfoValueTemplate(object target, object value)
        {
            ((FieldInfo)target).ValueTemplate = (string)value;
        }

        /// <summary>
        /// Columns is returned untyped, and AddFieldInfoToCollection casts its target to
        /// FieldInfoCollection, so this object works there only if Columns is of that type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDocumentTypeColumns(object target)
        {
            return ((DocumentType)target).Columns;
        }

        /// <summary>
        /// Both arguments are cast before Add runs, so a non-FieldInfo value throws and nothing is
        /// added. The int that FieldInfoCollection.Add returns is passed back unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddFieldInfoToCollection(object target, object value)
        {
            return ((FieldInfoCollection)target).Add((FieldInfo)value);
        }

        /// <summary>
        /// Stores the enum's underlying integer, so an unnamed value cast into Ean128AI is kept as
        /// its raw number too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldInfoEanAI(object target, Ean128AI value)
        {
            ((FieldInfo)target).EanAI = (int)value;
        }

        /// <summary>
        /// RemovingDelay is copied as given, with no range check here, so zero or negative values
        /// reach DocumentType unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeRemovingDelay(object target, int value)
        {
            ((DocumentType)target).RemovingDelay = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeRunDataExchangeOnDocumentCompleted(object target, bool value)
        {
            ((DocumentType)target).RunDataExchangeOnDocumentCompleted = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeRemoveAfterFinish(object target, bool value)
        {
            ((DocumentType)target).RemoveAfterFinish = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeShowDocumentsFromServerInList(object target, bool value)
        {
            ((DocumentType)target).ShowDocumentsFromServerInList = value;
        }

        /// <summary>
        /// RefreshTimeForServerList is copied without validation, in the same way as RemovingDelay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeRefreshTimeForServerList(object target, int value)
        {
            ((DocumentType)target).RefreshTimeForServerList = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeShowInProcessServerDocuments(object target, bool value)
        {
            ((DocumentType)target).ShowInProcessServerDocuments = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeAskWarehouseBeforeDocumentSelection(object target, bool value)
        {
            ((DocumentType)target).AskWarehouseBeforeDocumentSelection = value;
        }

        /// <summary>
        /// DefaultMainButtonHeight is copied directly, so any int, including zero, is accepted at
        /// this point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeDefaultMainButtonHeight(object target, int value)
        {
            ((DocumentType)target).DefaultMainButtonHeight = value;
        }

        /// <summary>
        /// ItemFormat uses the string cast, so only string or null values get through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeItemFormat(object target, object value)
        {
            ((DocumentType)target).ItemFormat = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeInput(object target, bool value)
        {
            ((DocumentType)target).Input = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeFullscreen(object target, bool value)
        {
            ((DocumentType)target).Fullscreen = value;
        }

        /// <summary>
        /// DocumentSelectionText follows the same string-cast rule as the other text properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeDocumentSelectionText(object target, object value)
        {
            ((DocumentType)target).DocumentSelectionText = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeVirtual(object target, bool value)
        {
            ((DocumentType)target).Virtual = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeWriteChangeInfoToDocument(object target, bool value)
        {
            ((DocumentType)target).WriteChangeInfoToDocument = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeShowFinishedServerDocuments(object target, bool value)
        {
            ((DocumentType)target).ShowFinishedServerDocuments = value;
        }

        /// <summary>
        /// Sets the Operation name through a string cast, so a null value is stored and a
        /// non-string value throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOperationName(object target, object value)
        {
            ((Operation)target).Name = (string)value;
        }

        /// <summary>
        /// InheritableBool is passed through as is, unlike the DocumentType Fullscreen setter,
        /// which takes a plain bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOperationFullscreen(object target, InheritableBool value)
        {
            ((Operation)target).Fullscreen = value;
        }

        /// <summary>
        /// Parameters comes back as object for the caller to cast before filling or reading it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOperationParameters(object target)
        {
            return ((Operation)target).Parameters;
        }

        /// <summary>
        /// Returns comes back untyped in the same way as Parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOperationReturns(object target)
        {
            return ((Operation)target).Returns;
        }

        /// <summary>
        /// Casts the collection and then the operation before calling Add, so a mismatched value
        /// throws and leaves the collection unchanged. The int that OperationCollection.Add returns
        /// is passed straight through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddOperationToCollection(object target, object value)
        {
            return ((OperationCollection)target).Add((Operation)value);
        }
    }
}
