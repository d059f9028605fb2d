namespace Alnotor.Warehouse
{
    /// <summary>
    /// Пара смещений в реиндексируемом файле.
    /// </summary>
    public struct DualOffset
    {
        /// <summary>
        /// Первое смещение в файле.
        /// </summary>
        /// <seealso cref="Second"/>
        public int First;
        /// <summary>
        /// Второе смещение в файле.
        /// </summary>
        /// <seealso cref="First"/>
        public int Second;

        /// <summary>
        /// Инициализирует новый экземпляр.
        /// </summary>
        /// <param name="first">Первое смещение в файле.</param>
        /// <param name="second">Второе смещение в файле.</param>
        public DualOffset(int first, int second)
        {
            this.First = first;
            this.Second = second;
        }

    }
}
