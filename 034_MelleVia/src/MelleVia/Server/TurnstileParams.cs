using System;

namespace MelleVia.Server
{
    /// <summary>
    /// Параметры турникета
    /// </summary>
    public class TurnstileParams
    {
        /// <summary>
        /// Варианты нумерации турникетов
        /// </summary>
        public enum Direction
        {
            A,
            B
        }

        /// <summary>
        /// Создает уникальный ID турникета
        /// </summary>
        public TurnstileParams()
        {
            // Post-increment: the first instance gets "1" and the next "2". The counter starts at
            // 1 in each process, so IDs are unique only within one run.
            var idx = _lastIndex++;
            TurnstileId = idx.ToString();
        }

        /// <summary>
        /// Уникальный ID
        /// </summary>
        public string TurnstileId { get; set; }

        /// <summary>
        /// Имя турникета (комнаты 1) для отображения пользователю 
        /// </summary>
        public string TurnstileName { get; set; }

        /// <summary>
        /// Имя комнаты (комнаты 2) для отображения пользователю 
        /// </summary>
        public string RoomName { get; set; }

        /// <summary>
        /// Определяет, переход комната 1 - комната 2 соответствует нумерации B (переходу +) 
        /// или А (переходу -)
        /// </summary>
        public TurnstileParams.Direction TurnstileDirection { get; set; }

        /// <summary>
        /// Разрешает множественный пропуск
        /// </summary>
        public Boolean AllowRepeat { get; set; }

        /// <summary>
        /// Public and writable, so other code can reset or shift the numbering.
        /// </summary>
        public static int _lastIndex = 1;
    }
}
