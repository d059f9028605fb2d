using Newtonsoft.Json;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Request to withdraw codes from circulation. Products starts empty.
    /// </summary>
    public class WRITE_OFF
    {
        public WRITE_OFF()
        {
            this.Products = new List<string>();
        }

        /// <summary>
        /// id участника
        /// </summary>
        [JsonProperty(PropertyName = "participantId")]
        public string ParticipantId { get; set; }

        /// <summary>
        /// причина вывода:
        /// Продажа
        /// Возврат
        /// Агрегация
        /// Агрегация УИТУ
        /// Транспортировка
        /// Розничная реализация
        /// Розничная реализация запрещенного товара
        /// Использование в качестве сырья или компонентов
        /// Производство
        /// Распаковка
        /// Уничтожение
        /// Индивидуализация УИТУ
        /// Для производственных нужд
        /// </summary>
        [JsonProperty(PropertyName = "dropoutReason")]
        public string DropoutReason { get; set; }

        /// <summary>
        /// Адрес применения
        /// </summary>
        [JsonProperty(PropertyName = "address", NullValueHandling = NullValueHandling.Ignore)]
        public string Address { get; set; }

        /// <summary>
        /// Код ФИАС
        /// </summary>
        [JsonProperty(PropertyName = "fiasId", NullValueHandling = NullValueHandling.Ignore)]
        public string FiasId { get; set; }

        /// <summary>
        /// Выведение дочерних единиц товара при отсутствии пакетов
        /// true - выводит только родительские пакеты или унакомплектованные единицы
        /// false - выводит все переданные КМ
        /// </summary>
        [JsonProperty(PropertyName = "withChild", NullValueHandling = NullValueHandling.Ignore)]
        public bool? WithChild { get; set; }

        /// <summary>
        /// (опциональное) Тип документа — основания для вывода:
        /// Накладная торг 12
        /// ТОРГ-2
        /// Авансовый отчет
        /// Товарный чек
        /// УПД
        /// </summary>
        [JsonProperty(PropertyName = "sourceDocType", NullValueHandling = NullValueHandling.Ignore)]
        public string SourceDocType { get; set; }

        /// <summary>
        /// (опциональное) Номер документа — основания для вывода из оборота
        /// </summary>
        [JsonProperty(PropertyName = "sourceDocNum", NullValueHandling = NullValueHandling.Ignore)]
        public string SourceDocNum { get; set; }

        /// <summary>
        /// (опциональное) Дата документа — основания для вывода из оборота
        /// </summary>
        [JsonProperty(PropertyName = "sourceDocDate", NullValueHandling = NullValueHandling.Ignore)]
        public string SourceDocDate { get; set; }

        /// <summary>
        /// (опциональное) Наименование документа — основания для вывода из оборота
        /// </summary>
        [JsonProperty(PropertyName = "sourceDocName", NullValueHandling = NullValueHandling.Ignore)]
        public string SourceDocName { get; set; }

        /// <summary>
        /// Передаваемые КМ
        /// </summary>
        [JsonProperty(PropertyName = "sntins")]
        public List<string> Products { get; set; }

        /// <summary>
        /// Used only locally and never serialised.
        /// </summary>
        [JsonIgnore]
        public string ProductGroup { get; set; }
    }
}
