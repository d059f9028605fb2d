namespace Alnotor.ZalvaVik
{
    using System.Collections.Generic;

    /// <summary>
    /// Класс для работы с именами колонок в документах обмена.
    /// </summary>
    public class DocumentNames
    {
        #region Константы колонок

        /// <summary>
        /// Колонка имени.
        /// </summary>
        public static string nameColumn;

        /// <summary>
        /// Колонка идентификатора детали.
        /// </summary>
        public static string idColumn;

        /// <summary>
        /// Колонка идентификатора коробки.
        /// </summary>
        public static string packingIdColumn;

        /// <summary>
        /// Колонка штрихкода.
        /// </summary>
        public static string barcodesColumn;

        /// <summary>
        /// Колонка марки.
        /// </summary>
        public static string markingColumn;

        /// <summary>
        /// Колонка единицы измерения.
        /// </summary>
        public static string unitColumn;

        /// <summary>
        /// Колонка объявленного количества.
        /// </summary>
        public static string declaredColumn;

        /// <summary>
        /// Колонка фактического количества.
        /// </summary>
        public static string currentColumn;

        /// <summary>
        /// Колонка SSCC.
        /// </summary>
        public static string ssccColumn;

        /// <summary>
        /// Колонка с данными в первой ячейке вложения.
        /// </summary>
        public static string firstCellColumn;

        /// <summary>
        /// Колонка с данными во второй ячейке вложения.
        /// </summary>
        public static string secondCellColumn;

        /// <summary>
        /// Колонка с ценой в наименовании
        /// </summary>
        public static string priceColumn;

        #endregion

        // Маппинг старых имен колонок
        private static Dictionary<string, string> mapping;

        /// <summary>
        /// Runs once before first use of any member, so the column names and the mapping are filled
        /// in before TranslateObsoleteName can read them.
        /// </summary>
        static DocumentNames()
        {
            nameColumn = "Номенклатура";
            idColumn = "Деталь";
            packingIdColumn = "Коробка";
            barcodesColumn = "Штрих_код";
            markingColumn = "Марка";
            unitColumn = "Ед._измерения";
            declaredColumn = "План";
            currentColumn = "Факт";
            ssccColumn = "SSCC";
            priceColumn = "Цена";
            firstCellColumn = "ДанныеПервойЯчейки";
            secondCellColumn = "ДанныеВторойЯчейки";


            // Keys are the current column names, so two constants with the same text would make
            // Add throw and the type would fail to initialize.
            mapping = new Dictionary<string, string>(12);
            mapping.Add(nameColumn, "Номенклатура<>");
            mapping.Add(idColumn, "Деталь<>");
            mapping.Add(packingIdColumn, "Коробка<>");
            mapping.Add(barcodesColumn, "Штрих_код<>");
            mapping.Add(markingColumn, "Марка<>");
            mapping.Add(unitColumn, "Ед._измерения<>");
            mapping.Add(declaredColumn, "План<>");
            mapping.Add(currentColumn, "Факт<>");
            // This entry's value is a different word from its key, unlike the others, which only
            // append "<>" to the key.
            mapping.Add(ssccColumn, "ШтихКодМестаТары<>");
            mapping.Add(firstCellColumn, "ДанныеПервойЯчейки<>");
            mapping.Add(secondCellColumn, "ДанныеВторойЯчейки<>");
            mapping.Add(priceColumn, "Цена<>");
            
        }

        /// <summary>
        /// Преобразует старые имена колонок из печатных форм в новые
        /// </summary>
        /// <param name="value">Текущее имя колонки, которое требуется преобразовать</param>
        /// <param name="fTranslated">Было ли произведено преобразование</param>
        public static string TranslateObsoleteName(string value, out bool fTranslated)
        {
            // An empty name is rejected as well as null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(value))
            {
                throw new System.ArgumentNullException("value");
            }

            // Iteration order of a Dictionary is not guaranteed, so if CheckName matches more than
            // one key for the same value, which entry wins is not fixed.
            foreach (KeyValuePair<string, string> pair in mapping)
            {
                // Matching goes through ExchangeHelper.CheckName rather than key lookup, so the
                // comparison rule is whatever that method applies.
                if (ExchangeHelper.CheckName(pair.Key, value))
                {
                    fTranslated = true;
                    return pair.Value;
                }
            }

            // Names with no match are returned unchanged and flagged false, so callers can pass
            // any name through.
            fTranslated = false;
            return value;
        }
    }
}
