using Alnotor.Compact.Common;

namespace Alnotor.Warehouse.Compact.FiscalDataObjects
{
    /// <summary>
    /// Типы оплаты
    /// </summary>
    public enum PaymentType : long
    {
        /// <summary>
        /// Неизвестный тип
        /// </summary>
        [SimpleDescription("Неизвестный тип")]
        Unknown = -1,

        /// <summary>
        /// Наличные
        /// </summary>
        [SimpleDescription("НАЛИЧНЫМИ")]
        Cash = 0,

        /// <summary>
        /// Безналичные
        /// </summary>
        [SimpleDescription("БЕЗНАЛИЧНЫМИ")]
        CreditCard = 1,

        /// <summary>
        /// Предоплата
        /// </summary>
        [SimpleDescription("АВАНС")]
        Prepayment = 3,

        /// <summary>
        /// Отсрочка
        /// </summary>
        [SimpleDescription("КРЕДИТ")]
        Postpayment = 4,

        /// <summary>
        /// Встречное представление
        /// </summary>
        [SimpleDescription("ВСТРЕЧ. ПРЕДСТАВ.")]
        Any = 5
    }
}
