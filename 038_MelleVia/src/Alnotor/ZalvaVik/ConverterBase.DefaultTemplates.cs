/*
 * Builds default download templates for a document type and turns template text lines into
 * template sections and items. CreateDefaultDownloadTemplate makes a "Document" section of fixed
 * document paths and the type's own fields, then adds item sections from
 * CreateDefaultDocumentItemsSection. ReadAndFormatFieldsString splits and trims one template line,
 * and FillDocumentTemplateItemInfo turns its entries into items of a section.
 * CheckAndReturnTableSchema settles column names from analysed names or a header row. InitWriter
 * or InitReader stores the provider in mainExchanger, so one of them must run before WriteRow; the
 * read methods here return false or null unless a subclass overrides them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Collections;

using Alnotor.Warehouse;
using Alnotor.Warehouse.Data;
using Alnotor.ZalvaVik.Data.SPD;

namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// Base for all converters
    /// </summary>
    public abstract partial class ConverterBase : IDataConverter, IDisposable
    {
        /// <summary>
        /// Creates default parameters 
        /// </summary>
        /// <returns></returns>
        protected DocumentTemplateInfo CreateDefaultDownloadTemplate(DocumentType docType)
        {
            // A null document type gives a null template, not an empty one, so callers must check
            // the result.
            if (docType == null)
                return null;

            DocumentTemplateInfo tmplInfo = new DocumentTemplateInfo(docType.DocumentTypeName);

            // Document section
            DocumentTemplateSectionInfo sectionDocument = new DocumentTemplateSectionInfo("Document");
            // The fixed entries are added first and in this order, so they always come before the
            // type-specific fields in the section.
            sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, "Warehouse.Document.$$DocumentDate"));
            sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, "Warehouse.Document.$DocumentType.$Name"));
            sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, "Warehouse.Document.$$DocID"));
            sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, "Warehouse.Document.$$BarcodeString"));
            sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, "DocumentField05"));
            sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, "DocumentField06"));
            sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, "DocumentField07"));
            sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, "DocumentField08"));
            sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, "DocumentField09"));
            sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, "DocumentField10"));
            sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, "DocumentField11"));
            sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, "DocumentField12"));
            sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, "DocumentField13"));
            sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, "DocumentField14"));
            sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, "DocumentField15"));

            // The document type's own fields follow the fixed entries, and names that repeat a
            // fixed entry are not filtered out.
            foreach (FieldInfo field in docType.Fields)
            {
                sectionDocument.Items.Add(new DocumentTemplateItemInfo(sectionDocument, field.FieldName));
            }

            tmplInfo.Sections.Add(sectionDocument);

            // Sections by columns
            DocumentTemplateSectionInfo[] sectionsColumns = CreateDefaultDocumentItemsSection(docType, "Columns");

            // Only the single name "Columns" is passed, so one item section follows the "Document"
            // section.
            foreach (DocumentTemplateSectionInfo column in sectionsColumns)
            {
                tmplInfo.Sections.Add(column);
            }

            return tmplInfo;
        }

        /// <summary>
        /// Creates default section for document items
        /// </summary>
        /// <param name="docType"></param>
        /// <param name="sectionNames"></param>
        /// <returns></returns>
        private DocumentTemplateSectionInfo[] CreateDefaultDocumentItemsSection(DocumentType docType, params string[] sectionNames)
        {
            List<DocumentTemplateSectionInfo> sections = new List<DocumentTemplateSectionInfo>();

            // A null name array, or a call with no names, gives an empty array, so no item
            // sections are added.
            if (sectionNames != null)
            {
                for (int i = 0; i < sectionNames.Length; i++)
                {
                    // Each named section gets its own item list, and the same fixed paths and
                    // docType.Items are repeated in every one of them.
                    DocumentTemplateSectionInfo sectionDocumentItems = new DocumentTemplateSectionInfo(sectionNames[i]);
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "$$$TableAlias"));
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "$DocumentType.$Name"));
                    // The whole string, including the part in braces after the colon, is handed to
                    // the item constructor unchanged.
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "$.Amount.FormattedValue:{Caption=Warehouse.Document.$DocumentType.$AmountAlias,ReadOnly=True,DefaultToField=Warehouse.Document.$DocumentType.$AmountField}"));
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "$.Article"));
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "$.ArticleInfo.$Article.$Description"));
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "$.ArticleKey.$$Order"));
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "$.ArticleKey.$Source.$Name.FormattedValue"));
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "$.ArticleKey.$SubArticle.$Name"));
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "$.DocumentRowPrice.$Price.$Name"));
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "ItemField10"));
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "ItemField11"));
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "ItemField12"));
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "ItemField13"));
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "ItemField14"));
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "ItemField15"));
                    sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, "ItemField16"));

                    foreach (FieldInfo field in docType.Items)
                    {
                        sectionDocumentItems.Items.Add(new DocumentTemplateItemInfo(sectionDocumentItems, field.FieldName));
                    }

                    sections.Add(sectionDocumentItems);
                }
            }

            return sections.ToArray();
        }

        /// <summary>
        /// Generate document table section schema.
        /// </summary>
        /// <param name="docTable"></param>
        /// <returns></returns>
        private DocumentTemplateSectionInfo CreateDefaultDocumentTableSection(DocumentTableInfo docTable)
        {
            // docTable must not be null; the section takes the table's FieldName and gets one item
            // per field, in field order.
            DocumentTemplateSectionInfo section = new DocumentTemplateSectionInfo(docTable.FieldName);
            foreach (FieldInfo field in docTable.Fields)
            {
                section.Items.Add(new DocumentTemplateItemInfo(section, field.FieldName));
            }

            return section;
        }

        /// <summary>
        /// Read and Format field and values for document template item string representation
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected List<string> ReadAndFormatFieldsString(string value)
        {
            // An empty string counts as missing and throws just as null does.
            if (string.IsNullOrEmpty(value))
                throw new ArgumentNullException("value");

            // Splitting uses TemplateStringSeparator; a null or empty split result gives null.
            var elements = CsvParser.ParseLine(value, TemplateStringSeparator, 0);
            if (elements == null || elements.Count == 0)
                return null;

            //trim extra separators from the end
            var endIndex = elements.Count - 1;
            // This scans back from the last element to the last one that is not blank. For
            // elements "A", "B", " ", "" it stops at index 1, so the two trailing entries are
            // dropped; if every element is blank, endIndex ends at -1.
            for (; endIndex >= 0; --endIndex)
                if (!string.IsNullOrEmpty((elements[endIndex] as string).Trim()))
                    break;

            // The list is created only inside the loop, so an all-blank line returns null instead
            // of an empty list.
            List<string> result = null;
            for (var index = 0; index <= endIndex; ++index)
            {
                if (result == null)
                    result = new List<string>();

                var currentElement = elements[index] as string;
                // An empty interior entry becomes "?" so later entries keep their positions. A
                // whitespace-only entry is not empty, so trimming turns it into "" rather than
                // "?".
                if (!string.IsNullOrEmpty(currentElement))
                    currentElement = currentElement.Trim();
                else
                    currentElement = "?";

                result.Add(currentElement);
            }

            return result;
        }

        /// <summary>
        /// Check and return the Schema/Header of table
        /// </summary>
        /// <param name="fieldNames">Fields from analises</param>
        /// <param name="headers">Values from headers</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] CheckAndReturnTableSchema(List<string> fieldNames, IList headers)
        {
            bool headerUsed = false;
            // With no analysed names but a non-empty header row, the header values become the
            // names: empty values become "?" and the rest pass through TrimBracesAndQuotes.
            if ((fieldNames == null || fieldNames.Count == 0) && headers != null && headers.Count > 0)
            {
                fieldNames = new List<string>();
                foreach (string value in ConvertValues(headers))
                {
                    string valueToAdd = null;

                    if (string.IsNullOrEmpty(value))
                        valueToAdd = "?";
                    else
                        valueToAdd = ExchangeHelper.TrimBracesAndQuotes(value);

                    fieldNames.Add(valueToAdd);
                }
                headerUsed = true;
            }
            if (fieldNames != null)
            {
                if (!headerUsed)
                {
                    // On the analysed-names path, having more names than header values is an
                    // error; fewer names is allowed.
                    if (headers != null && headers.Count > 0 && fieldNames.Count > headers.Count)
                        throw new Exception("ExchangeFile header metadata is greater than values count!");
                    for (int i = 0; i < fieldNames.Count; i++)
                    {
                        // Empty names are rejected only on this path, because the header path has
                        // already replaced them with "?".
                        if (string.IsNullOrEmpty(fieldNames[i]))
                            throw new Exception("ExchangeFile header contains empty value!");
                        fieldNames[i] = ExchangeHelper.TrimBracesAndQuotes(fieldNames[i]);
                    }
                }

                // An empty analysed list with no headers still returns an empty array. The throw
                // below happens only when there are no names and no usable header row.
                return fieldNames.ToArray();
            }
            else
                throw new Exception("ExchangeFile header is empty!");
        }

        protected virtual bool InitWriter(string filename) {
            // The provider is stored in mainExchanger for WriteRow, and a null provider makes this
            // return false without initialising anything.
            mainExchanger = CreateProvider();
            if (mainExchanger == null) return false;
            return mainExchanger.InitProvider(filename, ExchangeDirection.To);
        }

        protected virtual bool InitReader(TextReader reader)
        {
            // The base class does not read from a TextReader; subclasses that support it override
            // this method.
            return false;
        }

        protected virtual bool InitReader(string filename) {
            // The provider is opened in the From direction here, while InitWriter opens it in the
            // To direction.
            mainExchanger = CreateProvider();
            return mainExchanger.InitProvider(filename, ExchangeDirection.From);
        }

        protected virtual IList ReadNextRowForTable(bool readNull = true)
        {
            int rowIndex;
            // The row index from GeneralReadNextRow is dropped, and only the row values are
            // returned.
            return GeneralReadNextRow(out rowIndex, readNull);
        }

        protected virtual IList GeneralReadNextRow(out int rowIndex, bool readNull = true)
        {
            // By default there is no row: the index is -1 and the result is null.
            rowIndex = -1;
            return null;
        }

        protected virtual object ReadNextExchangerRawData(bool readNull = true)
        {
            return null;
        }

        protected virtual void WriteRow(object data) {
            // This depends on mainExchanger having been set by InitWriter beforehand.
            mainExchanger.SendData(data);
        }

        protected virtual void FillDocumentTemplateItemInfo(DocumentTemplateSectionInfo parentSection, string strLineText) {
            if (parentSection == null)
                throw new ArgumentNullException("parentSection");

            // ReadAndFormatFieldsString throws on an empty line and returns null when every entry
            // is blank, in which case no items are added.
            var fields = ReadAndFormatFieldsString(strLineText);
            if (fields != null && fields.Count > 0)
            {
                foreach (string fieldName in fields)
                {
                    // Whitespace-only entries come back from ReadAndFormatFieldsString as "", so
                    // they end up here and throw.
                    if (string.IsNullOrEmpty(fieldName))
                        throw new ArgumentException("Definition of DefaultExchangeTemplate contains invalid format");

                    // Braces are stripped only to form the item name, and the name may then be
                    // replaced by TranslateObsoleteName; the obsolete flag is not used afterwards.
                    var parsedFieldName = fieldName.TrimStart('{').TrimEnd('}');
                    bool obsolete;
                    parsedFieldName = DocumentNames.TranslateObsoleteName(parsedFieldName, out obsolete);

                    var item = new DocumentTemplateItemInfo(parentSection, parsedFieldName);
                    // ParseAndFillFields gets the original entry with its braces, not the trimmed
                    // and translated name.
                    item.ParseAndFillFields(fieldName);
                    parentSection.Items.Add(item);
                }
            }
        }
    }
}
