using System;
using System.Collections.Generic;
using System.IO;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Сериализованный бинарный поиск по префиксу строк.
    /// Формат файла:
    ///     length: int
    ///     index: int[length] - смещения строк в отсортированном порядке
    ///     strings: последовательность символов; после каждого 0-терминатора следует int-значение
    /// </summary>
    internal class FileBasedLookup
    {
        /// <summary>
        /// Имя файла с данными
        /// </summary>
        string fileName;
        /// <summary>
        /// Текущий открытый транзакция для операций с данными
        /// </summary>
        UnitOfWork currentUow;

        /// <summary>
        /// Создает индекс
        /// </summary>
        /// <param name="fileName">Имя файла где будет хранится индекс</param>
        /// <param name="data">Искомые данные</param>
        /// <param name="index1">Отсортированные позиции в данных</param>
        /// <param name="index2">Значения, записываемые после каждой строки</param>
        public FileBasedLookup(string fileName, char[] data, int[] index1, IList<int> index2)
        {
            // Writes the header, a zero-filled index placeholder, then the characters. It then
            // goes back and fills in the real byte offsets.
            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            using (BinaryWriter writer = new BinaryWriter(fs))
            {
                // длина всего индекса (кол-во позиций)
                writer.Write(data.Length);
                // запись индексов длиной с данные
                for (int i = 0; i < index1.Length; i++)
                    writer.Write(0);
                // слишком сложно предсказать длину пока его не запишем
                int[] realindex = new int[index1.Length];
                // доп. смещение для всяких запретных символов. Нужно пока не напишется что-то на них
                int compensate = 0;
                // Each character is written in BinaryWriter's default UTF-8 encoding, so it takes
                // one or more bytes. realindex[i] stores the extra bytes counted before position
                // i. For example, after one 2-byte character and one terminator, a later character
                // is shifted by 1 + 4 = 5 bytes.
                for (int i = 0; i < data.Length; i++)
                {
                    char c = data[i];
                    // Текущая позиция (перед записью)
                    long pos = writer.BaseStream.Position;
                    writer.Write(c);
                    // Текущая позиция (после записи)
                    long pos2 = writer.BaseStream.Position;
                    // Перепись индекса на рассчетное значение
                    realindex[i] += compensate;
                    // Запоминаем утраченное место из-за замен (тут может быть вычитание)
                    compensate += (int)(pos2 - pos - 1);
                    if (c == 0)
                    {
                        // After a terminator comes the value of the string before it, taken from
                        // index2[i - 1]. A 0 as the first character throws on index -1.
                        writer.Write(index2[i - 1]);
                        compensate += 4;
                    }
                }
                // Вернуться назад и переписать индекс с учетом размещения текста. Также с компенсацией.
                writer.Seek(4, SeekOrigin.Begin);
                for (int i = 0; i < index1.Length; i++)
                    writer.Write(index1[i] + realindex[index1[i]]);
            }
            this.fileName = fileName;
        }

        /// <summary>
        /// Копия индекса
        /// </summary>
        public FileBasedLookup(string fileName)
        {
            this.fileName = fileName;
        }

        /// <summary>
        /// Открыть файловые потоки и любое другое внешнее хранилище
        /// </summary>
        /// <returns></returns>
        public IDisposable OpenRead()
        {
            // One shared reader is reused until it is disposed, so callers must dispose the value
            // returned here.
            if (currentUow == null
                || currentUow.disposed)
                currentUow = new UnitOfWork(this); 
            return currentUow;
        }

        /// <summary>
        /// Ищем по ключу
        /// </summary>
        /// <param name="str">Ключ</param>
        /// <returns>Данные</returns>
        public IEnumerable<int> Lookup(string str, int entriesLimit)
        {
            // Keys shorter than 3 characters return nothing. The match is case-insensitive only if
            // the stored strings were lowercase.
            if (str == null || str.Length < 3)
                return new int[] { };
            if (currentUow != null && !currentUow.disposed)
                return Lookup_Private(str.ToLower(), entriesLimit);
            // With no open reader, a temporary one is opened for this call only. The result is
            // already a list, so it is not tied to that reader.
            using (currentUow = new UnitOfWork(this))
                return Lookup_Private(str.ToLower(), entriesLimit);
        }
        /// <summary>
        /// Ищем по ключу. По умолчанию лимит равен 20.
        /// </summary>
        /// <param name="str">Ключ</param>
        /// <returns>Данные</returns>
        public IEnumerable<int> Lookup(string str)
        {
            return Lookup(str, 20);
        }
        /// <summary>
        /// With spaces, the result is the intersection of single-word hits. If every part is empty,
        /// as in "   ", an empty result is returned.
        /// </summary>
        IEnumerable<int> Lookup_Private(string s, int entriesLimit)
        {
            if (s.IndexOf(' ') == -1)
                return Lookup_Private_Single(s, entriesLimit);
            else
            {
                List<int> total = null;
                string[] strs = s.Split(' ');
                for(int ix = 0; ix < strs.Length; ix++)
                {
                    string str = strs[ix];
                    if (str.Length==0)continue;
                    {
                        List<int> current = new List<int>(Lookup_Private_Single(str, entriesLimit));
                        if (total == null)
                            total = current;
                        else
                        {
                            // Each word is capped by entriesLimit before the intersection, so
                            // matches beyond the limit are dropped even if all words would match.
                            for (int i = 0; i < total.Count; i++)
                                if (!current.Contains(total[i]))
                                    total.RemoveAt(i--);
                        }
                    }
                }
                if (total == null)
                    total = new List<int>();
                return total;
            }
        }
        IEnumerable<int> Lookup_Private_Single(string s, int entriesLimit)
        {
            // upper and lower are the ends of the range of sorted entries whose first i characters
            // match the key. Each character narrows the range.
            int upper = 0;
            int lower = currentUow.length - 1;
            if (lower < 0) return new int[] { };
            int i;
            char c;
            for (i = 0; i < s.Length; i++)
            {
                c = s[i];
                upper = FindFirst(upper, lower, c, i);
                if (upper == -1)
                {
                    break;
                }
                lower = FindLast(upper, lower, c, i);
                if (lower == -1)
                {
                    break;
                }
            }
            List<int> result = new List<int>();
            if (upper != -1 && lower != -1)
            {
                List<int> entries = new List<int>();
                int counter = 0;
                // Index slot k sits at byte 4 * (1 + k) because the 4-byte length comes first.
                int offsetToIndex = 1 + upper;
                currentUow.reader.BaseStream.Seek(offsetToIndex * 4, SeekOrigin.Begin);
                for (var ui = upper; ui <= lower; ui++)
                {
                    entries.Add(currentUow.reader.ReadInt32());
                    if (++counter == entriesLimit)
                        break;
                }
                foreach (var ix in entries)
                {
                    currentUow.reader.BaseStream.Seek(currentUow.offsetToStrings + ix, SeekOrigin.Begin);
                    // Skips the rest of the string up to its terminator; the value follows it.
                    do
                    {
                        c = currentUow.reader.ReadChar();
                    } while (c > 0);
                    int ret = currentUow.reader.ReadInt32();
                    result.Add(ret);
                }
            }
            return result;
        }

        int FindFirst(int upper, int lower, char c, int cindex)
        {
            int fillPos;
            LookupEntry entry;
            while (upper != lower)
            {
                // The midpoint rounds down, so the search finds the lowest entry whose character
                // at cindex equals c.
                fillPos = (upper + lower) / 2;
                entry = new LookupEntry(this, fillPos);
                if (entry.CompareTo(cindex, c) < 0)// меньше
                    if (upper == fillPos)
                        upper = lower;
                    else upper = fillPos;
                else lower = fillPos;
            }
            LookupEntry founded = new LookupEntry(this, upper);
            if (founded.CompareTo(cindex, c) == 0)
                return upper;
            return -1;
        }
        int FindLast(int upper, int lower, char c, int cindex)
        {
            int fillPos;
            LookupEntry entry;
            while (upper != lower)
            {
                // The midpoint rounds up, so the range still shrinks when upper and lower are
                // adjacent, and the highest equal entry is found.
                fillPos = (upper + lower + 1) / 2;
                entry = new LookupEntry(this, fillPos);
                if (entry.CompareTo(cindex, c)>0)// больше
                {
                    if (lower == fillPos)
                        break;
                    else lower = fillPos;
                }
                else upper = fillPos;
            }
            LookupEntry founded = new LookupEntry(this, upper);
            if (founded.CompareTo(cindex, c) == 0)
                return upper;
            return -1;
        }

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
            /// Сравнение в позиции cindex с char c
            /// </summary>
            public int CompareTo(int cindex, char c)
            {
                if (lookup.currentUow == null
                    || lookup.currentUow.disposed
                    || lookup.currentUow.reader.BaseStream == null)
                    throw new InvalidOperationException("Use OpenRead()!");
                int offsetToIndex = 1 + index;
                lookup.currentUow.reader.BaseStream.Seek(offsetToIndex * 4, SeekOrigin.Begin);
                int position = lookup.currentUow.reader.ReadInt32();
                lookup.currentUow.reader.BaseStream.Seek(lookup.currentUow.offsetToStrings + position, SeekOrigin.Begin);
                for (int j = 0; j < cindex; j++)
                {
                    char ch = lookup.currentUow.reader.ReadChar();
                    // A string shorter than cindex counts as smaller than the key.
                    if (ch == 0)
                        return -1;
                }
                return lookup.currentUow.reader.ReadChar().CompareTo(c);
            }
        }

        // Исполняется за каждое обращение
        private class UnitOfWork : IDisposable
        {
            public BinaryReader reader;
            public int length;
            public int offsetToStrings;
            public bool disposed;
            public UnitOfWork(FileBasedLookup lookup)
            {
                FileStream fstr = new FileStream(lookup.fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                reader = new BinaryReader(fstr);
                reader.BaseStream.Seek(0, SeekOrigin.Begin);
                length = fstr.Length == 0 ? 0 : reader.ReadInt32();
                // The strings begin after the 4-byte length and one 4-byte slot per index entry.
                // For example, length 10 gives 44.
                offsetToStrings = (1 + (length)) * 4;
            }

            public void Dispose()
            {
                reader.Close();
                disposed = true;
            }
        }
    }

    /// <summary>
    /// Справочник единиц с версией.
    /// </summary>
    public class UnitsBookObject
    {
        /// <summary>
        /// Версия
        /// </summary>
        private string _Version;
        /// <summary>
        /// Единицы
        /// </summary>
        UnitCollection units = new UnitCollection();
        /// <summary>
        /// Коллекция единиц
        /// </summary>
        public UnitCollection Units { get { return units; } }
        /// <summary>
        /// Версия
        /// </summary>
        public string Version { get { return _Version; } set { _Version = value; } }
        /// <summary>
        /// Обновить версию
        /// </summary>
        public void UpdateVersion()
        {
            // Any call gives a new random version, so a version match means the units were not
            // updated since.
            Version = Guid.NewGuid().ToString();
        }
    }
}
