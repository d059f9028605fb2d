namespace Alnotor.Warehouse
{
    /// <summary>
    /// The converter and editor are found by type-name strings at design time. Renaming those types
    /// or their assembly breaks the lookup with no compile error.
    /// </summary>
    [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.CROperationTypeConverter, Alnotor.ZalvaVik.Design")]
    [System.ComponentModel.Editor("Alnotor.Warehouse.Design.CROperationTypeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
    public enum CROperationType
    {
		/// <summary>Операция "Продажа" </summary>
        Sale,
		/// <summary>Состояние "Покупка" </summary>
        Purchase,
		/// <summary>Операция "Возврат продажи" </summary>
        RefundSale,
		/// <summary>Операция "Возврат покупки" </summary>
        RefundPurchase,
		/// <summary>Операция "Чек коррекции продажи" </summary>
        CorrectionSale,
		/// <summary>Операция "Чек коррекции покупки" </summary>
        CorrectionPurchase,
        /// <summary>
        /// Вывод отчета с использованием печатной формы
        /// </summary>
        PrintTemplate,
        /// <summary>
        /// Вывод квитанции в формате OFD.Status
        /// </summary>
        PrintOFDStatus
    }
}
