/*
 * Prepares arrival documents by deriving a boxes table, a grouped-by-name table and a structure
 * table from their declared items. RebuildBoxes and AddBoxIds build the boxes table keyed by each
 * item's planned parent, and the work-mode header field decides whether that table is refreshed,
 * rebuilt or dropped. BuildAlconamesTree fills two instance dictionaries, alcoTree and
 * groupedByNames. SetAlcoNames and BuildGroupedBoxesTable read those dictionaries later, so
 * BuildAlconamesTree has to run first on the same instance. BuildStructure groups items into the
 * structure table, and both it and BuildGroupedBoxesTable set a header flag so that a second call
 * leaves their table alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.DataCollection;
using Alnotor.Warehouse;
using static Alnotor.Log;

namespace Alnotor.Connectivity.EgaisDocProcessor
{
    public class Arrival
    {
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
        /// NOM_FIELD and PLAN_FIELD hold the same column names as NOMEN and BOXES_PLAN_FIELD_NAME,
        /// so code using either constant of a pair reads and writes the same column.
        /// </summary>
        private const string NOM_FIELD = "Номенклатура";
        private const string PLAN_FIELD = "План";
        private const string GROUPED_BOXES_FACT_FIELD = "Факт";
        private const string GROUPED_NAMES_TABLE = "КоробкиВНоменклатуре";
        private const string GROUPED_BOXES_OK = "КоробкиВНоменклатуреПостроены";
        private const string MIXED_BOX = "Смешанная коробка";
        private const string UNKNOWN_ALCO_PRODUCT = "Неизвестно";

        private const string STRUCTURE_BUILT = "СтруктураПостроена";


        /// <summary>
        /// BuildAlconamesTree skips box rows whose value under this name converts to true, so they
        /// add nothing to groupedByNames.
        /// </summary>
        private const string PALET_FLAG = "ЭтоПалета";


        private const string STRUCTURE_TABLE_NAME = "Структура";

        private const string STRUCTURE_PARENT_FIELD = "Родитель";
        private const string STRURCURE_FULL_NAME_FIELD = "ПолноеИмя";
        private const string STRUCTURE_PACKING_ID_FIELD = "УпаковкаИд";
        private const string STRUCTURE_PRODUCT_ID = "ТоварИд";
        private const string STURCTURE_FACT_FIELD = "Факт";
        private const string STRUCTURE_PLAN_FIELD_NAME = "План";

        /// <summary>
        /// Maps a box code (the planned parent) to product name to the number of declared items
        /// counted. It stays null until BuildAlconamesTree runs, and getAlcoName reads it.
        /// </summary>
        Dictionary<string, Dictionary<string, int>> alcoTree;
        /// <summary>
        /// Maps a product name, or the mixed or unknown marker, to the product id of the last box
        /// row seen and the plan summed over those rows. BuildGroupedBoxesTable turns each entry
        /// into one row.
        /// </summary>
        Dictionary<string, Tuple<string, int>> groupedByNames;


        /// <summary>
        /// Reports false while ImportDocFull returns null, so full-document import is not provided
        /// by this class.
        /// </summary>
        public bool IsImportFullDocument => false;
        public Document ImportDocFull(DocumentType docType, string filename, string uploadConvertFolder, string uploadTemplatesFolder)
        {
            return null;
        }

        /// <summary>
        /// Grouping key for BuildStructure outside mode 2: the planned parent joined directly to
        /// the product name. For example, parent "P1" and name "Wine" give "P1Wine", so items of
        /// one product in one box fall into the same group.
        /// </summary>
        private string GroupExp(DocumentItem item)
        {
            return (string)item.GetField(PARENT_PLANNED) + item.ProductName;
        }

        /// <summary>
        /// Grouping key for mode 2: the item's ProductName field passed through maskQuotes, so box
        /// membership plays no part in the grouping.
        /// </summary>
        private string GroupExpOpt(DocumentItem item)
        {
            return maskQuotes((string)item.GetField(PRODUCT_NAME_FIELD));
        }

        private void LogWrite(string text, Document doc)
        {
            Log.Write($"{doc.Id}: {text}", LogType.Trace);
        }

        /// <summary>
        /// Chooses its path by work mode. Mode 4 with an existing boxes table only refreshes rows
        /// in place, and mode 2 drops box data entirely. Any other mode, including a missing table
        /// in mode 4 or an unparseable mode that getWorkMode returns as null, empties or creates
        /// the table and then refills it.
        /// </summary>
        internal void RebuildBoxes(Document doc)
        {
            LogWrite("RebuildBoxes", doc);
            var mode = getWorkMode(doc);
            if (mode == 4 && doc.Tables.FindByName(BOXES_TABLE) != null)
            {
                LogWrite(" mode 4; adding IDs", doc);
                AddBoxIds(doc);
                return;
            }

            if (mode == 2)
            {
                LogWrite(" mode 2; cleaning boxes table and parents in Declared Items", doc);
                cleanupBoxesInfo(doc);
                return;
            }


            
            DocumentTable boxesTable = doc.Tables.FindByName(BOXES_TABLE);

            if (boxesTable != null)
            {
                LogWrite(" Got boxes table; clearing", doc);
                // Clearing first means boxes that no item references any longer disappear, unlike
                // the mode 4 path, where old rows stay.
                boxesTable.Rows.Clear();
            }
            else
            {
                LogWrite(" no boxes table; creating", doc);
                boxesTable = (DocumentTable) doc.Tables.AddNew();
                boxesTable.Name = BOXES_TABLE;
                // Adds the table only if the collection does not already hold one by this name, so
                // it is not registered twice when AddNew has already placed it there.
                if (doc.Tables.FindByName(BOXES_TABLE) == null)
                {
                    doc.Tables.Add(boxesTable);
                }
            }

            LogWrite($"boxes table: {boxesTable.Rows.Count} rows added", doc);

            AddBoxIds(doc);
        }

        /// <summary>
        /// Collects one boxInfo per distinct non-empty planned parent and writes it into the boxes
        /// table. A row whose Id matches is updated, otherwise a new row is appended, and rows for
        /// boxes no longer present are left as they are. The boxes table must already exist;
        /// RebuildBoxes makes sure of that before calling.
        /// </summary>
        private void AddBoxIds(Document doc)
        {
            Dictionary<string, boxInfo> boxInfos = new Dictionary<string, boxInfo>();

            foreach (DocumentItem item in doc.DeclaredItems)
            {
                // A missing parent becomes the empty string, which the inner check skips, so items
                // outside any box produce no box row.
                string parentId = item.GetField(PARENT_PLANNED) == null ? string.Empty : item.GetField(PARENT_PLANNED).ToString();
                if (!boxInfos.ContainsKey(parentId))
                {
                    if (!string.IsNullOrEmpty(parentId))
                    {
                        // Serial drops the first four characters of an id longer than four:
                        // "ABCD1234" gives "1234", while an id of four or fewer characters is kept
                        // whole. The first item seen supplies the box's product.
                        boxInfos[parentId] = new boxInfo
                        {
                            Id = parentId,
                            Serial = string.IsNullOrEmpty(parentId) ? string.Empty : parentId.Length > 4 ? parentId.Substring(4) : parentId,
                            ProductName = item.ProductName,
                            ProductId = item.ProductId
                        };
                    }
                }
                else
                {
                    // A second product in the same box makes the box mixed: the product id is
                    // cleared and the name set to MIXED_BOX. Later items then compare against the
                    // empty id, so the box stays mixed.
                    if (boxInfos[parentId].ProductId != item.ProductId)
                    {
                        boxInfos[parentId].ProductId = "";
                        boxInfos[parentId].ProductName = MIXED_BOX;
                    }
                }
            }

            LogWrite($"found {boxInfos.Count} boxes", doc);


            DocumentTable boxesTable = doc.Tables.FindByName(BOXES_TABLE);

            foreach (string key in boxInfos.Keys)
            {
                Row newRow;

                Row existingRow = boxesTable.Rows.FindFirstByField(ID_FIELD_NAME, key);
                if (existingRow == null)
                {
                    newRow = (Row)boxesTable.Rows.AddNew();
                    newRow[ID_FIELD_NAME] = key;
                }
                else
                {
                    newRow = existingRow;
                }
                // The serial, name, id and plan are rewritten on matched rows too, so earlier
                // edits to these columns are replaced.
                newRow[BOX_SERIAL_FIELD_NAME] = boxInfos[key].Serial;
                newRow[NOMEN] = boxInfos[key].ProductName;
                newRow[NOMENID] = boxInfos[key].ProductId;
                newRow[PLAN_FIELD] = boxInfos[key].Plan;
            }

        }

        /// <summary>
        /// Reads the work-mode header field. A boxed int is returned directly and a missing value
        /// gives 0; anything else is parsed from its text, so "2" gives 2 while "abc" gives null,
        /// which matches neither mode check in the callers.
        /// </summary>
        private int? getWorkMode(Document doc)
        {
            object m = doc.GetField(WORKING_MODE);
            if (m is int)
            {
                return (int)m;
            }

            if (m == null)
            {
                return 0;
            }

            try
            {
                return int.Parse(m.ToString());
            }
            catch
            {
                return null;
            }

        }


        /// <summary>
        /// Removes the boxes table and blanks the planned parent on every declared item that
        /// carries that field, so items no longer point at boxes that are gone.
        /// </summary>
        private void cleanupBoxesInfo(Document doc)
        {
            DocumentTable table = doc.Tables.FindByName(BOXES_TABLE);
            if (table != null)
            {
                doc.Tables.Remove(table);
            }

            foreach (DocumentItem item in doc.DeclaredItems)
            {
                if (item.Fields.FindByFieldName(PARENT_PLANNED) != null)
                {
                    item.Fields[PARENT_PLANNED] = string.Empty;
                }
            }
        }

        /// <summary>
        /// Per-item quantities cast to int. BuildStructure sums these for the plan (declared, this
        /// method) and the fact (current, SumExp2).
        /// </summary>
        private int SumExp1(DocumentItem item)
        {
            return (int)item.DeclaredQuantity;
        }

        private int SumExp2(DocumentItem item)
        {
            return (int)item.CurrentQuantity;
        }

        internal void SetDefaultHeaderFields(Document doc)
        {

        }

        /// <summary>
        /// Writes the value only when the header field currently reads null, so any existing value
        /// is kept.
        /// </summary>
        private void SetDefaultValue(Document doc, string fieldName, object value)
        {
            if (doc.GetField(fieldName) == null)
            {
                doc.SetField(fieldName, value);
            }
        }

        /// <summary>
        /// Turns groupedByNames into the grouped table, one row per name with its summed plan and a
        /// fact of 0. The header flag is checked first and then set on each path that goes on, so
        /// the table is filled at most once per document. A grouped table that already exists is
        /// kept as it is.
        /// </summary>
        internal void BuildGroupedBoxesTable(Document doc)
        {
            if (doc.GetField(GROUPED_BOXES_OK) != null && doc.GetField(GROUPED_BOXES_OK) is bool && (bool)doc.GetField(GROUPED_BOXES_OK))
            {
                Log.Write($"Заполнение таблицы \"КоробкиВНоменклатуре\" для документа {doc.Name} ({doc.Id}) ПРОПУЩЕНО, так как  поле шапки \"КоробкиВНоменклатуреПостроены\" равно \"true\".", LogType.Info);
                return;
            }

            // When there are no tables or nothing was grouped, including when BuildAlconamesTree
            // never ran and left groupedByNames null, the method still adds an empty grouped table
            // and sets the flag.
            if (doc.Tables.Count == 0 || groupedByNames == null || groupedByNames.Count == 0)
            {
                string logText = groupedByNames == null || groupedByNames.Count == 0 ? "groupedByNames empty" : "";
                LogWrite($"{logText}; adding empty Grouped Boxes table", doc);
                AddGropedBoxestable(doc);
                doc.SetField(GROUPED_BOXES_OK, true);
                LogWrite($"setting КоробкиВНоменклатуреПостроены and returning", doc);
                return;
            }
            DocumentTable table = doc.Tables.FindByName(GROUPED_NAMES_TABLE);
            if (table != null)
            {
                doc.SetField(GROUPED_BOXES_OK, true);
                LogWrite($"Grouped Boxes table allready exists; setting КоробкиВНоменклатуреПостроены and returning", doc);
                return;
            }

            LogWrite("adding empty Grouped Boxes table", doc);
            table = AddGropedBoxestable(doc);

            LogWrite($"setting КоробкиВНоменклатуреПостроены ", doc);
            // The flag is set before rows are added, so a failure while filling rows does not lead
            // to a refill on the next call.
            doc.SetField(GROUPED_BOXES_OK, true);

            int good = 0;
            int bad = 0;
            foreach (string gname in groupedByNames.Keys)
            {
                // A row that throws while being filled is counted as bad and skipped, and the loop
                // carries on with the remaining names.
                try
                {
                    Row newRow = Row.CreateRowWithUid();
                    newRow.SetField(NOM_FIELD, gname);
                    newRow.SetField(NOMENID, groupedByNames[gname].Item1);
                    newRow.SetField(PLAN_FIELD, groupedByNames[gname].Item2);
                    newRow.SetField(GROUPED_BOXES_FACT_FIELD, 0);
                    table.Rows.Add(newRow);
                    good++;
                }
                catch
                {
                    bad++;
                }

            }
            LogWrite($"{good} good rows, {bad} errors ", doc);
        }

        /// <summary>
        /// Creates an empty grouped table and attaches it to the document without looking for an
        /// existing one.
        /// </summary>
        private static DocumentTable AddGropedBoxestable(Document doc)
        {
            DocumentTable table;
            table = new DocumentTable();
            table.Name = GROUPED_NAMES_TABLE;
            doc.Tables.Add(table);
            return table;
        }

        /// <summary>
        /// For every box row, sets the plan to 1 and, where the name column is still null, fills it
        /// from alcoTree through getAlcoName. Names already present are kept. This relies on
        /// BuildAlconamesTree having filled alcoTree first.
        /// </summary>
        internal void SetAlcoNames(Document doc)
        {
            if (doc.Tables.FindByName(BOXES_TABLE) == null)
            {
                LogWrite("SetAlcoNames: no boxes table; returning", doc);
                return;
            }

            int good = 0;
            int bad = 0;

            foreach (Row boxInfo in doc.Tables.FindByName(BOXES_TABLE).Rows)
            {
                boxInfo.SetField(PLAN_FIELD, 1);
                object boxId = boxInfo.GetField(ID_FIELD_NAME);
                // Any exception here, including from a null box id, replaces the row's name with
                // an error string and is logged together with the box id.
                try
                {
                    if (boxInfo.GetField(NOM_FIELD) == null)
                    {
                        boxInfo.SetField(NOM_FIELD, getAlcoName(boxId.ToString(), doc));
                    }
                    good++;
                }
                catch (Exception ex)
                {
                    Log.Write(new Exception($"Ошибка при вычислении алконаименования для коробки {boxId}", ex), LogType.Error);
                    boxInfo.SetField(NOM_FIELD, "Ошибка");
                    bad++;
                }
            }

            LogWrite($"{good} rows set successfully; {bad} erros", doc);

        }

        /// <summary>
        /// Returns UNKNOWN_ALCO_PRODUCT when the box code is not in alcoTree and the single counted
        /// name when there is only one. Two or more distinct names give MIXED_BOX: items named A, A
        /// and B give {A:2, B:1}, and so MIXED_BOX. The doc argument is not read.
        /// </summary>
        private string getAlcoName(string boxCode, Document doc)
        {
            if (!alcoTree.ContainsKey(boxCode))
            {
                return UNKNOWN_ALCO_PRODUCT;
            }

            if (alcoTree[boxCode].Count == 1)
            {
                return alcoTree[boxCode].Keys.First();
            }

            return MIXED_BOX;
        }

        /// <summary>
        /// Rebuilds both dictionaries from scratch on each call. The first pass counts declared
        /// items by planned parent and masked product name. The second pass goes over the
        /// non-pallet box rows and adds each row's plan to the total for its name.
        /// </summary>
        internal void BuildAlconamesTree(Document doc)
        {
            LogWrite("Building Alconames tree", doc);
            alcoTree = new Dictionary<string, Dictionary<string, int>>();
            groupedByNames = new Dictionary<string, Tuple<string, int>>();

            foreach (DocumentItem item in doc.DeclaredItems)
            {
                // Each declared item needs a planned parent here. Items with no product name are
                // counted under UNKNOWN_ALCO_PRODUCT and logged with their ids.
                string parent = item.GetField(PARENT_PLANNED).ToString();
                string name = item.ProductName;

                if (string.IsNullOrEmpty(name))
                {
                    name = UNKNOWN_ALCO_PRODUCT;
                    LogWrite($"Product not found for productID: {item.ProductId}, itemID: {item.Uid}", doc);
                }
                else
                {
                    name = maskQuotes(name);
                }

                if (!alcoTree.ContainsKey(parent))
                {
                    alcoTree[parent] = new Dictionary<string, int>();
                    LogWrite($"new parent code: adding record", doc);
                }

                if (!alcoTree[parent].ContainsKey(name))
                {
                    alcoTree[parent][name] = 0;
                    LogWrite($"new product for box[{parent}]: adding record; {alcoTree[parent].Count} records in box", doc);
                }

                alcoTree[parent][name]++;

            }

            LogWrite($"{alcoTree.Count} boxes processed", doc);

            DocumentTable boxTable = doc.Tables.FindByName(BOXES_TABLE);
            if (boxTable == null)
            {
                LogWrite($"no boxes table; returning", doc);
                return;
            }

            LogWrite("processing boxes", doc);
            foreach (Row row in boxTable.Rows)
            {
                if (Convertion.ToBoolean(row.GetField(PALET_FLAG)))
                {
                    LogWrite($"{row.Fields[ID_FIELD_NAME]} is a palette; skipping", doc);
                    continue;
                }

                string name;
                string productId;
                // A box the tree counts as mixed is grouped under MIXED_BOX with an empty product
                // id. Any other box, including one absent from the tree, uses the name and product
                // id already on its row, and falls back to UNKNOWN_ALCO_PRODUCT when the name is
                // empty.
                if (getAlcoName(row.GetField(ID_FIELD_NAME).ToString(), null) != MIXED_BOX)
                {
                    name = Convertion.ToString(row.GetField(NOM_FIELD));
                    productId = Convertion.ToString(row.GetField(NOMENID));
                    if (string.IsNullOrEmpty(name))
                    {
                        LogWrite($" no product Name for {row.Fields[ID_FIELD_NAME]} is set; setting to {UNKNOWN_ALCO_PRODUCT}", doc);
                        name = UNKNOWN_ALCO_PRODUCT;

                    }

                }
                else
                {
                    productId = "";
                    name = MIXED_BOX;

                }

                // Plans add up per name while the product id is replaced by the latest row's. For
                // example, two box rows named X with plan 1 each give (the second row's id, 2).
                int plan = Convertion.ToInt32(row.GetField(PLAN_FIELD));
                if (!groupedByNames.ContainsKey(name))
                {
                    groupedByNames[name] = new Tuple<string, int>(productId, plan);
                }
                else
                {
                    groupedByNames[name] = new Tuple<string, int>(productId, groupedByNames[name].Item2 + plan);
                }
            }

            LogWrite($"{groupedByNames.Count} products counted", doc);


        }


        /// <summary>
        /// Fills the structure table once per document: the flag is set before any row is written,
        /// and a later call with the flag true returns at once. Rows are appended to whatever the
        /// table already holds. Mode 2 groups items by product name alone with an empty parent, and
        /// other modes group by parent plus product name and copy the parent onto each row.
        /// </summary>
        public void BuildStructure(Document doc)
        {
            if (doc.Fields.Contains(STRUCTURE_BUILT) && (bool)doc.GetField(STRUCTURE_BUILT))
            {
                Log.Write($"Заполнение таблицы \"Структура\" для документа {doc.Name} ({doc.Id}) ПРОПУЩЕНО, так как поле шапки \"СтруктураПостроена\" равно \"true\".", LogType.Info);
                return;
            }

            doc.SetField(STRUCTURE_BUILT, true);

            int? mode = getWorkMode(doc);

            if (mode == 2)
            {
                LogWrite("BuildStructure: mode 2", doc);
                List<DocumentItem> items = new List<DocumentItem>();
                foreach (DocumentItem item in doc.DeclaredItems)
                {
                    items.Add(item);
                }

                var groups = items.AsQueryable().GroupBy(GroupExpOpt);

                DocumentTable structureTable = doc.Tables.FindByName(STRUCTURE_TABLE_NAME);
                if (structureTable == null)
                {
                    LogWrite("Structure table not found; creating new", doc);
                    structureTable = new DocumentTable();
                    structureTable.Name = STRUCTURE_TABLE_NAME;
                    doc.Tables.Add(structureTable);
                }

                LogWrite($"{groups.Count()} rows in grouping expression", doc);

                foreach (var g in groups)
                {
                    Row row = Row.CreateRowWithUid();
                    structureTable.Rows.Add(row);
                    string fullName = g.Key;
                    string packingId = null;
                    // Packing id and product id come from the group's first item. The fact sums
                    // current quantities and the plan sums declared quantities, so items declared
                    // as 6 and 4 give a plan of 10.
                    Product product = g.FirstOrDefault().Product;

                    string productId = g.FirstOrDefault().ProductId;
                    int current = g.Sum(SumExp2);
                    int declared = g.Sum(SumExp1);


                    // Without a product the packing id stays null, and only a log line records the
                    // missing product.
                    if (product != null)
                    {
                        packingId = product.BasePackingId;
                    }
                    else
                    {
                        LogWrite("product null for productID: " + g.FirstOrDefault().ProductId + " ", doc);
                    }

                    row.SetField(STRUCTURE_PARENT_FIELD, "");
                    row.SetField(STRURCURE_FULL_NAME_FIELD , fullName);
                    row.SetField(STRUCTURE_PACKING_ID_FIELD, packingId);
                    row.SetField(STRUCTURE_PRODUCT_ID, productId);
                    row.SetField(STURCTURE_FACT_FIELD, current);
                    row.SetField(STRUCTURE_PLAN_FIELD_NAME, declared);
                }

                LogWrite($"{structureTable.Rows.Count} rows added", doc);

                return;
            }

            LogWrite("BuildStructure: mode NOT 2", doc);

            List<DocumentItem> lItems = new List<DocumentItem>();
            foreach (DocumentItem item in doc.DeclaredItems)
            {
                lItems.Add(item);
            }

            var gGroups = lItems.AsQueryable().GroupBy(GroupExp);

            DocumentTable gstructureTable = doc.Tables.FindByName(STRUCTURE_TABLE_NAME);
            if (gstructureTable == null)
            {
                gstructureTable = new DocumentTable();
                gstructureTable.Name = STRUCTURE_TABLE_NAME;
                doc.Tables.Add(gstructureTable);
                LogWrite("Structure table not found; creating new", doc);
            }

            LogWrite($"{gGroups.Count()} rows in grouping expression", doc);
            foreach (var g in gGroups)
            {
                Row row = Row.CreateRowWithUid();
                gstructureTable.Rows.Add(row);
                string parent = g.FirstOrDefault().GetStringField(PARENT_PLANNED);
                Product product = g.FirstOrDefault().Product;
                string alcocode = null;
                string fullName = null;

                if (product != null)
                {
                    // Here the full name comes from the product's own name rather than from the
                    // grouping key, so it stays null when the product is missing.
                    fullName = maskQuotes(product.Name);
                    alcocode = product.BasePackingId;
                }
                else
                {
                    LogWrite("product null for productID: " + g.FirstOrDefault().ProductId + " ", doc);
                }

                string productId = g.FirstOrDefault().ProductId;
                int current = g.Sum(SumExp2);
                int declared = g.Sum(SumExp1);

                row.SetField(STRUCTURE_PARENT_FIELD, parent);
                row.SetField(STRURCURE_FULL_NAME_FIELD, fullName);
                row.SetField(STRUCTURE_PACKING_ID_FIELD, alcocode);
                row.SetField(STRUCTURE_PRODUCT_ID, productId);
                row.SetField(STURCTURE_FACT_FIELD, current);
                row.SetField(STRUCTURE_PLAN_FIELD_NAME, declared);
            }

            LogWrite($"{gstructureTable.Rows.Count} rows added", doc);

        }

        /// <summary>
        /// Returns the text unchanged, so every name passed through it is stored and compared
        /// exactly as read.
        /// </summary>
        private string maskQuotes(string text)
        {
            return text;
        }

        #region Виртуальные методы (Триггеры)
        #region BEGIN версии 1.0
        public DocumentItem OnPreDocItem(Document doc)
        {
            return null; //Создавать экземпляр документной строки не нужно, движок следкоммерции создаст строку сам
        }

        public bool OnPostDocItem(DocumentType docType, DocumentItem item)
        {
            return true; //Добавлять созданную строку в коллекцию Declared-или CurrentItems не нужно, движок следкоммерции сделал это за вас
        }

        public Row OnPreDocTableRow(Document doc, DocumentTableInfo tableInfo)
        {
            return null; //Создавать экземпляр строки табличной части не нужно, движок следкоммерции создаст строку сам
        }

        public bool OnPostDocTableRow(DocumentType docType, DocumentTableInfo tableInfo, Row row)
        {
            return true; //Добавлять созданную строку в коллекцию строк табличной части не нужно, движок следкоммерции сделал это за вас
        }
        #endregion
        #endregion

        /// <summary>
        /// Working record for one box during AddBoxIds. Plan starts at 1 and nothing changes it, so
        /// every box row written there gets a plan of 1.
        /// </summary>
        internal class boxInfo
        {
            internal string Id;
            internal string Serial;
            internal string ProductName;
            internal string ProductId;
            internal int Plan = 1;
        }
    }

}
