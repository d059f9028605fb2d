using System.Collections.Generic;

namespace Alnotor.Barcoding
{
    /// <summary>
    /// Hard-coded AI table keyed by the prefix text. Lookups need an exact match, so "39" finds
    /// nothing even though "390" to "393" exist, and "4" does not reach "41" or "42".
    /// </summary>
    class InMemoryProvider : AiInfoProvider
    {
        #region Data
        /// <summary>
        /// Filled once by the static constructor. Only AddElement writes to it and only GetAiInfo
        /// reads it afterwards.
        /// </summary>
        static Dictionary<string, AiTagInfo> innerList;
        static InMemoryProvider()
        {
            // AddLength is 1 for keys 23, 24, 41, 42 and 390 to 393, and 2 for 31 to 36 and 70.
            // Every other key has 0.
            innerList = new Dictionary<string, AiTagInfo>();
            // Min equals max, so the content must be exactly 18 characters.
            AddElement(new AiTagInfo { Key = "00", AddLength = 0, ContentMinLength = 18, ContentMaxLength = 18 });//SSCC - ппаковочный код логистической единицы SSCC-18
            AddElement(new AiTagInfo { Key = "01", AddLength = 0, ContentMinLength = 14, ContentMaxLength = 14 });//GTIN - торговый идентификационный номер товара GTIN-14 N...14
            AddElement(new AiTagInfo { Key = "02", AddLength = 0, ContentMinLength = 14, ContentMaxLength = 14 });//GTIN - торговый идентификационный номер товара, содержащийся в логистических единицах GTIN-14 Gтрн...13(N13)
            // Variable length: anything from 1 to 20 characters is within range.
            AddElement(new AiTagInfo { Key = "10", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 20 });//Номер партии (LOT) N...20
            AddElement(new AiTagInfo { Key = "11", AddLength = 0, ContentMinLength = 6, ContentMaxLength = 6 });//Дата производства YYMMDD N6
            AddElement(new AiTagInfo { Key = "13", AddLength = 0, ContentMinLength = 6, ContentMaxLength = 6 });//Дата упаковки YYMMDD N6
            AddElement(new AiTagInfo { Key = "15", AddLength = 0, ContentMinLength = 6, ContentMaxLength = 6 });//Срок минимального хранения YYMMDD N6
            AddElement(new AiTagInfo { Key = "17", AddLength = 0, ContentMinLength = 6, ContentMaxLength = 6 });//Срок годности YYMMDD N6
            AddElement(new AiTagInfo { Key = "20", AddLength = 0, ContentMinLength = 2, ContentMaxLength = 2 });//Вариант продукта N2 (N70)
            AddElement(new AiTagInfo { Key = "21", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 20 });//Серийный номер N...20
            AddElement(new AiTagInfo { Key = "22", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 29 });//Дополнительный идентификатор товара или ограниченный серийный номер для применении на усмотрецние ассоциации или индутсрии X..29 
            // First entry with a nonzero AddLength; content runs from 1 to 19 characters.
            AddElement(new AiTagInfo { Key = "23", AddLength = 1, ContentMinLength = 1, ContentMaxLength = 19 });//Атрибут статуса продукта вариативного веса N12 X..19 
            AddElement(new AiTagInfo { Key = "24", AddLength = 1, ContentMinLength = 6, ContentMaxLength = 30 });//Дополнительный идентификатор товара X..30 
            AddElement(new AiTagInfo { Key = "25", AddLength = 0, ContentMinLength = 6, ContentMaxLength = 30 });//Идентификатор сопоставленного изделия X..30 
            // Key "42" is added again further down. Because AddElement assigns by key, only the
            // later values (4 to 12 characters) stay in the table.
            AddElement(new AiTagInfo { Key = "42", AddLength = 1, ContentMinLength = 3, ContentMaxLength = 3 });//ISO трехбуквенный код валюты
            AddElement(new AiTagInfo { Key = "30", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 8 });//Количество единиц vN.n 
            // Keys 31 to 36 share one shape: AddLength 2 and exactly 6 content characters.
            AddElement(new AiTagInfo { Key = "31", AddLength = 2, ContentMinLength = 6, ContentMaxLength = 6 });//Длина N6 - <AI31>RMசDNNNNNN в метрах 
            AddElement(new AiTagInfo { Key = "32", AddLength = 2, ContentMinLength = 6, ContentMaxLength = 6 });//Ширина N6 - <AI32>RMசDNNNNNN в метрах 
            AddElement(new AiTagInfo { Key = "33", AddLength = 2, ContentMinLength = 6, ContentMaxLength = 6 });//Глубина N6 - <AI33>RMசDNNNNNN в метрах 
            AddElement(new AiTagInfo { Key = "34", AddLength = 2, ContentMinLength = 6, ContentMaxLength = 6 });//Область N6 - <AI34>RMசDNNNNNN  квадратные метры 
            AddElement(new AiTagInfo { Key = "35", AddLength = 2, ContentMinLength = 6, ContentMaxLength = 6 });//Объем N6 - <AI35>RMசDNNNNNN  литры 
            AddElement(new AiTagInfo { Key = "36", AddLength = 2, ContentMinLength = 6, ContentMaxLength = 6 });//Объем N6 - <AI35>RMசDNNNNNN  куб. метры 
            AddElement(new AiTagInfo { Key = "37", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 8 });//Количество единиц, содержащихся в логистической единице: цифра-ключ N1 обозначает локализацию сомножителей
            // Three-digit keys sit beside two-digit ones. 390 allows 1 to 15 characters, 391
            // allows up to 18, and 392 and 393 need at least 3.
            AddElement(new AiTagInfo { Key = "390", AddLength = 1, ContentMinLength = 1, ContentMaxLength = 15 });//Сумма к оплате - один или более десятичных данных идентификатора KEY = 390 обозначает, что сумма данных не имеет ISO валютного кода
            AddElement(new AiTagInfo { Key = "391", AddLength = 1, ContentMinLength = 1, ContentMaxLength = 18 });//Сумма к оплате с идентификатором ISO валютного кода KEY = 391 обозначает, что начало данных является тремя-цифровым бар-кодом ISO, отделяющим ключ оплаты области и сумму к оплате от последующих данных. 
            AddElement(new AiTagInfo { Key = "392", AddLength = 1, ContentMinLength = 3, ContentMaxLength = 18 });//Сумма к оплате для области - 3 цифры, следующие за бар-кодом ISO, определяет ключ оплаты области. Все последующие цифры определяют сумму к оплате в указанной валюте. 
            AddElement(new AiTagInfo { Key = "393", AddLength = 1, ContentMinLength = 3, ContentMaxLength = 18 });//Сумма к оплате для области с кодом ISO - 3 цифры, следующие за бар-кодом ISO, определяют ключ оплаты области. Три следующие цифры определяют код ISO. Все последующие цифры определяют сумму к оплате в указанной валюте. 
            // Three-digit key with AddLength 0 and 1 to 29 characters.
            AddElement(new AiTagInfo { Key = "400", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 29 });//Номер заказа покупки X..29 
            AddElement(new AiTagInfo { Key = "41", AddLength = 1, ContentMinLength = 13, ContentMaxLength = 13 });//GLN адресата для поставки N13 
            // This entry replaces the earlier "42" entry, since the indexer keeps the last value
            // written.
            AddElement(new AiTagInfo { Key = "42", AddLength = 1, ContentMinLength = 4, ContentMaxLength = 12 });//ISO код страны N3 
            AddElement(new AiTagInfo { Key = "70", AddLength = 2, ContentMinLength = 10, ContentMaxLength = 10 });//Идентификатор изделия, расширяющий номенклатурный номер X3+X..27 
            // Four-digit keys start here. 8001, 8005 and 8100 are fixed at 14, 6 and 6 characters;
            // 8002 to 8004 are variable.
            AddElement(new AiTagInfo { Key = "8001", AddLength = 0, ContentMinLength = 14, ContentMaxLength = 14 });//Коды роликов, рулонов N4+N10 
            AddElement(new AiTagInfo { Key = "8002", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 20 });//Электронный серийный номер сотового телефона N4+X..20 
            AddElement(new AiTagInfo { Key = "8003", AddLength = 0, ContentMinLength = 15, ContentMaxLength = 30 });//Глобальный идентификатор возвращаемого компонента (GRAI) N4+N14+X..16 
            AddElement(new AiTagInfo { Key = "8004", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 30 });//Глобальный идентификатор отдельных активных ресурсов (GIAI) N4+X..30 
            AddElement(new AiTagInfo { Key = "8005", AddLength = 0, ContentMinLength = 6, ContentMaxLength = 6 });//Стоимость за измерение N4+N6 
            AddElement(new AiTagInfo { Key = "8100", AddLength = 0, ContentMinLength = 6, ContentMaxLength = 6 });//Код системы расширения купонов - NSC N4+N2+N6 
            // Keys 90 to 99 all need at least 1 character. 90 caps at 30, and 91 to 99 cap at 90.
            AddElement(new AiTagInfo { Key = "90", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 30 });//Информация, идентификаторы, определяемые для применения во внешних структурах X30 
            AddElement(new AiTagInfo { Key = "91", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 90 });//Информация о ссылке, определяемая для применения во внешних структурах X90 
            AddElement(new AiTagInfo { Key = "92", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 90 });//Информация о ссылке, определяемая для применения во внешних структурах X90 
            AddElement(new AiTagInfo { Key = "93", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 90 });//Информация о ссылке, определяемая для применения во внешних структурах X90 
            AddElement(new AiTagInfo { Key = "94", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 90 });//Информация о ссылке, определяемая для применения во внешних структурах X90 
            AddElement(new AiTagInfo { Key = "95", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 90 });//Информация о ссылке, определяемая для применения во внешних структурах X90 
            AddElement(new AiTagInfo { Key = "96", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 90 });//Информация о ссылке, определяемая для применения во внешних структурах X90 
            AddElement(new AiTagInfo { Key = "97", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 90 });//Информация о ссылке, определяемая для применения во внешних структурах X90 
            AddElement(new AiTagInfo { Key = "98", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 90 });//Информация о ссылке, определяемая для применения во внешних структурах X90 
            AddElement(new AiTagInfo { Key = "99", AddLength = 0, ContentMinLength = 1, ContentMaxLength = 90 });//Информация о ссылке, определяемая для применения во внешних структурах X90 
        }

        /// <summary>
        /// Indexer assignment instead of Add: a repeated key replaces the earlier element rather
        /// than throwing ArgumentException.
        /// </summary>
        private static void AddElement(AiTagInfo aiTagInfo)
        {
            innerList[aiTagInfo.Key] = aiTagInfo;
        }
        #endregion
        /// <summary>
        /// An unknown prefix throws KeyNotFoundException here, and a null prefix throws
        /// ArgumentNullException.
        /// </summary>
        public override AiTagInfo GetAiInfo(string aipreffix)
        {
            return innerList[aipreffix];
        }
    }
}
