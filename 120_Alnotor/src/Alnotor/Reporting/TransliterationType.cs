namespace Alnotor.Reporting
{
    /// <summary>
    /// Типы транслитерации.
    /// Пока поддерживаем только ГОСТ (по умолчанию) и ISO
    /// </summary>
    public enum TransliterationType
    {
        /// <summary>
        /// Транслитерация по ГОСТ
        /// </summary>
        Gost,

        /// <summary>
        /// Транслитерация по ISO
        /// </summary>
        ISO
    }
}
