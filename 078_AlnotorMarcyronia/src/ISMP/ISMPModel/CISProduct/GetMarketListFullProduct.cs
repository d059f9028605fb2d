using Alnotor.Marcyronia.General.GeneralModel;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.ISMP.ISMPModel.CISProduct
{
    /// <summary>
    /// Данные о экземпляре одежды по фильтру
    /// </summary>
    public class CISMarkedRespondFull : CISMarkedRespond
    {
        /// <summary>
        /// Регистрационный номер КМ
        /// </summary>
        [JsonProperty(PropertyName = "docNum")]
        public string DocNum { get; set; }

        /// <summary>
        /// Документ, подтверждающий происхождение товара
        /// </summary>
        [JsonProperty(PropertyName = "certDoc")]
        public CertDoc CertDoc { get; set; }

        /// <summary>
        /// Торговая марка
        /// </summary>
        [JsonProperty(PropertyName = "brand")]
        public string Brand { get; set; }

        /// <summary>
        /// Модель обуви
        /// </summary>
        [JsonProperty(PropertyName = "model")]
        public string Model { get; set; }

        /// <summary>
        /// ТН ВЭД 
        /// </summary>
        [JsonProperty(PropertyName = "tnVed")]
        public string TNVed { get; set; }

        /// <summary>
        /// Код ТН ВЭД ЕАЭС группы товаров, из числа включенных в перечень 
        /// </summary>
        [JsonProperty(PropertyName = "tnvedGroup")]
        public string TnvedGroup { get; set; }
        
        /// <summary>
        /// Наименование товара
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Страна производства
        /// </summary>
        [JsonProperty(PropertyName = "country")]
        public string Country { get; set; }

        /// <summary>
        /// Тип обуви из справочника MDLP
        /// </summary>
        [JsonProperty(PropertyName = "productTypeDesc")]
        public string ProductTypeDesc { get; set; }

        /// <summary>
        /// Цвет
        /// </summary>
        [JsonProperty(PropertyName = "color")]
        public string Color { get; set; }

        /// <summary>
        /// Материал подошвы
        /// </summary>
        [JsonProperty(PropertyName = "materialDown")]
        public string MaterialDown { get; set; }

        /// <summary>
        /// Размер обуви/года дата выпуска
        /// </summary>
        [JsonProperty(PropertyName = "productSize")]
        public string ProductSize { get; set; }

        /// <summary>
        /// 	Материал верха
        /// </summary>
        [JsonProperty(PropertyName = "materialUpper")]
        public string MaterialUpper { get; set; }

        /// <summary>
        /// 	Материал подкладки
        /// </summary>
        [JsonProperty(PropertyName = "materialLining")]
        public string MaterialLining { get; set; }

        /// <summary>
        /// Тип упаковки
        /// </summary>
        [JsonProperty(PropertyName = "packageType")]
        public string PackageType { get; set; }

        /// <summary>
        /// 	Тип товара из справочника Marcyronia
        /// </summary>
        [JsonProperty(PropertyName = "productType")]
        public string ProductType { get; set; }
    }

    /// <summary>
    /// Origin document for a product; every field is kept as the registry's raw string, including
    /// the date.
    /// </summary>
    public class CertDoc
    {
        /// <summary>
        /// Тип документа
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Номер документа
        /// </summary>
        [JsonProperty(PropertyName = "number")]
        public string Number { get; set; }

        /// <summary>
        /// Дата документа
        /// </summary>
        [JsonProperty(PropertyName = "date")]
        public string Date { get; set; }
    }
}
