using System;
using System.Collections;
using System.Collections.Generic;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Класс, хранящий коллекцию Packing в trie-файле
	/// </summary>
	public class TriePackingCollection : PackingCollection, IEnumerable<Packing>
	{
		/// <summary>
		/// Number of packings reported by the product book; Count and enumeration use it as given
		/// and never check it against the trie.
		/// </summary>
		int count = 0;

		/// <summary>
		///  Конструктор
		/// </summary>
		/// <param name="product">Ссылка на Product, к которой привязана коллекция</param>
		/// <param name="count">Сколько их есть в данной коллекции</param>
		public TriePackingCollection(Product product, int count) : base()
		{
			// The count is trusted as passed, so the enumerator will ask FindByIndex for every
			// index from 0 to count-1, and a missing index throws.
			this.count = count;
			this.Product = product;
		}

		/// <summary>
		/// Количество элементов в коллекции
		/// </summary>
		public override int Count
		{
			get
			{
				return count;
			}
		}

		/// <summary>
		/// Кэш загруженных упаковок, чтоб не открывать trie-файл каждый раз
		/// </summary>
		Cache<string, Packing> loadedPackings;

		/// <summary>
		/// Ищет в коллекции Packing по Id его упаковки
		/// </summary>
		/// <param name="id"></param>
		/// <param name="onlyLocal"></param>
		/// <param name="inNewProductsToo">Заодно поищет в списке только что добавленных упаковок (см. 
		/// PackingCollection.NullNewProductsList и PackingCollection.AddNewProductToList)</param>
		/// <returns></returns>
		public override Packing FindById(string id, bool onlyLocal, bool inNewProductsToo)
		{
			// Packings added in this session are checked first, so a new packing with the same id
			// as one in the trie hides the stored one.
			if (inNewProductsToo)
			{
				Packing pkg = FindNewById(id);
				if (pkg != null)
					return pkg;
			}

			// The cache is created on first lookup; its two arguments are passed to Cache as they
			// stand.
			if (loadedPackings == null)
				loadedPackings = new Cache<string, Packing>(15, 5);

			// A hit here skips the trie read. The cache is keyed by packing id, separate from the
			// index cache.
			Packing packing = loadedPackings[id];
			if (packing != null)
				return packing;

			// An offset of zero means the product has no place in the trie, so a key could not be
			// built; that is treated as an error, not as "not found".
			int offset = Product.Offset;
			if (offset == 0)
				throw new Exception(string.Format(Alnotor.LR.Get("Product '{0}' has no offset set in trie"), Product.Id));

			// The id key has the form "\id<productOffset>#<packingId>", for example "\id1024#A7"
			// for product offset 1024 and packing id "A7". The value found is the offset of the
			// packing record.
			object add = Product.SourceTrie[string.Format("\\id{0}#{1}", offset, id)];
			// An unknown id is an ordinary miss and returns null, unlike FindByIndex, which
			// throws.
			if (add == null)
				return null;

			int intAdd = Convert.ToInt32(add);
			packing = TriePackingCollection.LoadByOffset(Product, intAdd, false);
			// Null results are not cached, so a failed load is retried on the next call.
			if (packing != null)
				loadedPackings[id] = packing;
			return packing;
		}

		/// <summary>
		/// Cache keyed by position, kept apart from loadedPackings, which is keyed by id.
		/// </summary>
		Cache<int, Packing> indexPackings;

		/// <summary>
		/// Коллекция - индексируемая. Это - ее индексер
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public override Packing this[int index]
		{
			get
			{
				return FindByIndex(index);
			}
		}

		/// <summary>
		/// Проверяет, есть ли в коллекции упаковка с данным id.
		/// </summary>
		/// <param name="packingId"></param>
		/// <returns></returns>
		public override bool Contains(string packingId)
		{
			// A packing found in the id cache is reported without reading the trie. Packings added
			// only to the new-products list are not checked here.
			if (loadedPackings?.ContainsKey(packingId) ?? false)
			{
				return true;
			}
			int offset = Product.Offset;
			if (offset == 0)
			{
				throw new Exception(string.Format(Alnotor.LR.Get("Product '{0}' has no offset set in trie"), Product.Id));
			}

			// Only the presence of the key is tested; the packing itself is not loaded.
			object add = Product.SourceTrie[string.Format("\\id{0}#{1}", offset, packingId)];
			if (add == null)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Ищет в коллекции Packing по его индексу
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		Packing FindByIndex(int index)
		{
			// Backs both the indexer and the enumerator.
			if (indexPackings == null)
				indexPackings = new Cache<int, Packing>(15, 5);

			Packing packing = indexPackings[index];
			if (packing != null)
				return packing;

			int offset = Product.Offset;
			if (offset == 0)
				throw new Exception(string.Format(Alnotor.LR.Get("Product '{0}' has no offset set in trie"), Product.Id));

			// The index key has the form "\ind<productOffset>#<index>", for example "\ind1024#3"
			// for the fourth packing of product offset 1024.
			object add = Product.SourceTrie[string.Format("\\ind{0}#{1}", offset, index)];
			// Unlike a miss by id, a missing index is an error, because indices 0 to Count-1 are
			// expected to exist.
			if (add == null)
				throw new Exception(string.Format(Alnotor.LR.Get("Product' {0} 'has no package'{1} ' found in trie"), Product.Id, index));

			int intAdd = Convert.ToInt32(add);
			packing = TriePackingCollection.LoadByOffset(Product, intAdd, false);
			if (packing != null)
			{
				if (loadedPackings == null)
				{
					loadedPackings = new Cache<string, Packing>(15, 5);
					loadedPackings[packing.Id] = packing;
				}
				else
				{
					// If the id cache already holds this packing, that object is reused, so
					// lookups by index and by id return the same instance.
					if (loadedPackings.ContainsKey(packing.Id))
						packing = loadedPackings[packing.Id];
					else
						loadedPackings[packing.Id] = packing;
				}

				// Whatever instance ends up in the id cache is also the one stored under the
				// index.
				indexPackings[index] = packing;
			}
			return packing;
		}

		/// <summary>
		/// Загружает упаковку данного продукта у данного смещения в trie-файле
		/// </summary>
		/// <param name="product"></param>
		/// <param name="packoffset"></param>
		/// <returns></returns>
		public static Packing LoadByOffset(Product product, int packoffset, bool addToCache)
		{
			try
			{
				// A record that is not a Packing gives null here, and the next use of packing then
				// throws NullReferenceException, which the general catch logs and rethrows.
				Packing packing = product.SourceTrie.LoadByOffset(packoffset) as Packing;
				if (addToCache && product.Packings is TriePackingCollection)
				{
					TriePackingCollection tpc = product.Packings as TriePackingCollection;
					if (tpc.loadedPackings == null)
						tpc.loadedPackings = new Cache<string, Packing>(15, 5);
					tpc.loadedPackings[packing.Id] = packing;
				}
				// The product is set only after caching, but on the same object, so cached entries
				// also carry the product.
				packing.InternalSetProduct(product);
				return packing;
			}
			catch (System.IO.DirectoryNotFoundException ex)
			{
				// Directory and file errors are rethrown with the product book path in the
				// message; both come out as DirectoryNotFoundException.
				throw new System.IO.DirectoryNotFoundException(string.Format(Alnotor.LR.Get("Folder not found: '{0}'"), System.IO.Path.GetDirectoryName(PathConfiguration.ProductsBookPath)));
			}
			catch (System.IO.FileNotFoundException ex)
			{
				throw new System.IO.DirectoryNotFoundException(string.Format(Alnotor.LR.Get("File not found: '{0}'"), PathConfiguration.ProductsBookPath));
			}
			catch (Exception ex)
			{
				// All other failures are logged with the path and offset, then rethrown unchanged.
				Alnotor.Log.Write(string.Format(Alnotor.LR.Get("Partial deserialization error on path '{0}', offset '{1}'"),PathConfiguration.ProductsBookPath, packoffset), ex);
				throw;
			}
		}

		IEnumerator<Packing> IEnumerable<Packing>.GetEnumerator()
		{
			return new TriePackingCollectionEnumerator(this, count);
		}
		/// <summary>
		/// Перекрытый метод нужен для того, чтоб по этой коллекции проходить циклом foreach()
		/// </summary>
		/// <returns></returns>
		public override IEnumerator<Packing> GetEnumerator()
		{
			return new TriePackingCollectionEnumerator(this, count);
		}

		/// <summary>
		/// Перебирает элементы TriePackingCollection
		/// </summary>
		internal class TriePackingCollectionEnumerator : IEnumerator<Packing>
		{
			/// <summary>
			/// Fixed when the enumerator is made; it does not follow later changes to the
			/// collection.
			/// </summary>
			int count;
			TriePackingCollection packings;
			int curPos = -1;
			internal TriePackingCollectionEnumerator(TriePackingCollection ps, int count)
			{
				packings = ps;
				this.count = count;
			}

			public Packing Current
			{
				get
				{
					// Current is loaded lazily on each read, so a packing that is not cached yet
					// is read from the trie every time it is accessed.
					if (curPos >= 0 && curPos < count)
						return packings.FindByIndex(curPos);
					return null;
				}
			}

			public void Dispose()
			{
				//nothing here= this is just a trie file
			}

			object System.Collections.IEnumerator.Current
			{
				get 
				{
					return Current;
				}
			}

			public bool MoveNext()
			{

				curPos++;
				if (curPos < count)
					return true;
				return false;
			}

			public void Reset()
			{
				curPos = -1;
			}
		}
	}
}
