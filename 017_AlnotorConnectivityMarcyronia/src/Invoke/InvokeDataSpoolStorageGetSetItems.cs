/*
 * Assembles sets from codes in DataSpoolStorage. The SETS rows are grouped by set GTIN into Set
 * objects, each listing its item codes and how many of each go into one set. For every group, the
 * set codes in CurrentStatusSETS and the item codes in CurrentStatus are loaded for the order, and
 * the item codes are cut into one chunk per set. Set i receives chunk i of every item. Complete
 * sets and their items get their next statuses, incomplete sets get ErrorStatusSETS, and a summary
 * of the incomplete sets is thrown at the end.
 */
using Alnotor.Collections;
using Alnotor.Connectivity.Marcyronia.Storages;
using Alnotor.Warehouse;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "СоздатьНаборы")]
    public class InvokeDataSpoolStorageGetSetItems : InvokeCommon
    {
        [InvokeProperty(Name = "ItemCollection", Required = false, PropertyType = InvokePropertyType.Result, Discription = "")]
        public object ItemCollection { get; set; }
        [InvokeProperty(Name = "ErrorCollection", Required = false, PropertyType = InvokePropertyType.Result, Discription = "")]
        public object ErrorCollection { get; set; }
        [InvokeProperty(Name = "Collection", Required = false, PropertyType = InvokePropertyType.Result, Discription = "")]
        public object Collection { get; set; }
        /// <summary>
        /// Keyed by set GTIN.
        /// </summary>
        public class SetCollection : Dictionary<string, Set>
        {
        }
        /// <summary>
        /// Items maps each item code to its quantity per set, ItemRows maps each item code to its
        /// rows split into per-set chunks, and Data holds the set rows themselves.
        /// </summary>
        public class Set
        {
            public Set()
            {
                Items = new Dictionary<string, int>();
                ItemRows = new Dictionary<string, List<List<Row>>>();
            }
            public string GTIN { get; set; }
            public string OrderId { get; set; }
            public RowCollection Data { get; set; }
            public Dictionary<string, int> Items { get; set; }
            public Dictionary<string, List<List<Row>>> ItemRows { get; set; }
        }
        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {

            if (!args.Contains("SETS"))
            {
                throw new Exception("Отсутствует параметр SETS");
            }
            var sets = args.GetArg("SETS") as RowCollection;
            if (sets == null)
            {
                throw new Exception("Не получен параметр SETS");
            }
            
            if (!args.Contains("CurrentStatusSETS"))
            {
                throw new Exception("Отсутствует параметр CurrentStatusSETS");
            }
            var currentStatusSets = args.GetInt("CurrentStatusSETS");

            if (!args.Contains("CurrentStatus"))
            {
                throw new Exception("Отсутствует параметр CurrentStatus");
            }
            var currentStatus = args.GetInt("CurrentStatus");

            if (!args.Contains("NextStatus"))
            {
                throw new Exception("Отсутствует параметр NextStatus");
            }
            var nextStatus = args.GetInt("NextStatus");

            if (!args.Contains("NextStatusSETS"))
            {
                throw new Exception("Отсутствует параметр NextStatusSETS");
            }
            var nextStatusSets = args.GetInt("NextStatusSETS");

            if (!args.Contains("ErrorStatusSETS"))
            {
                throw new Exception("Отсутствует параметр ErrorStatusSETS");
            }
            var errorStatusSets = args.GetInt("ErrorStatusSETS");

            if (!args.Contains("CountToWrite"))
            {
                throw new Exception("Отсутствует параметр CountToWrite");
            }
            var countToWrite = args.GetInt("CountToWrite");

            var setCollection = new SetCollection();
            var stringBuilder = new StringBuilder();
            foreach (var ro in sets)
            {
                var orderid = ro.GetField("OrderId") as string;
                var gtin = ro.GetField("GTIN") as string;
                var setItemCode = ro.GetField("SetItemCode") as string;
                // Convert.ToInt32 turns a null field into 0, which the check below rejects along
                // with negative values. This also keeps the later chunk size above zero.
                var itemQuantity = Convert.ToInt32(ro.GetField("Quantity"));
                if (String.IsNullOrEmpty(orderid) || String.IsNullOrEmpty(gtin) || String.IsNullOrEmpty(setItemCode) || itemQuantity <= 0)
                {
                    throw new ArgumentException("Не корректные входные параметры коллекции наборов");
                }

                // The first row for a GTIN fixes its OrderId; later rows with the same GTIN but
                // another OrderId only add item codes.
                if (!setCollection.ContainsKey(gtin))
                {
                    var set = new Set();
                    set.GTIN = gtin;
                    set.OrderId = orderid;
                    if (!set.Items.ContainsKey(setItemCode))
                    {
                        set.Items.Add(setItemCode, itemQuantity);
                    }
                    setCollection.Add(gtin, set);
                }
                else
                {
                    // A repeated item code keeps its first quantity, and later quantities for it
                    // are ignored.
                    if(!setCollection[gtin].Items.ContainsKey(setItemCode))
                    {
                        setCollection[gtin].Items.Add(setItemCode, itemQuantity);
                    }
                }
            }
            foreach (var set in setCollection.Values)
            {
                var writeSets = new List<Row>();
                var notWriteSets = new List<Row>();
                var errorWriteSets = new List<Row>();
                set.Data = DataSpoolStorage.GetDmcByOrder(set.GTIN, set.OrderId, currentStatusSets);
                foreach (var item in set.Items)
                {
                    // Requests at most quantity × set count rows, which is enough for every set;
                    // e.g. quantity 3 and 2 sets ask for 6.
                    var setsItems = DataSpoolStorage.GetDmcByOrder(item.Key, set.OrderId, currentStatus, item.Value * set.Data.Count);
                    // Разбить на количества партий по одной.
                    var nChunks = item.Value;
                    // mChunks = ceil(count / quantity), so 5 rows with quantity 3 give chunks of 3
                    // and 2, and 0 rows give no chunks.
                    var mChunks = (int)Math.Ceiling(setsItems.Count() / (double)nChunks);
                    var itemsChunked = Enumerable.Range(0, mChunks).Select(i => setsItems.Skip(i * nChunks).Take(nChunks).ToList()).ToList();
                    if (!set.ItemRows.ContainsKey(item.Key))
                    {
                        set.ItemRows.Add(item.Key, itemsChunked);
                    }
                }
                for (var i = 0; i < set.Data.Count; i++)
                {
                    var isFinded = false;
                    var addedRows = new List<Row>();
                    var setMark = set.Data[i].GetField("МаркаИСМП") as string;
                    foreach (var itm in set.Items)
                    {
                        // Set i is complete for an item only if chunk i exists and is full. In the
                        // 3-and-2 example set 0 passes and set 1 fails, and with no chunks every
                        // set fails.
                        if (set.ItemRows.ContainsKey(itm.Key) && set.ItemRows[itm.Key].Count > i && set.ItemRows[itm.Key][i].Count >= itm.Value) // вложено как минимум количество в 1
                        {
                            var items = set.ItemRows[itm.Key][i];
                            foreach (var ip in items)
                            {
                                // The item rows are linked to the set through its МаркаИСМП value
                                // and moved to NextStatus.
                                ip.SetField("ИдРодителя", setMark);
                                ip.SetField("Статус", nextStatus);
                            }
                            addedRows.AddRange(items);
                        }
                        else
                        {
                            // isFinded marks the set as incomplete. Rows of items handled before
                            // the failing one were already changed in memory, but they are not
                            // added to writeSets.
                            isFinded = true;
                            set.Data[i].SetField("Статус", errorStatusSets);
                            notWriteSets.Add(set.Data[i]);
                            break;
                        }
                    }
                    if (!isFinded)
                    {
                        writeSets.AddRange(addedRows);
                        set.Data[i].SetField("Статус", nextStatusSets);
                        // errorWriteSets collects the complete sets, which carry NextStatusSETS.
                        errorWriteSets.Add(set.Data[i]);
                    }
                }
                // Item rows are written before set rows, and each batch goes through SetDmc with
                // CountToWrite.
                if (writeSets.Count > 0)
                {
                    DataSpoolStorage.SetDmc(writeSets, countToWrite);
                }
                if (errorWriteSets.Count > 0)
                {
                    DataSpoolStorage.SetDmc(errorWriteSets, countToWrite);
                }
                if (notWriteSets.Count > 0)
                {
                    // Incomplete sets are written with ErrorStatusSETS before their message is
                    // recorded.
                    DataSpoolStorage.SetDmc(notWriteSets, countToWrite);
                    stringBuilder.Append($"Не получен состав для наборов. GTIN: {set.GTIN}. Количество наборов: {notWriteSets.Count}.");
                }
            }
            // Thrown only after every group has been written, so the stored changes for complete
            // sets remain even though the call reports an error.
            if (stringBuilder.Length > 0)
            {
                throw new Exception(stringBuilder.ToString());
            }
        }
    }
}
