/*
 * Finds rebranding files (logos, info pictures, Environment.mslx) either in the launch directory
 * or in a per-base folder under PathConfiguration.MainPath, prefers language-specific variants
 * named with a suffix before the extension, and loads them as Bitmaps or as a brand-name string.
 * The Has members only test whether a path resolves, while the Get members decode the file. The
 * base getters fall back to the "appres" resource accessor, and the Default getters choose among
 * ru, en and neutral drawables. GetFilePathWithLocale(folder, filename) resolves every localized
 * path, trying the preferred language, the full UI culture, the two-letter culture, "en" for
 * non-Russian cultures and finally the bare name.
 */
using System;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Linq;
using Android.Graphics;
using Android.Util;
using Alnotor.Warehouse;
using System.Globalization;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Проверки перебренддинга и получения из него данных
	/// </summary>
	public static class Rebranding
	{
        /// <summary>
        /// Public, non-readonly file names, so any assignment elsewhere changes what later lookups
        /// search for.
        /// </summary>
        public static string NameInfo1 = "info1.jpg";
        public static string NameInfo2 = "info2.jpg";
        public static string NameInfo3 = "info3.jpg";
        public static string NameLogoSplash = "logotype.png";
        public static string NameLogoCaption = "logocaption.png";
        public static string NameLogoSide = "logoside.png";
        public static string NameLogoLogin = "logologin.png";
        public static string NameBrandTitle = "Environment.mslx";
        /// <summary>
        /// Used as a string key for the appres accessor, not as a file name, which is why it has no
        /// extension.
        /// </summary>
        private static string NameLogoNameSplash = "logoname";

        /// <summary>
        /// Проверяет существование файла
        /// </summary>
        /// <param name="filePath">Полный путь для файла</param>
        /// <returns></returns>
        static string GetFilePathIfExists(string filePath)
        {
            // Callers treat the empty string as "not found".
            if (File.Exists(filePath))
                return filePath;
            else
                return string.Empty;
        }
        
        /// <summary>
        /// Получает путь до фала (с учётом локализации) по его имени
        /// </summary>
        /// <param name="filename">string содержащий имя файла</param>
        /// <returns>Полный путь до файла или string.Empty</returns>
        static string GetFilePathWithLocale(string filename, bool checkLang = true)
        {
            // Searches only MainApp.LaunchDirectory; with checkLang false the combined path comes
            // straight from GetFilePath, which does not check that the file exists.
            string savePath = MainApp.LaunchDirectory;

            if (Directory.Exists(savePath))
            {

                if (!checkLang) return GetFilePath(savePath, filename);

                return GetFilePathWithLocale(savePath, filename);
            }

            else
                return string.Empty;		
        }

        /// <summary>
        /// Получает путь до фала (с учётом локализации) по его базе и имени
        /// </summary>
        /// <param name="baseId">string содержащий идентификатор базы</param>
        /// <param name="filename">string содержащий имя файла</param>
        /// <returns>Полный путь до файла или string.Empty</returns>
        static string GetBaseFilePathWithLocale(string baseId, string filename, bool checkLang = true)
        {
			// If MainPath/baseId exists as a file, the search runs in MainPath itself; otherwise
			// it runs in MainPath/baseId/Configuration when that folder exists. For example, with
			// no file named "b1", "b1" leads to MainPath/b1/Configuration.
			string savePath = Warehouse.PathConfiguration.MainPath;
			string result = string.Empty;

            if (Directory.Exists(savePath))
            {
                string server = Path.Combine(savePath, baseId);

                if (File.Exists(server))
                {
					result = checkLang ? GetFilePathWithLocale(savePath, filename) : GetFilePath(savePath, filename);
				} 
				else {
                    var folderConfig = Path.Combine(savePath, baseId, "Configuration");
                    if (Directory.Exists(folderConfig))
                    {
						result = checkLang? GetFilePathWithLocale(folderConfig, filename) : GetFilePath(folderConfig, filename);
					}
				}
            }
            
			// Empty when MainPath is missing or neither location applies.
			return result;
        }

        /// <summary>
        /// Составляет полный путь к файлу с учётом языка
        /// </summary>
        /// <param name="folder">string содержащий папку</param>
        /// <param name="filename">string содержащий имя файла</param>
        /// <returns>Полный путь до файла</returns>
        static string GetFilePath(string folder, string filename, string lang = null)
        {
            if (!string.IsNullOrEmpty(lang))
            {
                // Inserts the language before the extension: "logotype.png" with "en-US" becomes
                // "logotype.en-US.png".
                return Path.Combine(folder, Path.GetFileNameWithoutExtension(filename) + "." + lang + Path.GetExtension(filename));                
            }

            // A null or empty lang gives the plain folder/filename path.
            return Path.Combine(folder, filename);
        }

        /// <summary>
        /// Проверяет файл на наличие по полному имени и пути с учётом локализации
        /// </summary>
        /// <param name="folder">string содержащий папку</param>
        /// <param name="filename">string содержащий имя файла</param>
        /// <returns>Полный путь до файла или string.Empty</returns>
        static string GetFilePathWithLocale(string folder, string filename)
        {
            if (Directory.Exists(folder))
            {
                string result = string.Empty;
                //1. Если указан предпочитаемый язык, то проверяем его
                string pf = LR.PreferencedLanguage;
                // The values "default", "dont" and "lang" are not tried as file suffixes; any
                // other preferred language is.
                if (!string.IsNullOrEmpty(pf) && pf != "default" && pf != "dont" && pf != "lang")
                {
                    var tt = GetFilePath(folder, filename, pf);
                    if (File.Exists(tt))
                    {
                        result = tt;
                    }
                }

                //2. Если не нашли предпочитаемый язык, то пробуем
                if (!File.Exists(result))
                {
                    //получаем полную культуру для текущего языка
                    pf = CultureInfo.CurrentUICulture.Name;
                    // An empty culture name, such as for the invariant culture, skips every
                    // language step and goes straight to the bare file name.
                    if (!string.IsNullOrEmpty(pf))
                    {
                        // Tries the full culture name first, for example "logotype.ru-RU.png".
                        var tt = GetFilePath(folder, filename, pf);
                        if (File.Exists(tt))
                        {
                            result = tt;
                        }
                        else
                        {
                            //3. Если не нашли предпочитаемый язык, то берём коротку двухбуквенную культуру для текущего языка
                            pf = CultureInfo.CurrentUICulture?.TwoLetterISOLanguageName;
                            // Next comes the two-letter name, for example "logotype.ru.png".
                            if (!string.IsNullOrEmpty(pf))
                            {
                                tt = GetFilePath(folder, filename, pf);
                                if (File.Exists(tt))
                                {
                                    result = tt;
                                }
                                else if (pf.Contains("ru") == false)
                                {
                                    tt = GetFilePath(folder, filename, "en");
                                    if (File.Exists(tt))
                                    {
                                        result = tt;
                                    }
                                }
                            }
                            else if (pf.Contains("ru") == false)
                            {
                            // любой иностранный язык
                            tt = GetFilePath(folder, filename, "en");
                                // This branch runs when the two-letter name is empty, and then the
                                // "en" variant is tried.
                                if (File.Exists(tt))
                                {
                                    result = tt;
                                }
                            }
                        }
                    }
                }

                // With no language variant found, the unsuffixed name is used, and it still has to
                // exist to be returned.
                if (string.IsNullOrEmpty(result))
                {
                    result = GetFilePath(folder, filename);
                }
                //4. В результате берём просто запрошенный файл без языков
                return GetFilePathIfExists(result);
            }
            else
                return string.Empty;
        }

        static bool HasFileInternal(string filename)
        {
            // True only when a localized or bare file actually exists in the launch directory.
            return !string.IsNullOrEmpty(GetFilePathWithLocale(filename));
        }

        static bool HasBaseFileInternal(string baseId, string filename)
        {
            // Same test against the per-base locations chosen by GetBaseFilePathWithLocale.
            return !string.IsNullOrEmpty(GetBaseFilePathWithLocale(baseId, filename));
        }

        /// <summary>
        /// Проверяет наличие изображения логотипа для заставки
        /// </summary>
        public static bool HasLogotypeBitmapSplash
        {
            get
            {
                return HasFileInternal(NameLogoSplash);
            }
        }


        /// <summary>
        /// Проверяет наличие изображения логотипа для заголовка
        /// </summary>
        public static bool HasLogotypeBitmapCaption
        {
            get
            {
                return HasFileInternal(NameLogoCaption);
            }
        }

		/// <summary>
		/// Проверяет наличие изображения логотипа для формы ввода
		/// </summary>
		public static bool HasLogotypeBitmapLogin
		{
			get
			{
				return HasFileInternal (NameLogoLogin);
			}
		}

        public static bool HasBaseBitmapInfo1(string baseId)
        {
            // The per-base Has methods all run this lookup with their own file name, with no
            // fallback to the launch directory.
            return HasBaseFileInternal(baseId, NameInfo1);
        }

        public static bool HasBaseBitmapInfo2(string baseId)
        {
            return HasBaseFileInternal(baseId, NameInfo2);
        }

        public static bool HasBaseBitmapInfo3(string baseId)
        {
            return HasBaseFileInternal(baseId, NameInfo3);
        }

        public static bool HasBaseLogotypeBitmapSplash(string baseId)
        {
            return HasBaseFileInternal(baseId, NameLogoSplash);
        }
        
        public static bool HasBaseLogotypeBitmapCaption(string baseId)
        {
            return HasBaseFileInternal(baseId, NameLogoCaption);
        }
        
        public static bool HasBaseLogotypeBitmapLogin(string baseId)
        {
            return HasBaseFileInternal(baseId, NameLogoLogin);
        }


        /// <summary>
        /// Проверяет наличие переименования приложения
        /// </summary>
        public static bool HasBrandName
		{
			get
			{
				return HasFileInternal(NameBrandTitle);
			}
		}

        public static bool HasBaseBrandName(string baseId)
        {
            return HasBaseFileInternal(baseId, NameBrandTitle);
        }

        /// <summary>
        /// Распаковывает и получает bitmap логотипа для заставки
        /// </summary>
        /// <returns>Bitmap логотипа</returns>
        public static Bitmap GetLogotypeSplash()
        {
            return GetBitmapInternal(NameLogoSplash);
        }


        /// <summary>
        /// Распаковывает и получает bitmap логотипа для заголовка
        /// </summary>
        /// <returns>Bitmap логотипа</returns>
        public static Bitmap GetLogotypeCaption()
        {
            return GetBitmapInternal(NameLogoCaption);
        }

        /// <summary>
        /// Takes no baseId and resolves logoside.png in the launch directory, like the other
        /// non-base getters.
        /// </summary>
        public static Bitmap GetBaseLogotypeSide()
        {
            return GetBitmapInternal(NameLogoSide);
        }

		/// <summary>
		/// Распаковывает и получает bitmap логотипа для формы ввода
		/// </summary>
		/// <returns>Bitmap логотипа</returns>
		public static Bitmap GetLogotypeLogin()
		{
			return GetBitmapInternal (NameLogoLogin);
		}

        /// <summary>
        /// Распаковывает и получает название приложения
        /// </summary>
        /// <returns>Название приложения из Environment.mslx</returns>
        public static string GetBrandName()
        {
            // checkLang false means only the unsuffixed Environment.mslx in the launch directory
            // is read.
            return GetEnvironmentNameValue(GetFilePathWithLocale(NameBrandTitle, false));
        }

        /// <summary>
        /// Получает bitmap из перебренденого файла
        /// </summary>
        /// <param name="filename">имя файла</param>
        /// <returns>Bitmap изображения</returns>
        static Bitmap GetBitmapInternal(string filename)
        {
            Bitmap logotypeBitmap = null;
            // Empty when no file resolves, and the method then returns null without opening
            // anything.
            string path = GetFilePathWithLocale(filename);
            if (!string.IsNullOrEmpty(path))
            {
                try
                {
                    using (FileStream stream = File.Open(path, FileMode.Open))
                    {
                        var options = new BitmapFactory.Options();
                        // InScaled false with the default density keeps the file's own pixel size
                        // instead of scaling it to the screen density.
                        options.InDensity = (int)DisplayMetricsDensity.Default;
                        options.InScaled = false;
                        logotypeBitmap = BitmapFactory.DecodeStream(stream, new Rect(), options);
                    }
                }
                catch
                {

                }
            }
            return logotypeBitmap;
        }

        static Bitmap GetBaseBitmapFromResouces(string baseId, string filename)
        {
            Bitmap logotypeBitmap = null;
            try
            {
                // Writes PathConfiguration.DatabaseConfigurationPath as a side effect before the
                // accessor is fetched; baseId takes no part in the lookup.
                var appinfo = MainApp.GetAppInfo();
                if (appinfo != null)
                {
                    PathConfiguration.DatabaseConfigurationPath = appinfo.GetDatabaseConfigurationPath();
                }
                var res = ResourcesManager.GetAccessor("appres");
                if (res != null)
                {
                    // Drops the last four characters of the file name, so "info1.jpg" is looked up
                    // as "info1"; any exception here, including a name that is too short, ends in
                    // null.
                    logotypeBitmap = res.GetImage(filename.Substring(0, filename.Length - 4), false);
                }
            }
            catch (Exception ex) { }

            return logotypeBitmap;
        }

        static Bitmap DecodeBitmapFromResource(Android.Content.Res.Resources resources, int resourceId, BitmapFactory.Options options = null)
        {
            Bitmap bitmap = null;
            try
            {
                // Without caller options, the same unscaled decoding settings as the file loaders
                // are used.
                if (options == null)
                {
                    options = new BitmapFactory.Options();
                    options.InDensity = (int)DisplayMetricsDensity.Default;
                    options.InScaled = false;
                }
                return BitmapFactory.DecodeResource(resources, resourceId, options);
            }
            catch (Exception ex)
            {
                // Decoding failures are turned into a null result.
                bitmap = null;
            }
            return bitmap;
        }

        static Bitmap GetBitmapFromResources(Android.Content.Res.Resources resources, int resourceIdRu, int resourceIdEn, int resourceIdDefault, BitmapFactory.Options options = null)
        {
            Bitmap logotypeBitmap = null;
            string pf = LR.PreferencedLanguage;
            // Preferred language first: "dont" picks the neutral drawable, values starting with
            // "ru" the Russian one, and any other non-empty value (for example "de") the English
            // one.
            if (!string.IsNullOrEmpty(pf))
            {
                if (pf == "dont")
                {
                    logotypeBitmap = DecodeBitmapFromResource(resources, resourceIdDefault, options);
                }
                else if (pf.StartsWith("ru"))
                {
                    logotypeBitmap = DecodeBitmapFromResource(resources, resourceIdRu, options);
                }
                else
                {
                    logotypeBitmap = DecodeBitmapFromResource(resources, resourceIdEn, options);
                }
            }

            // Also reached when the preferred-language decode returned null, in which case the UI
            // culture is tried.
            if (logotypeBitmap == null)
            {
                // UI culture next, by the same ru/en split, for example "ru-RU" gives the Russian
                // drawable.
                pf = CultureInfo.CurrentUICulture.Name;
                if (!string.IsNullOrEmpty(pf))
                {
                    if (pf.StartsWith("ru"))
                    {
                        logotypeBitmap = DecodeBitmapFromResource(resources, resourceIdRu, options);
                    }
                    else
                    {
                        logotypeBitmap = DecodeBitmapFromResource(resources, resourceIdEn, options);
                    }
                }
                if (logotypeBitmap == null)
                {
                    // Last resort is the neutral drawable; if that also fails, null is returned.
                    logotypeBitmap = DecodeBitmapFromResource(resources, resourceIdDefault, options);
                }
            }
            
            return logotypeBitmap;
        }

        /// <summary>
        /// Получает bitmap из файла для базы
        /// </summary>
        /// <param name="baseId">База для которой запрос</param>
        /// <param name="filename">имя файла</param>
        /// <returns>Bitmap изображения</returns>
        static Bitmap GetBaseBitmapInternal(string baseId, string filename)
        {
            // An empty baseId returns null at once, skipping both the file and the resource
            // fallback.
            if (string.IsNullOrEmpty(baseId))
                return null;

            Bitmap logotypeBitmap = null;
            string path = GetBaseFilePathWithLocale(baseId, filename);
            if (!string.IsNullOrEmpty(path))
            {
                try
                {
                    using (FileStream stream = File.Open(path, FileMode.Open))
                    {
                        var options = new BitmapFactory.Options();
                        options.InDensity = (int)DisplayMetricsDensity.Default;
                        options.InScaled = false;
                        logotypeBitmap = BitmapFactory.DecodeStream(stream, new Rect(), options);
                    }
                }
                catch
                {

                }
            }

            // A missing or undecodable file falls back to the appres image with the same name
            // minus its extension.
            if (logotypeBitmap == null)
            {
                logotypeBitmap = GetBaseBitmapFromResouces(baseId, filename);
            }

            return logotypeBitmap;
        }

        /// <summary>
        /// Returns the appres string for the key, or null when baseId is empty, the accessor is
        /// missing or any exception occurs; it sets DatabaseConfigurationPath just as the bitmap
        /// fallback does.
        /// </summary>
        static string GetBaseLogonameInternal(string baseId, string filename)
        {
            if (string.IsNullOrEmpty(baseId))
                return null;

            string res = null;
            try
            {
                var appinfo = MainApp.GetAppInfo();
                if (appinfo != null)
                {
                    PathConfiguration.DatabaseConfigurationPath = appinfo.GetDatabaseConfigurationPath();
                }
                var accessor = ResourcesManager.GetAccessor("appres");
                if (accessor != null)
                {
                    res = accessor.GetString(filename);
                }

            }
            catch (Exception ex) { }
            return res;
        }

        public static Bitmap GetBaseInfo1Bitmap(string baseId)
        {
            return GetBaseBitmapInternal(baseId, NameInfo1);
        }

        public static Bitmap GetBaseInfo2Bitmap(string baseId)
        {
            return GetBaseBitmapInternal(baseId, NameInfo2);
        }

        public static Bitmap GetBaseInfo3Bitmap(string baseId)
        {
            return GetBaseBitmapInternal(baseId, NameInfo3);
        }

        public static Bitmap GetInfo1Default(Android.Content.Res.Resources resources)
	    { 
            // The info defaults use fixed ru/en/neutral drawable ids, chosen by
            // GetBitmapFromResources.
            return GetBitmapFromResources(resources, Resource.Drawable.info1_ru, Resource.Drawable.info1_en, Resource.Drawable.info1);
	    }

        public static Bitmap GetInfo2Default(Android.Content.Res.Resources resources)
	    { 
            return GetBitmapFromResources(resources, Resource.Drawable.info2_ru, Resource.Drawable.info2_en, Resource.Drawable.info2);
	    }

        public static Bitmap GetInfo3Default(Android.Content.Res.Resources resources)
	    { 
            return GetBitmapFromResources(resources, Resource.Drawable.info3_ru, Resource.Drawable.info3_en, Resource.Drawable.info3);
	    }
		
        /// <summary>
        /// Получает bitmap логотипа для заставки для базы
        /// </summary>
        /// <param name="baseId">База для которой запрос</param>
        /// <returns>Bitmap логотипа</returns>
        public static Bitmap GetBaseLogotypeSplash(string baseId)
        {
            return GetBaseBitmapInternal(baseId, NameLogoSplash);
        }

        public static string GetBaseLogonameSplash(string baseId)
        {
            // Text rather than an image: the appres string stored under the "logoname" key.
            return GetBaseLogonameInternal(baseId, NameLogoNameSplash);
        }
        
        /// <summary>
        /// Получает bitmap логотипа для заголовка для базы
        /// </summary>
        /// <param name="baseId">База для которой запрос</param>
        /// <returns>Bitmap логотипа</returns>
        public static Bitmap GetBaseLogotypeCaption(string baseId)
        {
            return GetBaseBitmapInternal(baseId, NameLogoCaption);
        }

        public static Bitmap GetBaseLogotypeSide(string baseId)
        {
            return GetBaseBitmapInternal(baseId, NameLogoSide);
        }

        /// <summary>
        /// Получает bitmap логотипа для входа для базы
        /// </summary>
        /// <param name="baseId">База для которой запрос</param>
        /// <returns>Bitmap логотипа</returns>
        public static Bitmap GetBaseLogotypeLogin(string baseId)
        {
            return GetBaseBitmapInternal(baseId, NameLogoLogin);
        }

        /// <summary>
        /// Получает bitmap логотипа для входа по умолчанию
        /// </summary>
        /// <returns>Bitmap логотипа</returns>
        public static Bitmap GetLogotypeLoginDefault(Android.Content.Res.Resources resources)
        {
            return GetBitmapFromResources(resources, Resource.Drawable.logologin_ru, Resource.Drawable.logologin_en, Resource.Drawable.logologin);
        }

        /// <summary>
        /// Получает bitmap логотипа для заставки по умолчанию
        /// </summary>
        /// <returns>Bitmap логотипа</returns>
        public static Bitmap GetLogotypeSplashDefault(Android.Content.Res.Resources resources, int resourceIdRu, int resourceIdEn, int resourceIdDefault)
        {
            // Here, unlike the info and login defaults, the caller supplies the three drawable
            // ids.
            return GetBitmapFromResources(resources, resourceIdRu, resourceIdEn, resourceIdDefault);
        }

        /// <summary>
        /// Получает bitmap бокового логотипа по умолчанию
        /// </summary>
        /// <returns>Bitmap логотипа</returns>
        public static Bitmap GetLogotypeSideDefault(Android.Content.Res.Resources resources, int resourceIdRu, int resourceIdEn, int resourceIdDefault)
        {
            return GetBitmapFromResources(resources, resourceIdRu, resourceIdEn, resourceIdDefault);
        }


        /// <summary>
        /// Получает bitmap логотипа для заголовка по умолчанию
        /// </summary>
        /// <returns>Bitmap логотипа</returns>
        public static Bitmap GetLogotypeCaptionDefault(Android.Content.Res.Resources resources, int resourceIdRu, int resourceIdEn, int resourceIdDefault, BitmapFactory.Options options = null)
        {
            // The only default getter that passes caller options through, which replaces the
            // unscaled decoding defaults.
            return GetBitmapFromResources(resources, resourceIdRu, resourceIdEn, resourceIdDefault, options);
        }

        /// <summary>
        /// Получает Localized value по имени из позаголовочника
        /// </summary>
        /// <returns>Форматированный Value</returns>
        static string GetEnvironmentNameValue(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName))
            {
                // An empty path skips reading and yields the empty string; the file is opened
                // read-only and others may still read it.
                using (FileStream s = new FileStream(fileName, FileMode.Open, FileAccess.Read, System.IO.FileShare.Read ))
                {

                    // CheckCharacters false lets the reader accept characters that are invalid in
                    // XML instead of throwing.
                    var myXmlValidatingReader = XmlReader.Create(s, new XmlReaderSettings { CheckCharacters = false });
                    while (myXmlValidatingReader.Read())
                    {
                        // Stops at the first node named Environment, which is its start element,
                        // and scans its attributes for "name".
                        if (myXmlValidatingReader.Name == "Environment")
                        {
                            myXmlValidatingReader.MoveToFirstAttribute();
                            do
                            {
                                if (myXmlValidatingReader.Name == "name")
                                {
                                    var name = myXmlValidatingReader.Value;
                                    if (name != null)
                                    {
                                        // The attribute value is passed through LR.Get before it
                                        // is returned.
                                        return LR.Get(name);
                                    }
                                    else
                                    {
                                        return string.Empty;
                                    }
                                }
                            }
                            while (myXmlValidatingReader.MoveToNextAttribute());

                            // An Environment element without a name attribute ends the scan, and
                            // the method returns the empty string.
                            break;
                        }

                    }
                }

            }

            return string.Empty;
        }

        public static string GetBaseBrandName(string baseId)
        {
            // Per-base brand name, read without a language suffix from MainPath or the base's
            // Configuration folder.
            return GetEnvironmentNameValue(GetBaseFilePathWithLocale(baseId, NameBrandTitle, false));
        }

        /// <summary>
        /// Plain settable flags with no logic in this class.
        /// </summary>
        public static bool HasBrandNameApplied { get; set; }
        public static bool HasLogoSplashApplied { get; set; }
        public static bool HasLogoCaptionApplied { get; set; }
        public static bool HasLogoLoginApplied { get; set; }
    }

}
