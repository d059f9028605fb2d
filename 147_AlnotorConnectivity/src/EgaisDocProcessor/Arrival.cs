/*
 * Turns an arrival document's declared items into three derived tables: one row per box, a count
 * of boxes per product name, and a structure table that sums planned and actual quantities.
 * RebuildBoxes reads the header work mode and then clears, keeps or removes the boxes table,
 * refilling it with one row for each distinct parent code. BuildAlconamesTree reads the declared
 * items and the box rows into two instance dictionaries. SetAlcoNames and BuildGroupedBoxesTable
 * consume those dictionaries, so it must run first on the same instance. BuildGroupedBoxesTable
 * and BuildStructure each set a boolean header flag, and a repeated call on the same document then
 * skips its table. The event handlers and full-import members return fixed values.
 */
using Alnotor.Collections;
using Alnotor.Connectivity.EgaisDocProcessor;
using Alnotor.DataCollection;
using Alnotor.Warehouse;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Connectivity.EgaisDocProcessor
{
    public class Arrival
    {
        //Внутренняя структура документа
        private const string BOXES_TABLE = "Коробки";
        private const string ID_FIELD_NAME = "Ид";
        private const string PARENT_PLANNED = "РодительПлан";
        private const string WORKING_MODE = "РежимРаботы";
        private const string BOX_SERIAL_FIELD_NAME = "СерийныйНомерКоробки";
        private const string NOMEN = "Номенклатура";
        private const string NOMENID = "НоменклатураИд";
        private const string BOXES_PLAN_FIELD_NAME = "План";
        private const string PRODUCT_NAME_FIELD = "ProductName";
        /// <summary>
        /// Same column name as NOMEN; both the boxes table and the grouped table use it for the
        /// product name.
        /// </summary>
        private const string NOM_FIELD = "Номенклатура";
        private const string PLAN_FIELD = "План";
        private const string GROUPED_BOXES_FACT_FIELD = "Факт";
        private const string GROUPED_NAMES_TABLE = "КоробкиВНоменклатуре";
        private const string GROUPED_BOXES_OK = "КоробкиВНоменклатуреПостроены";
        private const string MIXED_BOX = "Смешанная коробка";
        private const string UNKNOWN_ALCO_PRODUCT = "Неизвестно";
        private const string STRUCTURE_BUILT = "СтруктураПостроена";
        private const string PALET_FLAG = "ЭтоПалета";

        private const string STRUCTURE_TABLE_NAME = "Структура";
        private const string STRUCTURE_PARENT_FIELD = "Родитель";
        private const string STRURCURE_FULL_NAME_FIELD = "ПолноеИмя";
        private const string STRUCTURE_PACKING_ID_FIELD = "УпаковкаИд";
        private const string STRUCTURE_PRODUCT_ID = "ТоварИд";
        private const string STURCTURE_FACT_FIELD = "Факт";
        private const string STRUCTURE_PLAN_FIELD_NAME = "План";

        /// <summary>
        /// Maps box code to product name to the number of declared items with that pair; the empty
        /// code collects items that have no parent. BuildAlconamesTree rebuilds it and getAlcoName
        /// reads it.
        /// </summary>
        private Dictionary<string, Dictionary<string, int>> alcoTree;
        /// <summary>
        /// Maps a box product name to a product id and the summed plan of the boxes with that name;
        /// BuildAlconamesTree fills it and BuildGroupedBoxesTable turns it into rows.
        /// </summary>
        private Dictionary<string, StringIntTuple> groupedByNames;


        // Значение свойства IsImportFull указывает, поддерживается ли функция ImportDocFull обработчиком загрузки документов
        public bool IsImportFullDocument { get { return false; } }


        // Полная загрузка документа не поддерживается
        public Document ImportDocFull(DocumentType docType, string filename, string uploadConvertFolder, string uploadTemplatesFolder)
        {
            // Matches IsImportFullDocument returning false.
            return null;
        }


        // Ключ группировки: родитель + наименование товара
        private string GroupExp(DocumentItem item)
        {
            // Plain concatenation of parent code and the ProductName property. For example, parent
            // "B7" and name "Wine" give "B7Wine", so items of one product in different boxes form
            // separate groups.
            return (string)item.GetField(PARENT_PLANNED) + item.ProductName;
        }

        // Ключ группировки: наименование товара
        private string GroupExpOpt(DocumentItem item)
        {
            // Reads the item's "ProductName" field rather than the property, so items with the
            // same name form one group whatever their box or product id.
            return maskQuotes((string)item.GetField(PRODUCT_NAME_FIELD));
        }

        // Записать строку в лог
        private void LogWrite(string text, Document doc)
        {
            // The document id prefix lets lines from different documents be told apart in the full
            // log.
            Log.Write(doc.Id + ": " + text, Log.LogType.Full);
        }


        // ===================================================================
        // ПЕРЕСБОРКА ТАБЛИЧНОЙ ЧАСТИ КОРОБОК (Коробки)
        // ===================================================================

        internal void RebuildBoxes(Document doc)
        {
            LogWrite("RebuildBoxes", doc);
            // getWorkMode gives 0 for a missing field and null for an unparsable one. Neither
            // matches a case below, so both fall through to the rebuild path, as does mode 4 when
            // the boxes table is absent.
            var workMode = getWorkMode(doc);

            switch (workMode)
            {
                // Mode 4 keeps the existing box rows: AddBoxIds updates rows whose Ид matches a
                // box code, appends the rest, and leaves rows with no matching code in place.
                case 4 when doc.Tables.FindByName(BOXES_TABLE) != null:
                    LogWrite(" mode 4; adding IDs", doc);
                    AddBoxIds(doc);
                    return;

                case 2:
                    LogWrite(" mode 2; cleaning boxes table and parents in Declared Items", doc);
                    // Mode 2 works without boxes: the table is dropped and each declared item's
                    // parent is blanked, so a later BuildAlconamesTree puts every item under the
                    // empty box code.
                    cleanupBoxesInfo(doc);
                    return;
            }

            // Обработка документа в остальных режимах работы
            var tableBoxes = doc.Tables.FindByName(BOXES_TABLE);

            if (tableBoxes != null)
            {
                LogWrite(" Got boxes table; clearing", doc);
                // Rows are cleared rather than the table removed, so AddBoxIds below refills the
                // same table from scratch.
                tableBoxes.Rows.Clear();
            }
            else
            {
                LogWrite(" no boxes table; creating", doc);
                // The second lookup adds the new table to the collection only when AddNew has not
                // already made it findable by name, which avoids a duplicate entry.
                tableBoxes = doc.Tables.AddNew();
                tableBoxes.Name = BOXES_TABLE;

                if (doc.Tables.FindByName(BOXES_TABLE) == null)
                {
                    doc.Tables.Add(tableBoxes );
                }
            }
            LogWrite(string.Format("boxes table: {0} rows added", tableBoxes.Rows.Count), doc);

            AddBoxIds(doc);
        }


        private void AddBoxIds(Document doc)
        {
            // Maps each distinct non-empty parent code to the values written to its box row.
            Dictionary<string, boxInfo> boxCodes = new Dictionary<string, boxInfo>();

            //Формирую список уникальных кодов коробок
            foreach (DocumentItem item1 in doc.DeclaredItems)
            {
                //код короба
                string code = item1.GetField(PARENT_PLANNED) == null ? string.Empty : item1.GetField(PARENT_PLANNED).ToString();

                // The first item seen for a code fixes the box's product. Items without a parent
                // never enter the map.
                if (!boxCodes.ContainsKey(code))
                {
                    if (!string.IsNullOrEmpty(code)) // не берем в расчет строки без коробки
                    {
                        // The serial drops the first four characters of a code longer than four,
                        // e.g. "0001ABCD" gives "ABCD"; a code of four or fewer characters is its
                        // own serial.
                        boxCodes[code] = new boxInfo
                        {
                            Id = code,
                            Serial = string.IsNullOrEmpty(code) ? string.Empty: code.Length>4 ? code.Substring(4): code,
                            ProductName = item1.ProductName,
                            ProductId = item1.ProductId,
                        };
                    }
                }
                //потенциально смешанная коробка
                else if (boxCodes[code].ProductId != item1.ProductId)
                {
                    // Once mixed, a box stays mixed: a later item either differs from the blank id
                    // and rewrites the same values, or equals it and changes nothing.
                    boxCodes[code].ProductId = "";
                    boxCodes[code].ProductName = MIXED_BOX;
                }
            }

            LogWrite(string.Format("found {0} boxes", boxCodes.Count), doc);

            // Заполняем табличную часть коробок
            var tableBoxes = doc.Tables.FindByName(BOXES_TABLE);

            // This requires the boxes table to exist; RebuildBoxes creates it first when it is
            // missing, in mode 4 too.
            foreach(var key in boxCodes.Keys)
            {
                //обрабатываю список уникальных кодов коробок
                Row tableRow = tableBoxes.Rows.FindFirstByField(ID_FIELD_NAME, key);

                //Если строка не найдена, то нужно добавить новую строку в ТЧ Коробки
                if(tableRow == null)
                {
                    // Only codes without a row get a new one. In both cases serial, product name
                    // and id are overwritten and the plan is reset to boxInfo's default of 1, so
                    // mode 4 replaces product data already on a matching row.
                    tableRow = tableBoxes.Rows.AddNew();
                    tableRow.Fields[ID_FIELD_NAME] = key;
                }
                tableRow.Fields[BOX_SERIAL_FIELD_NAME] = boxCodes[key].Serial;
                tableRow.Fields[NOM_FIELD] = boxCodes[key].ProductName;
                tableRow.Fields[NOMENID] = boxCodes[key].ProductId;
                //стартовый план = 1
                tableRow.Fields[PLAN_FIELD] = boxCodes[key].Plan;
            }
        }

        //запрос режима работы из шапки документа
        //поле отсутствует - 0, значение не разобрано - null
        private int? getWorkMode(Document doc)
        {
            var temp = doc.GetField(WORKING_MODE);
            // An int value is used as is; any other non-null value is parsed from its text, e.g.
            // the string "4" gives 4 and "four" gives null.
            if (temp is int)
                return (int)temp;

            if (temp is null) //missing field;
                return 0;

            try
            {
                return int.Parse( temp.ToString() );
            }
            catch{
                return null;
            }
        }
        /// <summary>
        /// Removes the boxes table and blanks PARENT_PLANNED only on items that already carry that
        /// field, so no field is added to items without one.
        /// </summary>
        private void cleanupBoxesInfo(Document doc)
        {
            var tableBoxes = doc.Tables.FindByName(BOXES_TABLE);
            if (tableBoxes != null)
            {
                doc.Tables.Remove(tableBoxes);
            }

            foreach (DocumentItem item in doc.DeclaredItems)
            {
                if (item.Fields.FindByFieldName(PARENT_PLANNED) != null)
                {
                    item.Fields[PARENT_PLANNED] = string.Empty;
                }
            }
        }


        // ==============================================================
        // ЗАПОЛНЕНИЕ ТЧ "КОРОБКИ В НОМЕНКЛАТУРЕ"
        // ==============================================================

        int SumExp1(DocumentItem item)  // плановое количество
        {
            // Each item's quantity goes through the int cast before BuildStructure sums the group
            // into План.
            return (int)item.DeclaredQuantity;
        }

        /// <summary>
        /// BuildStructure sums this per group into the Факт column.
        /// </summary>
        int SumExp2(DocumentItem item)  // фактическое количество
        {
            return (int)item.CurrentQuantity;
        }
        // ==============================================================


        internal void SetDefaultHeaderFields(Document doc)
        {
        }

        /// <summary>
        /// Writes the value only when the header field is missing or null, leaving any existing
        /// value unchanged.
        /// </summary>
        private void SetDefaultValue(Document doc, string fieldName, object value)
        {
            if (doc.GetField(fieldName) == null)
                doc.SetField(fieldName, value);
        }


        // Заполнение ТЧ "КоробкиВНоменклатуре"
        internal void BuildGroupedBoxesTable(Document doc)
        {
            // Skips only when the header flag holds the bool true; a missing or non-bool value
            // lets the build run.
            if (doc.GetField(GROUPED_BOXES_OK) != null && doc.GetField(GROUPED_BOXES_OK) is bool && ((bool)doc.GetField(GROUPED_BOXES_OK)))
            {
                Log.Write("Заполнение таблицы \"" + GROUPED_NAMES_TABLE + "\" для документа " + doc.Name + " (" + doc.Id + ") ПРОПУЩЕНО, так как  поле шапки \"" + GROUPED_BOXES_OK + "\" равно \"true\".", Log.LogType.Information);
                return;
            }

            // groupedByNames comes from BuildAlconamesTree on this instance. If that has not run,
            // or found no non-palette box rows, an empty table is added and the flag is set, so a
            // later call will not fill it either.
            if (doc.Tables.Count == 0 || groupedByNames == null || groupedByNames.Count == 0)
            {
                string freason = groupedByNames == null || groupedByNames.Count == 0 ? "groupedByNames empty" : "";
                LogWrite(freason + "; adding empty Grouped Boxes table", doc);

                AddGropedBoxestable(doc);

                doc.SetField(GROUPED_BOXES_OK, true);
                LogWrite("setting КоробкиВНоменклатуреПостроены and returning", doc);
                return;
            }

            // An existing grouped table is kept as it is; its rows are not compared with the
            // current counts.
            if (doc.Tables.FindByName(GROUPED_NAMES_TABLE) != null)
            {
                doc.SetField(GROUPED_BOXES_OK, true);
                LogWrite("Grouped Boxes table allready exists; setting КоробкиВНоменклатуреПостроены and returning", doc);
                return;
            }

            LogWrite("adding empty Grouped Boxes table", doc);
            //Создаем табличную часть документа и заполняем плановыми данными с использованием заранее построенного дерева
            var table = AddGropedBoxestable(doc);

            LogWrite("setting КоробкиВНоменклатуреПостроены ", doc);
            // The flag is set before rows are added, so a row that fails below is not retried on a
            // later call.
            doc.SetField(GROUPED_BOXES_OK, true);

            //Заполняем ТЧ
            var good = 0;
            var bad = 0;

            // One row per box name, with Факт starting at 0. When each box's plan is 1, План is
            // the number of boxes with that name. For example, three single-product boxes of one
            // wine and two mixed boxes give rows with plans 3 and 2.
            foreach(string k in groupedByNames.Keys)
            {
                try
                {
                    var tableRow = Row.CreateRowWithUid();
                    tableRow.SetField(NOM_FIELD, k);
                    tableRow.SetField(NOMENID, groupedByNames[k].Item1); // ид для загрузки в базу
                    tableRow.SetField(PLAN_FIELD, groupedByNames[k].Item2);
                    tableRow.SetField(GROUPED_BOXES_FACT_FIELD, 0);

                    table.Rows.Add(tableRow);
                    ++good;
                }
                catch
                {
                    // A failing row is counted and skipped while the remaining names are still
                    // added.
                    ++bad;
                }
            }
            LogWrite(string.Format("{0} good rows, {1} errors ", good, bad), doc);
        }


        //добавляет в документ пустую ТЧ "КоробкиВНоменклатуре"
        private static DocumentTable AddGropedBoxestable(Document doc)
        {
            // Adds a new table without looking for an existing one of the same name.
            DocumentTable table = new DocumentTable { Name = GROUPED_NAMES_TABLE };
            doc.Tables.Add(table);
            return table;
        }


        // Выдает алкоопределение для каждой коробки в ТЧ Коробки
        // Фактические количества не заполняются!
        internal void SetAlcoNames(Document doc)
        {
            // Without a boxes table there is nothing to name, and no other table is touched.
            if (doc.Tables.FindByName(BOXES_TABLE) == null)
            {
                LogWrite("SetAlcoNames: no boxes table; returning", doc);
                return;
            }

            var badcodes = 0;
            var goodcodes = 0;

            foreach (Row boxRow in doc.Tables.FindByName(BOXES_TABLE).Rows)
            {
                // Every box row's plan is reset to 1, whether or not its name gets filled below.
                boxRow.SetField(BOXES_PLAN_FIELD_NAME, 1);

                //вычисляем алкоимя коробки по коду из уже сформированного дерева
                var key = boxRow.GetField(ID_FIELD_NAME);


                try
                {
                    // Only rows with a null product name are named, so names written by AddBoxIds,
                    // including the mixed marker, are kept. The lookup reads alcoTree, so
                    // BuildAlconamesTree must have run on this instance.
                    if (boxRow.GetField(NOM_FIELD) is null)
                    {
                        boxRow.SetField(NOM_FIELD, getAlcoName(key.ToString(), doc ));
                    }
                    ++goodcodes;

                }
                catch (Exception e)
                {
                    // The error is logged and the row gets a fixed error name, and the loop
                    // carries on with the next box.
                    Alnotor.Log.Write(new Exception(
                        string.Format("Ошибка при вычислении алконаименования для коробки {0}", key), e),
                        Log.LogType.Error
                    );
                    boxRow.SetField(NOM_FIELD, "Ошибка");
                    ++badcodes;
                }
            }

            LogWrite(string.Format("{0} rows set successfully; {1} erros", goodcodes, badcodes), doc);
        }


        // Возвращает краткое Имя (Алкоимя) для введенного кода из дерева коробок `alcoTree`
        private string getAlcoName(string boxCode, Document doc)
        {
            // A code missing from the tree yields the unknown marker, e.g. a box row whose code no
            // declared item has as parent.
            if (!alcoTree.ContainsKey(boxCode))
                return UNKNOWN_ALCO_PRODUCT;

            if (alcoTree[boxCode].Count == 1) // если в дереве хранятся записи только по одному товару для данной коробки, то возвращаем название этого товара
            {
                return alcoTree[boxCode].Keys.First();
            }

            // Two or more distinct names under one code make a mixed box, however many items each
            // name has.
            return MIXED_BOX;
        }


        // Строит дерево коробок
        internal void BuildAlconamesTree(Document doc)
        {
            LogWrite("Building Alconames tree", doc);

            //Сформируем дерево. Оно будет использовано для заполнения строк в документе
            alcoTree = new Dictionary<string, Dictionary<string, int>>();
            // Both dictionaries are replaced on each call, so counts from an earlier document do
            // not carry over.
            groupedByNames = new Dictionary<string, StringIntTuple>();
            foreach (DocumentItem itemStr in doc.DeclaredItems)
            {
                //ключи
                //Родитель - код коробки
                string boxCode = itemStr.GetField(PARENT_PLANNED) == null ? string.Empty : itemStr.GetField(PARENT_PLANNED).ToString();
                //Краткое имя
                string itemName = itemStr.ProductName;

                // Items with no product name are counted under the unknown marker, so several such
                // items in one box count as a single product.
                if (string.IsNullOrEmpty(itemName))
                {
                    itemName = UNKNOWN_ALCO_PRODUCT; //неизвестно 
                    LogWrite("Product not found for productID: " + itemStr.ProductId + ", itemID: " + itemStr.Uid, doc);
                }
                else
                {
                    itemName = maskQuotes( itemName );
                }

                //добавляем код короба в дерево и инициализируем его
                if (!alcoTree.ContainsKey(boxCode))
                {
                    alcoTree[boxCode] = new Dictionary<string, int>();
                    LogWrite("new parent code: adding record", doc);
                }

                //добавляем имя товара в дерево и инициализируем его 
                if (!alcoTree[boxCode].ContainsKey(itemName))
                {
                    alcoTree[boxCode][itemName] = 0;
                    LogWrite(string.Format("new product for box[{0}]: adding record; {1} records in box", boxCode, alcoTree[boxCode].Count), doc);
                }
                // Counts items, not quantities: each declared item adds one to its box and name.
                // For example, three items with the same name in box B give B → {name: 3}.
                alcoTree[boxCode][itemName]++;
            }
            LogWrite(string.Format("{0} boxes processed", alcoTree.Count), doc);

            // Если нет ТЧ Коробки
            var boxesTable = doc.Tables.FindByName(BOXES_TABLE);
            // Without a boxes table only the tree is built and groupedByNames stays empty, which
            // BuildGroupedBoxesTable treats as nothing to fill.
            if (boxesTable == null)
            {
                LogWrite("no boxes table; returning", doc);
                return;
            }

            LogWrite("processing boxes", doc);
            // Подсчитываем планы по наименованиям посредством вычисленного дерева
            foreach (Row boxRow in boxesTable.Rows)
            {
                // Palette rows are left out of the per-name counts entirely.
                if (Convertion.ToBoolean(boxRow.GetField(PALET_FLAG)))
                {
                    LogWrite(string.Format("{0} is a palette; skipping", boxRow.Fields[ID_FIELD_NAME]), doc);
                }
                else
                {
                    string boxNomen, boxNomenId;

                    // For a single-product or unknown box, the name and id already on the row are
                    // used, not the tree's name. Only a box the tree sees as mixed is forced to
                    // the mixed marker with a blank id.
                    if (getAlcoName(boxRow.GetField(ID_FIELD_NAME).ToString(), doc) != MIXED_BOX)
                    {
                        boxNomen = Convertion.ToString(boxRow.GetField(NOM_FIELD));
                        boxNomenId = Convertion.ToString(boxRow.GetField(NOMENID));

                        if (String.IsNullOrEmpty(boxNomen))
                        {
                            LogWrite(string.Format(" no product Name for {0} is set; setting to {1}", boxRow.Fields[ID_FIELD_NAME], UNKNOWN_ALCO_PRODUCT), doc);

                            boxNomen = UNKNOWN_ALCO_PRODUCT;
                        }
                    }
                    else
                    {
                        boxNomenId = "";
                        boxNomen = MIXED_BOX; // смешанная коробка
                    }

                    // Plans of boxes with the same name are added together, e.g. two rows of one
                    // wine with plan 1 give 2. The product id kept is that of the last such box.
                    var plan = Convertion.ToInt32(boxRow.GetField(BOXES_PLAN_FIELD_NAME));

                    if (!groupedByNames.ContainsKey(boxNomen))
                    {
                        groupedByNames[boxNomen] = new StringIntTuple { Item1 = boxNomenId, Item2 = plan };
                    }
                    else
                    {
                        groupedByNames[boxNomen] = new StringIntTuple { Item1 = boxNomenId, Item2 = groupedByNames[boxNomen].Item2 + plan };
                    }
                }
            }
            LogWrite(string.Format("{0} products counted", groupedByNames.Count), doc);
        }


        public void BuildStructure(Document doc)
        {
            // Requires the flag, when present, to hold a bool for the cast.
            if (doc.Fields.Contains(STRUCTURE_BUILT) && (bool)doc.GetField(STRUCTURE_BUILT))
            {
                Log.Write("Заполнение таблицы \"" + STRUCTURE_TABLE_NAME + "\" для документа " + doc.Name + " (" + doc.Id + ") ПРОПУЩЕНО, так как поле шапки \"" + STRUCTURE_BUILT + "\" равно \"true\".", Log.LogType.Information);
                return;
            }

            // The flag is set before any rows are built, so the table is filled once per document.
            // Rows are appended to an existing Структура table without clearing it.
            doc.SetField(STRUCTURE_BUILT, true);

            // mode 2
            var workMode = getWorkMode(doc);
            if (workMode == 2)
            {
                LogWrite("BuildStructure: mode 2", doc);

                //Список строк исходного документа
                List<DocumentItem> items = new List<DocumentItem>();
                foreach (DocumentItem declaredItem in doc.DeclaredItems)
                {
                    items.Add(declaredItem);
                }
                //Группировка по наименованию товара
                var docStructureItems = items.AsQueryable().GroupBy(GroupExpOpt);
                var temp = new RowCollection();
                //Таблица документа "Структура"
                var table = doc.Tables.FindByName(STRUCTURE_TABLE_NAME);
                if (table == null)
                {
                    LogWrite("Structure table not found; creating new", doc);
                    table = new DocumentTable();
                    table.Name = STRUCTURE_TABLE_NAME;
                    doc.Tables.Add(table);
                }

                // Count() enumerates the grouping once for the log, and the loop below enumerates
                // it again.
                LogWrite(string.Format("{0} rows in grouping expression", docStructureItems.Count()), doc);

                foreach (var itemGroup in docStructureItems)
                {
                    //Создание новой строки в таблице документа "Структура"
                    var tableRow = Row.CreateRowWithUid();
                    table.Rows.Add(tableRow);

                    var productFullName = itemGroup.Key;

                    string packingId = null;
                    // Packing and product id come from the first item of the group; other items
                    // with the same name may carry different ids, and those ids are not recorded.
                    var item = itemGroup.FirstOrDefault();
                    var itemProduct = item.Product;

                    if (itemProduct != null)
                    {
                        packingId = itemProduct.BasePackingId;
                    }
                    else
                    {
                        LogWrite("product null for productID: " + item.ProductId + " ", doc);
                    }
                    var productId = item.ProductId;
                    // Факт sums current quantities and План sums declared quantities over all
                    // items of the group.
                    var factSum = itemGroup.Sum(SumExp2);
                    var planSum = itemGroup.Sum(SumExp1);

                    // Parent stays empty because a group spans every box.
                    tableRow.SetField(STRUCTURE_PARENT_FIELD, "");
                    tableRow.SetField(STRURCURE_FULL_NAME_FIELD, productFullName);
                    tableRow.SetField(STRUCTURE_PACKING_ID_FIELD, packingId);
                    tableRow.SetField(STRUCTURE_PRODUCT_ID, productId);
                    tableRow.SetField(STURCTURE_FACT_FIELD, factSum);
                    tableRow.SetField(STRUCTURE_PLAN_FIELD_NAME, planSum);
                }

                LogWrite(string.Format("{0} rows added", table.Rows.Count), doc);

                return;
            }

            LogWrite("BuildStructure: mode NOT 2", doc);

            //Список строк исходного документа
            List<DocumentItem> items5 = new List<DocumentItem>();
            foreach (DocumentItem declaredItem in doc.DeclaredItems)
            {
                items5.Add(declaredItem);
            }
            //Группировка по родителю и наименованию товара
            var docStructureItems5 = items5.AsQueryable().GroupBy(GroupExp);
            var temp5 = new RowCollection();
            //Таблица документа "Структура"
            var table5 = doc.Tables.FindByName(STRUCTURE_TABLE_NAME);
            if (table5 == null)
            {
                table5 = new DocumentTable();
                table5.Name = STRUCTURE_TABLE_NAME;
                doc.Tables.Add(table5);
                LogWrite("Structure table not found; creating new", doc);
            }

            LogWrite(string.Format("{0} rows in grouping expression", docStructureItems5.Count()), doc);

            foreach (var itemGroup in docStructureItems5)
            {
                //Создание новой строки в таблице документа "Структура"
                var tableRow = Row.CreateRowWithUid();
                table5.Rows.Add(tableRow);

                //Ключ группировки - родитель+наименование, получаем родителя из первой строки группы
                var parentName = itemGroup.FirstOrDefault().GetStringField(PARENT_PLANNED);

                // The full name comes from the product record rather than the group key. It stays
                // null when the product is missing, and the row is still added.
                string productFullName = null;
                string packingId = null;
                var item = itemGroup.FirstOrDefault();
                var itemProduct = item.Product;

                if (itemProduct != null)
                {
                    productFullName = maskQuotes(itemProduct.Name);
                    packingId = itemProduct.BasePackingId;
                }
                else
                {
                    LogWrite("product null for productID: " + item.ProductId + " ", doc);
                }
                var productId = item.ProductId;
                var factSum = itemGroup.Sum(SumExp2);
                var planSum = itemGroup.Sum(SumExp1);

                tableRow.SetField(STRUCTURE_PARENT_FIELD, parentName);
                tableRow.SetField(STRURCURE_FULL_NAME_FIELD, productFullName);
                tableRow.SetField(STRUCTURE_PACKING_ID_FIELD, packingId);
                tableRow.SetField(STRUCTURE_PRODUCT_ID, productId);
                tableRow.SetField(STURCTURE_FACT_FIELD, factSum);
                tableRow.SetField(STRUCTURE_PLAN_FIELD_NAME, planSum);
            }

            LogWrite(string.Format("{0} rows added", table5.Rows.Count), doc);
        }


        // Возвращает наименование без изменений
        private string maskQuotes(string text)
        {
            // Every name key in the tree, the grouped table and mode-2 structure passes through
            // here, so changing it changes how items are grouped.
            return text;
        }

        //Обработчик события. Вызывается при создании новой строки документа.
        public DocumentItem OnPreDocItem(Document doc)
        {
            return null;
        }

        //Обработчик события. Может быть использовано, чтобы проверить, что-нибудь в создаваемой строке
        //и/или прервать добавление создаваемой строки в таблицу.
        public bool OnPostDocItem(DocumentType docType, DocumentItem item)
        {
            //Добавляет строку в табличную часть документа.
            return true;
        }

        //Обработчик события, вызывается при создании строки табличной части.
        public Row OnPreDocTableRow(Document doc, DocumentTableInfo tableInfo)
        {
            return null;
        }

        //Обработчик события. Может быть использовано, чтобы проверить, что-нибудь в создаваемой строке
        //и/или прервать добавление создаваемой строки в таблицу.
        public bool OnPostDocTableRow(DocumentType docType, DocumentTableInfo tableInfo, Row row)
        {
            //Добавляет строку в табличную часть документа.
            return true;
        }

        // Сдвоенный контейнер для пары значений
        private class StringIntTuple
        {
            /// <summary>
            /// Product id for the box name; each box added to the sum overwrites it.
            /// </summary>
            internal string Item1;
            /// <summary>
            /// Sum of the plans of all boxes with this name.
            /// </summary>
            internal int Item2;
        }

        /// <summary>
        /// Per-box values that AddBoxIds gathers and writes to one boxes-table row.
        /// </summary>
        internal class boxInfo
        {
            internal string Id;
            internal string Serial;
            internal string ProductName;
            internal string ProductId;
            /// <summary>
            /// Starting plan that AddBoxIds writes to every box row it updates or adds.
            /// </summary>
            internal int Plan = 1;
        }
    }
}
