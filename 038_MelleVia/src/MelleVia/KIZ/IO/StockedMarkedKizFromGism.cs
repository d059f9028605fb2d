using System;
using MelleVia.KIZ.IO.JsonConverters;
using Newtonsoft.Json;

namespace MelleVia.KIZ.IO
{
    /// <summary>
    /// КИЗ с признаком маркировки
    /// </summary>
    public class StockedMarkedKizFromGism
    {
        /// <summary>
        /// Имя поля для проверок
        /// </summary>
        public bool Chk { get; set; }
        /// <summary>
        /// КИС
        /// </summary>
        public string Kiz { get; set; }

        /// <summary>
        /// КИС в человеко читаемом формате
        /// </summary>
        public string Kizmenu { get; set; }

        /// <summary>
        /// TagId в hex-формате 
        /// 303034453338314343313033423030394445314139413333
        /// </summary>
        public string Tid { get; set; }

        /// <summary>
        /// SGTIN чипа в формате HRI (при чтении)
        /// </summary>
        public string Sgtin { get; set; }

        /// <summary>
        /// Описание категории предмета расчета (в соответствии со служебным справочником.)
        /// </summary>
        public string CategoryDescription { get; set; }

        /// <summary>
        /// ТН ВЭД ЕАЭС
        /// </summary>
        public string Tnved { get; set; }

        /// <summary>
        /// GTIN (Глобальный код предмета торговли)
        /// </summary>
        public string Gtin { get; set; }

        /// <summary>
        /// Срок годности. Дата и время осуществления маркировки товара
        /// </summary>
        [JsonConverter(typeof(SimpleDateTimeConvertor))]
        public DateTime MarkedDate { get; set; }

        /// <summary>
        /// Оптовое описание товара
        /// </summary>
        public string ProductDescription { get; set; }

        /// <summary>
        /// Розничное описание товара
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Описание эмитента КИЗ
        /// </summary>
        public string Initial_typeDescription { get; set; }
    }
}
