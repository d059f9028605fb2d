/*
 * Translates a user's Excel column heading into the internal field name used for import. Each
 * public static field holds a '|'-separated alias list, and the static constructor maps each list
 * to its field name before the type is first used. TranslateObsoleteFieldName asks
 * ExchangeHelper.CheckName whether the heading matches a list's aliases and returns the mapped
 * name of the first match, or the heading unchanged when nothing matches.
 */
using System.Collections.Generic;
using System;
namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// Структура типа String поддерживаемых названий колонок Excel
    ///  + статическая ф-ия для конвертирования пользовательского названия в название в словаре
    /// </summary>
    public class DocumentColumnNames
    {

        public static string nameColumn;
        public static string idColumn;
        public static string packingIdColumn;
        public static string barcodesColumn;
        public static string markingColumn;
        public static string unitColumn;
        public static string declaredColumn;
        public static string currentColumn;
        public static string ssccColumn;
        public static string firstCellColumn;
        public static string secondCellColumn;
        public static string priceColumn;

        private static Dictionary<string, string> mapping;

        /// <summary>
        /// Структура типа String поддерживаемых названий колонок Excel
        ///  + статическая ф-ия для конвертирования пользовательского названия в название в словаре
        /// </summary>
        static DocumentColumnNames()
        {
            nameColumn = "название|наименование|имя";
            idColumn = "идентификатор|ид|ид.|код";
            packingIdColumn = "ИдУпаковки|Ид. упаковки|Упаковка";
            barcodesColumn = "штрихкоды|штрихкод|Инвентаризационный номер|Инвентарный номер|Инв. номер|шк";
            markingColumn = "артикул";
            unitColumn = "ед. изм.|единица";
            declaredColumn = "заявлено|план";
            currentColumn = "принято|факт";
            ssccColumn = "Паллета|Паллет|Палета|Палет|Контейнер|Поддон|SSCC";
            firstCellColumn = "Ячейка1|Источник|Место хранения|Из ячейки|Откуда";
            secondCellColumn = "Ячейка2|Приемник|В ячейку|Куда";
            priceColumn = "Цена|Стоимость";

            // Whole alias lists are the dictionary keys, so two identical lists would make Add
            // throw and the type would fail to initialise. The capacity of 12 is only a size hint.
            mapping = new Dictionary<string, string>(12);
            mapping.Add(nameColumn, "ProductName");
            mapping.Add(idColumn, "ProductId");
            mapping.Add(packingIdColumn, "PackingId");
            mapping.Add(barcodesColumn, "ProductBarcode");
            mapping.Add(markingColumn, "ProductMarking");
            mapping.Add(unitColumn, "PackingName");
            mapping.Add(declaredColumn, "DeclaredQuantity");
            mapping.Add(currentColumn, "CurrentQuantity");
            mapping.Add(ssccColumn, "SSCC");
            mapping.Add(firstCellColumn, "FirstCellId");
            mapping.Add(secondCellColumn, "SecondCellId");
        }

        public static string TranslateObsoleteFieldName(string value)
        {
            // A null or empty name throws instead of passing through.
            if (String.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException("Название поля не должно быть пустым.");
            }

            foreach (KeyValuePair<string, string> column in mapping)
            {
                if (ExchangeHelper.CheckName(column.Key, value))
                {
                    // A match whose mapped value is empty ends the search, and the heading is
                    // returned as given.
                    if (String.IsNullOrEmpty(column.Value))
                    {
                        break;
                    }
                    return column.Value;
                }
            }
            //обратная совместимость названий колонок - пока по мере возникновения
            return value;
        }


    }
}
