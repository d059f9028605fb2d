/*
 * Thin static adapters that take their reference arguments as object, cast each to the one type
 * the target member expects, and make a single call, property read or property write. Through
 * them, converter code reaches providers, import and table processors, documents, event arguments,
 * collections, strings and the file system with uniform object-typed calls. Every method is marked
 * NoInlining, so each stays a separate call frame instead of being merged into its caller. The
 * adapters keep no state and check nothing: a wrong type throws InvalidCastException at the cast,
 * and a null object whose member is called throws NullReferenceException.
 */
namespace Alnotor.ZalvaVik
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using Alnotor.Warehouse;

    /// <summary>Базовый класс конвертеров из внешних форматов в формат системы и наоборот</summary>
    public abstract partial class ConverterBase : IDataConverter, IDisposable
    {
        /// <summary>
        /// The provider here must implement IDataProvider, while the upload and lookup adapters
        /// below cast to IStorageAccessProvider, so one object passed to both kinds must implement
        /// both interfaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseProviderExchange(object provider)
        {
            ((IDataProvider)provider).CloseExchange();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResetProviderExchange(object provider)
        {
            // The bool from ResetExchange is returned unchanged and unboxed, so callers can branch
            // on it directly.
            return ((IDataProvider)provider).ResetExchange();
        }

        /// <summary>
        /// Count is read through the non-generic ICollection, so arrays, ArrayList and
        /// List&lt;T&gt; all pass the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCollectionCount(object collection)
        {
            return ((ICollection)collection).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCollectionEnumerator(object collection)
        {
            // The enumerator comes back as object and must be cast to IEnumerator before MoveNext;
            // changing a standard collection while enumerating invalidates it.
            return ((IEnumerable)collection).GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListItem(object list, int index)
        {
            // Valid indexes run from 0 to Count - 1; ArrayList and List<T> throw
            // ArgumentOutOfRangeException outside that range.
            return ((IList)list)[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileNameOf(object path)
        {
            // Returns the part after the last directory separator, for example "C:\data\in.csv"
            // gives "in.csv"; a path ending in a separator gives an empty string and a null path
            // gives null.
            return Path.GetFileName((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallInitReader(object converter, object reader)
        {
            // The reader may be any TextReader, such as a StreamReader or StringReader; the bool
            // from InitReader is passed on as is.
            return ((ConverterBase)converter).InitReader((TextReader)reader);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallIsReadedValid(object converter, object values)
        {
            // An ArrayList, such as CsvParser.ParseLine returns, satisfies the IList cast.
            return ((ConverterBase)converter).IsReadedValid((IList)values);
        }

        /// <summary>
        /// columnNames must be a real string[] at run time; a List&lt;string&gt; fails the cast and
        /// must first go through ToStringArray.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BeginUploadTable(object provider, object columnNames, object tableName, bool flag)
        {
            ((IStorageAccessProvider)provider).BeginUploadTableArr((string[])columnNames, (string)tableName, flag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallConvertValues(object converter, object fields)
        {
            // The result goes back as object; to be passed on to AddRowToUploadTable it has to be
            // an object[] at run time.
            return ((ConverterBase)converter).ConvertValues((IList)fields);
        }

        /// <summary>
        /// Through array covariance a string[] also passes the object[] cast, but a
        /// List&lt;object&gt; does not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddRowToUploadTable(object provider, object values)
        {
            ((IStorageAccessProvider)provider).AddRowToUploadTableArr((object[])values);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EndUploadTable(object provider)
        {
            return ((IStorageAccessProvider)provider).EndUploadTableArr();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetArgsRows(object args)
        {
            // Rows comes back as object; SetArgsRows casts whatever it is given to RowCollection,
            // so only that type or null can be stored back.
            return ((TableExchangeEventArgs)args).Rows;
        }

        /// <summary>
        /// Handled takes the given value as is, so passing false clears an earlier true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetArgsHandled(object args, bool handled)
        {
            ((TableExchangeEventArgs)args).Handled = handled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallOnPreTableRow(object processor, object table)
        {
            // The processor's result is returned as object; SetArgsRow casts it to Row, so only a
            // Row or null can be written back.
            return ((ITableProcessor)processor).OnPreTableRow((DocumentTableInfo)table);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetArgsRow(object args, object row)
        {
            ((TableExchangeEventArgs)args).Row = (Row)row;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetArgsRow(object args)
        {
            return ((TableExchangeEventArgs)args).Row;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallOnPreTable(object processor, object table)
        {
            // OnPreTable's result returns uncast; storing it through SetArgsRows needs a
            // RowCollection or null.
            return ((ITableProcessor)processor).OnPreTable((DocumentTableInfo)table);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetArgsRows(object args, object rows)
        {
            ((TableExchangeEventArgs)args).Rows = (RowCollection)rows;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SplitString(object text, object separators)
        {
            // Split keeps empty entries: "a;;b" with ';' gives three items, the middle one empty;
            // a null or empty separators array splits on white space instead. SplitStringValues
            // below does the same split.
            return ((string)text).Split((char[])separators);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProviderEnvironment(object provider)
        {
            // GetEnvironment, GetTableInfos and GetProducts results come back uncast as object,
            // and the caller casts them to the provider's types.
            return ((IStorageAccessProvider)provider).GetEnvironment();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProviderTableInfos(object provider)
        {
            return ((IStorageAccessProvider)provider).GetTableInfos();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProviderProducts(object provider)
        {
            return ((IStorageAccessProvider)provider).GetProducts();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerText(object text)
        {
            // ToLower follows the current culture, so the result can differ by locale, for example
            // for "I" under Turkish rules.
            return ((string)text).ToLower();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDirectoryFiles(object path, object pattern)
        {
            // Returns full paths of matching files in that directory only, not its subdirectories;
            // a missing directory throws DirectoryNotFoundException.
            return Directory.GetFiles((string)path, (string)pattern);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextEndsWith(object text, object ending)
        {
            // EndsWith(string) compares by culture, while TextContains compares ordinally; an
            // empty ending always gives true.
            return ((string)text).EndsWith((string)ending);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToStringArray(object list)
        {
            // ToArray copies the items, so later changes to the list leave the array as it was.
            return ((List<string>)list).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SplitStringValues(object text, object separators)
        {
            return ((string)text).Split((char[])separators);
        }

        /// <summary>
        /// The target array needs room from index on: copying 3 items at index 2 needs a length of
        /// at least 5, or CopyTo throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyCollectionTo(object collection, object array, int index)
        {
            ((ICollection)collection).CopyTo((Array)array, index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BeginUploadCells(object provider, object columnNames, bool flag)
        {
            ((IStorageAccessProvider)provider).BeginUploadCellsArr((string[])columnNames, flag);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddCellToUpload(object provider, object values)
        {
            ((IStorageAccessProvider)provider).AddCellToUploadArr((object[])values);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EndUploadCells(object provider)
        {
            return ((IStorageAccessProvider)provider).EndUploadCellsArr();
        }

        /// <summary>
        /// The four bools go on in the order isAll, showBarcode, flag, update; swapping two still
        /// compiles but changes their meaning.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BeginUploadProducts(object provider, object columnNames, bool isAll, bool showBarcode, bool flag, bool update)
        {
            ((IStorageAccessProvider)provider).BeginUploadProductsArr((string[])columnNames, isAll, showBarcode, flag, update);
        }

        /// <summary>
        /// RemoveAt shifts later items down one place, so a forward index loop that removes must
        /// not advance past the item that moved in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveListItemAt(object list, int index)
        {
            ((IList)list).RemoveAt(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddProductToUpload(object provider, object values)
        {
            ((IStorageAccessProvider)provider).AddProductToUploadArr((object[])values);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool EndUploadProducts(object provider)
        {
            return ((IStorageAccessProvider)provider).EndUploadProductsArr();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPalletBarcode(object pallet, object barcode)
        {
            ((Pallet)pallet).Barcode = (string)barcode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddPallet(object pallets, object pallet)
        {
            // Passes on the int that PalletCollection.Add returns.
            return ((PalletCollection)pallets).Add((Pallet)pallet);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetProviderPallets(object provider, object pallets)
        {
            ((IStorageAccessProvider)provider).SetPallets((PalletCollection)pallets);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallImportDocument(object converter, object fileName)
        {
            ((ConverterBase)converter).ImportDocument((string)fileName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TextContains(object text, object value)
        {
            // Contains compares ordinally and case-sensitively; an empty value gives true.
            return ((string)text).Contains((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDocumentTypeAlias(object documentType)
        {
            return ((DocumentType)documentType).Alias;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallOnPreImport(object processor, object provider, object documentType)
        {
            return ((IDocumentImportProcessor)processor).OnPreImport((IStorageAccessProvider)provider, (DocumentType)documentType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsProcessorImportFullDocument(object processor)
        {
            return ((IDocumentImportProcessor)processor).IsImportFullDocument;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallImportDocFull(object processor, object documentType, object path, object id, object name)
        {
            // path, id and name must each be a string or null; the imported result comes back as
            // object.
            return ((IDocumentImportProcessor)processor).ImportDocFull((DocumentType)documentType, (string)path, (string)id, (string)name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CallConvertDocumentForUpload(object converter, object docPath, object documentType)
        {
            return ((ConverterBase)converter).ConvertDocumentForUpload((string)docPath, (DocumentType)documentType);
        }

        /// <summary>
        /// DateTime is passed by value, so this setter needs no cast or boxing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentCreateDate(object document, DateTime date)
        {
            ((Document)document).CreateDate = date;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentTypeName(object document, object typeName)
        {
            ((Document)document).DocumentTypeName = (string)typeName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentAppointment(object document, object appointment)
        {
            ((Document)document).Appointment = (string)appointment;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallOnPostImport(object processor, object documentType, object document)
        {
            ((IDocumentImportProcessor)processor).OnPostImport((DocumentType)documentType, (Document)document);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDocumentWarehouseId(object document)
        {
            // WarehouseId comes back as object; SetDocumentWarehouseId casts its argument back to
            // string.
            return ((Document)document).WarehouseId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProviderWarehouses(object provider)
        {
            return ((IStorageAccessProvider)provider).GetWarehouses();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWarehouseAt(object warehouses, int index)
        {
            // Valid indexes run from 0 to the collection's count minus one.
            return ((WarehouseCollection)warehouses)[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWarehouseId(object warehouse)
        {
            return ((Alnotor.Warehouse.Warehouse)warehouse).Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentWarehouseId(object document, object warehouseId)
        {
            ((Document)document).WarehouseId = (string)warehouseId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid CreateGuid()
        {
            // Each call gives a new random Guid; SetDocumentId casts its id to string, so a Guid
            // from here must first be formatted, for example with ToString(), or that cast throws.
            return Guid.NewGuid();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentId(object document, object id)
        {
            ((Document)document).Id = (string)id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDocumentName(object document, object name)
        {
            ((Document)document).Name = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UploadProviderDocument(object provider, object document)
        {
            ((IStorageAccessProvider)provider).UploadDocument((Document)document);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuppressObjectFinalize(object target)
        {
            // GC.SuppressFinalize throws ArgumentNullException for null and only stops the
            // object's finalizer from running; it releases nothing itself.
            GC.SuppressFinalize(target);
        }

        /// <summary>
        /// Clear removes every processor entry but keeps the same dictionary instance usable for
        /// new entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearTableProcessors(object processors)
        {
            ((Dictionary<string, ITableProcessor>)processors).Clear();
        }
    }
}
