using System;
using MelleVia.JalsaRia.Common;

namespace MelleVia.JalsaRia
{
    /// <summary>
    /// Ошибка чтения банка памяти метки
    /// </summary>
    public class ReadException : Exception
    {
        /// <summary>
        /// Ошибка чтения банка памяти метки
        /// </summary>
        public ReadException(Result readResult) : base(readResult.ErrorSummary)
        {
            // Keeps the full result so callers can check TagErrorCode, as the inventory loop does.
            ReadResult = readResult;
        }

        /// <summary>
        /// Детальная информация о результате выполнения команды
        /// </summary>
        public Result ReadResult { get; private set; }
    }
}
