using System;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using System.IO;

namespace Alnotor
{
    /// <summary>
    /// Содержит полезные для .Net Compact статические методы (не являются обёрткой для других статических классов)
    /// </summary>
    public partial class Common
    {
        /// <summary>
        /// Получает папку текущей сборки (библиотеки или exe-файла)
        /// Вызывать из текущей сборки, иначе результат будет ошибочным 
        /// </summary>
        /// <remarks>
        /// http://stackoverflow.com/questions/3032661/cannot-get-entry-assembly-directory
        /// </remarks>
        public static String GetCurrentDirectory()
        {
            // Reads the calling assembly here, so the folder is that of the
            // assembly calling this method, not of this library.
            String strCodeBase;
            // для CF
            return GetCurrentDirectory(Assembly.GetCallingAssembly(), out strCodeBase);
        }

        /// <summary>
        /// Получает папку текущей сборки (библиотеки или exe-файла)
        /// Вызывать из текущей сборки, иначе результат будет ошибочным 
        /// </summary>
        /// <param name="strCodeBase">Конкретное местоположение в сборке</param>
        public static String GetCurrentDirectory(out String strCodeBase)
        {
            // для CF
            return GetCurrentDirectory(Assembly.GetCallingAssembly(), out strCodeBase);
        }

        /// <summary>
        /// Получает папку текущей сборки (библиотеки или exe-файла)
        /// </summary>
        public static String GetCurrentDirectory(Type type)
        {
            String strCodeBase;
            return GetCurrentDirectory(type, out strCodeBase);
        }

        /// <summary>
        /// Получает папку текущей сборки (библиотеки или exe-файла)
        /// </summary>
        /// <param name="strCodeBase">Конкретное местоположение в сборке</param>
        public static String GetCurrentDirectory(Type type, out String strCodeBase)
        {
            return GetCurrentDirectory(type.Assembly, out strCodeBase);
        }

        /// <summary>
        /// Получает папку текущей сборки (библиотеки или exe-файла)
        /// </summary>
        public static String GetCurrentDirectory(Assembly assembly)
        {
            String strCodeBase;
            return GetCurrentDirectory(assembly, out strCodeBase);
        }

        /// <summary>
        /// Получает папку текущей сборки (библиотеки или exe-файла)
        /// </summary>
        /// <param name="strCodeBase">Конкретное местоположение в сборке</param>
        public static String GetCurrentDirectory(Assembly assembly, out String strCodeBase)
        {
            strCodeBase = assembly.GetName().CodeBase;
            Uri uri = new Uri(strCodeBase);
            return Path.GetDirectoryName(uri.LocalPath);
        }

        /// <summary>
        /// Преобразует массив байт в строку, использую все байты буфера
        /// </summary>
        public static String GetString(Byte[] bBuffer)
        {
            return GetString(bBuffer, 0);
        }

        /// <summary>
        /// Преобразует массив байт в строку, начинает с nOffset до конца буфера
        /// </summary>
        public static String GetString(Byte[] bBuffer, int nOffset)
        {
            // Length is taken from the offset to the end, e.g. a 10-byte buffer with offset 4
            // gives 6 bytes; a null buffer throws here, before the null check of the
            // three-argument overload.
            return GetString(bBuffer, nOffset, bBuffer.Length - nOffset);
        }

        /// <summary>
        /// Преобразует массив байт в строку, начинает с nOffset, длина строки - nLength
        /// </summary>
        public static String GetString(Byte[] bBuffer, int nOffset, int nLength)
        {
            String strResult = "";
            if (bBuffer == null) return strResult;

            switch (nLength)
            {
                case 0:
                    return strResult;
                // A single byte cannot hold a UTF-16 character, so it is always read as ASCII.
                case 1:         // для этого случая нет строки
                    strResult = ASCIIEncoding.ASCII.GetString(bBuffer, nOffset, nLength);
                    break;
                default:        // как минимум два байта можно преобразовать в строку
                    // определяем тип строкового представления
                    Encoding encStr;                    // кодировка строки
                    int indEnd = 0;
                    // A zero in the second byte is taken as UTF-16 little-endian text, e.g. "A"
                    // stored as 0x41 0x00; otherwise the bytes are read as ASCII.
                    if (bBuffer[nOffset + 1] == 0)      // unicode: one wide characters is represents by two bytes
                    {
                        indEnd = nOffset;
                        // Steps two bytes at a time and stops at the first zero UTF-16 unit or
                        // when fewer than two bytes remain, so an odd trailing byte is dropped.
                        for (; indEnd + 1 < nLength + nOffset; indEnd += 2)  // ищем "символ конца строки"
                        {
                            UInt16 wort = BitConverter.ToUInt16(bBuffer, indEnd);
                            if (wort == 0)
                                break;
                        }
                        encStr = UnicodeEncoding.Unicode;
                    }
                    else // ASCII: one char is represented by one byte
                    {
                        indEnd = nOffset;
                        // Stops at the first zero byte, so anything after a terminator is ignored.
                        for (; indEnd < nLength + nOffset; indEnd++)  // ищем "символ конца строки"
                        {
                            if (bBuffer[indEnd] == 0)
                                break;
                        }
                        encStr = ASCIIEncoding.ASCII;
                    }
                    // Only the bytes before the terminator are decoded; with no terminator the
                    // whole span is used.
                    strResult = encStr.GetString(bBuffer, nOffset, indEnd - nOffset);
                    break;
            }
            // Spaces around the text are trimmed from every result, including the single-byte
            // case.
            return strResult.Trim();
        }

        /// <summary>
        /// Для перечислимого типа, идентификатор которого совпадает с типом содержимого, получает список идентификаторов
        /// </summary>
        /// <typeparam name="T">Перечислимый тип</typeparam>
        /// <returns></returns>
        public static List<T> GetEnumValues<T>()
        {
            List<T> result = new List<T>();
            Type v = typeof(T);
            // Enum members are public static fields; value__ is an instance field and is left out,
            // and the order is that returned by reflection.
            FieldInfo[] fields = v.GetFields(BindingFlags.Public | BindingFlags.Static);
            foreach (FieldInfo field in fields)
            {
                result.Add((T)field.GetValue(null));
            }
            return result;
        }
    }
}
