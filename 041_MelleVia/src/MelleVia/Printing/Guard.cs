using System;
using System.IO;

namespace MelleVia.Printing
{
    /// <summary>
    /// Проверки аргументов (в частях нет, написано по вызовам отправки качества печати): нарушение - ArgumentException.
    /// </summary>
    internal static class Guard
    {
        public static void NotNull(string name, object value)
        {
            if (value == null) throw new ArgumentNullException(name);
        }

        public static void NotNullOrEmpty(string name, string value)
        {
            if (string.IsNullOrEmpty(value)) throw new ArgumentException("Value is null or empty", name);
        }

        public static void NotInvalidFilePath(string name, string value)
        {
            if (value.IndexOfAny(Path.GetInvalidPathChars()) >= 0) throw new ArgumentException("Invalid file path", name);
        }

        public static void Is<T>(string name, object value, out T result)
        {
            if (!(value is T)) throw new ArgumentException("Value is not " + typeof(T).Name, name);
            result = (T)value;
        }
    }

    /// <summary>Версия сборки библиотеки печати (в частях нет, написано по вызову).</summary>
    internal static class AssemblyHelper
    {
        public static string GetCurrentAssemblyVersion()
        {
            return typeof(AssemblyHelper).Assembly.GetName().Version.ToString();
        }
    }
}
