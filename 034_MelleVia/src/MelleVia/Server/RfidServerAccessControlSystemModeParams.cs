namespace MelleVia.Server
{
    /// <summary>
    /// Параметры режима контроля доступа
    /// </summary>
    public class RfidServerAccessControlSystemModeParams : RfidServerReadingModeParams
    {
        /// <summary>
        /// Имя режима для отображения
        /// </summary>
        public const string MODE_NAME_EX = "контроль доступа";

        /// <summary>
        /// Создает дефолтные параметры
        /// </summary>
        public RfidServerAccessControlSystemModeParams()
        {
            // Both nested parameter objects are created here, so a new access-control mode never
            // exposes them as null.
            AccessContorlSystemParams = new RfidServerAccessContorlSystemParams();
            // Each new TurnstileParams takes the next value of the shared static counter, so every
            // construction of this mode advances turnstile IDs.
            TurnstileParams = new TurnstileParams();
        }

        /// <summary>
        /// Параметры режима контроля доступа
        /// </summary>
        public RfidServerAccessContorlSystemParams AccessContorlSystemParams { get; set; }

        /// <summary>
        /// Параметры турникетов
        /// </summary>
        public TurnstileParams TurnstileParams { get; set; }
        /// <summary>
        /// Имя режима для отображения администратору
        /// </summary>
        public override string ModeName
        {
            get { return MODE_NAME_EX; }
        }

        /// <summary>
        /// Класс задачи для данного режима
        /// </summary>
        public override string ModeTaskClassName
        {
            // The task class is named as plain text, so it does not follow a rename of that class.
            get { return "RfidServerReaderAccessControlSystemTask"; }
        }
    }
}
