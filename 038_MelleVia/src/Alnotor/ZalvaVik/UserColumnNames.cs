/*
 * Translates user-table column headers, held as public static strings, to short field names
 * through a private dictionary. The static constructor sets the headers before keying the
 * dictionary with them, so reassigning a public field later leaves translation unchanged.
 */
using System.Collections.Generic;

namespace Alnotor.ZalvaVik
{
    public class UserColumnNames
    {
        public static string nameColumn;
        public static string idColumn;
        public static string barcodeColumn;
        public static string passwordColumn;
        public static string groupIdColumn;
        public static string groupNameColumn;
        public static string whIdColumn;
        public static string descrColumn;

        static UserColumnNames()
        {
            nameColumn = "Фамилия";
            idColumn = "Код сотрудника";
            barcodeColumn = "Штрих-код";
            passwordColumn = "Пароль";
            groupIdColumn = "Код группы";
            groupNameColumn = "Группа";
            whIdColumn = "Код склада";
            descrColumn = "Описание";
            dict = new Dictionary<string, string>(10);
            dict.Add(nameColumn, "name");
            dict.Add(idColumn, "id");
            dict.Add(barcodeColumn, "barcode");
            dict.Add(passwordColumn, "password");
            dict.Add(groupIdColumn, "groupId");
            dict.Add(groupNameColumn, "groupName");
            dict.Add(whIdColumn, "whId");
            dict.Add(descrColumn, "descr");
        }

        static Dictionary<string, string> dict;
        /// <summary>
        /// Returns an empty string for null or empty input. Otherwise it compares the value with
        /// each dictionary key through ExchangeHelper.CheckName and returns the first match's field
        /// name, or the input unchanged when nothing matches.
        /// </summary>
        public static string TranslateObsoleteFieldName(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            foreach (var item in dict)
            {
                if (ExchangeHelper.CheckName(item.Key, value))
                {
                    // A match whose mapped name is empty ends the search and falls through to
                    // returning the input as is.
                    if (!string.IsNullOrEmpty(item.Value))
                        return item.Value;
                    else
                        break;
                }
            }
            return value;
        }

    }
}
