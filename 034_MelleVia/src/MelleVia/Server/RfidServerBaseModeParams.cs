using System.Collections.Generic;

namespace MelleVia.Server
{

    /// <summary>
    /// Базовый класс для хранения различных режимов работы сервера
    /// </summary>
    public abstract class RfidServerBaseModeParams
    {
        /// <summary>
        /// Имя режима для отображения администратору
        /// </summary>
        public virtual string ModeName
        {
            // Empty unless a subclass overrides it; every mode shown here does.
            get { return ""; }
        }

        /// <summary>
        /// Класс задачи для данного режима
        /// </summary>
        public abstract string ModeTaskClassName
        {
            get;
        }

        /// <summary>
        /// Возвращает допустимые в данной версии сервера параметры запуска задач
        /// </summary>
        public static List<RfidServerBaseModeParams> GetSelectParams()
        {
            // Fresh objects on each call, so edits to the returned defaults never reach the stored
            // modes. Unlike the storage defaults, this list includes access control.
            return new List<RfidServerBaseModeParams>
                       {
                            new RfidServerDisabledModeParams(),  //Всегда доступен!
                            new RfidServerReadingModeParams(),  //В этой версии - всегда доступен!
                            new RfidServerAntiTheftModeParams(), //В этой версии - всегда доступен!
                            new RfidServerAccessControlSystemModeParams(), //В этой версии - всегда доступен!
                       };
        }        

        /// <summary>
        /// Запускает задачу
        /// </summary>
        public abstract void StartLookup(RfidReader reader);
    }
}
