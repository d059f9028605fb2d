using MelleVia.KIZ.IO.Helpers;
using Newtonsoft.Json;

namespace MelleVia.KIZ.IO
{
    /// <summary>
    /// КИЗ без признака маркировка
    /// </summary>
    public class StockedUnmarckedKIZFromGISM
    {
        /// <summary>
        /// КИС
        /// </summary>
        public string kiz { get; set; }

        /// <summary>
        /// КИЗ №
        /// </summary>
        public string kizmenu { get; set; }

        /// <summary>
        /// Описание категории предмета расчета (в соответствии со служебным справочником.)
        /// </summary>
        public string CategoryDescription { get; set; }

        /// <summary>
        /// TagId в hex-формате
        /// </summary>
        public string tid { get; set; }

        /// <summary>
        /// SGTIN чипа в формате HRI (при чтении)
        /// </summary>
        public string sgtin { get; set; }

        /// <summary>
        /// Наименование продукции
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Признак "Производитель может самостоятельно нанести КИ на товары после производства"
        /// </summary>
        public bool PeronalizeOnEmitent { get; set; }

        /// <summary>
        /// Признак "КИ персонализирован"
        /// </summary>
        public bool IsPersonalize { get; set; }

        /// <summary>
        /// Признак "Не пригоден для маркировки"
        /// </summary>
        public bool NotCanMarked { get; set; }

        /// <summary>
        /// Признак "Не пригоден для перепрошивки"
        /// </summary>
        public bool NotCanUnpersonalize { get; set; }

        /// <summary>
        /// Описание PLUM
        /// </summary>
        public string ClaimInfo { get; set; }

        /// <summary>
        /// Код типа сообщения (PLUM) о выводе из оборота маркированного товара по выбытию
        /// </summary>
        public int ClaimId { get; set; }

        /// <summary>
        /// TagId в hex-формате
        /// </summary>
        public string tidsgtin { get; set; }

        /// <summary>
        /// Описание эмитента КИЗ
        /// </summary>
        public string initial_typeDescription { get; set; }

        /// <summary>
        /// Derived at read time from tidsgtin or sgtin, so it changes whenever either field is
        /// reassigned.
        /// </summary>
        public string SgtinUri
        {
            // Prefers the chip's combined tag/SGTIN value and falls back to the read SGTIN only
            // when the helper yields null for it, so an unparseable tidsgtin still gives a URI
            // when sgtin is set.
            get { return KIZHelper.GetURI(tidsgtin) ?? KIZHelper.GetURI(sgtin); }
        }

        public string GTIN
        {
            // Same fallback order as SgtinUri, so the GTIN and the URI normally come from the same
            // source field; both are null when neither field gives a result.
            get { return KIZHelper.GetGTIN(tidsgtin) ?? KIZHelper.GetGTIN(sgtin); }
        }
    }
}
