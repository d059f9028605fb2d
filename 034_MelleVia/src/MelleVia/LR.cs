/*
 * Translates strings from three sources: Russian .resources embedded in the assembly, one
 * dictionary file set by Initialize, and per-context text files under the folder set by
 * InitializeResourceFolder. The per-context files are cached by language and context.
 * Get(template) searches the embedded resources first, then the Initialize dictionary.
 * Get(template, context, culture) uses the per-context file and retries with en-US when the phrase
 * is missing. Lookups ignore case and a trailing '.' or ':', and the result gets the source's
 * terminal mark and first-letter case back. Bitmaps and icons are also loaded from embedded
 * resources.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace MelleVia
{
    public class LR
    {
        static CultureInfo enCulture = new CultureInfo("en-US");
        static string resourceFolder;

        /// <summary>
        /// Filled only by the static constructor; Get(template) asks these in order and takes the
        /// first non-empty string.
        /// </summary>
        static List<ResourceManager> loadedResources = new List<ResourceManager>();
        /// <summary>
        /// Keyed by "&lt;two-letter language&gt;_&lt;context&gt;", case-insensitive; a missing file
        /// is cached as an empty dictionary so it is not probed again.
        /// </summary>
        static Dictionary<string, Dictionary<string, string>> _translates = new Dictionary<string, Dictionary<string, string>>(StringComparer.CurrentCultureIgnoreCase);

        /// <summary>
        /// Set by Initialize; while it is null, Get(template) returns the template unchanged after
        /// the resources miss.
        /// </summary>
        static Dictionary<string, string> _translate = null;

        static LR()
        {
            // The language is fixed to the two letters of ru-RU, so only manifest resources whose
            // lowercased name contains ".lang." and "_ru" are picked.
            string langSuffix = (new CultureInfo("ru-RU")).TwoLetterISOLanguageName.ToLower();
            var asm = typeof(LR).Assembly;

            foreach (var manresname in asm.GetManifestResourceNames())
            {
                if (manresname.ToLower().Contains(".lang.") && manresname.ToLower().Contains("_" + langSuffix))
                {
                    try
                    {
                        // ResourceManager needs the base name, so a trailing ".resources" (10
                        // characters) is cut off; a resource that fails to construct is skipped.
                        var rm = new ResourceManager(
                            manresname.ToLower().EndsWith(".resources")
                            	? manresname.Substring(0, manresname.Length - 10)
                            	: manresname, asm);
                        loadedResources.Add(rm);
                    }
                    catch { }
                }
            }
        }


        /// <summary>
        /// Инициализация папки с языковыми файлами
        /// </summary>
        public static void InitializeResourceFolder(string path)
        {
            resourceFolder = path;
        }

        /// <summary>
        /// Распознавание строки
        /// </summary>
        /// <param name="template">Фраза на распознавание</param>
        /// <param name="context">Контекст</param>
        /// <param name="culture">Необязательный. Языковая культура для распознавания</param>
        /// <returns>Распознанная фраза - перевод (или оригинал)</returns>
        public static string Get(string template, string context, CultureInfo culture = null)
        {
            //Если не указан - берем текущий
            if (culture == null)
                culture = Thread.CurrentThread.CurrentUICulture;

            #region DIV получаем нужный словарь переводов
            string suffix = culture.TwoLetterISOLanguageName.ToLower();
            // For culture fr-FR and context "Main", the key is "fr_Main" and the file is
            // "Main.fr.txt" in the resource folder.
            string translateKey = string.Format("{0}_{1}", suffix, context);
            Dictionary<string, string> dictionary;

            lock (_translates)
            {
                if (!_translates.ContainsKey(translateKey)) //Словаря перевода еще нет
                {
                    //Загружаем файл перевода
                    var newdict = LoadFile(Path.Combine(resourceFolder, string.Format("{0}.{1}.txt", context, suffix)));
                    if (newdict == null)
                    {
                        _translates[translateKey] = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);

                        // This first miss returns the template as is; later calls find the cached
                        // empty dictionary, miss, and go on to the English retry below.
                        return template;
                    }
                    _translates[translateKey] = newdict;
                }
            }

            //Словарь уже есть в резерве
            dictionary = _translates[translateKey];
            #endregion

            bool found;
            var results = SearchInDictionary(template, dictionary, out found);
            // English is the last fallback: when it also misses, the English call returns the
            // template unchanged, so the recursion stops after one step.
            if (found || suffix == "en")
                return results;

            return Get(template, context, enCulture);
        }

        /// <summary>
        /// Перевод для лога
        /// </summary>
        public static string GetLog(string template)
        {
            return Get(template);
        }

        /// <summary>
        /// Перевод строки по ресурсам сборки и загруженному словарю
        /// </summary>
        /// <param name="template">Фраза на распознавание</param>
        /// <returns>Распознанная фраза - перевод (или оригинал)</returns>
        public static string Get(string template)
        {
            bool found;

            //Нужное в памяти приложения или в сборке
            foreach (var resource in loadedResources)
            {
                try
                {
                    // Empty or missing strings count as not found, so the next resource or the
                    // file dictionary gets to answer.
                    string res = resource.GetString(template);
                    if (!string.IsNullOrEmpty(res))
                        return res;
                }
                catch (Exception exx)
                {
                    Log.Write(string.Format("Resource '{0}' reading error", resource.BaseName), exx, Log.LogType.Debug);
                }
            }

            //Загруженный
            return SearchInDictionary(template, _translate, out found);
        }

        /// <summary>
        /// Поиск по словарю
        /// </summary>
        private static string SearchInDictionary(string template, Dictionary<string, string> dictionary, out bool found)
        {
            found = false;

            if (dictionary == null)
                return template;

            // For example, "Save:" is trimmed and searched as "Save". A stored "enregistrer" comes
            // back as "Enregistrer:", because the mark is taken from the untrimmed template and
            // the case from its first character.
            string tpl = template.Trim();
            string templateToSearch = tpl;
            //Нормализуем для поиска
            if (templateToSearch.EndsWith(".") || templateToSearch.EndsWith(":"))
                templateToSearch = templateToSearch.Substring(0, templateToSearch.Length - 1);

            
            // A template made only of "." or ":" or whitespace has nothing to search and is
            // returned as given.
            if (string.IsNullOrEmpty(templateToSearch))
                return template;

            string translation = "";
            if (dictionary.ContainsKey(templateToSearch))
                translation = dictionary[templateToSearch];
            else
                return template;
            //Нормализуем перевод
            if (template.EndsWith("."))
                translation = string.Format("{0}.", translation);
            else if (template.EndsWith(":"))
                translation = string.Format("{0}:", translation);

            //Возвращаем регистр исходной строки
            if (char.IsUpper(tpl[0]))
            {
                if (!char.IsUpper(translation[0]))
                    translation = char.ToUpper(translation[0]) + translation.Substring(1);
            }
            else
            {
                if (char.IsUpper(translation[0]))
                    translation = char.ToLower(translation[0]) + translation.Substring(1);
            }


            // found lets the context overload tell a real hit from an unchanged template, since
            // both return a string.
            found = true;
            return translation;
        }

        /// <summary>
        /// Becomes true as soon as LoadFile finds an existing file, even if reading it then fails.
        /// </summary>
        public static bool Loaded { get; private set; }

        /// <summary>
        /// Инициализация, загрузка файла
        /// </summary>
        public static void Initialize(string file)
        {
            // Replaces the previous dictionary; a missing or unreadable file leaves it null.
            _translate = LoadFile(file);
        }

        /// <summary>
        /// Загрузка локализации из указанного файла
        /// </summary>
        private static Dictionary<string, string> LoadFile(string file)
        {
            // Returns null for a missing file or a read error; otherwise returns a
            // case-insensitive map that can be empty.
            if (!File.Exists(file))
                return null;

            Loaded = true;

            Dictionary<string, string> res = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);

            try
            {
                using (StreamReader sr = new StreamReader(file))
                {
                    while (!sr.EndOfStream)
                    {
                        string line = sr.ReadLine();
                        if (string.IsNullOrEmpty(line))
                            continue;

                        string k = "";
                        string v = "";

                        int pos = 0;

                        // Finds the first '=' not preceded by a backslash. In "a\=b = c", the '='
                        // at index 2 is skipped and the one at 5 splits the line into key "a\=b"
                        // and value "c".
                        for (; ; )
                        {
                            // Reached when an escaped '=' is the last character; the whole line
                            // then becomes the key with no value and is dropped.
                            if (pos >= line.Length)
                            {
                                k = line;
                                break;
                            }

                            pos = line.IndexOf('=', pos);
                            if (pos == -1)
                            {
                                k = line;
                                break;
                            }
                            else if (pos == 0)
                            {
                                // A line starting with '=' gives an empty key below, so the line
                                // is dropped.
                                break;
                            }
                            else if (line[pos - 1] != '\\')
                                break;

                            pos++;
                        }

                        if (k == "")
                        {
                            k = line.Substring(0, pos).Trim();
                            if (pos + 1 < line.Length)
                                v = line.Substring(pos + 1).Trim();
                        }

                        // Lines without a key or value are skipped. Otherwise the escapes \=, \r,
                        // \n and \t are decoded and one trailing '.' or ':' is dropped, matching
                        // how SearchInDictionary normalises templates.
                        if (!string.IsNullOrEmpty(k) && !string.IsNullOrEmpty(v))
                        {
                            k = k.Replace("\\=", "=").Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\t", "\t");
                            //Убираем терминальные символы
                            if (k.EndsWith(".") || k.EndsWith(":"))
                                k = k.Substring(0, k.Length - 1);

                            v = v.Replace("\\=", "=").Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\t", "\t");
                            //Убираем терминальные символы
                            if (v.EndsWith(".") || v.EndsWith(":"))
                                v = v.Substring(0, v.Length - 1);
                            
                            // For a repeated key, the first line in the file wins.
                            if (!res.ContainsKey(k))
                            	res[k] = v;
                        }
                    }
                }
            }
            catch (Exception exx)
            {
                // Any read failure discards the partial result and is logged.
                res = null;
                Log.Write(string.Format("Load translation '{0}'", file), exx);
            }

            return res;
        }

        public static System.Drawing.Image GetImage(string name)
        {
            // The first manifest resource whose full name ends with name is used, so a short name
            // can match several; if none matches, an exception is thrown.
            foreach (var f in typeof(LR).Assembly.GetManifestResourceNames())
            {
                if (f.EndsWith(name))
		            return new System.Drawing.Bitmap(typeof(LR).Assembly.GetManifestResourceStream(f));
            }

            throw new Exception(string.Format("Resource '{0}' not found", name));
        }

        public static System.Drawing.Icon GetIcon(string name)
        {
            foreach (var f in typeof(LR).Assembly.GetManifestResourceNames())
            {
                if (f.EndsWith(name))
		            return new System.Drawing.Icon(typeof(LR).Assembly.GetManifestResourceStream(f));
            }

            throw new Exception(string.Format("Resource '{0}' not found", name));
        }
    }
}
