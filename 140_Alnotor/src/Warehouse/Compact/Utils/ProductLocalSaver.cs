/*
 * Writes a product collection to disk as an indexed XML file plus a trie of search keys,
 * optionally with a suffix-array lookup over lowercased names and markings; the folder variant
 * then packs the XML and trie into a zip. Both PersistProducts overloads serialize first, because
 * the object-to-offset index the serializer returns feeds SaveTrie and SaveLookup. Every output is
 * written under a tmp_ prefix and moved over the real names by MoveWithRemove only at the end.
 * Keys shared by several products or packings are merged into lists by AddToHashWithCheck before
 * the trie is saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using Alnotor.DataCollection.Xml;
using ICSharpCode.SharpZipLib.Zip;
using SuffixArray;

namespace Alnotor.Warehouse.Compact.Utils
{
    // Класс для сохранения файла товаров
    public class ProductLocalSaver
    {
        /// <summary>
        /// Re-read from PathConfiguration on every access; it is the base for the default overload,
        /// for relative folder names, for IsSearchAvailable and for the zip folder.
        /// </summary>
        private static string DocumentsPath => PathConfiguration.DocumentsPath;

        /// <summary>
        /// Сохранить товары в нескольких фортматах (xml + trie)
        /// </summary>
        /// <param name="products">Список товаров</param>
        public static void PersistProducts(ProductCollection products)
        {
            // The default overload always writes these fixed names, so each call replaces the
            // previous book and trie in the documents folder.
            const string productBookName = "Alnotor.Warehouse.ProductsBook";
            const string tripleFileName = "products";
            // Any exception from serializing, building or moving is logged in the catch below and
            // not rethrown, so the caller gets no sign of failure.
            try
            {
                var dir = DocumentsPath;
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                // Types from the ProductsBook assembly and StringCollection are registered before
                // serializing. The returned index maps each serialized object to its uint
                // position, and SaveTrie and SaveLookup look products and packings up in it, so
                // both must run after this call.
                var serializer = new XmlSerializer();
                serializer.TypeProvider.AddAssembly(typeof(ProductsBook).Assembly);
                serializer.TypeProvider.Add(typeof(StringCollection), "StringCollection", true);
                // Written under a tmp_ name so that a failure anywhere before the moves below
                // leaves the previously saved real files untouched.
                var index = serializer.SerializeWithIndex(products, Path.Combine(dir, "tmp_" + productBookName + ".xml"));

                // The trie is stamped with book version "1" and no update version.
                SaveTrie(index, Path.Combine(dir, "tmp_" + tripleFileName + ".trie"), products, "1", "");
                SaveLookup(index, Path.Combine(dir, "tmp_" + tripleFileName + ".trie.1"), products);

                // The non-short-circuit & makes every move run even after an earlier one fails.
                // The save counts as failed unless all five temporary files existed and moved, and
                // that failure throws into the logging catch.
                if (!(MoveWithRemove(Path.Combine(dir, "tmp_" + productBookName + ".xml"), Path.Combine(dir, productBookName + ".xml"))
                    & MoveWithRemove(Path.Combine(dir, "tmp_" + tripleFileName + ".trie"), Path.Combine(dir, tripleFileName + ".trie"))
                    & MoveWithRemove(Path.Combine(dir, "tmp_" + tripleFileName + ".trie.1"), Path.Combine(dir, tripleFileName + ".trie.1"))
                    & MoveWithRemove(Path.Combine(dir, "tmp_" + tripleFileName + ".trie.2"), Path.Combine(dir, tripleFileName + ".trie.2"))
                    & MoveWithRemove(Path.Combine(dir, "tmp_" + tripleFileName + ".trie.3"), Path.Combine(dir, tripleFileName + ".trie.3"))))
                {
                    throw new Exception("Ошибка переноса из tmp в реальные файлы.");
                }
            }
            catch (Exception e)
            {
                Log.Write("Не удалось сохранить файл товаров: " + tripleFileName, e);
            }
        }


        /// <summary>
        /// Same pipeline into a named folder. For folderName "Stores/Main" the files are Main.xml,
        /// Main.trie and Main.trie.1 in DocumentsPath/Stores/Main, since the base name is the last
        /// path part without its extension.
        /// </summary>
        public static void PersistProducts(ProductCollection products, string folderName)
        {
            string productBookName = Path.GetFileNameWithoutExtension(folderName);
            string tripleFileName = productBookName;
            try
            {
                // A rooted folderName is used as is; a relative one is placed under DocumentsPath.
                var dir = Path.IsPathRooted(folderName) ? folderName : Path.Combine(DocumentsPath, folderName);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                var serializer = new XmlSerializer();
                serializer.TypeProvider.AddAssembly(typeof(ProductsBook).Assembly);
                serializer.TypeProvider.Add(typeof(StringCollection), "StringCollection", true);
                var index = serializer.SerializeWithIndex(products, Path.Combine(dir, "tmp_" + productBookName + ".xml"));
                SaveTrie(index, Path.Combine(dir, "tmp_" + tripleFileName + ".trie"), products, "1", "");
                // The lookup is built only when the default products.trie.1 in DocumentsPath
                // exists and is non-empty.
                var searchAvailable = IsSearchAvailable();
                if (searchAvailable)
                {
                    SaveLookup(index, Path.Combine(dir, "tmp_" + tripleFileName + ".trie.1"), products);
                }

                // Every move is still attempted. The trie.1 move may fail only when the lookup was
                // skipped, and '| true' keeps the trie.2 and trie.3 moves from ever failing the
                // save.
                if (!(MoveWithRemove(Path.Combine(dir, "tmp_" + productBookName + ".xml"), Path.Combine(dir, productBookName + ".xml"))
                    & MoveWithRemove(Path.Combine(dir, "tmp_" + tripleFileName + ".trie"), Path.Combine(dir, tripleFileName + ".trie"))
                    & (MoveWithRemove(Path.Combine(dir, "tmp_" + tripleFileName + ".trie.1"), Path.Combine(dir, tripleFileName + ".trie.1")) | !searchAvailable)
                    & (MoveWithRemove(Path.Combine(dir, "tmp_" + tripleFileName + ".trie.2"), Path.Combine(dir, tripleFileName + ".trie.2")) | true)
                    & (MoveWithRemove(Path.Combine(dir, "tmp_" + tripleFileName + ".trie.3"), Path.Combine(dir, tripleFileName + ".trie.3")) | true)))
                {
                    throw new Exception("Ошибка переноса из tmp в реальные файлы.");
                }

                // Zipping runs after the moves, so the archive is built from the real XML and trie
                // names, not the temporaries. Its errors end in the same logging catch.
                SaveZippedProducts(tripleFileName, folderName);
            }
            catch (Exception e)
            {
                Log.Write("Не удалось сохранить файл товаров: " + tripleFileName, e);
            }
        }

        /// <summary>
        /// Builds a suffix-array lookup over each indexed product's name and marking, so a matched
        /// text position can be traced back to the product's XML offset. Products missing from the
        /// index are skipped.
        /// </summary>
        internal static void SaveLookup(IDictionary<object, uint> index, string lookupPath, System.Collections.IEnumerable products)
        {
            if (index == null)
            {
                throw new Exception("SaveLookup: Индекс продуктов не может быть null.");
            }

            var texts = new List<char>();
            var indexes = new List<int>();
            foreach (Product p in products)
            {
                if (index.ContainsKey(p))
                {
                    // Convert.ToInt32 throws OverflowException for offsets above int.MaxValue.
                    int ind = Convert.ToInt32(index[p]);
                    string name = p.Name;
                    if (!string.IsNullOrEmpty(name))
                    {
                        // The name goes in before the marking; each becomes its own
                        // zero-terminated entry tied to the same offset.
                        SaveLookup_AddIndex(texts, indexes, name, ind);
                    }
                    string code = p.Marking;
                    if (!string.IsNullOrEmpty(code))
                    {
                        SaveLookup_AddIndex(texts, indexes, code, ind);
                    }
                }
            }

            // The suffix array is sorted over the whole combined text. indexesA stays parallel to
            // textsA, so any position reached through a suffix maps to the product offset that
            // owns it.
            char[] textsA = texts.ToArray();
            int[] suffixes = new int[textsA.Length];
            int[] indexesA = indexes.ToArray();
            SAIS.sufsort(textsA, suffixes, suffixes.Length);
            var result = new FileBasedLookup(lookupPath, textsA, suffixes, indexesA);
        }

        /// <summary>
        /// Appends str lowercased plus a '\0' separator, then pads indexes with index until it is
        /// as long as data, keeping the two lists parallel. Example: name "Ab" at offset 5 on empty
        /// lists gives data a,b,\0 and indexes 5,5,5; a marking "X1" then adds x,1,\0 and three
        /// more 5s.
        /// </summary>
        private static void SaveLookup_AddIndex(List<char> data, ICollection<int> indexes, string str, int index)
        {
            data.AddRange(str.ToLowerInvariant().ToCharArray());
            data.Add('\0');
            while (indexes.Count < data.Count)
            {
                indexes.Add(index);
            }
        }

        /// <summary>
        /// Looks only at the default lookup file, whatever folder is being saved.
        /// </summary>
        private static bool IsSearchAvailable()
        {
            string fileName = Path.Combine(DocumentsPath, "products.trie.1");
            return File.Exists(fileName) && new FileInfo(fileName).Length > 0;
        }

        /// <summary>
        /// Упаковка карточек товаров (файлов XML и TRIE) в архив ZIP с именем по умолчанию
        /// </summary>
        private static void SaveZippedProducts(string zipFileName = "ProductsUpdate", string folderName = "")
        {
            // An empty folderName zips straight from DocumentsPath; otherwise the subfolder is
            // created if needed.
            var dir = DocumentsPath;
            if (!string.IsNullOrEmpty(folderName))
            {
                dir = Path.Combine(dir, folderName);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
            }

            var fast = new FastZip();
            var temp = Path.Combine(dir, zipFileName + ".zi_");
            // Builds a .zi_ temporary from the top level of dir only, not subfolders, with a
            // filter built from the name; for "Main" the filter is "Main.xml;Main.trie;".
            fast.CreateZip(temp, dir, false, string.Format("{0}.xml;{0}.trie;", zipFileName));
            if (!File.Exists(temp))
            {
                throw new Exception("Неизвестная ошибка упаковки справочника товаров.");
            }

            var target = Path.Combine(dir, zipFileName + ".zip");
            try
            {
                // The old archive is deleted first because File.Move does not overwrite an
                // existing file.
                if (File.Exists(target))
                {
                    File.Delete(target);
                }

                File.Move(temp, target);
            }
            catch (IOException)
            {
                // старый файл не удается заменить, пока он открыт
                // сохраняем архив под отложенным именем
                var delayTarget = Path.Combine(dir, string.Format("delay_{0}.zip", zipFileName));
                // An earlier delayed archive is replaced, so only the newest one waits. If this
                // move also fails, the exception propagates to the caller's catch.
                if (File.Exists(delayTarget))
                {
                    File.Delete(delayTarget);
                }

                File.Move(temp, delayTarget);
            }
        }

        /// <summary>
        /// Returns true only when source existed and was moved over dest. A missing source returns
        /// false without logging; any exception is logged and also returns false.
        /// </summary>
        private static bool MoveWithRemove(string source, string dest)
        {
            try
            {
                if (File.Exists(source))
                {
                    if (File.Exists(dest))
                    {
                        // dest is removed first because File.Move throws when the destination
                        // already exists.
                        File.Delete(dest);
                    }

                    File.Move(source, dest);
                    return true;
                }
            }
            catch (Exception e)
            {
                Log.Write(string.Format("Не удалось переместить файл '{0}'  по пути '{1}'", source, dest), e);
            }

            return false;
        }

        /// <summary>
        /// Fills a file trie with lookup keys for each indexed product and writes it to triePath.
        /// "\id" plus the trimmed Id and "\ind" plus an order number map to the product's offset.
        /// Markings and barcodes map to an offset, a DualOffset or a list of these. Counter and
        /// version keys come last.
        /// </summary>
        public static void SaveTrie(IDictionary<object, uint> index, string triePath, System.Collections.IEnumerable products, string version, string updVersion)
        {
            IDisposable fileSaveDispose = null;
            var hash = new Hashtable();

            try
            {
                var trie = new FileBasedTrie2();
                // Opened before the null check so that the finally block disposes it even when
                // that check throws.
                fileSaveDispose = trie.OpenReadWrite();

                if (index == null)
                {
                    throw new Exception("SaveTrie: Индекс продуктов не может быть null.");
                }

                // prodCount numbers only products found in the index, so \ind keys run 0, 1, 2
                // without gaps even when products are skipped.
                var prodCount = 0;
                var packCount = 0;
                foreach (Product p in products)
                {
                    if (index.ContainsKey(p))
                    {
                        const string PRODUCT_MARKING = "\\mrk";
                        const string PRODUCT_BARCODES = "\\pb"; //штрихкоды продукта
                        const string PACKING_BARCODES = "\\bcl"; //штрихкоды упаковок товара
                        var attachedInfo = new StringCollection();
                        string productId = p.Id.Trim();
                        var value = Convert.ToInt32(index[p]);
                        trie.Add("\\id" + productId, value);
                        var keyIndex = "\\ind" + prodCount.ToString();
                        trie.Add(keyIndex, value);
                        prodCount++;
                        // Counts every packing of the product, whichever branch below stores them.
                        packCount += p.Packings.Count;

                        // Markings are trimmed, uppercased and prefixed \mrk; the barcode keys
                        // below keep their case.
                        if (!string.IsNullOrEmpty(p.Marking) && !string.IsNullOrWhiteSpace(p.Marking))
                        {
                            var str = p.Marking.Trim();
                            str = PRODUCT_MARKING + str.ToUpper();
                            if (!attachedInfo.Contains(str))
                                attachedInfo.Add(str);
                        }

                        if (!string.IsNullOrEmpty(p.Barcode) && !string.IsNullOrWhiteSpace(p.Barcode))
                        {
                            // Barcode may hold several codes separated by '|', and each becomes
                            // its own \pb key; " 460 | 461" gives \pb460 and \pb461.
                            foreach (var barcode in p.Barcode.Trim().Split('|'))
                            {
                                string pb = PRODUCT_BARCODES + barcode.Trim();
                                if (!string.IsNullOrEmpty(pb) && !attachedInfo.Contains(pb))
                                    attachedInfo.Add(pb);
                            }
                        }

                        // Packing keys are stored in one of three ways. With fewer than three
                        // packings and none holding more than three barcodes, they merge into the
                        // product's own keys. With fewer than three but one larger packing, they
                        // get DualOffsets by packing position. With three or more packings, they
                        // get DualOffsets by their own index offset, plus \id and \ind keys.
                        if (p.Packings.Count < 3)
                        {
                            // если товар имеет мало упаковок и у них немного штрихкодов,
                            // информация упаковок привязывается к самому товару
                            var packCountMore1 = false;
                            foreach (var pcm in p.Packings)
                            {
                                if (((Packing) pcm).Barcodes.Count > 3)
                                {
                                    packCountMore1 = true;
                                    break;
                                }
                            }

                            if (!packCountMore1) //добавляем продукт с зазеркалированием
                            {
                                foreach (Packing packing in p.Packings)
                                {
                                    if (packing.Marking != null && !string.IsNullOrWhiteSpace(packing.Marking))
                                    {
                                        var mrkStr = PRODUCT_MARKING + packing.Marking.Trim().ToUpper();
                                        if (!attachedInfo.Contains(mrkStr))
                                            attachedInfo.Add(mrkStr);
                                    }

                                    if (packing.Barcodes.Count > 0)
                                    {
                                        foreach (var barcode in packing.Barcodes)
                                        {
                                            var cor = ((string) barcode).Trim();
                                            if (string.IsNullOrWhiteSpace(cor))
                                                continue;
                                            // Packing barcodes containing '{' get the \bcl prefix;
                                            // all others are stored bare, without \pb.
                                            if (cor.IndexOf("{", StringComparison.Ordinal) > -1)
                                                cor = PACKING_BARCODES + cor;
                                            if (!attachedInfo.Contains(cor))
                                                attachedInfo.Add(cor);
                                        }
                                    }
                                }

                                foreach (string info in attachedInfo)
                                {
                                    AddToHashWithCheck(hash, info, value);
                                }
                                // All merged keys point at the product offset alone, so a packing
                                // barcode or marking resolves to the product.
                                continue; //к следующему товару
                            }

                            foreach (string info in attachedInfo)
                            {
                                AddToHashWithCheck(hash, info, value);
                            }

                            var packIndex = 0;
                            foreach (Packing packing in p.Packings)
                            {
                                var packInfo = new StringCollection();
                                if (!string.IsNullOrEmpty(packing.Marking) && !string.IsNullOrWhiteSpace(packing.Marking))
                                {
                                    var mrkStr = PRODUCT_MARKING + packing.Marking.Trim().ToUpper();
                                    if (!packInfo.Contains(mrkStr))
                                        packInfo.Add(mrkStr);
                                }

                                if (packing.Barcodes.Count > 0)
                                {
                                    foreach (var barcode in packing.Barcodes)
                                    {
                                        var cor = ((string) barcode).Trim();
                                        if (cor.IndexOf("{", StringComparison.Ordinal) > -1)
                                            cor = PACKING_BARCODES + cor;
                                        if (!packInfo.Contains(cor))
                                            packInfo.Add(cor);
                                    }
                                }

                                // The second part here is the packing's position in Packings (0,
                                // 1, 2), not its XML offset.
                                var packDualOffs = new DualOffset(value, packIndex);
                                foreach (string info in packInfo)
                                {
                                    AddToHashWithCheck(hash, info, packDualOffs);
                                }

                                packIndex++;
                            }
                            continue; //к следующему товару
                        }

                        foreach (string info in attachedInfo)
                        {
                            AddToHashWithCheck(hash, info, value);
                        }

                        var ind = 0;
                        foreach (Packing pp in p.Packings)
                        {
                            // In this branch every packing must be in the index; one missing
                            // packing aborts the whole trie.
                            if (!index.ContainsKey(pp))
                            {
                                throw new Exception(string.Format(
                                    "При сохранении не найдена упаковка '{0}' в таблице построения трае. Товар '{1}'-'{2}'"
                                    , pp.Id, p.Id, p.Name));
                            }
                            else
                            {
                                var packAttachedInfo = new StringCollection();
                                int packingOffset = Convert.ToInt32(index[pp]);
                                // Per-packing keys are scoped by the product offset. For a product
                                // at offset 120 whose second packing has Id P7, the keys are
                                // \id120#P7 and \ind120#1, both mapped to the packing's offset.
                                trie.Add(string.Format("\\id{0}#{1}", value, pp.Id), packingOffset);
                                trie.Add(string.Format("\\ind{0}#{1}", value, ind), packingOffset); //Index

                                if (!string.IsNullOrEmpty(pp.Marking) && !string.IsNullOrWhiteSpace(pp.Marking))
                                {
                                    var strPacking = PRODUCT_MARKING + pp.Marking.Trim().ToUpper();
                                    // Keys already attached to the product are not repeated for
                                    // its packings, so a shared barcode resolves to the product
                                    // offset only.
                                    if (!attachedInfo.Contains(strPacking) && !packAttachedInfo.Contains(strPacking))
                                    {
                                        packAttachedInfo.Add(strPacking);
                                    }
                                }

                                if (pp.Barcode != "")
                                {
                                    // Here barcodes come from pp.Barcode split on '|', not from
                                    // the Barcodes collection used in the other branches.
                                    foreach (var barcode in pp.Barcode.Trim().Split('|'))
                                    {
                                        string barstr = barcode.Trim();
                                        if (string.IsNullOrWhiteSpace(barstr))
                                            continue;
                                        if (barstr.IndexOf("{", StringComparison.Ordinal) > -1)
                                            barstr = PACKING_BARCODES + barstr;
                                        if (!attachedInfo.Contains(barstr) && !packAttachedInfo.Contains(barstr))
                                        {
                                            packAttachedInfo.Add(barstr);
                                        }
                                    }
                                }

                                var dualOffs = new DualOffset(value, packingOffset);
                                foreach (string info in packAttachedInfo)
                                {
                                    AddToHashWithCheck(hash, info, dualOffs);
                                }

                                ind++;
                            }
                        }
                    }
                }

                // sample - \prodCnt1\prodCntWithPacks15
                trie.Add("\\prodCnt", prodCount);
                trie.Add("\\prodCntWithPacks", packCount);

                trie.Add("\\pbookversion", version);
                if (!string.IsNullOrEmpty(updVersion))
                {
                    trie.Add("\\updversion", updVersion);
                }

                // Collected keys enter the trie only now, after all products, so each key is added
                // once with its merged value.
                foreach (string key in hash.Keys)
                {
                    trie.Add(key, hash[key]);
                }


                trie.SaveTo(triePath);
            }
            finally
            {
                if (fileSaveDispose != null)
                {
                    fileSaveDispose.Dispose();
                }
            }
        }


        /// <summary>
        /// Stores offset under savingValue and turns repeated keys into an ArrayList of all their
        /// values in arrival order. Example: \pb460 for offsets 10, then 20, then 30 holds 10, then
        /// an ArrayList 10,20, then 10,20,30.
        /// </summary>
        private static void AddToHashWithCheck(Hashtable hash, string savingValue, object offset)
        {
            if (!hash.ContainsKey(savingValue))
            {
                hash.Add(savingValue, offset);
            }
            else
            {
                /*Т.к. offset - это int, то может существовать ситуация, когда 
            под одним значением лежит int смешением к уникальному товару или "уникальной упаковки", и здесь же лежит
            dualOffset с записью уникального товара, у которого есть "уникальная упаковка" */

                var curValue = hash[savingValue];
                if (curValue == null)
                {
                    throw new Exception("Hash не удается вернуть значение по ключу " + savingValue);
                }

                // A single int, long or DualOffset is wrapped together with the new value into a
                // fresh list.
                if (curValue is long || curValue is int || curValue is DualOffset)
                {
                    var corList = new ArrayList {curValue, offset};
                    hash[savingValue] = corList;
                    return;
                }

                if (curValue is ArrayList)
                {
                    var list = curValue as ArrayList;
                    list.Add(offset);
                    hash[savingValue] = list;
                    return;
                }

                // Any other stored type is refused, so the trie receives only offsets, DualOffsets
                // or lists of them.
                throw new Exception("Hash вернул неподдерживаемый тип данных.");
            }
        }
    }
}
