/*
 * Sets the current thread's UI culture to the language part of the current UI culture name, and
 * falls back to English if that fails.
 */
using System;
using System.Threading;
using System.Globalization;

namespace MelleVia.Utilities
{
    /// <summary>
    /// Вспомогательные методы для управления потоками
    /// </summary>
    public static class ThreadUtils
    {
        private const string DEFAULT_CULTURE = "en";

        /// <summary>
        /// Метод настройки языка ML-текста в зависимости от текущего языка интерфейса
        /// </summary>
        public static void SetupThreadCultureForMl()
        {
            try
            {
                string culture = CultureInfo.CurrentUICulture.Name;

                // Example: "ru-RU" becomes "ru"; a name with no hyphen, such as "ru" or the empty
                // invariant name, is used as it is.
                if (!string.IsNullOrEmpty(culture) && culture.IndexOf("-", StringComparison.Ordinal) > -1)
                {
                    culture = culture.Substring(0, culture.IndexOf("-", StringComparison.Ordinal)).ToLower();
                }

                // устанавливает текущий язык ML
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            }
            catch (Exception ex)
            {
                // Nested try blocks keep a failure in logging or in the fallback from leaving the
                // method; the last step writes to the console and swallows anything further.
                try
                {
                    Log.Write(ex);
                    // берем язык по умолчанию
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(DEFAULT_CULTURE);
                }
                catch (Exception ex2)
                {
                    try
                    {
                        Console.WriteLine(ex2);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
