namespace MelleVia.Server
{
    /// <summary>
    /// Параметры режима "бездействия"
    /// </summary>
    public class RfidServerDisabledModeParams : RfidServerBaseModeParams
    {
        /// <summary>
        /// Имя режима для отображения
        /// </summary>
        public const  string MODE_NAME = "бездействие";

        /// <summary>
        /// Имя режима для отображения
        /// </summary>
        public override string ModeName
        {
            get { return MODE_NAME; }
        }

        /// <summary>
        /// Класс задачи для данного режима
        /// </summary>
        public override string ModeTaskClassName
        {
            // A null task class name means this mode runs no task; StartLookup below does nothing
            // either.
            get { return null; }
        }

        /// <summary>
        /// Запускает задачу
        /// </summary>
        public override void StartLookup(RfidReader reader)
        {
        }
    }
}
