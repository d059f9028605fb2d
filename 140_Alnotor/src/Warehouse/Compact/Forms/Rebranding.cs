/*
 * Finds branding logos for the splash and login screens as PNG files and loads them as bitmaps.
 * Lookups go either to the application's start folder or to PathConfiguration.DocumentsPath, and
 * every candidate path passes through GetFileExists, which prefers a copy suffixed with the
 * current UI culture, then its parent culture, then English when the parent name contains "ru",
 * before the plain file. The documents-folder lookup also prefers a "-large" image on screens
 * wider than 292 pixels. The base-logo getters fall back to the "appres" resource image of the
 * same name; the other getters give null when no file loads.
 */
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Core;
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace Alnotor.Warehouse.Compact.Forms
{
    public static class Rebranding
    {
        /// <summary>
        /// Проверить наличие файла на диске с учетом локализации
        /// </summary>
        /// <param name="filePath">Целевой файл</param>
        private static string GetFileExists(string filePath)
        {
            //Заполняем заготовку file.lang
            string lang = CultureInfo.CurrentUICulture.Name;
            // Worked order for UI culture ru-RU and X\logotype.png: X\logotype.png.ru-RU, then
            // X\logotype.png.ru from the parent culture, then X\logotype.png.en, and finally
            // X\logotype.png itself; for de-DE the .en step is skipped because the parent name has
            // no "ru".
            string file = string.Empty;

            // The invariant culture has an empty name, so only the plain file is checked.
            if (!string.IsNullOrEmpty(lang))
            {
                // рассматриваем полную локаль
                string filelocal = filePath + "." + lang;
                if (File.Exists(filelocal))
                    file = filelocal;
                else
                {
                    lang = CultureInfo.CurrentUICulture.Parent == null ? string.Empty : CultureInfo.CurrentUICulture.Parent.Name;

                    if (!string.IsNullOrEmpty(lang))
                    {
                        // Рассматриваем локаль родителя
                        filelocal = filePath + "." + lang;
                        if (File.Exists(filelocal))
                            file = filelocal;
                        else
                            if (lang.IndexOf("ru") >= 0)
                        {
                            // The English copy is tried only when the parent culture name contains
                            // "ru".
                            filelocal = filePath + ".en";
                            if (File.Exists(filelocal))
                                file = filelocal;
                        }
                    }
                    else
                        if (lang.IndexOf("ru") >= 0)
                    {
                        filelocal = filePath + ".en";
                        if (File.Exists(filelocal))
                            file = filelocal;
                    }
                }
            }

            //Иначе берем базовый файл
            if (string.IsNullOrEmpty(file))
                file = filePath;

            // Even the plain file must exist; an empty string tells callers nothing was found.
            if (!File.Exists(file))
                return string.Empty;
            return file;
        }

        /// <summary>
        /// Флаг, что в ходе запуска проверялось наличие логотипа splash
        /// </summary>
        public static bool HasLogoSplashApplied { get; set; }

        /// <summary>
        /// Флаг, что в ходе запуска проверялось наличие логотипа login
        /// </summary>
        public static bool HasLogoLoginApplied { get; set; }

        /// <summary>
        /// Base names without extension; as public static fields, changing one changes every later
        /// splash or login lookup.
        /// </summary>
        public static string NameLogoSplash = "logotype";

        public static Image GetBaseLogotypeSplash(string baseId)
        {
            return GetBaseLogoImageInternal(baseId, NameLogoSplash);
        }

        public static string NameLogoLogin = "logologin";

        public static Image GetBaseLogotypeLogin(string baseId)
        {
            return GetBaseLogoImageInternal(baseId, NameLogoLogin);
        }

        /// <summary>
        /// A null or empty baseId gives null at once; any other value only allows the search, which
        /// GetBaseFilePathInternal makes in the documents folder.
        /// </summary>
        static Image GetBaseLogoImageInternal(string baseId, string filename)
        {
            if (string.IsNullOrEmpty(baseId))
                return null;

            string path = GetBaseFilePathInternal(baseId, filename);
            if (!string.IsNullOrEmpty(path))
            {
                // Load errors are swallowed so a broken file falls back to the "appres" resource
                // image of the same name, and null is returned when that is missing or fails too.
                try
                {
                    // load from documents
                    return loadBitmap(path);
                }
                catch
                {
                }
            }

            var brandicons = ResourcesManager.GetAccessor("appres");
            if (brandicons != null)
            {
                try
                {
                    Image result = brandicons.GetImage(filename, false);
                    if (result != null)
                        return result;
                }
                catch
                {
                }
            }

            return null;
        }

        /// <summary>
        /// The stream is opened read-only and closed on return; the caller receives a clone of the
        /// bitmap decoded from it.
        /// </summary>
        static Bitmap loadBitmap(string path)
        {
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                var bitmap = new System.Drawing.Bitmap(fs);

                return (Bitmap)bitmap.Clone();
            }
        }

        /// <summary>
        /// Looks only in the start folder, with no resource fallback, and turns a load failure into
        /// null.
        /// </summary>
        static Image GetLogoImageInternal(string filename)
        {
            string path = GetFilePathInternal(filename);
            if (!string.IsNullOrEmpty(path))
            {
                try
                {
                    return loadBitmap(path);
                }
                catch
                {
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike the logo getters, a file that is found but fails to load throws to the caller
        /// here.
        /// </summary>
        public static Image TryGetImageFile(string filename, string folder)
        {
            string path = GetFilePathInternal(filename, folder);
            if (!string.IsNullOrEmpty(path))
            {
                return loadBitmap(path);
            }
            return null;
        }

        public static Image GetLogotypeSplash()
        {
            return GetLogoImageInternal(NameLogoSplash);
        }

        public static Image GetLogotypeLogin()
        {
            return GetLogoImageInternal(NameLogoLogin);
        }

        /// <summary>
        /// Проверяет наличие или отсутствие файла logotype
        /// </summary>
        public static bool HasBaseLogotypeImageSplash(string baseId)
        {
            return HasBaseFileInternal(baseId, NameLogoSplash);
        }

        /// <summary>
        /// Проверка файла логотипа в меню
        /// </summary>
        public static bool HasBaseLogotypeImageLogin(string baseId)
        {
            return HasBaseFileInternal(baseId, NameLogoLogin);
        }

        /// <summary>
        /// Проверяет наличие или отсутствие файла logo
        /// </summary>
        public static bool HasLogotypeImageSplash
        {
            get { return HasFileInternal(NameLogoSplash); }
        }

        /// <summary>
        /// Проверка файла логотипа в меню
        /// </summary>
        public static bool HasLogotypeImageLogin
        {
            get { return HasFileInternal(NameLogoLogin); }
        }

        /// <summary>
        /// A non-empty path already means the file exists, since both path helpers return empty
        /// otherwise.
        /// </summary>
        static bool HasFileInternal(string filename)
        {
            string path = GetFilePathInternal(filename);
            return !string.IsNullOrEmpty(path);
        }

        static bool HasBaseFileInternal(string baseId, string filename)
        {
            string path = GetBaseFilePathInternal(baseId, filename);
            return !string.IsNullOrEmpty(path);
        }

        /// <summary>
        /// Start-folder lookup of filename.png with culture suffixes, without the large-screen
        /// variant.
        /// </summary>
        static string GetFilePathInternal(string filename)
        {
            // Берем иконки из папки с запускаемым exe
            var launchRootFolder = LaunchDirectory();

            if (!Directory.Exists(launchRootFolder))
                return string.Empty;
            var searchfile = Path.Combine(launchRootFolder, filename + ".png");
            var finded = GetFileExists(searchfile);
            if (string.IsNullOrEmpty(finded))
                return string.Empty;
            return finded;
        }

        static string GetFilePathInternal(string filename, string folder)
        {
            if (Directory.Exists(folder))
            {
                var searchfile = Path.Combine(folder, filename);

                // On a working area wider than 292 pixels the -large.png name is tried first,
                // culture variants included; e.g. width 480 tries logologin-large.png.ru-RU
                // through logologin-large.png, then logologin.png in the same culture order.
                string large = Screen.PrimaryScreen.WorkingArea.Width > 292 ? "-large.png" : ".png";

                var finded = GetFileExists(searchfile + large);
                if (string.IsNullOrEmpty(finded))
                {
                    // Narrow screens get no second try, so a missing .png gives the empty string.
                    if (Screen.PrimaryScreen.WorkingArea.Width > 292)
                    {
                        return GetFileExists(Path.Combine(folder, filename) + ".png");
                    }
                }
                return finded;
            }

            return string.Empty;
        }

        static string LaunchDirectory()
        {
            var appResourcesPath = string.Empty;
            // берем иконки из папки с запускаемым exe
            appResourcesPath = Application.StartupPath;

            return appResourcesPath;
        }

        static string GetBaseFilePathInternal(string baseId, string filename)
        {
            // The baseId is not used in the path: every base lookup searches
            // PathConfiguration.DocumentsPath with the folder rules above, or yields empty if that
            // folder is missing.
            string documents = PathConfiguration.DocumentsPath;
            if (Directory.Exists(documents))
                if (Directory.Exists(documents))
                {
                    return GetFilePathInternal(filename, documents);
                }

            return string.Empty;
        }
    }
}
