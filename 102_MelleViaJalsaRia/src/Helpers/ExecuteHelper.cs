/*
 * Runs reader commands, given as delegates that return an int code, one at a time under a
 * process-wide lock and turns each code into a Result. When the throwing flag is set, an error
 * result becomes an InvalidOperationException that carries its summary. TestInitError checks the
 * Result of an initialisation call and throws if it failed.
 */
using System;
using System.Linq;
using Alnotor.Core.Hardware;
using Alnotor;
using MelleVia.JalsaRia.Common;

namespace MelleVia.JalsaRia.Helpers
{
    public class ExecuteHelper
    {
        /// <summary>
        /// Static and shared by every reader instance, so commands from different threads or
        /// readers never overlap.
        /// </summary>
        private static object glLock = new object();

        public static Result Execute(IReaderWrapper reader, bool throwingExeptionOnError, Func<Int32> readerCommand)
        {
            int subStatus = -1;
            return Execute(reader, throwingExeptionOnError, readerCommand, ref subStatus);
        }

        public static Result Execute(IReaderWrapper reader, bool throwingExeptionOnError, Func<Int32> readerCommand, ref int tagErrorCode)
        {
            lock (glLock)
            {
                int resultCode;
                try
                {
                    resultCode = readerCommand.Invoke();
                }
                catch (DllNotFoundException)
                {
                    throw new DllNotFoundException("Не найдена библиотека считывателя, проверьте наличие библиотеки в папке с программой");
                }

                // tagErrorCode is read only after the command runs, so a command lambda that fills
                // the caller's variable behind the ref gets its value into the Result.
                var result = new Result(resultCode, tagErrorCode);

                if (throwingExeptionOnError && result.Error)
                {
                    throw new InvalidOperationException("Ошибка при обращении к считывателю: " + result.ErrorSummary);
                }

                return result;
            }
        }

        public static void TestInitError(Result result)
        {
            // 48 is 0x30, listed as Communication error. When port names are found they are listed
            // in the message; otherwise the generic error below is thrown.
            if (result.ErrorCode == 48)
            {
                // возможно, что считыватель просто на другом порту
                string[] handles = IC_CP210X.GetComPortNames();
                if (handles != null && handles.Any())
                {
                    throw new InvalidOperationException(string.Format("Считыватель не найден. Вероятно, устройство имеет один из следующих COM портов: [{0}]. Попробуйте изменить номер порта на любой в диапазоне COM1..COM9", string.Join(", ", handles)));
                }
            }
            if (result.Error)
                throw new InvalidOperationException("Ошибка при инициализации считывателя. Возможно, считыватель не найден или уже используется. Info: " + result.ErrorSummary);
        }

    }
}
