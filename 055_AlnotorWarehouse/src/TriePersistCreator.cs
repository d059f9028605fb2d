/*
 * Builds a file-based trie index, and optionally a text index file, a suffix-array lookup file and
 * a version file, from the stream positions an XmlSerializer reports while it writes a products
 * book. Begin subscribes to ObjectSerialized and opens the trie and index writer. Each Packing
 * event records its position, and each Product event writes an index line at once. A product's
 * trie entries are deferred until the next product arrives, so the packings reported after it are
 * known. Codes gather in trieHash, and FinishTrie writes counters, versions and all hash entries
 * before saving. Finish or Undo must follow Begin; both unsubscribe and release the trie.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Holds per-run state, so one instance handles one Begin to Finish or Undo cycle at a time.
	/// </summary>
	internal class TriePersistCreator
	{
		private string _triePath;
		private string _indexPath;
		private bool _saveLookup;

        private bool _saveVersion;

		private XmlSerializer _serializer;
		private IDisposable allDisp = null;
		private FileBasedTrie2 trie = null;

		#region Простые ключи
		/// <summary>
		/// Each key maps to an int offset or a DualOffset, or to an ArrayList of them once
		/// AddToHashWithCheck sees the same key again.
		/// </summary>
		private Dictionary<string, object> trieHash;
		#endregion

		#region Индекс на вход
		private StreamWriter indexWr = null;
		#endregion

		#region формирование лукап файла
		/// <summary>
		/// Lowercased names and markings, each ended by '\0', concatenated as the text for the
		/// suffix array; lookupIndexes stays parallel with one offset per character.
		/// </summary>
		List<char> lookupChars = new List<char>();
		List<int> lookupIndexes = new List<int>();
		#endregion

	    /// <summary>
	    /// cnt numbers the products written to the trie and forms the "\ind" keys; fullCnt sums
	    /// their packing counts.
	    /// </summary>
	    int cnt = 0, fullCnt = 0;

		//Кэш блоков упаковок
		Product notTriedProduct = null;
		/// <summary>
		/// The comparer makes products equal by Id, so a product can be looked up here by key even
		/// when a different instance with the same Id is used.
		/// </summary>
		Dictionary<object, long> lastPackingsBlock = new Dictionary<object, long>(new ProductPackingComparer());

		/// <summary>
		/// allowPartAdding is what the asynchronous loader asks for; this copy adds parts the same way
		/// either way. That loader publishes the version file with the book (its ConvertTmpToReal moves
		/// tmp_products.ver, as 115's loader asks saveVersion), so the version is saved for it.
		/// </summary>
		public TriePersistCreator(string triepath, string indexPath, XmlSerializer serializer, bool saveLookup, bool saveVersion = false, bool allowPartAdding = false)
		{
			this._triePath = triepath;
			this._indexPath = indexPath;
			this._saveLookup = saveLookup;
		    // Either flag turns on writing the version file in Finish.
		    this._saveVersion = saveVersion || allowPartAdding;

			this._serializer = serializer;
		}

		public void Begin()
		{
			cnt = 0;
			fullCnt = 0;

			trieHash = new Dictionary<string, object>();

			lastPackingsBlock.Clear();
			notTriedProduct = null;

			lookupChars = new List<char>();
			lookupIndexes = new List<int>();

			// Must be subscribed before serialization starts; Finish and Undo remove the handler.
			_serializer.ObjectSerialized += _serializer_ObjectSerialized;

			trie = new FileBasedTrie2();
			// The handle returned here is disposed separately from the trie itself in Finish and
			// Undo.
			allDisp = trie.OpenReadWrite();

			if (!String.IsNullOrEmpty(_indexPath))
				indexWr = new StreamWriter(_indexPath, false, System.Text.Encoding.UTF8);
		}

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

				// FinishTrie also flushes the last deferred product, so it has to run before the
				// lookup and version files are written.
				FinishTrie(productsVersion, updateVersion);
				if (_saveLookup)
					FinishLookup();

			    if (_saveVersion)
			    {
			        // The version file is placed in the trie file's directory and holds only the
			        // products version on one line.
			        var verPath = Path.Combine(Path.GetDirectoryName(_triePath),"tmp_products.ver");
			        using (var tw = new StreamWriter(verPath, false, Encoding.UTF8))
			        {
			            tw.WriteLine("{0}", productsVersion);
			            tw.Flush();
			        }
			    }
			}
			finally
			{
				// Runs even when saving threw, so the serializer stops feeding this instance and
				// the trie is released; the lookup lists are left as they are.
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

		public void Undo()
		{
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
				// Only the index file is deleted; the trie file is never written before
				// FinishTrie's SaveTo.
				if (File.Exists(_indexPath))
					File.Delete(_indexPath);
			}

			trieHash = null;
			lookupChars = new List<char>();
			lookupIndexes = new List<int>();
		}

		private void _serializer_ObjectSerialized(object sender, XmlSerializer.SerializationEventArgs e)
		{
			Packing packing = e.Root as Packing;
			if (packing != null)
			{
				// Packing positions pile up until the next product event, which processes the
				// previous product and clears them.
				lastPackingsBlock[packing] = e.Position; //Запомним, что последняя закрытая упаковка имеет такой-то блок, пригодится для компиляции трае
				return;
			}

			Product product = e.Root as Product;
			if (product == null)
				return;

			// A product arriving before Begin or after Finish or Undo throws here.
			if (trie == null)
				throw new Exception("TriePersistCreator.Begin еще не вызван!");

			if (indexWr != null)
				WriteIndexString(product, e.Position);

			//Begin -- Нужно сохранять !предыдущий закрытый продукт! перед открытием новаого. В трае не стирается данные.
			if (notTriedProduct != null)
			{
				// At this point lastPackingsBlock holds the previous product's own position and
				// the positions of every packing reported since it.
				ProcessTrieString(notTriedProduct, lastPackingsBlock[notTriedProduct]);
				lastPackingsBlock.Clear();
			}
			notTriedProduct = product;
			lastPackingsBlock[product] = e.Position; 
			//End текущий продукт открыт, не сохрнаяется, но его блоком может заинтересоваться упаковка последующего продукта

			if (_saveLookup)
				ProcessLookup(product, e.Position);
		}

		/// <summary>
		/// Builds one tab-separated line "Id|code|code…\toffset", trimming codes and dropping
		/// repeats; for Id "A1", Marking " M " and Barcode "M" at offset 120 the line is
		/// "A1|M\t120". Emptiness is tested before trimming, so a whitespace-only code is still
		/// appended as empty.
		/// </summary>
		private void WriteIndexString(Product product, long offset)
		{
			StringCollection UnichashIndexes = new StringCollection();

			string forIndex = product.Id;
			if (product.Marking != "")
			{
				forIndex = forIndex + "|" + product.Marking.Trim();
				UnichashIndexes.Add(product.Marking.Trim());
			}
			if (product.Barcode != "" && !UnichashIndexes.Contains(product.Barcode.Trim()))
			{
				forIndex = forIndex + "|" + product.Barcode.Trim();
				UnichashIndexes.Add(product.Barcode.Trim());
			}

			foreach (Packing ipack in product.Packings)
			{
				if (ipack.Marking != "" && !UnichashIndexes.Contains(ipack.Marking.Trim()))
				{
					forIndex = forIndex + "|" + ipack.Marking.Trim();
					UnichashIndexes.Add(ipack.Marking.Trim());
				}

				// A non-empty single Barcode only gates the step; the entries of the Barcodes
				// collection are what get appended.
				if (ipack.Barcode != "" && !UnichashIndexes.Contains(ipack.Barcode.Trim()))
				{
					//Упаковка с ШК должна обладать хотябы одной позицией
					StringCollection barcodes = ipack.Barcodes;
					for (int iBarcodes = 0; iBarcodes < barcodes.Count; iBarcodes++)
					{
						string bc = barcodes[iBarcodes].Trim();
						if (bc != "" && !UnichashIndexes.Contains(bc))
						{
							forIndex = forIndex + "|" + bc;
							UnichashIndexes.Add(bc);
						}
					}
				}
			}

			indexWr.WriteLine("{0}\t{1}", forIndex, offset);
		}

		private void ProcessTrieString(Product product, long offsetL)
		{
			try
			{
				StringCollection UnichashTrie = new StringCollection();

				//Строка для Id, должна быть только одна
				string forName = product.Id.Trim();

				string forId = product.Id.Trim();
				int offset = (int)offsetL;

				// Every product gets an "\id" key to its offset, a "\hash" key to its checksum
				// hash, and an "\ind" key by running count, so the third product processed gets
				// "\ind2".
				trie.Add("\\id" + forId, offset);
				trie.Add("\\hash" + forId, product.GetCheckSum().GetHashCodeInt64());

				string pn = "\\ind" + cnt.ToString();
				trie.Add(pn, offset); 
				cnt = cnt + 1;

				fullCnt = fullCnt + product.Packings.Count;

				string curSaving;
				if (product.Marking.Trim() != "")
				{
					curSaving = product.Marking.Trim();
					curSaving = "\\mrk" + curSaving.ToUpper(); //В Трае будем хранить всегда ВСЕЛЕННАЯ
					if (!UnichashTrie.Contains(curSaving))
						UnichashTrie.Add(curSaving);
				}

				if (product.Barcode.Trim() != "")
				{
					// Several product barcodes may be packed into one string separated by '|';
					// each becomes its own "\pb" key.
					string[] bcs = product.Barcode.Trim().Split(new char[] { '|' });
					foreach (string iB in bcs)
					{
						string bc = "\\pb" + iB.Trim();
						if (!String.IsNullOrEmpty(bc) && !UnichashTrie.Contains(bc))
							UnichashTrie.Add(bc);
					}
				}

				// There are three layouts. Fewer than three packings with AllBarcodesInAttribute
				// true on each merges every code into the product offset. Fewer than three with
				// any false puts packing codes under DualOffset(offset, packing ordinal). Three or
				// more uses each packing's own serialized position.
				if (product.Packings.Count < 3) //Для товаров с небольшим количеством упаковок (1-2 упаковки), упаковочные коды будут антиподом (т.е. вешатся не на упаковку, а на товар):
				{
					bool allPackWithAttr = false;
					foreach (Packing p in product.Packings)
					{
						if (!p.AllBarcodesInAttribute)
						{
							// The flag is set as soon as any packing has AllBarcodesInAttribute
							// false, which selects the per-packing DualOffset branch below.
							allPackWithAttr = true;
							break;
						}
					}

					if (!allPackWithAttr)
					{
						//Просто добавим все упаковочные коды и ШК к товару как отдельные элементы trie
						foreach (Packing packIterator in product.Packings)
						{
							if (packIterator.Marking.Trim() != "")
							{
								curSaving = "\\mrk" + packIterator.Marking.Trim().ToUpper(); //В Трае будем хранить всегда ВСЕЛЕННАЯ
								if (!UnichashTrie.Contains(curSaving))
									UnichashTrie.Add(curSaving);
							}

							if (packIterator.Barcodes.Count > 0)
							{
								foreach (string bc in packIterator.Barcodes)
								{
									string cbc = bc.Trim();
									if (String.IsNullOrEmpty(cbc))
										continue;

									// Codes containing '{' are stored with a "\bcl" prefix; others
									// are stored bare, without a type prefix.
									if (cbc.IndexOf("{") >= 0)
									{
										cbc = "\\bcl" + cbc;
									}

									if (!UnichashTrie.Contains(cbc))
										UnichashTrie.Add(cbc);
								}
							}
						}

						//Заносим в Hash-таблицу (в нее заносятся только не упаковочные коды на товар)
						foreach (string curS in UnichashTrie)
							AddToHashWithCheck(curS, offset);

						return;
					}

					//Заносим в трае только не упаковочные коды
					foreach (string curS in UnichashTrie)
						AddToHashWithCheck(curS, offset);

					int packOffset = 0;
					foreach (Packing ipack in product.Packings)
					{
						//Заносим все упаковочные коды ОПДЕЛЬНЫМ блоком
						StringCollection UnichashTrieForPack = new StringCollection();

						if (ipack.Marking.Trim() != "")
						{
							curSaving = "\\mrk" + ipack.Marking.Trim().ToUpper(); //В Трае будем хранить всегда ВСЕЛЕННАЯ
							if (!UnichashTrieForPack.Contains(curSaving))
								UnichashTrieForPack.Add(curSaving);
						}

						if (ipack.Barcodes.Count > 0)
						{
							foreach (string bc in ipack.Barcodes)
							{
								string cbc = bc.Trim();
								if (cbc.IndexOf("{") >= 0)
								{
									cbc = "\\bcl" + cbc;
								}

								if (!UnichashTrieForPack.Contains(cbc))
									UnichashTrieForPack.Add(cbc);
							}
						}

						// The second value here is the packing's ordinal within the product (0 or
						// 1), not a stream position.
						DualOffset combinatorOffset = new DualOffset(offset, packOffset);
						foreach (string curS in UnichashTrieForPack)
							AddToHashWithCheck(curS, combinatorOffset);

						packOffset++;
					}
					return;
				}

				//Заносим в трае только не упаковочные коды
				foreach (string curS in UnichashTrie)
					AddToHashWithCheck(curS, offset);

				int packOffsetLast = 0;
				foreach (Packing ipack in product.Packings)
				{
					// A packing not reported since its product was opened means the packing
					// offsets are incomplete, so saving stops with an exception.
					if (!lastPackingsBlock.ContainsKey(ipack))
						throw new Exception(String.Format("При сохранении не найдена упаковка '{0}' в таблице построения трае. Товар '{1}'-'{2}'",ipack.Id, product.Id, product.Name));
					StringCollection UnichashTrieForPackIndex = new StringCollection();
					int pOffset = Convert.ToInt32(lastPackingsBlock[ipack]);

					// Keys such as "\id120#P5" and "\ind120#0" map a product offset plus packing
					// id or ordinal to the packing's own position.
					trie.Add(string.Format("\\id{0}#{1}",offset,ipack.Id), pOffset); 
					trie.Add(string.Format("\\ind{0}#{1}",offset,packOffsetLast), pOffset); 

					if (ipack.Marking.Trim() != "")
					{
						curSaving = "\\mrk" + ipack.Marking.Trim().ToUpper(); //В Трае будем хранить всегда ВСЕЛЕННАЯ
						// Codes already attached to the product are skipped, so a code shared by
						// product and packing resolves only to the product.
						if (!UnichashTrie.Contains(curSaving) && !UnichashTrieForPackIndex.Contains(curSaving))
							UnichashTrieForPackIndex.Add(curSaving);
					}

					if (ipack.Barcode != "")
					{
						string[] codes = ipack.Barcode.Trim().Split(new char[] { '|' });
						foreach (string iCode in codes)
						{
							string code = iCode.Trim();
							if (String.IsNullOrEmpty(code)) continue;

							if (code.IndexOf("{") >= 0)
							{
								code = "\\bcl" + code;
							}

							if (!UnichashTrie.Contains(code) && !UnichashTrieForPackIndex.Contains(code))
								UnichashTrieForPackIndex.Add(code);
						}
					}

					DualOffset combinatorOffset = new DualOffset(offset, pOffset);
					foreach (string curS in UnichashTrieForPackIndex)
						AddToHashWithCheck(curS, combinatorOffset);

					packOffsetLast++;
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// First sighting stores the offset as is; a second wraps both into an ArrayList, and later
		/// ones append. For key "\mrkX" seen at 100, then 200, then 300, the value goes 100, then
		/// [100, 200], then [100, 200, 300].
		/// </summary>
		private void AddToHashWithCheck(string savingValue, object offset)
		{
			if (!trieHash.ContainsKey(savingValue))
			{
				trieHash.Add(savingValue, offset);
				return;
			}
			object curValue = trieHash[savingValue];
			if (curValue == null)
				throw new Exception("Hash не удается вернуть значение по ключу " + savingValue);

			if ((curValue is long) || (curValue is int) || (curValue is DualOffset))
			{
				ArrayList curArray = new ArrayList();
				curArray.Add(curValue);
				curArray.Add(offset);
				trieHash[savingValue] = curArray;
				return;
			}
			else if (curValue is ArrayList)
			{
				ArrayList curArray = curValue as ArrayList;
				curArray.Add(offset);
				trieHash[savingValue] = curArray;
				return;
			}

			throw new Exception("Hash вернул неподдерживаемый тип данных.");
		}

		private void FinishTrie(string productsVersion, string updateVersion)
		{
			try
			{
				//Begin -- Нужно сохранять предыдущий закрытый продукт! Открытый продукт будет записываться в финале
				if (notTriedProduct != null && lastPackingsBlock.ContainsKey(notTriedProduct))
				{
					ProcessTrieString(notTriedProduct, lastPackingsBlock[notTriedProduct]);
					lastPackingsBlock.Clear();
				}
				//End -- Последний открытый продукт

				trie.Add("\\prodCnt", cnt);
				trie.Add("\\prodCntWithPacks", fullCnt);
				trie.Add("\\pbookversion", productsVersion);
				if (!String.IsNullOrEmpty(updateVersion))
					trie.Add("\\updversion", updateVersion);

				// Hash entries are added only now, after all products, so each key reaches the
				// trie once with all its offsets.
				foreach (string curS in trieHash.Keys)
					trie.Add(curS, trieHash[curS]);

				trie.SaveTo(_triePath);
			}
			catch (Exception)
			{ throw; }
		}

		private void ProcessLookup(Product product, long offsetL)
		{
			// Convert.ToInt32 throws OverflowException for positions above int.MaxValue.
			int offset = Convert.ToInt32(offsetL);
			if (!string.IsNullOrEmpty(product.Name))
				SaveLookup_AddIndex(lookupChars, lookupIndexes, product.Name, offset);

			if (!string.IsNullOrEmpty(product.Marking))
				SaveLookup_AddIndex(lookupChars, lookupIndexes, product.Marking, offset);
		}

		private void FinishLookup()
		{
			char[] arrText = lookupChars.ToArray();
			int[] arrSuffix = new int[arrText.Length];
			int[] arrOffset = lookupIndexes.ToArray();

			// Sorts the suffixes of the whole concatenated text; the '\0' separators keep entries
			// apart.
			SuffixArray.SAIS.sufsort(arrText, arrSuffix, arrSuffix.Length);

			// The lookup file is named after the trie path with ".1" appended.
			string fileName = this._triePath + ".1";
			new FileBasedLookup(fileName, arrText, arrSuffix, arrOffset);

			// Begin recreates both lists, so a later cycle starts from empty ones.
			lookupChars = null;
			lookupIndexes = null;
		}

		private static void SaveLookup_AddIndex(List<char> data, List<int> indexes, string str, int index)
		{
			data.AddRange(str.ToLowerInvariant().ToCharArray());
			data.Add('\0');
			// Pads indexes up to the text length so each new character, separator included, maps
			// to this offset; adding "Ab" at 300 appends 'a', 'b', '\0' and three 300s.
			while (indexes.Count < data.Count)
				indexes.Add(index);
		}
	}

	/// <summary>
	/// Product keys compare by Id; every other object falls back to its own Equals once both have
	/// the same runtime type.
	/// </summary>
	internal class ProductPackingComparer : EqualityComparer<object>
	{
		public override bool Equals(object b1, object b2)
		{
			if (b1 == null && b2 == null)
				return true;

			if (b1 == null || b2 == null)
				return false;

			if (b1 == b2)
				return true;

			if (b1.GetType() != b2.GetType())
				return false;

			if (b1 is Product)
				return (b1 as Product)?.Id == (b2 as Product)?.Id;

			return b1.Equals(b2);
		}

		/// <summary>
		/// Hashes products by Id to stay consistent with Equals, so same-Id products land in one
		/// bucket.
		/// </summary>
		public override int GetHashCode(object bx)
		{
			Product p = bx as Product;
			if (p != null)
				return p.Id.GetHashCode();

			return bx.GetHashCode();
		}
	}
}
