namespace Alnotor.Warehouse
{
    using System.Reflection;

    /// <summary>
    ///     Расширяемый характеристиками объект
    /// </summary>
    public interface IExpandableObjectWrapper
    {
        /// <summary>
        ///     Получает значение характеристики из значения, установленного в коде
        /// </summary>
        /// <param name="propertyInfo">Информация о характеристике</param>
        /// <returns>Значение характеристики или null, если характеристика в коде не была задана</returns>
        object GetPropertyValue(PropertyInfo propertyInfo);

        /// <summary>
        ///     Получает значение характеристики из значения, установленного в коде
        /// </summary>
        /// <param name="propertyName">Имя характеристики</param>
        /// <returns>Значение характеристики или null, если характеристика в коде не была задана</returns>
        object GetPropertyValue(string propertyName);

        /// <summary>
        ///     Перезаписывает значение характеристики, заданное в коде
        /// </summary>
        /// <param name="propertyName">Имя характеристики</param>
        /// <param name="value">Новое значение</param>
        void OverridePropertyValue(string propertyName, object value);
    }
}
