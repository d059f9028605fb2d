namespace Alnotor.Warehouse
{
    /// <summary>
    /// Данные для какого документа загружать в репозиторий.
    /// Устанавливается перед GetDocument для указания, стоит ли загружать данные для querySetContext и для viewQuerySetContext (если не No).
    /// Не распространяется на EnvironmentUpdate.
    /// </summary>
    public enum DocumentProductsSavingMode
    {
		/// <summary>Загружать данные для перенесенного документа</summary>
        YesWithSearch,

		/// <summary>Загружать данные для перенесенного документа, поиск включен</summary>
        Yes,

		/// <summary>Загружать данные только для перенесенного документа, поиск отключен</summary>
        No,

        /// <summary>ProductsLoadingMode.Auto:
        ///
        /// Для режимов:
        /// - DocumentEditMode.EditOnMobileAndMerge, DocumentEditMode.EditOnMobileAndReplace
        /// выполняется загрузка данных на терминал, аналогично ProductsLoadingMode.Yes.
        /// 
        /// Для режимов:
        /// - DocumentEditMode.ViewOnMobile
        /// - DocumentEditMode.EditOnMobileAndSave
        /// - DocumentEditMode.EditOnErpAndUpdate
        /// не выполняется загрузка данных на терминал, аналогично ProductsLoadingMode.No.
        /// </summary>
        Auto
    }
}
