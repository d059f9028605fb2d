using System;
using System.Collections;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Быстрый поиск строк по буквам. Удобен для реализации автосоответствия	
	/// </summary>
	public class TextSearchTable
	{
		#region Поля
		/// <summary>
		/// Позиция первого элемента по первому символу строки
		/// </summary>
		private Hashtable oneLetterToPos =
			new Hashtable(new CaseInsensitiveHashCodeProvider(), new CaseInsensitiveComparer());
		/// <summary>
		/// Позиция первого элемента по двум первым символам строки
		/// </summary>
		private Hashtable twoLetterToPos =
			new Hashtable(new CaseInsensitiveHashCodeProvider(), new CaseInsensitiveComparer());
		/// <summary>
		/// Список всех элементов таблицы
		/// </summary>
		private ArrayList list = new ArrayList();
		#endregion

		public TextSearchTable()
		{
		}

		/// <summary>
		/// Добавить элемент
		/// </summary>
		public void Add(String key, object value)
		{
			// Элемент хранится как DictionaryEntry - пара ключ/значение
			DictionaryEntry newEntry = new DictionaryEntry(key, value);
			list.Add(newEntry);
		}

		/// <summary>
		/// Добавить элемент
		/// </summary>
		public void Add(object key, object value)
		{
			// A null key throws here, because ToString is called on it.
			Add(key.ToString(), value);
		}

		/// <summary>
		/// Добавить элементы
		/// </summary>
		public void AddRange(String[] keys)
		{
			// Each value is the string's position in the given array, not in the sorted order.
			for (int i = 0; i < keys.Length; i++)
				Add(keys[i], i);
		}

		/// <summary>
		/// Добавить элементы
		/// </summary>
		public void AddRange(object[] keys)
		{
			for (int i = 0; i < keys.Length; i++)
				Add(keys[i].ToString(), i);
		}


		#region Get, Build, Sorts

		/// <summary>
		/// Найти значение по началу строки. Перед поиском таблица должна быть
		/// построена методом BuildTable; если элементов нет, генерируется исключение
		/// </summary>
		public object GetValue(String key)
		{
			if (list.Count == 0)
				throw new ApplicationException(LocalizationResources.GetString("CompactFrms\\TextSearchTable.cs:51"));

			// An empty query selects the first entry in sorted order.
			if (key == null || key.Length == 0)
				return ((DictionaryEntry)list[0]).Value;

			// Upper-cased so the query matches the case-insensitive index built by BuildTable.
			key = key.ToUpper();
			char firstChar = key[0];

			// Посмотреть, есть ли хоть какие-нибудь значения
			if (!oneLetterToPos.ContainsKey(firstChar))
				return ((DictionaryEntry)list[0]).Value;

			// Запросили по одной букве
			int firstPos = (int)oneLetterToPos[firstChar];
			if (key.Length == 1)
				return ((DictionaryEntry)list[firstPos]).Value;

			// Определим две первых буквы для более точного поиска
			String twoChars = key.Substring(0, 2);
			if (!twoLetterToPos.ContainsKey(twoChars))
				return ((DictionaryEntry)list[firstPos]).Value;
			// Получили блок по двум первым буквам
			int secondPos = (int)twoLetterToPos[twoChars];

			if (key.Length == 2) // Запросили ровно 2 буквы
				return ((DictionaryEntry)list[secondPos]).Value;

			// Запросили 3 и больше введенных букв. Перебираем элементы,
			// начиная с найденной позиции
			TextSearchTable.StringFragmentComparer c =
				new TextSearchTable.StringFragmentComparer();
			// Scans from the first entry with the same two-character prefix; all later entries are
			// tested, so an absent prefix costs a walk to the end.
			for (int i = secondPos; i < list.Count; i++)
			{
				DictionaryEntry testEntry = (DictionaryEntry)list[i];
				if (c.Compare(testEntry, key) == 0)
					return testEntry.Value;
			}

			// Null means no entry starts with the query; callers then keep the current selection.
			return null;
		}


		/// <summary>
		/// Построить, отсортировав элементы (сделав это однажды, затем вы
		/// будете работать со списком отсортированных (а потому индексированных)
		/// строк)
		/// </summary>
		public void BuildTable()
		{
			// The prefix maps store first positions, so they are valid only for this sorted order;
			// items added later are missing from them.
			list.Sort(new TextSearchTable.EntryComparer());

			for (int i = 0; i < list.Count; i++)
			{
				DictionaryEntry entry = (DictionaryEntry)list[i];
				String entryKey = entry.Key as string;
				// Empty or non-string keys get no prefix index but stay in the sorted list.
				if (entryKey == null || entryKey.Length == 0)
					continue;

				// Сохранить индекс первого "char"
				char firstChar = Char.ToUpper(entryKey[0]);
				// Only the first occurrence is kept, which in sorted order is the start of that
				// letter's block.
				if (!oneLetterToPos.ContainsKey(firstChar))
					oneLetterToPos[firstChar] = i;

				// Сохранить индекс первых двух "char"
				if (entryKey.Length < 2)
					continue;
				String firstTwoChars = entryKey.Substring(0, 2);
				if (!twoLetterToPos.ContainsKey(firstTwoChars))
					twoLetterToPos[firstTwoChars] = i;
			}
		}
		#endregion

		#region Comparers

		/// <summary>
		/// Сравнивает DictionaryEntry по алгоритму регистронезависимого сравнения string-ов
		/// </summary>
		public class EntryComparer: IComparer
		{
			public EntryComparer()
			{
			}

			public int Compare(object x, object y)
			{
				DictionaryEntry entry1 = (DictionaryEntry)x;
				DictionaryEntry entry2 = (DictionaryEntry)y;

				// Сравнение строк без учета регистра - простейший вариант
				String s1 = (entry1.Key as string).ToUpper();
				String s2 = (entry2.Key as string).ToUpper();
				return String.Compare(s1, s2);
			}
		}


		/// <summary>
		/// Сравнивает DictionaryEntry с string-ом, сравнение по первым N
		/// символам, без учета регистра
		/// </summary>
		public class StringFragmentComparer: IComparer
		{
			public StringFragmentComparer()
			{
			}

			public int Compare(object x, object y)
			{
				// x - DictionaryEntry, y - string
				DictionaryEntry entry1 = (DictionaryEntry)x;
				String s2 = (String)y;
				String s1 = entry1.Key as string;
				s2 = s2.ToUpper();
				s1 = s1.ToUpper();

				// Обрезать до длины более короткой строки
				if (s1.Length >= s2.Length)
				{
					String cut = s1.Substring(0, s2.Length);
					return String.Compare(cut, s2);
				}
				else
				{
					String cut = s2.Substring(0, s1.Length);
					return String.Compare(s1, cut);
				}
			}
		}
		#endregion
	}
}
