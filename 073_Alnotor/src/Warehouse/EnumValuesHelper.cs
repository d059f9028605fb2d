/*
 * Finds translated display names for enum members in an embedded resource table, keyed as
 * "<EnumTypeName>.<MemberName>", through a lazily created singleton. If the resource manager
 * cannot be created or a lookup fails, null comes back and GetEnumName falls back to
 * ObjectOperations.ToString of the value.
 */
using System;
using System.Collections;
using System.Resources;
using Special.CommonClasses;

namespace Alnotor.Warehouse
{
    public class EnumValuesHelper
    {
        private ResourceManager resMngr;

        private static EnumValuesHelper _instance;
        private EnumValuesHelper() 
        {
            try
            {
                // Failure is swallowed and resMngr stays null, which turns every later lookup into
                // null.
                resMngr = new System.Resources.ResourceManager("Alnotor.Warehouse.Com.Design.Editors.EnumNamesResource", typeof(EnumValuesHelper).Assembly);
            }
            catch { }
        }

        public static EnumValuesHelper Instance
        {
            get
            {
                if (_instance == null)
					_instance = new EnumValuesHelper();
                return _instance;
            }
        }

        public string GetEnumName(Type enumType, object value)
        {
            // For an enum Mode with member Fast, the key looked up is "Mode.Fast".
            string enumName = Enum.GetName(enumType, value);
            string translatedString = GetLocalaziedName(enumType, enumName);
            if (translatedString != null && translatedString != String.Empty)
                return translatedString;
            return ObjectOperations.ToString(value);
        }

        /// <summary>
        /// Reverse map from translated text to member name. Untranslated members are left out, and
        /// when two members share a translation the later one wins.
        /// </summary>
        protected System.Collections.IDictionary GetLocalizedNameTable(Type enumType)            
        {
            Hashtable hash = new Hashtable();
            string[] names = Enum.GetNames(enumType);
            for (int i = 0; i < names.Length; i++ )
            {
                string translatedString = GetLocalaziedName(enumType, names[i]);
                if (translatedString != null && translatedString != String.Empty)
                {
                    hash[translatedString] = names[i];
                }
            }
            return hash;
        }

        /// <summary>
        /// Returns null when there is no resource manager or the lookup throws.
        /// </summary>
        public string GetLocalaziedName(Type enumType, string enumName)
        {
            try
            {
                if (resMngr == null)
                {
                    return null;}
                return resMngr.GetString(enumType.Name + "." + enumName);
            }
            catch
            {
                return null;
            }
        }
    }
}
