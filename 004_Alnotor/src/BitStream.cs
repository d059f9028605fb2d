using System;
using System.Text;
using MelleVia.BinaryCoding;

namespace MelleVia
{
    /// <summary>
    /// Битовый поток с расширенными возможностями
    /// </summary>
    public partial class BitStream : IBitStream
    {

        /// <summary>
        /// Буфер
        /// </summary>
        private byte[] data;

        /// <summary>
        /// Смещение для чтения в битах
        /// </summary>
        private int readOffset;

        /// <summary>
        /// Смещение для записи в битах
        /// </summary>
        private int writeOffset;

        /// <summary>
        /// Длина в битах
        /// </summary>
        private int length;


        /// <summary>
        /// Создает битовый поток с начальной ёмкостью в 12 байт
        /// </summary>
        public BitStream() : this(12)
        { }


        /// <summary>
        /// Создает битовый поток с указанной ёмкостью
        /// </summary>
        /// <param name="capacity">Ёмкость в байтаx</param>
        /// <remarks>
        /// Буфер можно в любой момент расширить при помощи
        /// функции <see cref="BitStream.ExpandBytes(int)"/>
        /// </remarks>
        public BitStream(int capacity)
        {
            // Read and write offsets and length all start at zero, so an empty stream has Length
            // 0.
            this.data = new byte[capacity];
        }


        /// <summary>
        /// Создает битовый поток, инициализированный указанным массивом
        /// </summary>
        /// <param name="bytes">Исходный массив данных</param>
        public BitStream(byte[] bytes)
        {
            this.data = bytes;
            // For a wrapped array every byte counts as content, so Length starts at the full array
            // size in bits.
            this.length = (this.data.Length).InBits();
        }


        /// <summary>
        /// Длина в битах
        /// </summary>
        public int Length
        {
            // Length is the larger of the initial array length and the furthest bit written.
            get { return (this.length > this.writeOffset) ? this.length : this.writeOffset; }
        }


        /// <summary>
        /// Достигнут конец потока или нет
        /// </summary>
        /// <returns></returns>
        public bool IsEOF()
        {
            // True when the read offset has reached the current stream length.
            return this.readOffset >= this.Length;
        }


        /// <summary>
        /// Смещение для чтения в битах
        /// </summary>
        public int ReadOffset
        {
            get { return this.readOffset; }
            set { this.readOffset = value; }
        }


        /// <summary>
        /// Смещение для записи в битах
        /// </summary>
        public int WriteOffset
        {
            get { return this.writeOffset; }
            set { this.writeOffset = value; }
        }


        /// <summary>
        /// Расширить буфер на заданное количество байт
        /// </summary>
        /// <param name="howMuchBytes"></param>
        public void ExpandBytes(int howMuchBytes)
        {
            byte[] newData = new byte[this.data.Length + howMuchBytes];
            this.data.CopyTo(newData, 0);
            this.data = newData;
        }


        /// <summary>
        /// Расширить буфер на заданное количество бит
        /// </summary>
        /// <param name="howMuchMore"></param>
        public void ExpandBits(int howMuchMore)
        {
            if (howMuchMore == 0)
                return;

            int currentDataLengthInBytes = this.data.Length;

            // 1. Если запрашиваемое количество бит не вмещается в размер текущего буфера,
            //    расширяем на количество байт, необходимое для его вмещения
            if (howMuchMore.InBytesCeiling() > currentDataLengthInBytes)
            {
                // A request larger than the current buffer grows it by exactly the bytes needed
                // for the request.
                currentDataLengthInBytes = howMuchMore.InBytesCeiling();
            }
            // 2. Иначе удваиваем буфер
            else
            {
                // Но мы не расширяем более чем на 1024 байта за раз
                if (currentDataLengthInBytes > 1024)
                    currentDataLengthInBytes = 1024;
            }

            // Otherwise the buffer grows by its own size, capped at 1024 bytes per call, for
            // example 12 bytes becomes 24.
            ExpandBytes(currentDataLengthInBytes);
        }


        /// <summary>
        /// Индексатор, предоставляющий доступ к отдельным битам данных
        /// </summary>
        /// <param name="index"> Индекс из потока </param>
        /// <returns></returns>
        public bool this[int index]
        {
            get
            {
                // Bit 0 is the least significant bit of byte 0, so within each byte bits go from
                // low to high.
                return !((this.data[index / 8] & (1 << (index % 8))) == 0);
            }
            set
            {
                if (value)
                    this.data[index >> 3] |= (byte)(1 << (index % 8));
                else
                    this.data[index >> 3] &= (byte)(~(1 << (index % 8)));
            }
        }


        /// <summary>
        /// Индексатор, предоставляющий доступ к последовательностям бит данных
        /// </summary>
        public long this[int index, int length]
        {
            get
            {
                long result = 0;

                // Sequences are read most significant bit first, so the first bit in the stream
                // becomes the top bit of the result; length must be 1 to 64.
                ulong bitMask = (ulong)1 << (length - 1);
                for (int i = 0; i < length; i++, bitMask >>= 1)
                    if (this[index + i])
                        result |= (long)bitMask;

                return result;
            }
            set
            {
                // Расширяем поток, ежели нынешний недостаточен
                if ((data.Length).InBits() < index + length)
                    this.ExpandBytes((index + length).InBytesCeiling());

                // Writes the top bit of value at index, mirroring the getter, so a write followed
                // by a read of the same range returns the same value.
                ulong bitMask = (ulong)1 << (length - 1);
                for (int i = 0; i < length; i++, bitMask >>= 1)
                    this[index + i] = !((value & (long)bitMask) == 0);
            }
        }

        /// <summary>
        /// Both ends are inclusive, for example GetRange(3, 5) reads three bits.
        /// </summary>
        public long GetRange(int from, int to)
        {
            return this[from, to - from + 1];
        }


        /// <summary>
        /// Преобразовать в массив байт
        /// </summary>
        /// <returns></returns>
        public byte[] ToBytesArray()
        {
            // Если позиция записи в потоке 0, то возвращаем копию буфера,
            // иначе массив от начала потока длиной в количество записанных бит
            return (this.writeOffset == 0) ?
                    (this.data.Clone() as byte[])
                    :
                    (this.ToBytesArray(0, this.writeOffset));
        }


        /// <summary>
        /// Преобразовать в массив байт
        /// </summary>
        /// <param name="from">Начиная с</param>
        /// <param name="length">Длинной</param>
        /// <returns></returns>
        public byte[] ToBytesArray(int from, int length)
        {
            return ToBytesArray_Private(from, length, false);
        }


        /// <summary>
        /// Преобразовать в массив байт (размер массива будет кратен <see cref="System.UInt16"/>)
        /// </summary>
        public byte[] ToDoubleBytesArray()
        {
            return ToBytesArray_Private(0, this.Length, true);
        }


        /// <summary>
        /// Преобразовать в массив байт (размер массива будет кратен <see cref="System.UInt16"/>)
        /// </summary>
        /// <param name="from"></param>
        /// <param name="length">Длинной</param>
        public byte[] ToDoubleBytesArray(int from, int length)
        {
            return ToBytesArray_Private(from, length, true);
        }


        private byte[] ToBytesArray_Private(int from, int length, bool doubleBytes)
        {
            // Как будет вычисляться длина создаваемого массива байт
            Func<int, int> byteCalculator = (!doubleBytes) ? (Func<int, int>)IntExtensionMethods.InBytesCeiling : IntExtensionMethods.InDoubleBytesCeiling;

            // Создаем массив байт нужной длины (сначала это кол-во бит в диапазоне, высчитываем кол-во байт и округляем до ближайшего больше)
            byte[] bytes = new byte[byteCalculator(length)];

            // Данные помещаются в массив 
            //   блоками по 8 бит
            //   в определённый байт массива 
            for (int i = 0; i < length; i += 8)
                bytes[i.InBytesFloor()] = (byte)this[(from + i), 8];

            // Запишем биты, не составившие полный байт, в последний байт данных
            if (length % 8 > 0)
                bytes[length.InBytesFloor()] = (byte)this[from + length - (length % 8), (length % 8)];

            return bytes;
        }


        /// <summary>
        /// Прочитать бит
        /// </summary>
        /// <returns></returns>
        public bool Read()
        {
            // The bit is read at the current position, and the position then advances by one.
            return this[this.readOffset++];
        }


        /// <summary>
        /// Прочитать указанное количество бит
        /// </summary>
        public long Read(int bitsCount)
        {
            var result = this[this.readOffset, bitsCount];
            this.readOffset += bitsCount;
            return result;
        }


        /// <summary>
        /// Прочитать указанное количество бит не изменяя позицию чтения
        /// </summary>
        public long Peek(int bitsCount)
        {
            var result = this[this.readOffset, bitsCount];
            return result;
        }


        /// <summary>
        /// Метод, ведущий себя аналогично <see cref="BitStream.Peek(int)"/>, но возвращает не число, а массив байт
        /// </summary>
        /// <param name="bitsCount">Количество бит для чтения</param>
        public byte[] PeekBytes(int bitsCount)
        {
            return ToBytesArray(this.readOffset, bitsCount);
        }


        /// <summary>
        /// Записать бит в поток
        /// </summary>
        /// <param name="bit">Бит для записи</param>
        public void Write(bool bit)
        {
            // When the write position has reached the end of the buffer, it grows by the bytes
            // needed to cover it plus one.
            if (this.data.Length.InBits() <= this.writeOffset)
                this.ExpandBytes(this.writeOffset.InBytesCeiling() - this.data.Length + 1);

            this[this.writeOffset++] = bit;
        }


        /// <summary>
        /// Записать в поток указанное количество бит
        /// </summary>
        public void Write(ulong value, int bitsCount)
        {
            Write((long)value, bitsCount);
        }


        /// <summary>
        /// Записать в поток указанное количество бит
        /// </summary>
        public void Write(long value, int bitsCount)
        {
            // Compares a byte count with a bit position, so the buffer grows earlier than strictly
            // needed; the setter below also grows it if required.
            if (this.data.Length <= (this.writeOffset + bitsCount))
                this.ExpandBits(bitsCount);

            this[this.writeOffset, bitsCount] = value;
            this.writeOffset += bitsCount;
        }


        /// <summary>
        /// Записать в поток массив байт
        /// </summary>
        public void Write(byte[] bytes)
        {
            // Each byte is written most significant bit first, which is the order ToBytesArray
            // expects when reassembling bytes.
            foreach (byte b in bytes)
                Write((long)b, 8);
        }


        /// <summary>
        /// Копирование в другой поток
        /// </summary>
        /// <param name="stream">Назначение копирования</param>
        public void CopyTo(BitStream stream)
        {
            var originalLength = this.Length;

            // Whole 64-bit blocks are copied first, then the remainder, for example 150 bits gives
            // two blocks and a 22-bit tail.
            int tailCount = originalLength % 64;
            int cycles = (originalLength - tailCount);

            // Скопируем массив блочно, по 64 бита
            for (int i = 0; i < cycles; i += 64)
                stream.Write(this[i, 64], 64);

            // Скопируем остаток, не угодивший в блок,
            // начиная с точки остановки блочного копирования
            int bitsToCopy = originalLength - cycles;
            if (bitsToCopy > 0)
                stream.Write(this[cycles, bitsToCopy], bitsToCopy);
        }


        /// <summary>
        /// Представить битовый поток в виде текстовой строки, в которой можно увидеть значения всех битов данных
        /// </summary>
        public string ToBitsString()
        {
            return ToBitsString(false);
        }


        /// <summary>
        /// The separator flag is ignored, so ToString returns the same plain bit string.
        /// </summary>
        public string ToBitsString(bool useByteSeparator)
        {
            int realLength = this.Length;
            StringBuilder result = new StringBuilder(realLength);

            for (int i = 0; i < realLength; i++)
            {
                result.Append((this[i] == true) ? '1' : '0');
            }

            return result.ToString();
        }


        /// <summary>
        /// Поменять порядок бит на обратный в каждом байте массива
        /// </summary>
        public static byte[] RotateBytes(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = RotateByte(bytes[i]);

            return bytes;
        }


        /// <summary>
        /// Поменять порядок бит байта на обратный
        /// </summary>
        public static byte RotateByte(byte b)
        {
            // Zero maps to itself, so the loop can be skipped.
            if (b == 0)
                return 0;

            byte result = 0;
            // The loop ends when newMask shifts past bit 0 and becomes zero after eight steps.
            for (byte oldMask = 0x01, newMask = 0x80; newMask > 0; oldMask <<= 1, newMask >>= 1)
                if ((b & oldMask) != 0)
                    result |= newMask;

            return result;
        }

        /// <summary>
        /// Представить битовый поток в виде текстовой строки
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ToBitsString(true);
        }
    }
}
