using System;
using System.Diagnostics;
using System.IO;
using EmergencyLevel = Alnotor.Marcyronia.EmergencyLevel;

namespace Alnotor.Connectivity.Marcyronia
{
    /// <summary>
    /// Объект, выполняющий действия в случае аварийной ситуации - для дополнительного оповещения администратора,
    /// чтобы он быстрее узнал о проблеме.
    /// </summary>
    public class EmergencyState2
    {
        private static EmergencyLevel level = EmergencyLevel.No;
        private static Exception lastException;
        private static string theDrive;

        /// <summary>
        /// Обрабатывает ИСКЛЮЧЕНИЕ с токи зрения того, что оно аварийное.
        /// </summary>
        public static void Enter(Exception exception, string folder)
        {
            lastException = exception;

            Path.GetPathRoot(folder);
            System.IO.DriveInfo drive = new DriveInfo(folder);
            var testFree = drive.AvailableFreeSpace;
            // Below 1000 free bytes the level is Critical; otherwise it is Error. Either way,
            // level is no longer None.
            if (testFree < 1000)
                level = EmergencyLevel.Critical;
            else
                level = EmergencyLevel.Error;

            LogWrite("Критическая ситуация на диске " + drive + ". Доступно " + testFree + " байт.", Alnotor.Log.LogType.Error);
        }

        /// <summary>
        /// Действия, выполняемые всегда - запись в журнал сообщения.
        /// 
        /// Но перед этим, если level == Critical - дополнительное действие: запись в системный Event Log.
        /// </summary>
        private static void LogWrite(string text, Alnotor.Log.LogType loglevel = Alnotor.Log.LogType.Error)
        {
            // If the event log write throws, the ordinary log entry below is still written.
            if (level == EmergencyLevel.Critical)
            {
                // нулевой уровень, критический
                try
                {
                    EventLog.WriteEntry("ZALVAVIK", text);
                }
                catch (Exception)
                {
                }
            }
            
            Alnotor.Log.Write(text, loglevel);
        }
        
        internal static void CheckAndThrow()
        {
            // Only this class can set level, and nothing here returns it to None, so after any
            // Enter every call throws.
            if (level != EmergencyLevel.No) throw new Exception(Alnotor.LR.Get("Серевер находится в аварийном состоянии. Дисковые операции затруднены или невозможны. Срочно обратитесь к администратору сервера."));
        }
    }
}
