namespace Alnotor.Warehouse.Compact.FiscalDataObjects
{
    /// <summary>
    /// Типы чеков
    /// </summary>
    public enum ReceiptType : long
    {
        /// <summary>
        /// продажа
        /// </summary>
        Sale = 0,

        /// <summary>
        /// покупка
        /// </summary>
        Buy,

        /// <summary>
        /// возврат продажи
        /// </summary>
        RefundSale,

        /// <summary>
        /// возврат покупки
        /// </summary>
        RefundBuy,

        /// <summary>
        /// чек коррекции продажи
        /// </summary>
        CorrectionSale,

        /// <summary>
        /// чек коррекции покупки
        /// </summary>
        CorrectionBuy
    }
}
