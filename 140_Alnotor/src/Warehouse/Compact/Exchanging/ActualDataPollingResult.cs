using System.Collections.Generic;
using Alnotor.Platform.Exchange.ViewModels;

namespace Alnotor.Warehouse.Compact.Exchanging
{
    /// <summary>
    /// Результат выполнения ActualDataPollingService
    /// </summary>
    public class ActualDataPollingResult
    {
        /// <summary>
        /// Успешность выполнения
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Список файлов для обновления
        /// </summary>
        public IList<ContentFileInfo> Files { get; set; }

        /// <summary>
        /// Был ли достигнут таймаут
        /// </summary>
        public bool TimedOut { get; set; }

        /// <summary>
        /// Количество выполненных попыток
        /// </summary>
        public int AttemptsCount { get; set; }

        /// <summary>
        /// Последний статус обмена с сервера
        /// </summary>
        public string LastStatus { get; set; }

        /// <summary>
        /// Сообщение об ошибке (если есть)
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Создаёт успешный результат
        /// </summary>
        public static ActualDataPollingResult CreateSuccess(
            IList<ContentFileInfo> files,
            int attemptsCount,
            string lastStatus)
        {
            // Files is whatever the caller passes; the polling service never passes null.
            return new ActualDataPollingResult
            {
                Success = true,
                Files = files,
                TimedOut = false,
                AttemptsCount = attemptsCount,
                LastStatus = lastStatus
            };
        }

        /// <summary>
        /// Создаёт результат с таймаутом
        /// </summary>
        public static ActualDataPollingResult CreateTimeout(int attemptsCount, string lastStatus)
        {
            // Timeout and failure results always carry an empty list, never null, so callers can
            // read Files.Count safely.
            return new ActualDataPollingResult
            {
                Success = false,
                Files = new List<ContentFileInfo>(),
                TimedOut = true,
                AttemptsCount = attemptsCount,
                LastStatus = lastStatus
            };
        }

        /// <summary>
        /// Создаёт результат с ошибкой
        /// </summary>
        public static ActualDataPollingResult CreateFailure(string errorMessage, int attemptsCount, string lastStatus)
        {
            return new ActualDataPollingResult
            {
                Success = false,
                Files = new List<ContentFileInfo>(),
                TimedOut = false,
                AttemptsCount = attemptsCount,
                LastStatus = lastStatus,
                ErrorMessage = errorMessage
            };
        }
    }
}
