/*
 * Maps each content file type to the metadata that a download of that file needs: a progress
 * message, the output folder, a callback run before success is reported, and a startup test. The
 * startup test says whether the cached version record should be dropped so that the file is
 * fetched again. GetOnStartupCheckToResetCachedVersion builds a temporary ContentFileInfo from
 * just the type to reach that test. Every BeforeSuccessCallback ends by passing the file info to
 * the caller's optional handler, after any refresh specific to that type. Each startup test
 * returns true when its expected folder or file is missing on disk.
 */
using System;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.SQLite;
using System.IO;

namespace Alnotor.Platform.Exchange.ViewModels
{
    public static class ContentFileInfoExtensions
    {
        /// <summary>
        /// Возвращает функцию, которая проверяет, нужно ли по требованию кэшированной метаинформации для стартового контроллера заново грузить файл контента, возвращая TRUE в этом случае
        /// </summary>
        public static Func<EntityVersionInfo, string, bool> GetOnStartupCheckToResetCachedVersion(this ContentFileType fileType)
        {
            // Only Type is set, so the file name is empty. Table's progress text therefore gets an
            // empty prefix, which this method ignores. Passing false for auto has no effect on the
            // startup tests, because none of them read it.
            var metaInfo = new ContentFileInfo { Type = fileType.ToString() }.GetMetaInfo(false);
            // For Regular this returns null, because that case assigns no startup test.
            return metaInfo.OnStartupCheckToResetCachedVersion;
        }

        /// <summary>
        /// Same as the overload below, with no per-file handler.
        /// </summary>
        public static ContentFileMetaInfo GetMetaInfo(this ContentFileInfo contentFileInfo, bool auto)
        {
            return contentFileInfo.GetMetaInfo(auto, null);
        }

        /// <summary>
        /// The lambdas capture auto, the handler and contentFileInfo, so they run later with the
        /// values given here. auto matters only for Environment and Authorization, where it decides
        /// whether the matching Update call runs. The handler may be null, and every callback
        /// checks it before calling.
        /// </summary>
        public static ContentFileMetaInfo GetMetaInfo(this ContentFileInfo contentFileInfo, bool auto, Action<ContentFileInfo> beforeSuccessCallbackFileHandler)
        {
            switch (contentFileInfo.TypeValue)
            {
                case ContentFileType.Environment:
                    return new ContentFileMetaInfo
                    {
                        ProgressText = DataExchanging.LOAD_ENVIRONMENT,
                        OutputFolder = EnvironmentTempFileSystem.TempEnvPath,
                        BeforeSuccessCallback = () =>
                        {
                            // This runs on the temp folder whether or not auto is set. It runs
                            // before Environment.Update, so the update sees the files that were
                            // just loaded.
                            EnvironmentTempFileSystem.UpdateLoadedEnvironmentFiles(EnvironmentTempFileSystem.TempEnvPath);

                            if (auto)
                            {
                                Warehouse.Environment.Update();
                            }

                            if (beforeSuccessCallbackFileHandler != null)
                            {
                                beforeSuccessCallbackFileHandler(contentFileInfo);
                            }
                        },
                        OnStartupCheckToResetCachedVersion = (v, name) =>
                        {
                            // Both the configuration folder and the environment file must exist to
                            // keep the cached version; if either is missing, the test returns
                            // true. The test reads the configuration path, not the temp output
                            // folder. The version and name arguments are ignored.
                            return !(Directory.Exists(PathConfiguration.DatabaseConfigurationPath) && File.Exists(PathConfiguration.EnvironmentPath));
                        }
                    };

                case ContentFileType.Authorization:
                    return new ContentFileMetaInfo
                    {
                        ProgressText = DataExchanging.LOAD_AUTHORIZATION,
                        OutputFolder = PathConfiguration.DatabasePrivDataPath,
                        BeforeSuccessCallback = () =>
                        {
                            // Authorization.Update runs only when auto is set; otherwise only the
                            // handler is called.
                            if (auto)
                                Authorization.Update();
                            if (beforeSuccessCallbackFileHandler != null)
                            {
                                beforeSuccessCallbackFileHandler(contentFileInfo);
                            }
                        },
                            OnStartupCheckToResetCachedVersion = (v, name) =>
                        {
                            // The output folder and the folder checked here are the same private
                            // data path. The authorization file must also be present to keep the
                            // cache.
                            return !(Directory.Exists(PathConfiguration.DatabasePrivDataPath) && File.Exists(PathConfiguration.AuthorizationPath));
                        }
                    };

                case ContentFileType.CustomSettings:
                    return new ContentFileMetaInfo
                    {
                        ProgressText = LR.Get("Downloading custom settings"),
                        OutputFolder = PathConfiguration.DatabaseSettingsFolderPath,
                        OnStartupCheckToResetCachedVersion = (v, name) =>
                        {
                            // The custom settings file must exist inside the shared settings
                            // folder. The folder alone is not enough.
                            return !(Directory.Exists(PathConfiguration.DatabaseSettingsFolderPath) && File.Exists(PathConfiguration.CustomSettingsFromServerPath));
                        },
                        BeforeSuccessCallback = () =>
                        {
                            if (beforeSuccessCallbackFileHandler != null)
                            {
                                beforeSuccessCallbackFileHandler(contentFileInfo);
                            }
                        }
                    };

                case ContentFileType.HYDB:
                    return new ContentFileMetaInfo
                    {
                        ProgressText = LR.Get("Downloading HYDB settings"),
                        OutputFolder = PathConfiguration.DatabaseSettingsFolderPath,
                        OnStartupCheckToResetCachedVersion = (v, name) =>
                        {
                            // Only the folder is checked, so it counts as present even when empty.
                            // The folder is shared with CustomSettings, Containers and
                            // FiscalDevices, so any of those downloads creating it is enough to
                            // keep the HYDB cache.
                            if (!Directory.Exists(PathConfiguration.DatabaseSettingsFolderPath))
                            {
                                return true;
                            }
                            return false;
                        },
                        BeforeSuccessCallback = () =>
                        {
                            if (beforeSuccessCallbackFileHandler != null)
                            {
                                beforeSuccessCallbackFileHandler(contentFileInfo);
                            }
                        }
                    };

                case ContentFileType.LabelTemplates:
                    return new ContentFileMetaInfo
                    {
                        ProgressText = LR.Get("Downloading label templates"),
                        OutputFolder = PathConfiguration.LabelTemplatesPath,
                        BeforeSuccessCallback = () =>
                        {
                            // The cached templates are dropped before the handler runs, so that
                            // nothing loaded from the old cache is reused after new files arrive.
                            LabelTemplate.DropCachedTemplates();
                            if (beforeSuccessCallbackFileHandler != null)
                            {
                                beforeSuccessCallbackFileHandler(contentFileInfo);
                            }
                        },
                        OnStartupCheckToResetCachedVersion = (v, name) =>
                        {
                            if (!Directory.Exists(PathConfiguration.LabelTemplatesPath))
                            {
                                return true;
                            }
                            // An empty folder counts as missing, so a folder that was created but
                            // never filled forces a new download.
                            if (Directory.GetFiles(PathConfiguration.LabelTemplatesPath).Length == 0)
                            {
                                return true;
                            }
                            return false;
                        }
                    };

                case ContentFileType.Inventory:
                    return new ContentFileMetaInfo
                    {
                        ProgressText = LR.Get("Downloading inventory"),
                        OutputFolder = PathConfiguration.DatabaseDataPath,
                        OnStartupCheckToResetCachedVersion = (v, name) =>
                        {
                            if (!Directory.Exists(PathConfiguration.DatabaseDataPath))
                            {
                                return true;
                            }
                            // Inventory is checked by a fixed file name inside the data folder.
                            if (!File.Exists(Path.Combine(PathConfiguration.DatabaseDataPath, "Inventory.cpv")))
                            {
                                return true;
                            }
                            return false;
                        },
                        BeforeSuccessCallback = () =>
                        {
                            if (beforeSuccessCallbackFileHandler != null)
                            {
                                beforeSuccessCallbackFileHandler(contentFileInfo);
                            }
                        }
                    };

                case ContentFileType.Locations:
                    return new ContentFileMetaInfo
                    {
                        ProgressText = LR.Get("Downloading locations"),
                        OutputFolder = PathConfiguration.DatabaseDataPath,
                        OnStartupCheckToResetCachedVersion = (v, name) =>
                        {
                            if (!Directory.Exists(PathConfiguration.DatabaseDataPath))
                            {
                                return true;
                            }
                            // The data folder must exist, and the locations book path must exist
                            // as its own check.
                            if (!File.Exists(PathConfiguration.LocationsBookPath))
                            {
                                return true;
                            }
                            return false;
                        },
                        BeforeSuccessCallback = () =>
                        {
                            if (beforeSuccessCallbackFileHandler != null)
                            {
                                beforeSuccessCallbackFileHandler(contentFileInfo);
                            }
                        }
                    };

                case ContentFileType.Containers:
                    return new ContentFileMetaInfo
                    {
                        ProgressText = LR.Get("Downloading containers"),
                        OutputFolder = PathConfiguration.DatabaseSettingsFolderPath,
                        OnStartupCheckToResetCachedVersion = (v, name) =>
                        {
                            if (!Directory.Exists(PathConfiguration.DatabaseSettingsFolderPath))
                            {
                                return true;
                            }
                            // Containers share the settings folder. Their own file must also be
                            // present.
                            if (!File.Exists(PathConfiguration.ContainersPath))
                            {
                                return true;
                            }
                            return false;
                        },
                        BeforeSuccessCallback = () =>
                        {
                            if (beforeSuccessCallbackFileHandler != null)
                            {
                                beforeSuccessCallbackFileHandler(contentFileInfo);
                            }
                        }
                    };


                case ContentFileType.Table:
                    return new ContentFileMetaInfo
                    {
                        ProgressText = string.Format(LR.Get("Downloading table {0}"), contentFileInfo.GetFileNamePrefix()),
                        OutputFolder = PathConfiguration.TablesPath,
                        OnStartupCheckToResetCachedVersion = (v, name) =>
                        {
                            if (!Directory.Exists(PathConfiguration.TablesPath))
                            {
                                return true;
                            }
                            // Unlike the other tests, this one uses the name argument. The name is
                            // mapped to a table file name, which is looked for under the tables
                            // folder, so each table is checked separately.
                            if (!File.Exists(Path.Combine(PathConfiguration.TablesPath, SQLiteTableFile.GetEnvironmentTableFileName(name))))
                            {
                                return true;
                            }
                            return false;
                        },
                        BeforeSuccessCallback = () =>
                        {
                            if (beforeSuccessCallbackFileHandler != null)
                            {
                                beforeSuccessCallbackFileHandler(contentFileInfo);
                            }
                        }
                    };

                case ContentFileType.FiscalDevices:
                    return new ContentFileMetaInfo
                    {
                        ProgressText = LR.Get("Downloading fiscal devices"),
                        OutputFolder = PathConfiguration.DatabaseSettingsFolderPath,
                        OnStartupCheckToResetCachedVersion = (v, name) =>
                        {
                            if (!Directory.Exists(PathConfiguration.DatabaseSettingsFolderPath))
                            {
                                return true;
                            }
                            // Fiscal devices are kept only while the cash registers book file
                            // exists in the settings folder.
                            if (!File.Exists(PathConfiguration.CashRegistersBookPath))
                            {
                                return true;
                            }
                            return false;
                        },
                        BeforeSuccessCallback = () =>
                        {
                            if (beforeSuccessCallbackFileHandler != null)
                            {
                                beforeSuccessCallbackFileHandler(contentFileInfo);
                            }
                        }
                    };


                // Regular sets no startup test, so OnStartupCheckToResetCachedVersion stays null
                // here.
                case ContentFileType.Regular:
                    return new ContentFileMetaInfo
                    {
                        ProgressText = string.Format(LR.Get("Downloading {0} file"), contentFileInfo.GetFileNamePrefix()),
                        OutputFolder = PathConfiguration.DatabaseDataPath,
                        BeforeSuccessCallback = () =>
                        {
                            if (beforeSuccessCallbackFileHandler != null)
                            {
                                beforeSuccessCallbackFileHandler(contentFileInfo);
                            }
                        }
                    };
            }

            // Any type without a case above ends here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// A name that starts with '#' has everything up to and including the first ':' cut off,
        /// and then the part before the first '_' is returned. For example, "#x:Goods_2.db" becomes
        /// "Goods_2.db" and then "Goods". With '#' but no ':', the '#' stays. With no '_', the
        /// whole name is returned. An empty or null name gives an empty string.
        /// </summary>
        private static string GetFileNamePrefix(this ContentFileInfo fileInfo)
        {
            string fileName = fileInfo.FileName;
            if (String.IsNullOrEmpty(fileName))
            {
                return String.Empty;
            }
            if (fileName[0] == '#')
            {
                int index = fileName.IndexOf(':');
                if (index >= 0)
                {
                    fileName = fileName.Substring(index + 1);
                }
            }
            return fileName.Split('_')[0];
        }
    }

    /// <summary>
    /// A property bag returned by GetMetaInfo. GetMetaInfo never sets OnStartedEventText,
    /// ReleaseFileDelegate or FinallyCallback, so they stay null unless a caller assigns them.
    /// </summary>
    public class ContentFileMetaInfo
    {
        public string ProgressText { get; set; }
        public string OutputFolder { get; set; }
        public string OnStartedEventText { get; set; }
        public Net.WebClient.OnNeedReleaseDowloadFileEventHandler ReleaseFileDelegate { get; set; }
        public Action FinallyCallback { get; set; }
        public Action BeforeSuccessCallback { get; set; }

        /// <summary>
        /// Функция, проверяет, не нужно ли сбросить кэш последней версии загруженного типа файла перед загрузкой с сервера
        /// </summary>
        public Func<EntityVersionInfo, string, bool> OnStartupCheckToResetCachedVersion { get; set; }
    }

}
