/*
 * Turns a Document into a nested object-array layout and reads that layout back. DocToArray builds
 * slot 0 as metadata name/value arrays, slot 1 as header name/value arrays, slots 2 and 3 as
 * declared and current item blocks, and slots 4 onward as non-empty tables paired with their
 * names. Every row block starts with a field-name array, followed by one value array per row in
 * the same column order. ArrayToDoc reads only slots 0 to 3. It routes metadata through
 * AssignMetadataFields and header and item values through FillObject, so table slots are not
 * restored.
 */
using System.Collections;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Holds no state; every member is static, so the class is only a namespace for the conversion
    /// helpers.
    /// </summary>
    internal class DocumentArrayConverter
    {
        /// <summary>
        /// These names are the metadata keys written into slot 0 by DocToArray and matched again by
        /// AssignMetadataFields when reading back.
        /// </summary>
        private const string DOCUMENT_ID = "ИдДокумента";
        private const string DOCUMENT_SMARTS_TYPENAME = "ТипДокументаSMARTS";
        private const string DOCUMENT_1C_TYPENAME = "ТипДокумента1C";
        private const string BUSINESS_PROCESS = "БизнесПроцесс";
        private const string DECLARED_QUANTITY = "КоличествоСтрокПлан";
        private const string CURRENT_QUANTITY = "КоличествоСтрокФакт";

        /// <summary>
        /// Result length is docItems.Count + 1, for example 2 fields and 3 rows give 4 elements,
        /// each row array holding 2 values; an empty list yields only the names row.
        /// </summary>
        private static object[] GetItemsArray(FieldInfoCollection docItemFields, IList docItems)
        {
            //Первая строка - поля; вторая - первая строка данных.
            object[] pArr = new object[docItems.Count + 1];

            //Индекс 0 - поля.
            object[] fldArr = GetFieldNamesArray(docItemFields);
            pArr[0] = fldArr;

            //Далее данные.
            for (int i = 0; i < docItems.Count; i++)
            {
                // Each item must be an Expandable; any other item becomes null here and the
                // GetField call below fails.
                Expandable tableRow = docItems[i] as Expandable;
                object[] docItemFieldData = new object[docItemFields.Count];

                for (int j = 0; j < docItemFields.Count; j++)
                {
                    // Values are looked up by alias when one is set, while the names row carries
                    // FieldName, so the two agree only for fields without an alias.
                    docItemFieldData[j] = tableRow.GetField(GetFieldName(docItemFields[j]));
                }

                pArr[i + 1] = docItemFieldData;
            }

            return pArr;
        }


        /// <summary>
        /// Оставляет в списке только поля, доступные для записи.
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        private static FieldInfoCollection FilterFields(FieldInfoCollection fields)
        {
            // Builds a new collection and leaves the input untouched; writable fields keep their
            // original order.
            FieldInfoCollection list = new FieldInfoCollection();

            foreach (FieldInfo i in fields)
            {
                if(!i.ReadOnly)
                {
                    list.Add(i);
                }
            }

            return list;
        }


        /// <summary>
        /// Emits FieldName, never the alias, so this array is the column header seen by the reader.
        /// </summary>
        private static object[] GetFieldNamesArray(FieldInfoCollection fields)
        {
            object[] arr = new object[fields.Count];
            for (int i = 0; i < fields.Count; i++)
            {
                arr[i] = fields[i].FieldName;
            }

            return arr;
        }

        /// <summary>
        /// Used for the document header; the value order matches GetFieldNamesArray for the same
        /// collection.
        /// </summary>
        private static object[] GetFieldValuesArray(FieldInfoCollection fields, Expandable obj)
        {
            object[] arr = new object[fields.Count];
            for (int i = 0; i < fields.Count; i++)
            {
                arr[i] = obj.GetField(GetFieldName(fields[i]));
            }

            return arr;
        }

        /// <summary>
        /// A null or empty alias falls back to FieldName.
        /// </summary>
        private static string GetFieldName(FieldInfo fld)
        {
            if (string.IsNullOrEmpty(fld.Alias))
                return fld.FieldName;

            return fld.Alias;
        }

        /// <summary>
        /// Throws ArgumentNullException for null arguments and a plain Exception when neither the
        /// environment nor the document type can be resolved; otherwise returns an array of length
        /// 4 plus the number of non-empty tables.
        /// </summary>
        internal static System.Array DocToArray(Document doc, StorageConnector connector)
        {
            if (doc == null)
                throw new System.ArgumentNullException("doc");

            if (connector == null)
                throw new System.ArgumentNullException("connector");

            // The shared Environment instance is preferred and the connector is asked only when it
            // is null.
            Environment env = Environment.Instance;
            if (env == null)
                env = connector.GetEnvironment();

            if (env == null)
                throw new System.Exception("Не удалось получить объект среды (Environment).");

            // The document type is needed only to look up table schemas, but it is checked before
            // anything is built, so an unknown type fails even for a document without tables.
            DocumentType docType = env.DocumentTypes.FindByName(doc.DocumentTypeName);

            if (docType == null)
                throw new System.Exception(string.Format("В конфигурации не найден тип документа {0}.", doc.DocumentTypeName));

            //Метаданные.
            //Имена полей метаданных.
            string[] metaArray = new string[6] { DOCUMENT_ID, DOCUMENT_SMARTS_TYPENAME, DOCUMENT_1C_TYPENAME, BUSINESS_PROCESS, DECLARED_QUANTITY, CURRENT_QUANTITY };
            //Значения полей метаданных.
            object[] metaValueArray = new object[6]
            {
                    doc.Id,
                    doc.DocumentTypeName,
                    doc.GetStringField(DOCUMENT_1C_TYPENAME),
                    doc.GetStringField("НастройкаБизнесПроцесса"),
                    doc.DeclaredItems.Count,
                    doc.CurrentItems.Count
            };

            //Массив имен и массив значений метаданных.
            object[] metaFields = new object[2]
            {
                    metaArray,
                    metaValueArray
            };

            //Шапка.
            FieldInfoCollection docFields = FilterFields(connector.GetDocumentAllFields(doc.DocumentTypeName, true));
            //Два массива на поля.
            object[] docFieldNameArray = GetFieldNamesArray(docFields);
            // The business process value in the metadata above is read from the field
            // "НастройкаБизнесПроцесса", and AssignMetadataFields writes it back to that same
            // field.
            object[] docFieldValueArray = GetFieldValuesArray(docFields, doc);

            // Index 0 holds names and index 1 holds values, aligned by position.
            object[] docFieldsArray = new object[2]
            {
                    docFieldNameArray,
                    docFieldValueArray
            };

            //Строки план.
            FieldInfoCollection docItemFields = FilterFields(connector.GetDocumentItemAllFields(doc.DocumentTypeName, true));
            // Declared and current items share one filtered field collection, so both blocks have
            // identical column layouts.
            object[] docDeclaredItemsArray = GetItemsArray(docItemFields, doc.DeclaredItems);
            //Строки факт.
            object[] docCurrentItemsArray = GetItemsArray(docItemFields, doc.CurrentItems);
            //Табличные части [0]имя таблицы, [1]поля/данные
            System.Collections.Generic.List<object[]> tablesList = new System.Collections.Generic.List<object[]>();
            if (doc.Tables.Count > 0)
            {
                foreach (DocumentTable table in doc.Tables)
                {
                    //Пустые таблицы не передаем.
                    if (table.Rows.Count == 0)
                        continue;

                    // Schema lookup tries the document type's own tables first, then the
                    // environment-wide tables; if both miss, columns come from the first row.
                    DocumentTableInfo tableInfo = docType.Tables.FindByName(table.Name);
                    if (tableInfo == null)
                        tableInfo = env.Tables.FindByName(table.Name);

                    FieldInfoCollection tableItemFields = null;
                    if (tableInfo != null)
                    {
                        tableItemFields = FilterFields(tableInfo.Fields);
                    }
                    else
                    {
                        //Описания таблицы в конфигурации нет - берем поля из первой строки.
                        tableItemFields = new FieldInfoCollection();
                        // Row 0 is safe to read because empty tables were skipped above; only the
                        // fields present on that row become columns.
                        foreach (FieldValue fv in ((Expandable)table.Rows[0]).Fields)
                        {
                            FieldInfo fallbackFieldInfo = new FieldInfo();
                            fallbackFieldInfo.FieldName = fv.FieldName;
                            // FieldType stores the TypeCode name, for example an int value gives
                            // "Int32" and a null value gives "Object"; these fallback fields have
                            // no alias and are not filtered for ReadOnly.
                            fallbackFieldInfo.FieldType = System.Type.GetTypeCode(fv.Value == null ? typeof(object) : fv.Value.GetType()).ToString();
                            tableItemFields.Add(fallbackFieldInfo);
                        }

                    }

                    // Uses the same layout as the item blocks: element 0 holds names and each
                    // later element holds one row.
                    object[] tableItemDataArray = GetItemsArray(tableItemFields, table.Rows);
                    object[] tableObjectArray = new object[2]
                    {
                            table.Name,
                            tableItemDataArray
                    };

                    // Tables are added in the order doc.Tables enumerates them, skipping empty
                    // ones.
                    tablesList.Add(tableObjectArray);
                }
            }
            
            //Итоговый массив: [0]метаданные, [1]шапка, [2]строки план, [3]строки факт, [4...]таблицы.
            object[] docArray = new object[4 + tablesList.Count];
            
            // For example, a document with two non-empty tables gives six slots, with those tables
            // at indexes 4 and 5.
            docArray[0] = metaFields;

            docArray[1] = docFieldsArray; //[0]Имена полей, [1]Значения полей.

            docArray[2] = docDeclaredItemsArray; //[0]Имена полей, далее строки данных.

            docArray[3] = docCurrentItemsArray;

            //Дополняем массив таблицами.
            for (int i = 0; i < tablesList.Count; i++)
            {
                // Tables are shifted by 4 so they follow the fixed metadata, header and item
                // slots.
                docArray[4 + i] = tablesList[i];
            }

            return docArray;
        }

        /// <summary>
        /// Known metadata names go to dedicated properties or fields, and any other name becomes an
        /// ordinary document field. Values are taken with "as string", so a non-string value for a
        /// known name is stored as null.
        /// </summary>
        private static void AssignMetadataFields(Document doc, string fieldName, object value)
        {
            if (fieldName == DOCUMENT_ID)
            {
                doc.Id = value as string;
                return;
            }

            if (fieldName == DOCUMENT_SMARTS_TYPENAME)
            {
                doc.DocumentTypeName = value as string;
                return;
            }

            if (fieldName == BUSINESS_PROCESS)
            {
                doc.SetField("НастройкаБизнесПроцесса", value as string);
                return;
            }

            if (fieldName == DOCUMENT_1C_TYPENAME)
            {
                doc.SetField(DOCUMENT_1C_TYPENAME, value as string);
                return;
            }

            // The row counts are not applied; the item collections are instead rebuilt from the
            // row blocks in ArrayToDoc.
            if (fieldName == DECLARED_QUANTITY || fieldName == CURRENT_QUANTITY)
            {
                //Счетчик количества строк.
                return;
            }

            doc.SetField(fieldName, value);
        }

        /// <summary>
        /// Pairs names and values by index and skips null, empty or non-string names. fieldValues
        /// must be at least as long as fieldNames, or GetValue throws.
        /// </summary>
        private static void FillObject(IExpandable smartsObject, System.Array fieldNames, System.Array fieldValues)
        {
            for (int i = 0; i < fieldNames.Length; i++)
            {
                string fieldName = fieldNames.GetValue(i) as string;
                if (!string.IsNullOrEmpty(fieldName))
                {
                    object fieldValue = fieldValues.GetValue(i);
                    smartsObject.SetField(fieldName, fieldValue);
                }
            }
        }

        /// <summary>
        /// Trailing slots are optional: a one-element array restores only the metadata, and any
        /// slot beyond index 3 is ignored. Structural problems raise a plain Exception with a
        /// descriptive message.
        /// </summary>
        internal static Document ArrayToDoc(System.Array docArray, StorageConnector connector)
        {
            //Готовим документ.
            Document doc = new Document();

            if (docArray == null)
                throw new System.ArgumentNullException("docArray");

            if (connector == null)
                throw new System.ArgumentNullException("connector");

            //Нулевой элемент всегда метаданные.
            if (docArray.Length == 0)
                throw new System.ArgumentException("Передан пустой массив.");

            // Slot 0 must itself be an array of exactly two parallel arrays, names and values.
            System.Array metaArray = docArray.GetValue(0) as System.Array;
            if (metaArray == null)
                throw new System.Exception("Из массива документа не получен массив 0 (метаданные).");

            if (metaArray.Length != 2)
                throw new System.Exception(string.Format("Массив 0 (метаданные) должен содержать 2 элемента, а содержит {0}.", metaArray.Length));

            //Имена и значения.
            System.Array metaFieldNameArray = metaArray.GetValue(0) as System.Array;
            System.Array metaFieldValueArray = metaArray.GetValue(1) as System.Array;

            if (metaFieldNameArray == null)
                throw new System.Exception("Из массива метаданных не получен массив 0 (имена полей метаданных).");

            if (metaFieldValueArray == null)
                throw new System.Exception("Из массива метаданных не получен массив 1 (значения полей метаданных).");

            // The name and value arrays must match in length, because values are read at the same
            // index as names.
            if (metaFieldNameArray.Length != metaFieldValueArray.Length)
                throw new System.Exception("Не совпадают размеры массивов с именами и значениями полей метаданных.");

            //Идем по метаданным.
            for (int i = 0; i < metaFieldNameArray.Length; i++)
            {
                //Получили из ячейки это поле.
                string metaFieldName = metaFieldNameArray.GetValue(i) as string;
                // Empty names are skipped, so a blank column in the metadata carries no value.
                if (!System.String.IsNullOrEmpty(metaFieldName))
                {
                    //Получили из ячейки значение этого поля.
                    object metaFieldValue = metaFieldValueArray.GetValue(i);

                    //Переложили значения метаданных в соответствующие поля документа.
                    AssignMetadataFields(doc, metaFieldName, metaFieldValue);
                }
            }

            //Обрабатываем шапку.
            if (docArray.Length > 1)
            {
                System.Array docHeader = docArray.GetValue(1) as System.Array;
                if (docHeader == null)
                    throw new System.Exception("Из массива документа не получен массив 1 (шапка).");

                //Шапка может не содержать полей.
                if (docHeader.Length > 1)
                {
                    //Имена полей.
                    System.Array headerFieldNameArray = docHeader.GetValue(0) as System.Array;
                    //Значения полей.
                    System.Array headerFieldValueArray = docHeader.GetValue(1) as System.Array;

                    // The header names and values must have equal lengths, as in the metadata
                    // check above.
                    if (headerFieldNameArray.Length != headerFieldValueArray.Length)
                        throw new System.Exception("Не совпадают размеры массивов с именами и значениями полей шапки.");

                    //Переложили поля.
                    FillObject(doc, headerFieldNameArray, headerFieldValueArray);
                }
            }

            //Обрабатываем строки план.
            if (docArray.Length > 2)
            {
                // Element 0 is the names array and each later element is one row, so a length of 1
                // means names with no rows.
                System.Array docDecItemsArray = docArray.GetValue(2) as System.Array;
                if (docDecItemsArray == null)
                    throw new System.Exception("Из массива документа не получен массив 2 (строки план).");

                //Массив имен и массивы значений полей строк.
                if (docDecItemsArray.Length > 1)
                {
                    //Поля строк.
                    System.Array decItemFieldArray = docDecItemsArray.GetValue(0) as System.Array;
                    //Строки со значениями по полям, начиная со второго массива.
                    for (int i = 1; i < docDecItemsArray.Length; i++)
                    {
                        // Each row must have exactly as many values as there are names; the index
                        // i in the message counts from 1 because row 0 is the names.
                        System.Array decItemValueArray = docDecItemsArray.GetValue(i) as System.Array;
                        if (decItemFieldArray.Length != decItemValueArray.Length)
                            throw new System.Exception(string.Format("Не совпадают размеры массивов с именами полей и значениями строк план. Строка план {0}.", i));

                        //Создадим строку и переложим поля.
                        DocumentItem item = new DocumentItem();
                        FillObject(item, decItemFieldArray, decItemValueArray);

                        // Rows are appended in array order, after any rows already present on the
                        // new document.
                        doc.DeclaredItems.Add(item);
                    }
                }
            }

            //Обрабатываем строки факт.
            if (docArray.Length > 3)
            {
                // Mirrors the declared-item handling above for slot 3.
                System.Array docCurItemsArray = docArray.GetValue(3) as System.Array;
                if (docCurItemsArray == null)
                    throw new System.Exception("Из массива документа не получен массив 3 (строки факт).");

                //Массив имен и массивы значений полей строк.
                if (docCurItemsArray.Length > 1)
                {
                    //Поля строк.
                    System.Array curItemFieldArray = docCurItemsArray.GetValue(0) as System.Array;
                    //Строки со значениями по полям, начиная со второго массива.
                    for (int i = 1; i < docCurItemsArray.Length; i++)
                    {
                        System.Array curItemValueArray = docCurItemsArray.GetValue(i) as System.Array;
                        if (curItemFieldArray.Length != curItemValueArray.Length)
                            throw new System.Exception(string.Format("Не совпадают размеры массивов с именами полей и значениями строк план. Строка план {0}.", i));

                        //Создадим строку и переложим поля.
                        DocumentItem item = new DocumentItem();
                        FillObject(item, curItemFieldArray, curItemValueArray);

                        // The current-item count follows the number of row arrays and ignores the
                        // metadata counter.
                        doc.CurrentItems.Add(item);
                    }
                }
            }

            return doc;
        }

    }
}
