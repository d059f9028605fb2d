/*
 * Describes one selectable entry: its alias, folder, handling name, a version string, optional
 * lower and upper Version bounds, and the OneCInstance it has been matched to. ToString picks the
 * shown text from three modes: automatic, version display, or alias. Copy duplicates an entry.
 * OneCInstance pairs a Version with a path and shows only the version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


using Alnotor.Common;
using Alnotor.Infrastructure;

namespace _1CBaseSelector
{
    /// <summary>
    /// База 1С
    /// </summary>
    public class Base
    {
        /// <summary>
        /// Алиас
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// Имя папки
        /// </summary>
        public string FolderName { get; set; }
        /// <summary>
        /// Имя обработки
        /// </summary>
        public string HandlingName { get; set; }
        /// <summary>
        /// Версия
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Минимальная версия
        /// </summary>
        public Version MinVersion { get; set; }
        /// <summary>
        /// Максимальная версия
        /// </summary>
        public Version MaxVersion { get; set; }

        /// <summary>
        /// Created once per entry and exposed read-only, so callers fill the list in place rather
        /// than replace it. Copy does not carry it over, so a copy starts with an empty list.
        /// </summary>
        List<Base> alternatives = new List<Base>();
        public List<Base> Alternatives { get { return alternatives; } }
        /// <summary>
        /// When true, ToString ignores ShowVersionAsString and shows "Авто". Copy does not carry
        /// this flag over, so a copy starts with it false.
        /// </summary>
        public bool AutoBase { get; set; }

        /// <summary>
        /// Вывод на экран
        /// </summary>
        public override string ToString()
        {
            if(AutoBase)
            {
                string result = "Авто";
                // The check is on the matched instance's Version, the same value printed here,
                // so an instance whose Version is null adds nothing.
                if(CompatibleOneCInstance!=null && CompatibleOneCInstance.Version!=null)
                {
                    // With a matched instance at version 8.3.10, the result is "Авто (8.3.10)".
                    result += " (" + CompatibleOneCInstance.Version.ToString() + ")";
                }
                return result;
            }

            if(ShowVersionAsString)
            {
                // Showing the matched instance's version also needs the entry's own Version string
                // to be non-null. Otherwise the text falls back to the Min/Max range below.
                if(CompatibleOneCInstance!=null && Version!=null && CompatibleOneCInstance.Version!=null)
                {
                    return CompatibleOneCInstance.Version.ToString();
                }
                else
                {
                    if(MinVersion==null && MaxVersion==null)
                    {
                        return "Авто";
                    }
                    else if(MinVersion!=null && MaxVersion!=null)
                    {
                        // For bounds 8.2 and 8.3 this gives "от 8.2 до 8.3". When only one bound
                        // is set, only its half is shown.
                        return "от " + MinVersion.ToString() + " до " + MaxVersion.ToString();
                    }
                    else if(MinVersion!=null)
                    {
                        return "от " + MinVersion.ToString();
                    }
                    else if(MaxVersion!=null)
                    {
                        return "до " + MaxVersion.ToString();
                    }
                }
            }
            else
            {
                return Alias;
            }

            return "";
        }

        /// <summary>
        /// Assigned from outside this class. Copy passes the same reference on, so an entry and its
        /// copy share one instance object.
        /// </summary>
        public OneCInstance CompatibleOneCInstance { get; set; }

        public bool ShowVersionAsString { get; set; }

        public Base Copy()
        {
            Base item = new Base();
            item.Alias = Alias;
            item.CompatibleOneCInstance = CompatibleOneCInstance;
            item.Description = Description;
            item.FolderName = FolderName;
            item.HandlingName = HandlingName;
            item.MaxVersion = MaxVersion;
            item.MinVersion = MinVersion;
            item.Version = Version;
            item.ShowVersionAsString = ShowVersionAsString;
            return item;
        }
    }

    public class OneCInstance
    {
        public Version Version { get; set; }
        public string Path { get; set; }
        public override string ToString()
        {
            // A null Version gives empty text instead of an exception.
            if(Version != null)
            {
                return Version.ToString();
            }
            else
            {
                return "";
            }
        }
    }
}
