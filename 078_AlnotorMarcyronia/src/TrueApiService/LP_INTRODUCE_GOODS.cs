using System.Collections.Generic;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Ввод в оборот
    /// </summary>
    public class LP_INTRODUCE_GOODS
    {
        /// <summary>
        /// Ввод в оборот
        /// </summary>
        public LP_INTRODUCE_GOODS()
        {
            // Starts empty rather than null so callers can add codes at once; an empty list is
            // serialized as "products": [] since no null-ignore is set here.
            Products = new List<ITreeNode>();
        }
        /// <summary>
        /// Участник оборота - ИНН
        /// </summary>
        [JsonProperty(PropertyName = "participant_inn")]
        public string ParticipantInn { get; set; }

        /// <summary>
        /// Производитель - ИНН
        /// </summary>
        [JsonProperty(PropertyName = "producer_inn")]
        public string ProducerInn { get; set; }

        /// <summary>
        /// Собственник - ИНН
        /// </summary>
        [JsonProperty(PropertyName = "owner_inn")]
        public string OwnerInn { get; set; }
        /// <summary>
        /// Тип производства
        /// </summary>
        [JsonProperty(PropertyName = "production_type")]
        public string ProductionType { get; set; }
        /// <summary>
        /// Дата производства
        /// </summary>
        [JsonProperty(PropertyName = "production_date")]
        public string ProductionDate { get; set; }
        /// <summary>
        /// Список КИ
        /// </summary>
        [JsonProperty(PropertyName = "products")]
        public List<ITreeNode> Products { get; set; }

        /// <summary>
        /// Товарная группа
        /// </summary>
        [JsonIgnore]
        public string ProductGroup { get; set; }

        /// <summary>
        /// Возвращает данные о кодах маркировки
        /// </summary>
        /// <returns>Вернет список строковых кодов маркировки</returns>
        public List<string> GetItemCodes()
        {
            List<string> result = new List<string>();
            // Products can be set to null through the setter or by deserialization; a null list
            // yields an empty result instead of an exception.
            if (Products != null)
            {
                // Items are dynamic because ITreeNode is shown without members here; each element
                // must expose GetItemCodes at run time or the call throws a binder exception.
                foreach (dynamic item in this.Products)
                {
                    // Each top-level node contributes its own code followed by its descendants'
                    // codes, so the result is a depth-first pre-order list.
                    result.AddRange(item.GetItemCodes());
                }
            }
            return result;
        }
        /// <summary>
        /// Возвращает данные о продуктах
        /// </summary>
        public List<ITreeNode> GetItems()
        {
            List<ITreeNode> result = new List<ITreeNode>();
            if (Products != null)
            {
                foreach (dynamic item in this.Products)
                {
                    // The node itself goes in before its descendants, so for one box holding two
                    // packs the result is box, pack, pack.
                    result.Add(item);
                    result.AddRange(item.GetItems());
                }
            }
            return result;
        }

    }

    /// <summary>
    /// Ввод в оборот: КИ
    /// </summary>
    public class LP_INTRODUCE_GOODS_PRODUCT : ITreeNode
    {
        /// <summary>
        /// код маркировки
        /// </summary>
        [JsonProperty(PropertyName = "uit_code")]
        public string CIS { get; set; }
        /// <summary>
        /// код маркировки упаковки
        /// </summary>
        [JsonProperty(PropertyName = "uitu_code", NullValueHandling = NullValueHandling.Ignore)]
        public string UituCode { get; set; }
        /// <summary>
        /// Номер ВСД
        /// </summary>
        [JsonProperty(PropertyName = "vsd_number", NullValueHandling = NullValueHandling.Ignore)]
        public string VsdNumber { get; set; }
        /// <summary>
        /// код ТН ВЭД
        /// </summary>
        [JsonProperty(PropertyName = "tnved_code", NullValueHandling = NullValueHandling.Ignore)]
        public string TNVED { get; set; }
        /// <summary>
        /// Номер скважины
        /// </summary>
        [JsonProperty(PropertyName = "well_number", NullValueHandling = NullValueHandling.Ignore)]
        public string WellNumber { get; set; }
        /// <summary>
        /// Дата производства продуктов
        /// </summary>
        [JsonProperty(PropertyName = "production_date", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductionDate { get; set; }
        /// <summary>
        /// Реквизиты сертификата подтверждающего качество
        /// </summary>
        [JsonProperty("certificate_document_data", NullValueHandling = NullValueHandling.Ignore)]
        public List<CertificateDocumentData> CertificateDocumentData { get; set; }
        /// <summary>
        /// Лицензии
        /// </summary>
        [JsonProperty(PropertyName = "licences", NullValueHandling = NullValueHandling.Ignore)]
        public List<Licence> Licences { get; set; }

        /// <summary>
        /// Коллекция дочерних КИ
        /// </summary>
        [JsonProperty(PropertyName = "children", NullValueHandling = NullValueHandling.Ignore)]
        public List<ITreeNode> Children { get; set; }
        /// <summary>
        /// Код маркировки родительского объекта
        /// </summary>
        [JsonIgnore]
        public string Parent { get; set; }

        /// <summary>
        /// Текущий код маркировки
        /// </summary>
        [JsonIgnore]
        public string CurrentCode
        {
            get
            {
                // An empty or null uit_code falls back to the package code, so a package node with
                // only uitu_code still reports a code; if both are empty the result is UituCode as
                // it stands, possibly null.
                if (string.IsNullOrEmpty(CIS))
                {
                    return UituCode;
                }
                else
                {
                    return CIS;
                }

            }
        }
        /// <summary>
        /// Возвращает данные о кодах маркировки
        /// </summary>
        /// <returns>Вернет список строковых кодов маркировки</returns>
        public List<string> GetItemCodes()
        {
            List<string> result = new List<string>();
            // The current code is always added, even when it is null, so the list length equals
            // the number of nodes in the subtree.
            result.Add(this.CurrentCode);
            if (this.Children != null)
            {
                foreach (dynamic item in Children)
                {
                    // Recursion has no depth limit or cycle check; a child list that contains an
                    // ancestor would recurse until the stack overflows.
                    result.AddRange(item.GetItemCodes());
                }
            }

            return result;
        }

        /// <summary>
        /// Возвращает данные о продуктах
        /// </summary>
        public List<ITreeNode> GetItems()
        {
            // Unlike GetItemCodes, this excludes the node itself and returns only descendants; the
            // caller adds the node.
            if (this.Children == null)
            {
                return new List<ITreeNode>();
            }
            List<ITreeNode> result = new List<ITreeNode>();
            foreach (dynamic item in Children)
            {
                result.Add(item);
                result.AddRange(item.GetItems());
            }
            return result;
        }
    }
}
