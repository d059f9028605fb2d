using System;
using System.Collections.Generic;
using System.IO;

namespace Alnotor.Warehouse
{
    #region Logic description
    //
    // Структура файла:
    //
    //  Длина префиксного массива
    // [42][100][133][150][155][160][160][160][160][160]--- Массив элементов префиксного массива (смещений)
    //  [c][a][t][0][d][o][g][0][c][a][t][0][c][a][r][t][0][c][a][s][t][l][e][0]---- Массив строк и смещений (всегда конечный)
    //                  ^                       ^                   ^ 
    //                  |                       |                    \--Конечный терминал
    //                  |                        \--Нулевая зона
    //                   \--Зона слов
    // Двоичный поиск - поиск первого терминала в блоке указанного смещения, затем поиск первой буквы
    // Массив фиксированной длины.
    // 
    // Buffered stream reader
    // Чтение строк - окончание записей char '0'
    // В конце каждой записи смещение к строковым данным
    // 
    #endregion

    /// <summary>
    /// Файл поддержки автоподсказок (автоматически группирует объекты по начальным буквам).
    /// Во всех методах делнается допущение, что зерно состоит из префиксного массива глобального второго
    /// и наборов строк, поименованных по начальной букве. 
    /// Допускается наличие пустого файла-нет необходимости выбрасывать исключения 
    /// и запирать работу команда если массив не был создан для этой конфигурации.
    /// </summary>
    class FileBasedLookup
    {
        string fileName;
        UnitOfWork currentUow;

        public struct LookupEntry
        {
            FileBasedLookup lookup;
            int index;

            public LookupEntry(FileBasedLookup lookup, int index)
            {
                this.index = index;
                this.lookup = lookup;
            }

            /// <summary>
            /// Сравнить элемент с заданной строкой
            /// </summary>
            public int CompareTo(int cindex, char c)
            {
                // Every comparison reads the file; the reader has to be open, either through
                // OpenRead or inside Lookup.
                if (lookup.currentUow == null || lookup.currentUow.disposed || lookup.currentUow.reader.BaseStream == null)
                    throw new InvalidOperationException("Use OpenRead()!");

                // Находим смещение в файле начальной букви (слова)
                int seek_index = 1 + index;
                // Slot 0 holds the array length, so entry index is at byte (1 + index) * 4.
                lookup.currentUow.reader.BaseStream.Seek(seek_index * 4, SeekOrigin.Begin);
                int word_offset = lookup.currentUow.reader.ReadInt32();
                lookup.currentUow.reader.BaseStream.Seek(lookup.currentUow.offsetToStrings + word_offset, SeekOrigin.Begin);

                // Находим смещение в пределах слова
                for (int i = 0; i < cindex; i++)
                {
                    char charValue = lookup.currentUow.reader.ReadChar();
                    if (charValue == 0)
                        return -1;
                }

                // Сравниваем буквы
                return lookup.currentUow.reader.ReadChar().CompareTo(c);
            }
        }

        class UnitOfWork : IDisposable
        {
            public BinaryReader reader;
            public int length;
            public int offsetToStrings;
            public bool disposed;

            public UnitOfWork(FileBasedLookup lookup)
            {
                FileStream stream = new FileStream(lookup.fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                reader = new BinaryReader(stream);
                reader.BaseStream.Seek(0, SeekOrigin.Begin);
                length = stream.Length == 0 ? 0 : reader.ReadInt32();
                // Example: length 10 gives string data starting at byte (1 + 10) * 4 = 44.
                offsetToStrings = (1 + length) * 4;
            }

            #region IDisposable Members

            public void Dispose()
            {
                reader.Close();
                disposed = true;
            }

            #endregion
        }

        /// <summary>
        /// Создание файла по предоставленным данным
        /// </summary>
        /// <param name="fileName">Путь к файлу</param>
        /// <param name="data">Итератор по буквам разрезанных строк</param>
        /// <param name="index1">Массив указателей на строковые данные</param>
        /// <param name="index2">Массив GUID'ов последовательно соответствующих слову</param>
        public FileBasedLookup(string fileName, char[] data, int[] index1, IList<int> index2)
        {
            // Creates the file; FileMode.Create overwrites an existing file.
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // Записать длину волшебного массива
                    writer.Write(index1.Length);

                    // Записать заглушку на вставку смещений
                    for (int i = 0; i < index1.Length; i++)
                        writer.Write(0);

                    int[] offsets = new int[data.Length];
                    int offset = 0;

                    // Пройтись по всем символам и распихать их по второму индексу регулируя смещения
                    for (int i = 0; i < data.Length; i++)
                    {
                        char c = data[i];
                        long offset1 = writer.BaseStream.Position;
                        writer.Write(c);
                        long offset2 = writer.BaseStream.Position;

                        // Дополнить смещения в в префиксном массиве
                        offsets[i] += offset;
                        // Extra bytes over one per char accumulate, so char positions are shifted
                        // into byte offsets; a two-byte char adds 1.
                        offset = offset + (int)(offset2 - offset1 - 1);

                        // Если символ - терминальный записать GUID
                        if (c == 0)
                        {
                            writer.Write(index2[i - 1]);
                            // The 4-byte id is also counted into the shift for later characters.
                            offset += 4;
                        }
                    }


                    // Встать в начало и записать префиксный массив
                    writer.Seek(4, SeekOrigin.Begin);
                    for (int i = 0; i < index1.Length; i++)
                        writer.Write(index1[i] + offsets[index1[i]]);
                }
            }

            this.fileName = fileName;
        }

        /// <summary>
        /// Открытие существующего файла
        /// </summary>
        public FileBasedLookup(string fileName)
        {
            this.fileName = fileName;
        }

        /// <summary>
        /// Reuses the open unit if there is one; disposing the returned object closes the file for
        /// all searches.
        /// </summary>
        public IDisposable OpenRead()
        {
            if (currentUow == null || currentUow.disposed)
                currentUow = new UnitOfWork(this);

            return currentUow;
        }

        /// <summary>
        /// Возвращает численные идентификаторы (смещения в словаре) всех подходящих слов
        /// </summary>
        public IEnumerable<int> Lookup(string str, int entriesLimit)
        {
            // Queries shorter than 3 characters return no matches without touching the file.
            if (str == null || str.Length < 3) return new int[0];

            if (currentUow != null && !currentUow.disposed)
                return Lookup_Private(str.ToLower(), entriesLimit);

            // Without an open reader, a temporary unit is used; the result is a fully built list,
            // so it stays valid after the using block closes the file.
            using (UnitOfWork uow = new UnitOfWork(this))
            {
                currentUow = uow;
                return Lookup_Private(str.ToLower(), entriesLimit);
            }
        }

        public IEnumerable<int> Lookup(string str)
        {
            return Lookup(str, 20);
        }

        IEnumerable<int> Lookup_Private(string s, int entriesLimit)
        {
            // Matching is case-insensitive only if the file was written in lower case.
            if (s.IndexOf(' ') == -1) // Нет пробелов
                return Lookup_Private_Single(s, entriesLimit);
            else
            {
                // Ищем по слову, так как строк может быть не оч. много
                List<int> cumulativeResult = null;
                string[] partial = s.Split(' ');

                for (int i = 0; i < partial.Length; i++)
                {
                    string item = partial[i];
                    // Consecutive spaces give empty parts, which are skipped.
                    if (item.Length == 0) continue;

                    List<int> singleResult = new List<int>(Lookup_Private_Single(item, entriesLimit));
                    if (cumulativeResult == null)
                        cumulativeResult = singleResult;
                    else
                    {
                        // Keeps only ids found for every word; j-- compensates for removal. Each
                        // word is limited separately, so the intersection may miss matches. If
                        // every part is empty, the result is empty.
                        for (int j = 0; j < cumulativeResult.Count; j++)
                            if (!singleResult.Contains(cumulativeResult[j]))
                                cumulativeResult.RemoveAt(j--);
                    }
                }
                if (cumulativeResult == null)
                    cumulativeResult = new List<int>();
                return cumulativeResult;
            }
        }

        IEnumerable<int> Lookup_Private_Single(string s, int entriesLimit)
        {
            int lower = 0;
            int upper = currentUow.length - 1;
            if (upper < 0) return new List<int>();
            int found_index;
            char c;

            for (found_index = 0; found_index < s.Length; found_index++)
            {
                c = s[found_index];

                // Narrows the [lower, upper] range one character at a time; the range holds the
                // sorted entries sharing the typed prefix.
                lower = FindFirst(lower, upper, c, found_index);
                if (lower == -1)
                    break;

                upper = FindLast(lower, upper, c, found_index); // Ищем последний элемент с данной буквой
                if (upper == -1)
                    break;
            }

            List<int> result = new List<int>();
            if (lower != -1 && upper != -1)
            {
                List<int> stringResult = new List<int>();

                int count = 0;
                int extra_seek_offset = 1 + lower;
                currentUow.reader.BaseStream.Seek(extra_seek_offset * 4, SeekOrigin.Begin);

                for (int i = lower; i <= upper; i++)
                {
                    stringResult.Add(currentUow.reader.ReadInt32());
                    // Only the first entriesLimit entries of the range are read.
                    if (++count == entriesLimit)
                        break;
                }

                foreach (int i in stringResult)
                {
                    currentUow.reader.BaseStream.Seek(currentUow.offsetToStrings + i, SeekOrigin.Begin);
                    // Skips the rest of the word up to the 0 terminator to reach its 4-byte id.
                    do
                    {
                        c = currentUow.reader.ReadChar();
                    } while (c > 0);

                    int offsetToEntity = currentUow.reader.ReadInt32();
                    result.Add(offsetToEntity);
                }
            }
            return result;
        }

        /// <summary>
        /// The parameters are named the other way round: upper is the low bound. The search assumes
        /// entries are sorted by the character at cindex within the range.
        /// </summary>
        int FindFirst(int upper, int lower, char c, int cindex)
        {
            int middle;
            LookupEntry item;
            while (upper != lower)
            {
                middle = (upper + lower) / 2;
                item = new LookupEntry(this, middle);
                if (item.CompareTo(cindex, c) < 0)
                    if (upper == middle) upper = lower;
                    else upper = middle;
                else
                    lower = middle;
            }
            LookupEntry point = new LookupEntry(this, upper);
            if (point.CompareTo(cindex, c) == 0) return upper;
            else return -1;
        }

        int FindLast(int upper, int lower, char c, int cindex)
        {
            int middle;
            LookupEntry item;
            while (upper != lower)
            {
                // Rounding up keeps the search making progress when the bounds are adjacent.
                middle = (upper + lower + 1) / 2;
                item = new LookupEntry(this, middle);
                if (item.CompareTo(cindex, c) > 0)
                {
                    if (lower == middle) break; // Больше ничего не можем сделать
                    else lower = middle;
                }
                else
                    upper = middle;
            }
            LookupEntry point = new LookupEntry(this, upper);
            if (point.CompareTo(cindex, c) == 0) return upper;
            else return -1;
        }
    }
}
