/*
 * Loads add-on assemblies from the extensions subfolder of the configuration path and merges what
 * they supply into the shared Environment. LoadExtentions fills the static list of extensions; it
 * skips files not ending in ".Win.dll" and refuses protected extensions whose signature does not
 * verify. Environment then calls BeforeInitBase, AfterInitBase and AfterUpdate around its own
 * updates, and each of these walks that list in load order. AfterUpdate records which extension
 * supplied each document type, and GetExtensionUidForDocType answers from that record. All state
 * is static and shared, and nothing here locks it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml;
using Alnotor.Barcoding;
using Alnotor.DataCollection;
using Alnotor.Licensing;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Вспомогательный класс для работы с расширениями конфигурации
    /// </summary>
    public class EnvironmentExtManager
    {
        /// <summary>
        /// Сопоставление типов документов и расширений, добавивших их в Environment
        /// При срабатывании обратных вызовов из Environment, проверяем что тип зарегистрирован здесь
        /// и если да - обраыщаемся к соответствующему расширению, иначе - штатная реакция
        /// </summary>
        static Dictionary<string, string> docTypeToExt = new Dictionary<string, string>();

        /// <summary>
        /// Список загруженных расширений конфигурации из папки extensions
        /// </summary>
        static List<IEnvironmentExtension> loadedExtentions = new List<IEnvironmentExtension>();

        /// <summary>
        /// Уже загруженные сборки расширений по пути к файлу
        /// </summary>
        static Dictionary<string, Assembly> loadedAssemblies = new Dictionary<string, Assembly>();

        /// <summary>
        /// Метод вызывается в одной из перегрузок Environment.Update, когда происходит обновление
        /// корневой среды.
        /// </summary>
        public static void AfterUpdate()
        {
            // Extensions are processed in load order, so when two of them supply a type with the
            // same name, the later one replaces the earlier and also takes over the mapping.
            foreach (var ext in loadedExtentions)
            {
                foreach (DocumentType dt in ext.DocumentTypes)
                {
                    // Lookup is by name: a same-named type already in Environment is swapped for
                    // the extension's object instead of being added twice.
                    var existingDT = Environment.DocumentTypes.FindByName(dt.Name);
                    if (existingDT == null)
                    {
                        Environment.DocumentTypes.Add(dt);
                    }
                    else
                    {
                        Environment.DocumentTypes.Replace(existingDT, dt);
                    }
                    // The indexer overwrites instead of throwing on a repeated name, so running
                    // AfterUpdate again after a later environment update does not fail on this
                    // map.
                    docTypeToExt[dt.Name] = ext.ExtensionUid;

                    // ставим все новые типы документов хотя бы в одну группу, чтобы с ними можно было работать
                    bool found = false;
                    // The scan stops at the first group that already lists the type.
                    foreach (UserGroup g in Environment.Groups)
                    {
                        if (g.DocumentTypeNames.Contains(dt.Name))
                        {
                            found = true;
                            break;
                        }
                    }
                    // Only when no group lists the type is it added to every group. For example,
                    // with groups A and B and neither listing "X", both get "X"; if A already
                    // lists it, B is left alone. With no groups, nothing is added.
                    if (!found)
                    {
                        foreach (UserGroup g in Environment.Groups)
                        {
                            g.DocumentTypeNames.Add(dt.Name);
                        }
                    }
                }
                foreach (Operation op in ext.Operations)
                {
                    // Operations are added only when absent. Unlike document types, an existing
                    // same-named operation is kept and not replaced.
                    if (Environment.Operations.FindByName(op.Name) == null)
                    {
                        Environment.Operations.Add(op);
                    }
                }
            }
        }

        /// <summary>
        /// Метод вызывается из Environment перед его основным обновлением (до InitializeCommandHandlers)
        /// </summary>
        public static void BeforeInitBase()
        {
            // Each extension's hook runs inside its own try, so one failing extension is logged
            // and the rest still run.
            foreach (var ext in loadedExtentions)
            {
                try
                {
                    ext.OnBeforeInitBase();
                }
                catch (Exception oEx)
                {
                    Log.Write(LR.Get("Couldn't delete the extension!"), oEx);
                }
            }
        }

        /// <summary>
        /// Метод вызывается из Environment после его основного обновления для обработки расширений (до ApplyEnvironment)
        /// </summary>
        public static void AfterInitBase()
        {
            // Same per-extension isolation as BeforeInitBase, here around OnInitBase.
            foreach (var ext in loadedExtentions)
            {
                try
                {
                    ext.OnInitBase();
                }
                catch (Exception oEx)
                {
                    Log.Write(LR.Get("Couldn't initialize the extension!"), oEx);
                }
            }
        }


        /// <summary>
        /// Загрузка расширений конфигурации из папки extensions
        /// </summary>
        public static void LoadExtentions()
        {
            // Clearing the list first means each call rebuilds it from the files on disk. The
            // assembly cache is not cleared, so assemblies loaded by an earlier call are reused.
            loadedExtentions.Clear();
            String strExtensionDir = Path.Combine(PathConfiguration.ConfigurationPath, "extensions");
            if (Directory.Exists(strExtensionDir))
            {
                String[] oFiles = Directory.GetFiles(strExtensionDir, "*.dll");
                foreach (var strFilename in oFiles)
                {
                    // CheckDllPostfix returns true for files to skip, which is every name not
                    // ending in ".Win.dll". For example, "Foo.Win.dll" is processed and "Foo.dll"
                    // is not.
                    if (CheckDllPostfix(strFilename)) continue;

                    try
                    {
                        bool bSigned = false;
                        // An empty signature, from a missing or unreadable .xml file or one with
                        // no Sign node, leaves bSigned false. The file is still loaded, but
                        // protected extensions in it are rejected below.
                        string sSign = LoadSign(strFilename);
                        if (!string.IsNullOrEmpty(sSign))
                        {
                            //Проверяем линензключ
                            var data = default(byte[]);
                            // The whole file is read into memory, so the signature is checked
                            // against the current bytes on disk.
                            using (var f = File.OpenRead(strFilename))
                            {
                                data = new byte[f.Length];
                                f.Read(data, 0, (int)f.Length);
                            }
                            bSigned = LicenseManager.VerifyData(data, sSign);
                        }

                        Assembly asm = null;
                        // The cache is keyed by the full path from Directory.GetFiles. A later
                        // call reuses the cached Assembly, even though the signature above is
                        // recomputed from the current file.
                        if (!loadedAssemblies.ContainsKey(strFilename))
                        {
                            asm = Assembly.LoadFrom(strFilename);
                            loadedAssemblies.Add(strFilename, asm);
                        }
                        else
                        {
                            asm = loadedAssemblies[strFilename];
                        }

                        // GetTypes throws if any type in the assembly cannot be loaded; that
                        // exception reaches the outer catch and the whole file is skipped.
                        foreach (var t in asm.GetTypes())
                        {
                            if (typeof(IEnvironmentExtension).IsAssignableFrom(t))
                            {
                                try
                                {
                                    var ext = (IEnvironmentExtension)Activator.CreateInstance(t);
                                    // Protected extensions need a verified signature; unprotected
                                    // ones load whether or not a signature exists.
                                    if (ext.Protected && bSigned == false)
                                    {
                                        Log.Write(string.Format(LR.Get("The '{0} ' extension will not be loaded, as its validity has not been confirmed."), ext.ExtensionName));
                                    }
                                    else
                                    {
                                        loadedExtentions.Add(ext);
                                    }
                                    // Only the first matching type in an assembly is tried. Later
                                    // extension types in the same file are ignored, and if
                                    // creating the first one fails, the loop stops as well.
                                    break;
                                }
                                catch (Exception oEx)
                                {
                                    Log.Write(LR.Get("Couldn't load the configuration add-on") + $" '{t.Name}'", oEx);
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception oEx)
                    {
                        Log.Write($@"{LR.Get("Couldn't load the configuration add-on")}", oEx);
                    }

                }
            }

            // Initialize runs only after every file has been scanned. A failure is logged, but the
            // extension stays in the list and still receives the later hooks.
            foreach (var ext in loadedExtentions)
            {
                try
                {
                    ext.Initialize();
                }
                catch (Exception oEx)
                {
                    Log.Write(LR.Get("Extension initialization error"), oEx);
                }
            }
        }

        /// <summary>
        /// Проверка, является ли файл Dll - расширением или нет
        /// Данный метод нужен, что бы не загружать файлы DevExpress (сторонние dll)
        /// </summary>
        /// <param name="filename">Путь к заруженной dll</param>
        private static bool CheckDllPostfix(string filename)
        {
            string PostfixDll = "";
            PostfixDll = ".Win.dll";
            // The result is inverted on purpose for the caller: true means skip. The match is a
            // plain suffix test on the full path.
            if (!filename.EndsWith(PostfixDll))
                return true;
            return false;

        }

        /// <summary>
        /// Загрузка ответной подписи для расширения конфигурации
        /// </summary>
        static string LoadSign(string file)
        {
            // The signature file sits next to the DLL with the same base name, so "Foo.Win.dll"
            // pairs with "Foo.Win.xml".
            string sName = Path.GetFileNameWithoutExtension(file);
            string name = Path.Combine(Path.GetDirectoryName(file), sName + ".xml");
            if (!File.Exists(name))
            {
                Log.Write(string.Format(LR.Get("The extension information file '{0} ' was not detected."), name));
                // A missing file, an unreadable file and a file with no Sign node all return an
                // empty string, which the caller treats as unsigned.
                return "";
            }
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(name);
            }
            catch (Exception ex)
            {
                Log.Write(string.Format(LR.Get("Couldn't load the extension information file '{0}'."), name), ex);
                return "";
            }

            // The descendant axis finds a Sign element under an EnvironmentExtension element at
            // any depth, and only the first match's InnerText is used.
            XmlNode node = doc.SelectSingleNode("descendant::EnvironmentExtension/Sign");
            if (node == null)
            {
                return "";
            }
            return node.InnerText;
        }

        /// <summary>
        /// Возвращает идентификатор расширения, добавившего в среду указанный тип
        /// документа. Если тип добавлен не расширением, возвращает пустую строку.
        /// </summary>
        public static string GetExtensionUidForDocType(DocumentType dt)
        {
            // Types not recorded by AfterUpdate, including those of extensions that are loaded but
            // not yet merged, yield an empty string.
            if (!docTypeToExt.ContainsKey(dt.Name)) return "";
            return docTypeToExt[dt.Name];
        }

    }
}
