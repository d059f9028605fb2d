namespace System
{
    /// <summary>
    /// Расширения для исключения
    /// </summary>
    public static class ExceptionExt
    {
        /// <summary>
        /// Получить последнее вложенное сообщение об ошибке
        /// </summary>
        public static string GetLastMessage(this Exception ex)
        {
            if (ex == null)
                return null;

            // Walks to the innermost exception, so wrapper messages are discarded.
            while (ex.InnerException != null)
                ex = ex.InnerException;

            return ex.Message;
        }
    }
}
