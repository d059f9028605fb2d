namespace Alnotor.StatisticConnectors
{
    public class StatComConnection
    {
        /// <summary>
        /// Holds one call's record: its holding time, the published method name, and whether the
        /// call ended in an error.
        /// </summary>
        public StatComConnection(long timeCall, string methodName, bool isError)
        {
            TimeCall = timeCall;
            MethodName = methodName;
            this.isError = isError;
        }

        /// <summary>
        /// Время удержания вызова в минутах
        /// </summary>
        public long TimeCall { get; set; }
        /// <summary>
        /// Название публикации
        /// </summary>
        public string MethodName { get; set; }

        /// <summary>
        /// Был ли это вызов на ошибку
        /// </summary>
        public bool isError { get; set; }
    }
}
