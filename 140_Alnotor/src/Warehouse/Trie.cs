#region Using directives

using System;
using System.Collections;

#endregion

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Tree of key strings that supports search by prefix.
	///
	/// Two unusual features: we do not remove nodes from the tree and tags are associated with any node, not necessarily leaf.
	/// </summary>
	public class Trie
	{
		#region Constructors

		public Trie()
		{
		}

		#endregion

		#region Methods

		public void Add(string str, object tag)
		{
			AddInternal(str, tag, false);
		}

		#endregion

		#region Properties

		public int Count { get { return count; } }

		#endregion

		#region Private routines

		/// <summary>
		/// Each entry holds a full key, and its difs form a linked list. A dif (c, position) points
		/// to an entry whose key agrees with this one before position and has c there; '\0' means
		/// that key ends at position. Example: adding "ab", "ac" and then "a" gives entry 0 "ab"
		/// with difs ('c',1) and ('\0',1).
		/// </summary>
		private void AddInternal(string str, object tag, bool replace)
		{
			int entryIndex = 0;
			TrieEntry entry;
			TrieEntry_Dif dif;
			int difIndex = 0;
			int length = 0;

			// The first key becomes entry 0, the root every walk starts from.
			if (entries.Count == 0)
			{
				// First tag is special.
				entryIndex = entries.Allocate();
				entry.str = str;
				entry.tag = tag;
				entry.difIndex = -1;
				entries[entryIndex] = entry;
				count++;
			}
			else
			{
				char c;
				while (true)
				{
					entry = entries[entryIndex];
					// length is not reset. An entry reached through a dif at position p shares its
					// first p characters with str, so comparison resumes there.
					int min = Math.Min(entry.str.Length, str.Length);
					for (; length < min; length++)
						if (entry.str[length] != str[length])
							break;
					// length is now either length of common prefix, or equals to the size of smallest of two string.
					if (length == min)
					{
						// Check if one string is an exact prefix of another, or if entry.str and str are identical.
						if (entry.str.Length == str.Length)
						{
							// Check if two strings are identical and require replacing.
							if (!replace)
								throw new ArgumentException();
							// Assosiate new tag and leave the tree unchanged.
							entry.tag = tag;
							// TrieEntry is a struct, so the changed copy has to be written back.
							entries[entryIndex] = entry;
							return;
						}
						if (entry.str.Length > str.Length)
						{
							c = '\0';	// the special case when we are searching for a prefix of a string in our tree.
							break;
						}
						c = str[length];
					}
					else
						c = str[length];

					// Search for the dif with given c and position.
					bool found = false;
					difIndex = entry.difIndex;
					while (difIndex != -1)
					{
						dif = difs[difIndex];
						if (dif.c == c && dif.position == length)
						{
							entryIndex = dif.entryIndex;
							found = true;
							break;
						}
						difIndex = dif.nextDifIndex;
					}
					if (!found)
						break;
				}

				// The new dif goes to the head of the entry's list, and the entry is stored back
				// so it points at that head.
				difIndex = difs.Allocate();
				dif.c = c;
				dif.position = length;
				dif.nextDifIndex = entry.difIndex;
				entry.difIndex = difIndex;
				entries[entryIndex] = entry;

				entryIndex = entries.Allocate();
				// The dif is stored only once the index of its new entry is known.
				dif.entryIndex = entryIndex;
				difs[difIndex] = dif;

				entry.str = str;
				entry.tag = tag;
				entry.difIndex = -1;
				entries[entryIndex] = entry;

				count++;
			}

		}
		#endregion

		/// <summary>
		/// Returns null for a missing key, so a key stored with a null tag reads as absent. set
		/// adds the key or replaces its tag.
		/// </summary>
		public object this[string str]
		{
			get
			{
				int entryIndex = 0;
				TrieEntry entry;
				TrieEntry_Dif dif;
				int difIndex = 0;
				int length = 0;

				if (entries.Count == 0)
					// Tree is empty.
					return null;

				while (true)
				{
					entry = entries[entryIndex];
					int min = Math.Min(entry.str.Length, str.Length);
					for (; length < min; length++)
						if (entry.str[length] != str[length])
							break;
					// length is now either length of common prefix, or equals to the size of smallest of two string.
					char c;
					if (length == min)
					{
						// Check if one string is an exact prefix of another, or if entry.str and str are identical.
						if (entry.str.Length == str.Length)
							// strings are identical
							return entry.tag;
						if (entry.str.Length > str.Length)
							c = '\0';	// the special case when we are searching for a prefix of a string in our tree.
						else
							c = str[length];
					}
					else
						c = str[length];

					// Search for the dif with given c and position.
					bool found = false;
					difIndex = entry.difIndex;
					while (difIndex != -1)
					{
						dif = difs[difIndex];
						if (dif.c == c && dif.position == length)
						{
							entryIndex = dif.entryIndex;
							found = true;
							break;
						}
						difIndex = dif.nextDifIndex;
					}
					if (!found)
						return null;
				}
			}
			set
			{
				AddInternal(str, value, true);
			}
		}

		/// <summary>
		/// Also false for a key whose tag is null.
		/// </summary>
		public bool Contains(string str)
		{
			return this[str] != null;
		}

		/// <summary>
		/// Find all tags for all keys of form 'prefix'+'anything'.
		/// </summary>
		public object[] FindAllStartsWith(string prefix)
		{
			string str = prefix;
			int entryIndex = 0;
			TrieEntry entry;
			TrieEntry_Dif dif;
			int difIndex = -1;
			int length = 0;

			if (entries.Count == 0)
				// Tree is empty.
				return new object[0];

			while (true)
			{
				entry = entries[entryIndex];
				int min = Math.Min(entry.str.Length, str.Length);
				for (; length < min; length++)
					if (entry.str[length] != str[length])
						break;
				// length is now either length of common prefix, or equals to the size of smallest of two string.
				char c;
				if (length == min)
				{
					// The whole prefix matched, so this entry's key starts with prefix. An empty
					// prefix stops at entry 0 and collects every tag.
					if (min == str.Length)
						break;
					if (entry.str.Length > str.Length)
						c = '\0';	// the special case when we are searching for a prefix of a string in our tree.
					else
						c = str[length];
				}
				else
					c = str[length];

				// Search for the dif with given c and position.
				bool found = false;
				difIndex = entry.difIndex;
				while (difIndex != -1)
				{
					dif = difs[difIndex];
					if (dif.c == c && dif.position == length)
					{
						entryIndex = dif.entryIndex;
						found = true;
						break;
					}
					difIndex = dif.nextDifIndex;
				}
				if (!found)
					// The str is not a prefix for any key in the tree.
					return new object[0];
			}
			ArrayList result = new ArrayList();
			CollectTags(length, result, entry);
			return result.ToArray();
		}

		void CollectTags(int cIndex, ArrayList tags, TrieEntry entry)
		{
			TrieEntry_Dif dif;
			int difIndex = entry.difIndex;

			tags.Add(entry.tag);

			while (difIndex != -1)
			{
				dif = difs[difIndex];
				// Only difs at or after cIndex keep the prefix. Earlier ones branch off inside it.
				if (dif.position >= cIndex)
					CollectTags(cIndex, tags, entries[dif.entryIndex]);
				difIndex = dif.nextDifIndex;
			}
		}

		/// <summary>
		/// Find all tags for all keys that are prefixes of str.
		/// </summary>
		public object[] FindAllPrefixesFor(string str)
		{
			int entryIndex = 0;
			TrieEntry entry;
			TrieEntry_Dif dif;
			int difIndex = -1;
			int length = 0;

			if (entries.Count == 0)
				// Tree is empty.
				return new object[0];

			ArrayList tags = new ArrayList();

			while (true)
			{
				entry = entries[entryIndex];
				int min = Math.Min(entry.str.Length, str.Length);
				for (; length < min; length++)
					if (entry.str[length] != str[length])
						break;
				// length is now either length of common prefix, or equals to the size of smallest of two string.
				char c;
				if (length == min)
				{
					// This entry's whole key matched, so that key is a prefix of str.
					if (min == entry.str.Length)
						// entry.str[0..length] is a continuation of the shorter string, so we (in any case) add the tag of last entry.
						tags.Add(entry.tag);
					if (entry.str.Length > str.Length)
						c = '\0';	// the special case when we are searching for a prefix of a string in our tree.
					else if (length < str.Length)
						c = str[length];
					else
						c = '\0';
				}
				else if (length < str.Length)
					c = str[length];
				else
					c = '\0';

				// Search for the dif with given c and position.
				difIndex = entry.difIndex;
				// -1 means no dif continues the walk, which ends the loop.
				entryIndex = -1;

				while (difIndex != -1)
				{
					dif = difs[difIndex];
					// A '\0' dif at or before length is a key ending inside the part already
					// matched, hence a prefix of str.
					if (dif.c == c && dif.position == length)
						entryIndex = dif.entryIndex;
					else if (dif.c == '\0' && dif.position <= length)
						// the only limitation for the set of added tags is (dif.c == '\0' && dif.position <= length) or (dif.c == str[length])
						tags.Add(entries[dif.entryIndex].tag);
					difIndex = dif.nextDifIndex;
				}
				if (entryIndex != -1)
					continue;
				break;
			}
			return tags.ToArray();
		}

		#region TrieDifferences unshrinkable array class

		/// <summary>
		/// Slots live in pages of PageSize that are never removed, so indices stay valid. Index
		/// 5000 is page 1, slot 904. The indexer returns struct copies.
		/// </summary>
		private class TrieEntry_UnshrinkableArray
		{
			public TrieEntry_UnshrinkableArray()
			{
			}

			public int Count { get { return count; } }

			public int Allocate()
			{
				// A page is added whenever count reaches a multiple of PageSize, including the
				// first allocation.
				if (count % PageSize == 0)
					pages.Add(new TrieEntry[PageSize]);
				return count++;
			}

			public TrieEntry this[int index]
			{
				get
				{
					TrieEntry[] page = pages[index / PageSize] as TrieEntry[];
					return page[index % PageSize];
				}
				set
				{
					TrieEntry[] page = pages[index / PageSize] as TrieEntry[];
					page[index % PageSize] = value;
				}
			}

			public const int PageSize = 4096;

			ArrayList pages = new ArrayList();
			int count = 0;
		}

		/// <summary>
		/// Same paging scheme, for difs.
		/// </summary>
		private class TrieEntry_Dif_UnshrinkableArray
		{
			public TrieEntry_Dif_UnshrinkableArray()
			{
			}

			public int Count { get { return count; } }

			public int Allocate()
			{
				if (count % PageSize == 0)
					pages.Add(new TrieEntry_Dif[PageSize]);
				return count++;
			}

			public TrieEntry_Dif this[int index]
			{
				get
				{
					TrieEntry_Dif[] page = pages[index / PageSize] as TrieEntry_Dif[];
					return page[index % PageSize];
				}
				set
				{
					TrieEntry_Dif[] page = pages[index / PageSize] as TrieEntry_Dif[];
					page[index % PageSize] = value;
				}
			}

			public const int PageSize = 4096;

			ArrayList pages = new ArrayList();
			int count = 0;
		}

		#endregion

		#region Structs

		struct TrieEntry
		{
			public string str;
			public object tag;
			public int difIndex;
		}

		struct TrieEntry_Dif
		{
			public char c;
			public int position;
			public int entryIndex;
			public int nextDifIndex;
		}

		#endregion

		#region Private variables

		private int count;
		private TrieEntry_UnshrinkableArray entries = new TrieEntry_UnshrinkableArray();
		private TrieEntry_Dif_UnshrinkableArray difs = new TrieEntry_Dif_UnshrinkableArray();

		#endregion
	}
}
