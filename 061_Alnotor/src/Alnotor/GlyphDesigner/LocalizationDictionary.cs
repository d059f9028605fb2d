/*
 * Keeps a process-wide registry of string dictionaries that map words from one culture to another,
 * and uses it to translate single words and the names and categories of property descriptors.
 * Dictionaries are filed under their source culture's LCID, and a lookup takes the first one whose
 * destination LCID matches. When no dictionary or entry exists, Localize returns the word
 * unchanged, or throws when asked to. LocalizeProperties rebuilds a property descriptor collection
 * in place with localized display names and categories.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Security.Permissions;

using Special.Design;
using Special.CommonClasses;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// Dictionary, used for localizing
    /// </summary>
    public class LocalizationDictionary : StringDictionary
    {
        /// <summary>
        /// Both cultures are required because the registry files the dictionary under SourceLang
        /// and matches it on DestinationLang. As a StringDictionary its keys compare
        /// case-insensitively, so "Width" and "width" are the same entry.
        /// </summary>
        public LocalizationDictionary(CultureInfo sourceLang, CultureInfo destinationLang)
        {
            if (sourceLang == null)
                throw new ArgumentNullException("sourceLang");
            if (destinationLang == null)
                throw new ArgumentNullException("destinationLang");

            this.sourceLang = sourceLang;
            this.destinationLang = destinationLang;
        }

        private CultureInfo sourceLang;
        private CultureInfo destinationLang;

        public CultureInfo SourceLang { get { return this.sourceLang; } }
        public CultureInfo DestinationLang { get { return this.destinationLang; } }
    }

    /// <summary>
    /// Provider of design utilities
    /// </summary>
    public sealed class ModelDesignUtils
    {
        private ModelDesignUtils() { }

        /// <summary>
        /// Maps a source culture LCID to an ArrayList of the dictionaries registered for it; being
        /// static, the registrations are shared by every caller in the process and last until
        /// unregistered.
        /// </summary>
        private static Hashtable sourceLangToDictionaries = new Hashtable();

        /// <summary>
        /// Registers dictionary
        /// </summary>
        /// <param name="dictionary">Registered dictionary</param>
        public static void RegisterDictionary(LocalizationDictionary dictionary)
        {
            ArrayList dictsList;
            // The first registration for a source culture creates its list; later registrations
            // append to it.
            if (sourceLangToDictionaries.ContainsKey(dictionary.SourceLang.LCID))
                dictsList = sourceLangToDictionaries[dictionary.SourceLang.LCID] as ArrayList;
            else
            {
                dictsList = new ArrayList();
                sourceLangToDictionaries[dictionary.SourceLang.LCID] = dictsList;
            }

            // There is no duplicate check: the same dictionary, or a second one for the same
            // destination, can be added, and GetDictionary then returns whichever was registered
            // first.
            dictsList.Add(dictionary);
        }

        /// <summary>
        /// Undo registering dictionary
        /// </summary>
        /// <param name="dictionary">Dictionary to remove</param>
        public static void UnRegisterDictionary(LocalizationDictionary dictionary)
        {
            // Hashtable returns null for an unknown key, so an unregistered source culture reaches
            // the exception below instead of failing on the lookup.
            ArrayList dictsList = sourceLangToDictionaries[dictionary.SourceLang.LCID] as ArrayList;

            if (dictsList == null || dictsList.Contains(dictionary) == false)
                throw new InvalidOperationException(string.Format("dictionary for culture {0} does not registered.", dictionary.SourceLang));

            // Removes one occurrence; an emptied list stays in the table and simply yields no
            // match later.
            dictsList.Remove(dictionary);
        }

        /// <summary>
        /// Returns null when the source culture has no list or when no dictionary in it targets
        /// destinationLang. Cultures are compared by LCID, not by reference.
        /// </summary>
        public static LocalizationDictionary GetDictionary(CultureInfo sourceLang, CultureInfo destinationLang)
        {
            ArrayList dictsList = sourceLangToDictionaries[sourceLang.LCID] as ArrayList;

            if (dictsList == null)
                return null;

            // First match wins, in registration order.
            foreach (LocalizationDictionary dictionary in dictsList)
                if (dictionary.DestinationLang.LCID == destinationLang.LCID)
                    return dictionary;

            return null;
        }

        #region Localize(string, CultureInfo sourceLang, CultureInfo destinationLang, bool throwExc)
        /// <summary>
        /// Localizes string
        /// </summary>
        /// <param name="word">String for localization</param>
        /// <param name="destinationLang">destination language</param>
        /// <param name="throwExc">Throws exception if source language data does not found in dictionary</param>
        /// <returns>Localized string</returns>
        public static string Localize(
            string word, CultureInfo sourceLang, CultureInfo destinationLang, bool throwExc)
        {
            // Both failure cases, no dictionary for the culture pair and no entry for the word,
            // take the same path: with throwExc they throw InvalidOperationException, otherwise
            // the word comes back unchanged.
            LocalizationDictionary dict = GetDictionary(sourceLang, destinationLang);
            if (dict == null)
            {
                if(throwExc)
                    throw new InvalidOperationException(string.Format("dictionary for culture {0} does not registered.", sourceLang));
                else
                    return word;
            }
            // The lookup is case-insensitive through StringDictionary, and a null word throws
            // ArgumentNullException here once a dictionary has been found.
            if (dict.ContainsKey(word))
                return dict[word];
            else
            {
                if (throwExc)
                    throw new InvalidOperationException(string.Format("dictionary for culture {0} does not registered.", sourceLang));
                else
                    return word;
            }
        }
        #endregion

        #region Localize(string word, CultureInfo destinationLang, bool throwExc)
        /// <summary>
        /// Localizes string from InvariantCulture
        /// </summary>
        /// <param name="destinationLang">destination language</param>
        /// <param name="throwExc">Throws exception if source language data does not found in dictionary</param>
        public static string Localize(string word, CultureInfo destinationLang, bool throwExc)
        {
            // The source culture is fixed to InvariantCulture, so only dictionaries registered for
            // the invariant culture are consulted.
            return Localize(word, CultureInfo.InvariantCulture, destinationLang, throwExc);
        }
        #endregion

        #region Localize(string word, CultureInfo destinationLang)
        /// <summary>
        /// Localizes string from InvariantCulture
        /// </summary>
        /// <param name="word">String for localization</param>
        /// <param name="destinationLang">destination language</param>
        /// <returns>Localized string</returns>
        public static string Localize(string word, CultureInfo destinationLang)
        {
            // Never throws for a missing dictionary or word; the word itself is returned instead.
            return Localize(word, CultureInfo.InvariantCulture, destinationLang, false);
        }
        #endregion
        #region Localize(string word, CultureInfo sourceLang, CultureInfo destinationLang)
        /// <summary>
        /// Localizes string
        /// </summary>
        /// <param name="word">String for localization</param>
        /// <param name="sourceLang">source language</param>
        /// <param name="destinationLang">destination language</param>
        /// <returns>Localized string</returns>
        public static string Localize(string word, CultureInfo sourceLang, CultureInfo destinationLang)
        {
            return Localize(word, sourceLang, destinationLang, false);
        }
        #endregion

        /// <summary>
        /// Can localize this string
        /// </summary>
        /// <param name="word">string for localization</param>
        /// <param name="sourceLang">source language</param>
        /// <param name="destinationLang">destination language</param>
        public static bool CanLocalize(string word, CultureInfo sourceLang, CultureInfo destinationLang)
        {
            // Same lookup as Localize but without the fallback: true only when a dictionary exists
            // for the pair and contains the word.
            LocalizationDictionary dict = GetDictionary(sourceLang, destinationLang);
            if (dict == null)
                return false;
            if (dict.ContainsKey(word))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Can localize this string
        /// </summary>
        /// <param name="word">string for localization</param>
        /// <param name="destinationLang">destination language</param>
        public static bool CanLocalize(string word, CultureInfo destinationLang)
        {
            return CanLocalize(word, CultureInfo.InvariantCulture, destinationLang);
        }
        /// <summary>
        /// Can localize this property
        /// </summary>
        /// <param name="pd">property descriptor</param>
        /// <param name="sourceLang">source language</param>
        /// <param name="destinationLang">destination language</param>
        public static bool CanLocalize(System.ComponentModel.PropertyDescriptor pd, CultureInfo sourceLang, CultureInfo destinationLang)
        {
            // A NotLocalizeAttribute vetoes localization whatever the dictionary holds; otherwise
            // the property's Name, not its DisplayName, is looked up.
            if(pd.Attributes != null)//if there are no attributes then it is possible that it is a custom description
                if (pd.Attributes.OfType<Attribute>().Any(a => a is NotLocalizeAttribute))
                    return false;
            return CanLocalize(pd.Name, sourceLang, destinationLang);
        }

        #region LocalizeProperties(object component, PropertyDescriptorCollection properties, CultureInfo destinationLang, bool includeNotLocalized)
        /// <summary>
        /// Localizes properties decriptors
        /// </summary>
        /// <param name="properties">Properties descriptors to localize</param>
        /// <param name="sourceLang">source language</param>
        /// <param name="destinationLang">destination language</param>
        /// <param name="includeNotLocalized">Includes not localized properties</param>
        public static void LocalizeProperties(object component, Special.Design.PropertyDescriptorCollection properties,
            CultureInfo sourceLang, CultureInfo destinationLang, bool includeNotLocalized)
        {
            // Results go into a separate collection while properties is being enumerated, and are
            // copied back only at the end.
            Special.Design.PropertyDescriptorCollection newProperties = new Special.Design.PropertyDescriptorCollection();

            foreach (System.ComponentModel.PropertyDescriptor innerProperty in properties)
            {
                // With includeNotLocalized false, a property whose name has no entry is left out
                // and so disappears from properties after the final copy; with true, every
                // property is kept, and an untranslated one keeps its name as its display name.
                if (includeNotLocalized == true || CanLocalize(innerProperty.Name, sourceLang, destinationLang))
                {
                    ArrayList attrList = new ArrayList(innerProperty.Attributes.Count);

                    string localizedName = Localize(innerProperty.Name, sourceLang, destinationLang, false);

                    // Records whether any CategoryAttribute was seen, so that a localized Misc
                    // category can be added when none was.
                    bool misccatFounded = false;
                    foreach (Attribute attribute
                        in innerProperty.Attributes)
                    {
                        if (attribute is CategoryAttribute)
                        {
                            misccatFounded = true;
                            CategoryAttribute cat = attribute as CategoryAttribute;
                            // The category text is translated with the same dictionary as the name
                            // and falls back to the original text.
                            string localizedCategory = Localize(cat.Category, sourceLang, destinationLang, false);
                            attrList.Add(new CategoryAttribute(localizedCategory));
                        }
                        else if (attribute is DescriptionAttribute)
                        {
                            //dont localize this attrib
                        }
                        else
                        {
                            // A NotLocalizeAttribute replaces the translated name with the
                            // property's existing DisplayName and is itself not copied; a
                            // DescriptionAttribute, handled above, is dropped from the copy.
                            if (attribute is NotLocalizeAttribute)
                                localizedName = innerProperty.DisplayName;
                            else
                                attrList.Add(attribute);
                        }
                    }

                    // For example, a Width property with CategoryAttribute("Layout") and a
                    // description, localized by a dictionary that holds both words, ends with its
                    // other attributes, the translated category, a display name set to the
                    // translated Width, and no description.
                    attrList.Add(new Special.Design.DisplayNameAttribute(localizedName));
                    if (!misccatFounded)
                    {
                        // "Misc" also goes through the dictionary and stays "Misc" when it has no
                        // entry.
                        string miscCatLoc = Localize("Misc", sourceLang, destinationLang, false);
                        attrList.Add(new CategoryAttribute(miscCatLoc));
                    }

                    Special.Design.PropertyDescriptor newProperty;
                    // A Special.Design descriptor keeps its owner, getter, setter and converter,
                    // so only the names and attributes change; any other descriptor is rebuilt
                    // around component and the property name.
                    if (innerProperty is Special.Design.PropertyDescriptor)
                    {
                        Special.Design.PropertyDescriptor descriptor = innerProperty as Special.Design.PropertyDescriptor;
                        newProperty = new Special.Design.PropertyDescriptor(
                            descriptor.PropertyOwner,
                            innerProperty.Name,
                            localizedName,
                            attrList.ToArray(typeof(Attribute)) as Attribute[],
                            descriptor.PropertySetter,
                            descriptor.PropertyGetter);
                        newProperty.SetConverter(descriptor.Converter);
                    }
                    else
                        newProperty = new Special.Design.PropertyDescriptor(
                            component,
                            innerProperty.Name,
                            localizedName,
                            attrList.ToArray(typeof(Attribute)) as Attribute[]);

                    newProperties.Add(newProperty);
                }
            }

            // Replaces the caller's collection contents in place, so callers keep their reference
            // and see the localized descriptors.
            properties.Clear();
            foreach (System.ComponentModel.PropertyDescriptor newProperty in newProperties)
                properties.Add(newProperty);
        }
        #endregion

        /// <summary>
        /// Localizes properties decriptors
        /// </summary>
        /// <param name="properties">Properties descriptors to localize</param>
        /// <param name="sourceLang">source language</param>
        /// <param name="destinationLang">destination language</param>
        public static void LocalizeProperties(object component, Special.Design.PropertyDescriptorCollection properties,
            CultureInfo sourceLang, CultureInfo destinationLang)
        {
            // Keeps every property and translates what it can.
            LocalizeProperties(component, properties, sourceLang, destinationLang, true);
        }
        /// <summary>
        /// Localizes properties decriptors
        /// </summary>
        /// <param name="properties">Properties descriptors to localize</param>
        /// <param name="destinationLang">destination language</param>
        public static void LocalizeProperties(object component, Special.Design.PropertyDescriptorCollection properties,
            CultureInfo destinationLang)
        {
            // The source culture is InvariantCulture, and every property is kept.
            LocalizeProperties(component, properties, CultureInfo.InvariantCulture, destinationLang, true);
        }
        /// <summary>
        /// Localizes properties decriptors
        /// </summary>
        /// <param name="properties">Properties descriptors to localize</param>
        /// <param name="destinationLang">destination language</param>
        /// <param name="includeNotLocalizable">Includes non localizable</param>
        public static void LocalizeProperties(object component, Special.Design.PropertyDescriptorCollection properties,
            CultureInfo destinationLang, bool includeNotLocalizable)
        {
            // The source culture is InvariantCulture, and the caller chooses whether untranslated
            // properties are kept.
            LocalizeProperties(component, properties, CultureInfo.InvariantCulture, destinationLang, includeNotLocalizable);
        }
    }

    /// <summary>
    /// Marker attribute with no data: on a property it makes CanLocalize return false and keeps the
    /// DisplayName during LocalizeProperties. Being internal, it can be applied only within this
    /// assembly.
    /// </summary>
    internal class NotLocalizeAttribute : Attribute
    {
        public NotLocalizeAttribute() { }
    }
}
