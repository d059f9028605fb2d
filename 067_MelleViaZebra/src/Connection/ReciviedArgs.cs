namespace MelleVia.Zebra.Connection
{
    /// <summary>
    /// Carries one received line to OnRecivied handlers.
    /// </summary>
    public class ReciviedArgs
    {
        /// <summary>
        /// The line is stored as given; Handled starts false.
        /// </summary>
        public ReciviedArgs(string line)
        {
            Message = line;
        }

        /// <summary>
        /// Сообщение было обработанно системой или нет.
        /// </summary>
        public bool Handled { get; set; }

        /// <summary>
        /// Полученное сообщение.
        /// </summary>
        public string Message { get; set; }
    }
}
