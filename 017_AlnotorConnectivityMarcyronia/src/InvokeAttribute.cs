using System;

namespace Alnotor.Connectivity.Marcyronia
{
    /// <summary>
    /// Метод вызываемый из плагина
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class InvokeMethod : Attribute
    {
        /// <summary>
        /// Наименование метода
        /// </summary>
        public string Name { get; set; } = default;
        /// <summary>
        /// Является ли результирующим
        /// </summary>
        public bool IsRederection { get; set; } = false;
        /// <summary>
        /// Таймаут вызова к функции
        /// </summary>
        public int Timeout { get; set; }
    }

    /// <summary>
    /// Атрибут свойств
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class InvokeProperty : Attribute
    {
        /// <summary>
        /// Наименование свойства
        /// </summary>
        public string Name { get; set; } = default!;
        /// <summary>
        /// Обязательно к заполению
        /// </summary>
        public bool Required { get; set; } = default!;
        /// <summary>
        /// Тип свойства
        /// </summary>
        public InvokePropertyType PropertyType { get; set; } = InvokePropertyType.Argument;
        /// <summary>
        /// Описание свойства
        /// </summary>
        public string? Discription { get; set; } = default!;
    }
}
