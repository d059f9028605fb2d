/*
 * Builds a search trie, and optionally a line-based index file and a substring lookup file, while
 * a product catalogue is being XML-serialized. It does this by listening to the serializer's
 * ObjectSerialized event and recording the stream position of each Product and Packing. The
 * required call order is Begin, then the serialization run, then Finish; Undo replaces Finish when
 * the run fails. Each Product is written to the index file at once but added to the trie only when
 * the next Product arrives or in Finish, because by then the positions of the packings reported
 * after it are in lastPackingsBlock. Keys that can repeat across products are first gathered in
 * trieHash, which turns repeated keys into lists of offsets, and are copied into the trie at
 * Finish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Collections.Specialized;
using System.Collections;
using System.Linq;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Класс для формирования дерева поиска из файла товарного справочника
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
internal class TriePersistCreator
    {
        /// <summary>
        /// Target path for the saved trie; its directory also receives tmp_products.ver, and the
        /// lookup file is written next to it with the suffix ".1".
        /// </summary>
        private string _triePath;
        private string _indexPath;

        /// <summary>
        /// Open only between Begin and Finish/Undo, and only when an index path was given;
        /// WriteIndexString is called only while it is non-null.
        /// </summary>
        private StreamWriter indexWr;

        private bool _fileMode = false;
        /// <summary>
        /// Sequential number of products already added to the trie; it forms the "\ind&lt;n&gt;"
        /// keys and is stored as "\prodCnt".
        /// </summary>
        private int cnt = 0;
        /// <summary>
        /// Running sum of packing counts over all trie-added products, stored as
        /// "\prodCntWithPacks".
        /// </summary>
        private int fullCnt = 0;

        private string _productsVersion;
        /// <summary>
        /// The last Product seen whose trie entries are still pending until its packings' positions
        /// have been collected.
        /// </summary>
        private Product notTriedProduct = null;
        private XmlSerializer _serializer;

        private IDisposable allDisp;
        private FileBasedTrie2 trie;
        /// <summary>
        /// Key → offset for barcode and marking keys. A value is a single int or DualOffset, or an
        /// ArrayList once the same key has been added more than once.
        /// </summary>
        private Dictionary<string, object> trieHash;
        /// <summary>
        /// Stream positions of the pending product and of the packings reported after it. The
        /// comparer matches Products by Id and other objects by Equals.
        /// </summary>
        private Dictionary<object, long> lastPackingsBlock = new Dictionary<object, long>(new ProductPackingComparer());

        /// <summary>
        /// Lowercased names and markings, each followed by '\0'. lookupIndexes runs parallel to it
        /// and holds the product offset for every character position.
        /// </summary>
        private List<char> lookupChars;
        private List<int> lookupIndexes;
        private bool _saveLookup;
        private bool _saveVersion;

        /// <summary>
        /// Only stores settings; nothing is opened and no event is subscribed until Begin.
        /// </summary>
        public TriePersistCreator(string triepath, string indexPath, XmlSerializer serializer, bool saveLookup, bool saveVersion, bool fileMode)
        {
            _triePath = triepath;
            _indexPath = indexPath;
            _saveLookup = saveLookup;
            _saveVersion = saveVersion;
            _serializer = serializer;
            _fileMode = fileMode;
        }

        /// <summary>
        /// Resets all per-run state, so one instance can be reused for a new run after Finish or
        /// Undo.
        /// </summary>
        public void Begin()
        {
            cnt = 0;
            fullCnt = 0;
            notTriedProduct = null;
            trieHash = new Dictionary<string, object>();
            lastPackingsBlock.Clear();
            lookupChars = new List<char>();
            lookupIndexes = new List<int>();
            // Subscribing here means that positions are captured only from serialization runs that
            // start after Begin.
            _serializer.ObjectSerialized += _serializer_ObjectSerialized;
            // In file mode the trie is backed by _triePath and later compressed in place;
            // otherwise it is built in memory and saved with SaveTo.
            if (_fileMode)
                trie = new FileBasedTrie2(_triePath, true);
            else
                trie = new FileBasedTrie2();
            // The handle returned here is disposed before the trie itself, in both Finish and
            // Undo.
            allDisp = trie.OpenReadWrite();
            if (!string.IsNullOrEmpty(_indexPath))
            {
                indexWr = new StreamWriter(_indexPath, false, Encoding.UTF8);
            }
        }

        /// <summary>
        /// The index writer is closed before the trie is finalized, so the index file is complete
        /// even if FinishTrie throws.
        /// </summary>
        public void Finish(string productsVersion, string updateVersion)
        {
            try
            {
                if (indexWr != null)
                {
                    indexWr.Flush();
                    indexWr.Close();
                    indexWr.Dispose();
                    indexWr = null;
                }
                FinishTrie(productsVersion, updateVersion);
                if (_saveLookup) FinishLookup();
                if (_saveVersion)
                {
                    // The version file is always written into the trie's directory and replaces
                    // any existing one, because the StreamWriter is opened with append false.
                    string _fullVersionPath = Path.Combine(Path.GetDirectoryName(_triePath), "tmp_products.ver");
                    using (StreamWriter wr = new StreamWriter(_fullVersionPath, false, Encoding.UTF8))
                    {
                        wr.WriteLine("{0}", productsVersion);
                        wr.Flush();
                    }
                }
            }
            finally
            {
                // The cleanup runs whether or not finalizing succeeded. Unlike Undo, it leaves a
                // written index file in place.
                _serializer.ObjectSerialized -= _serializer_ObjectSerialized;
                if (allDisp != null)
                {
                    allDisp.Dispose();
                    allDisp = null;
                }
                if (trie != null)
                {
                    trie.Dispose();
                    trie = null;
                }
                trieHash = null;
            }
        }

        /// <summary>
        /// Делает откат в случае неуспешного обновления.
        /// </summary>
        public void Undo()
        {
            // Releases the same resources as Finish without saving anything, and deletes the
            // partially written index file. It also gives the lookup lists fresh empty instances
            // so that a later run starts clean.
            _serializer.ObjectSerialized -= _serializer_ObjectSerialized;
            if (allDisp != null)
            {
                allDisp.Dispose();
                allDisp = null;
            }
            if (trie != null)
            {
                trie.Dispose();
                trie = null;
            }
            if (indexWr != null)
            {
                indexWr.Close();
                indexWr.Dispose();
                indexWr = null;
                if (File.Exists(_indexPath)) File.Delete(_indexPath);
            }
            trieHash = null;
            lookupChars = new List<char>();
            lookupIndexes = new List<int>();
        }

        /// <summary>
        /// For a Product the order is: index line, then flush of the previous pending product, then
        /// clearing of the map, then registering the new one. Clearing after the flush drops the
        /// previous product's packing positions before the new product's packings arrive.
        /// </summary>
        private void _serializer_ObjectSerialized(object sender, XmlSerializer.SerializationEventArgs e)
        {
            if (e.Root is Packing)
            {
                // Packing positions are keyed by the packing object itself, so a later
                // ProcessTrieString can find each packing of the pending product.
                lastPackingsBlock[e.Root] = e.Position;
            }
            else if (e.Root is Product)
            {
                var product = (Product)e.Root;
                // Only Product events are guarded, so a Packing event that arrives before Begin is
                // recorded without error.
                if (trie == null) throw new Exception(MultiLang.TR.Translate("AmrZIw-394", "TriePersistCreator. Begin has not been called yet!"));
                if (indexWr != null) WriteIndexString(product, e.Position);
                // On the first product there is nothing pending, so only the registration below
                // happens.
                if (notTriedProduct != null)
                {
                    ProcessTrieString(notTriedProduct, lastPackingsBlock[notTriedProduct]);
                    lastPackingsBlock.Clear();
                }
                notTriedProduct = product;
                lastPackingsBlock[product] = e.Position;
                if (_saveLookup) ProcessLookup(product, e.Position);
            }
        }

        /// <summary>
        /// Запись строки в файл индексов
        /// </summary>
        /// <param name="product">Товар</param>
        /// <param name="offset">Позиция в xml, с которой начинается объект, отвечающий за данным товар</param>
        private void WriteIndexString(Product product, long offset)
        {
            // Builds "Id|value|value…\t<offset>". Markings and barcodes are trimmed and
            // deduplicated across the product and its packings. For example, Id "P1", marking "A",
            // barcode "123" and a packing with marking "A" and barcodes "123","456" give
            // "P1|A|123|456\t<offset>".
            StringCollection uniqueValues = new StringCollection();
            string indexRecord = product.Id;
            if (product.Marking != "")
            {
                indexRecord += "|" + product.Marking.Trim();
                uniqueValues.Add(product.Marking.Trim());
            }
            if (product.Barcode != "" && !uniqueValues.Contains(product.Barcode.Trim()))
            {
                indexRecord += "|" + product.Barcode.Trim();
                uniqueValues.Add(product.Barcode.Trim());
            }
            foreach (Packing packing in product.Packings)
            {
                if (packing.Marking != "" && !uniqueValues.Contains(packing.Marking.Trim()))
                {
                    indexRecord += "|" + packing.Marking.Trim();
                    uniqueValues.Add(packing.Marking.Trim());
                }
                // The packing's Barcodes list is scanned only when its Barcode text is non-empty
                // and not already recorded; entries inside it are deduplicated again one by one.
                if (packing.Barcode != "" && !uniqueValues.Contains(packing.Barcode.Trim()))
                {
                    var bcStr = packing.Barcodes;
                    for (int i = 0; i < bcStr.Count; i++)
                    {
                        var bc = bcStr[i].Trim();
                        if (bc != "" && !uniqueValues.Contains(bc))
                        {
                            indexRecord += "|" + bc;
                            uniqueValues.Add(bc);
                        }
                    }
                }
            }
            indexWr.WriteLine("{0}\t{1}", indexRecord, offset);
        }


        /// <summary>
        /// Adds direct trie keys "\id&lt;Id&gt;" and "\ind&lt;cnt&gt;" for the product, then
        /// gathers marking and barcode keys into trieHash. How packings are indexed depends on
        /// their count and on AllBarcodesInAttribute.
        /// </summary>
        private void ProcessTrieString(Product product, long offsetL)
        {
            try
            {
                var interestedIndexInPrefix = new StringCollection();
                string sId = product.Id.Trim();
                string sIdL = product.Id.Trim();

                // A plain cast of a position above int.MaxValue wraps in the default unchecked
                // context, while the Convert.ToInt32 calls below throw OverflowException instead.
                int offset = (int)offsetL;
                trie.Add("\\id" + sIdL, offset);
                // Сохраним положение в файле, по которому сможем получить доступ к товару по индексу
                string s = "\\ind" + cnt;
                // cnt is incremented only after its value is used, so products are numbered 0, 1,
                // 2… in serialization order.
                trie.Add(s, offset);
                cnt++;
                fullCnt += product.Packings.Count;
                // Markings are upper-cased under the "\mrk" prefix; product barcodes are stored
                // under "\pb", one key per '|'-separated part.
                if (product.Marking.Trim() != "")
                {
                    string sMark = product.Marking.Trim();
                    sMark = "\\mrk" + sMark.ToUpper();
                    if (!interestedIndexInPrefix.Contains(sMark)) interestedIndexInPrefix.Add(sMark);
                }
                if (product.Barcode.Trim() != "")
                {
                    string[] spls = product.Barcode.Trim().Split('|');
                    foreach (var bc in spls)
                    {
                        var bcRes = "\\pb" + bc.Trim();
                        if (string.IsNullOrEmpty(bcRes))
                        {
                            continue;
                        }
                        if (interestedIndexInPrefix.Contains(bcRes))
                        {
                            continue;
                        }
                        interestedIndexInPrefix.Add(bcRes);
                    }
                }
                // With fewer than three packings, packing positions are never looked up. Packing
                // keys point either at the product offset or at a DualOffset holding the product
                // offset and the packing's ordinal.
                if (product.Packings.Count < 3)
                {
                    //Устаревшая плохо масштабируемая схема, для маленьких списков упаковок, в которых все ШК одной упаковки закодированы в один атрибут
                    bool needFullCache = false;
                    foreach (Packing pA in product.Packings)
                    {
                        if (pA.AllBarcodesInAttribute)
                        {
                        }
                        else
                        {
                            needFullCache = true;
                            break;
                        }
                    }
                    // When every packing has AllBarcodesInAttribute, packing markings and barcodes
                    // join the product's own set and all of them resolve to the product offset
                    // alone.
                    if (!needFullCache)
                    {
                        foreach (Packing pB in product.Packings)
                        {
                            if (pB.Marking.Trim() != "")
                            {
                                string sMark = "\\mrk" + pB.Marking.Trim().ToUpper();
                                if (!interestedIndexInPrefix.Contains(sMark)) interestedIndexInPrefix.Add(sMark);
                            }
                            if (pB.Barcodes.Count > 0)
                            {
                                foreach (var bc in pB.Barcodes)
                                {
                                    var bcRes = bc.Trim();
                                    if (string.IsNullOrEmpty(bcRes))
                                    {
                                        continue;
                                    }
                                    //Обозначим штрихкоды упаковок, чтобы ускорить поиск
                                    if (bcRes.IndexOf("{") >= 0) bcRes = "\\bcl" + bcRes;
                                    if (interestedIndexInPrefix.Contains(bcRes))
                                    {
                                        continue;
                                    }
                                    interestedIndexInPrefix.Add(bcRes);
                                }
                            }
                        }
                        foreach (string s3 in interestedIndexInPrefix)
                            AddToHashWithCheck(s3, offset);
                    }
                    else
                    {
                        //данный пакет не будет содержать упаковочных модификаторов, но упаковки проиндексируем
                        foreach (string s3 in interestedIndexInPrefix)
                            AddToHashWithCheck(s3, offset);

                        // pc is the packing's ordinal within the product, so the second packing
                        // gets DualOffset(offset, 1). Keys here are deduplicated per packing only,
                        // so a key shared with the product becomes an ArrayList in trieHash.
                        int pc = 0;
                        foreach (Packing pB in product.Packings)
                        {
                            StringCollection interestedINdexesInPackPrefix = new StringCollection();
                            if (pB.Marking.Trim() != "")
                            {
                                string sMark = "\\mrk" + pB.Marking.Trim().ToUpper();
                                if (!interestedINdexesInPackPrefix.Contains(sMark)) interestedINdexesInPackPrefix.Add(sMark);
                            }
                            if (pB.Barcodes.Count > 0)
                            {
                                foreach (var bc in pB.Barcodes)
                                {
                                    var bcRes = bc.Trim();
                                    //Обозначим штрихкоды упаковок, чтобы ускорить поиск
                                    if (bcRes.IndexOf("{") >= 0) bcRes = "\\bcl" + bcRes;
                                    if (interestedINdexesInPackPrefix.Contains(bcRes))
                                    {
                                        continue;
                                    }
                                    interestedINdexesInPackPrefix.Add(bcRes);
                                }
                            }
                            DualOffset combinedOffset = new DualOffset(offset, pc);
                            foreach (string s3 in interestedINdexesInPackPrefix)
                                AddToHashWithCheck(s3, combinedOffset);

                            pc++;
                        }
                    }
                }
                else
                {
                    //Добавим в индекс данные о товаре
                    foreach (string s3 in interestedIndexInPrefix)
                        AddToHashWithCheck(s3, offset);

                    int pc = 0;
                    //Запишем и положения в файле упаковок, чтобы к ним можно было напрямую обратиться
                    foreach (Packing pB in product.Packings)
                    {
                        // Reaching this line requires each packing to have been reported by the
                        // serializer after its product and before the next product.
                        if (!lastPackingsBlock.ContainsKey(pB))
                            throw new Exception(string.Format(MultiLang.TR.Translate("AZ6r5w-200", "When saving, the '{0}' package was not found in the Trae build table. Product '{1}' - '{2}'"), pB.Id, product.Id, product.Name));

                        StringCollection interestedINdexesInPackPrefix = new StringCollection();
                        // Convert.ToInt32 throws OverflowException if the packing position exceeds
                        // int.MaxValue.
                        int offsetLPB = Convert.ToInt32(lastPackingsBlock[pB]);
                        // Packings are addressable by product offset plus packing Id, and by
                        // product offset plus ordinal, for example "\ind1500#0".
                        trie.Add(string.Format("\\id{0}#{1}", offset, pB.Id), offsetLPB);
                        trie.Add(string.Format("\\ind{0}#{1}", offset, pc), offsetLPB);
                        if (pB.Marking.Trim() != "")
                        {
                            string sMark = "\\mrk" + pB.Marking.Trim().ToUpper();
                            // Keys already held at product level are skipped here, so a product's
                            // own barcode is never repeated as a packing key.
                            if (!interestedIndexInPrefix.Contains(sMark) && !interestedINdexesInPackPrefix.Contains(sMark)) interestedINdexesInPackPrefix.Add(sMark);
                        }
                        if (pB.Barcode != "")
                        {
                            string[] bcList = pB.Barcode.Trim().Split('|');
                            foreach (var bc in bcList)
                            {
                                var bcRes = bc.Trim();
                                if (string.IsNullOrEmpty(bcRes))
                                {
                                    continue;
                                }
                                //Обозначим штрихкоды упаковок, чтобы ускорить поиск
                                if (bcRes.IndexOf("{") >= 0) bcRes = "\\bcl" + bcRes;
                                if (interestedIndexInPrefix.Contains(bcRes) || interestedINdexesInPackPrefix.Contains(bcRes))
                                {
                                    continue;
                                }
                                interestedINdexesInPackPrefix.Add(bcRes);
                            }
                        }
                        // Here the second part of the DualOffset is the packing's stream position,
                        // not its ordinal as in the branch with fewer than three packings.
                        DualOffset combinedOffset = new DualOffset(offset, offsetLPB);
                        foreach (string s3 in interestedINdexesInPackPrefix)
                            AddToHashWithCheck(s3, combinedOffset);
                        pc++;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The first value is stored as is. A second value turns the entry into ArrayList [first,
        /// second], and later values are appended: adding "\pbX" with 10, then 20, then 30 ends as
        /// [10, 20, 30].
        /// </summary>
        private void AddToHashWithCheck(string savingValue, object offset)
        {
            if (!trieHash.ContainsKey(savingValue))
                trieHash.Add(savingValue, offset);
            else
            {
                var val = trieHash[savingValue];
                if (val == null) throw new Exception(MultiLang.TR.Translate("AZ6r3w-199", "Hash cannot return value by key ") + savingValue);
                // Only int, Int64 and DualOffset count as single values; any other stored type
                // throws.
                if (val is Int64 || val is int || val is DualOffset)
                {
                    var arr = new System.Collections.ArrayList();
                    arr.Add(val);
                    arr.Add(offset);
                    trieHash[savingValue] = arr;
                }
                else if (val is System.Collections.ArrayList)
                {
                    var arr = (val as System.Collections.ArrayList);
                    arr.Add(offset);
                    trieHash[savingValue] = arr;
                }
                else throw new Exception(MultiLang.TR.Translate("AZ6r3Q-198", "Hash returned an unsupported data type."));
            }
        }

        /// <summary>
        /// Flushes the last pending product, writes the counters and version keys, copies trieHash
        /// into the trie, and then persists it.
        /// </summary>
        private void FinishTrie(string productsVersion, string updateVersion)
        {
            try
            {
                // If no Product was ever serialized, nothing is flushed and the counters are
                // written as 0.
                if (notTriedProduct != null)
                {
                    if (lastPackingsBlock.ContainsKey(notTriedProduct))
                    {
                        ProcessTrieString(notTriedProduct, lastPackingsBlock[notTriedProduct]);
                        lastPackingsBlock.Clear();
                    }
                }

                // Сохраним количество товаров в корень
                trie.Add("\\prodCnt", cnt);
                // fullCnt counts packings of trie-added products only, and is always at least
                // \prodCnt minus products without packings.
                trie.Add("\\prodCntWithPacks", fullCnt);
                trie.Add("\\pbookversion", productsVersion);
                if (!string.IsNullOrEmpty(updateVersion))
                    trie.Add("\\updversion", updateVersion);

                // trieHash keys are added only here, after all products are processed, so each
                // key's offsets are complete when written.
                foreach (string s1 in trieHash.Keys)
                    trie.Add(s1, trieHash[s1]);

                // File mode compresses the trie into _triePath; memory mode saves it there.
                if (_fileMode)
                    trie.CompressTrieEntries(_triePath);
                else
                    trie.SaveTo(_triePath);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Добавление наименования и артикула товара в индекс поиска по подстроке
        /// </summary>
        /// <param name="product">Товар</param>
        /// <param name="offsetL">Положение начала описания текущего объекта в xml файле</param>
        private void ProcessLookup(Product product, long offsetL)
        {
            // Convert.ToInt32 throws OverflowException for positions above int.MaxValue.
            int offset = Convert.ToInt32(offsetL);

            if (!String.IsNullOrEmpty(product.Name))
                SaveLookup_AddIndex(lookupChars, lookupIndexes, product.Name, offset);
            if (!String.IsNullOrEmpty(product.Marking))
                SaveLookup_AddIndex(lookupChars, lookupIndexes, product.Marking, offset);
        }

        private void FinishLookup()
        {

            // The character buffer and the per-character offsets are handed to FileBasedLookup at
            // _triePath + ".1" together with the array that sufsort fills. The lists are then
            // nulled, so ProcessLookup fails until Begin is called again.
            char[] buffer = lookupChars.ToArray();
            int[] bwt = new int[buffer.Length];
            int[] items = lookupIndexes.ToArray();

            SuffixArray.SAIS.sufsort(buffer, bwt, bwt.Length);

            string fileName = _triePath + ".1";
            new FileBasedLookup(fileName, buffer, bwt, items);
            lookupChars = null;
            lookupIndexes = null;
        }

        private static void SaveLookup_AddIndex(List<char> data, List<int> indexes, string str, int index)
        {
            data.AddRange(str.ToLowerInvariant().ToCharArray());
            data.Add('\0');
            // Pads indexes to the new data length, so every character and its '\0' map to the same
            // offset. For example, "Ab" at offset 10 appends a, b, \0 and three 10s.
            while (indexes.Count < data.Count)
                indexes.Add(index);

        }
    }
    /// <summary>
    /// Lets lastPackingsBlock treat two Product instances with the same Id as one key, while
    /// Packings and other objects keep their own Equals and hash code.
    /// </summary>
    class ProductPackingComparer : EqualityComparer<object>
    {
        public override bool Equals(object b1, object b2)
        {
            if (b1 == null && b2 == null) return true;
            if (b1 == null || b2 == null) return false;
            if (b1 == b2) return true;
            if (b1.GetType() != b2.GetType()) return false;
            // Both arguments already have the same runtime type here, so comparing by Product Id
            // is symmetric.
            if (b1 is Product)
            {
                return (b1 as Product)?.Id == (b2 as Product)?.Id;
            }
            return b1.Equals(b2);
        }

        /// <summary>
        /// Consistent with Equals: Products hash by Id, so equal Ids land in the same bucket.
        /// </summary>
        public override int GetHashCode(object bx)
        {
            Product pr = bx as Product;
            if (pr != null) return pr.Id.GetHashCode();
            return bx.GetHashCode();
        }
    }
}
