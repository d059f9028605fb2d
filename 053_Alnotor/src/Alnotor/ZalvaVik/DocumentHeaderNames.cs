/*
 * Translates a header name from a user file into a property path of the warehouse model. The
 * static fields hold '|'-separated alias lists, and the static constructor maps each list to a
 * path such as Product.Id or Packing.Name. TranslateObsoleteHeaderName returns the path of the
 * first list that ExchangeHelper.CheckName matches, or the name unchanged. The lists differ
 * slightly from DocumentColumnNames: "код", "шк" and "SSCC" are not aliases here, and cell columns
 * map to storage barcodes rather than cell ids.
 */
using System.Collections.Generic;
using System;
namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// Структура типа String поддерживаемых названий колонок Excel
    ///  + статическая ф-ия для конвертирования пользовательского названия в название в словаре
    /// </summary>
    public class DocumentHeaderNames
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

        private static Dictionary<string, string> mapping;

        /// <summary>
        /// Структура типа String поддерживаемых названий колонок Excel
        ///  + статическая ф-ия для конвертирования пользовательского названия в название в словаре
        /// </summary>
        static DocumentHeaderNames()
        {
            nameColumn = "название|наименование|имя";
            idColumn = "идентификатор|ид|ид.";
            packingIdColumn = "ИдУпаковки|Ид. упаковки|Упаковка";
            barcodesColumn = "штрихкоды|штрихкод|Инвентаризационный номер|Инвентарный номер|Инв. номер";
            markingColumn = "артикул";
            unitColumn = "ед. изм.|единица";
            declaredColumn = "заявлено|план";
            currentColumn = "принято|факт";
            ssccColumn = "Паллета|Паллет|Палета|Палет|Контейнер|Поддон";
            firstCellColumn = "Ячейка1|Источник|Место хранения|Из ячейки|Откуда";
            secondCellColumn = "Ячейка2|Приемник|В ячейку|Куда";

            // Each alias list is a dictionary key, so identical lists would make Add throw during
            // type initialisation.
            mapping = new Dictionary<string, string>(12);
            mapping.Add(nameColumn, "ProductName");
            mapping.Add(idColumn, "Product.Id");
            mapping.Add(packingIdColumn, "Packing.Id");
            mapping.Add(barcodesColumn, "ProductBarcode");
            mapping.Add(markingColumn, "ProductMarking");
            mapping.Add(unitColumn, "Packing.Name");
            mapping.Add(declaredColumn, "DeclaredQuantity");
            mapping.Add(currentColumn, "CurrentQuantity");
            mapping.Add(ssccColumn, "SSCC");
            mapping.Add(firstCellColumn, "FirstStorageBarcode");
            mapping.Add(secondCellColumn, "SecondStorageBarcode");
        }

        public static string TranslateObsoleteHeaderName(string value)
        {
            // Null or empty input throws. A match with an empty mapped value stops the search and
            // returns the input.
            if (String.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException("Название поля не должно быть пустым.");
            }

            foreach (KeyValuePair<string, string> column in mapping)
            {
                if (ExchangeHelper.CheckName(column.Key, value))
                {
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
