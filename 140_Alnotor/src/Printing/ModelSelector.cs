using System.IO;
using System.Net.Sockets;
using Alnotor.Printing.Labels;

namespace Alnotor.Printing
{
    /// <summary>
    /// Detects the attached printer by trying each command language in turn over one read/write
    /// stream; the first probe that yields a known model decides both the model name and the
    /// language.
    /// </summary>
    public static class ModelSelector
    {
        /// <summary>
        /// Выделение из считанной строки имени модели для езцпос принтеров
        /// </summary>
        /// <param name="str">Строка из принтера</param>
        /// <returns>Имя принтера или null</returns>
        static string CheckModelEscPos(string str)
        {
            // Model names come only from the search patterns of the loaded printer settings, so a
            // printer whose reply matches no configured pattern is treated as not found.
            string fined = PrintHelper.CheckModelForPattern(str);
            if (fined != null)
            {
                return fined;
            }

            Log.Write(string.Format(LR.GetLog("Not found model! Orig string {0}"), str), Log.LogType.Error);
            return null;
        }

        /// <summary>
        /// Выделение из считанной строки имени модели для cpcl принтеров
        /// </summary>
        /// <param name="str">Строка из принтера</param>
        /// <returns>Имя принтера или null</returns>
        static string CheckModelCPCL(string str)
        {
            string fined = PrintHelper.CheckModelForPattern(str);
            if (fined != null)
            {
                return fined;
            }

            Log.Write(string.Format(LR.GetLog("Not found model! Orig string {0}"), str), Log.LogType.Error);
            return null;
        }

        /// <summary>
        /// Выделение из считанной строки имени модели для zpl принтеров
        /// </summary>
        /// <param name="str">Строка из принтера</param>
        /// <returns>Имя принтера или null</returns>
        static PrinterModelAndLanguage CheckModelZPL(string str)
        {
            // The constructor parses the printer's key/value reply and leaves Model null when no
            // configured pattern matches the MDL value.
            PrinterModelAndLanguage fined = new PrinterModelAndLanguage(str);
            if (string.IsNullOrEmpty(fined.Model))
            {
                return null;
            }

            return fined;
        }

        /// <summary>
        /// Чтения имени принтера для принтеров с езцпоc языком
        /// </summary>
        /// <param name="stream">Поток для записи-чтения</param>
        /// <param name="result">Имя принтера или null</param>
        /// <returns>Удачно или нет была попытка</returns>
        static bool ReadModelEscPos(IWriteAndReadFromStream stream, out PrinterModelAndLanguage result)
        {
            // The ESC/POS probe is sent first because GetModel stops at the first success; a reply
            // that matches a pattern here wins even if the printer also speaks ZPL or CPCL.
            byte[] cmd = new byte[] { 0x1D, 0x49, 67 };// GS I C
            result = null;
            string readStr;
            if (!stream.WriteAndReadResponse(cmd, out readStr))
            {
                return false;
            }
            readStr = CheckModelEscPos(readStr);
            if (readStr == null)
            {
                return false;
            }

            // A match through the ESC/POS probe is recorded with the CPCL language, not EscPos;
            // anything that dispatches on Language will see CPCL for these printers.
            result = new PrinterModelAndLanguage(readStr, PrinterLanguageType.CPCL);
            return true;
        }

        /// <summary>
        /// Отправка команды для zpl принтера
        /// </summary>
        /// <param name="stream">Поток для записи-чтения</param>
        /// <param name="command">строковое описание команды</param>
        /// <param name="response">ответ учстрйоства или null</param>
        /// <returns>Прошла отправка удачно или нет</returns>
        static bool SendCommandZPL(IWriteAndReadFromStream stream, string command, out string response)
        {
            // ZPL commands are plain text, so the command string is sent as ASCII bytes.
            byte[] bcommand = System.Text.Encoding.ASCII.GetBytes(command);
            return stream.WriteAndReadResponse(bcommand, out response);
        }

        /// <summary>
        /// Чтение имени принтероа для zpl 
        /// </summary>
        /// <param name="stream">Поток для записи-чтения</param>
        /// <param name="result">Имя принтера или null</param>
        /// <returns>Удачно или нет была попытка</returns>
        static bool ReadModelZPL(IWriteAndReadFromStream stream, out PrinterModelAndLanguage result)
        {
            string answer = "";
            string model = null;
            result = null;

            // ~HQPP asks a ZPL printer for a multi-line key/value report; the MDL and CMD lines in
            // that report are what PrinterModelAndLanguage reads.
            if (SendCommandZPL(stream, "~HQPP", out answer))
            {
                model = answer.Trim();
                if (string.IsNullOrEmpty(model))
                {
                    return false;
                }

                // Returns true only when CheckModelZPL found a configured model; otherwise
                // GetModel goes on to try the CPCL probe.
                result = CheckModelZPL(model);
                return result != null;
            }
            return false;
        }

        /// <summary>
        /// Чтение имени принтера для cpcl 
        /// </summary>
        /// <param name="stream">Поток для записи-чтения</param>
        /// <param name="result">Имя принтера или null</param>
        /// <returns>Удачно или нет была попытка</returns>
        static bool ReadModelCPCL(IWriteAndReadFromStream stream, out PrinterModelAndLanguage result)
        {
            result = null;
            // This is the last probe tried; it runs only after both the ESC/POS and the ZPL
            // attempts have failed.
            byte[] cmd = new byte[] { 27, 118 };
            string answer = null;
            if (!stream.WriteAndReadResponse(cmd, out answer))
            {
                return false;
            }

            if (string.IsNullOrEmpty(answer))
            {
                return false;
            }

            answer = CheckModelCPCL(answer);
            if (answer == null)
            {
                return false;
            }

            result = new PrinterModelAndLanguage(answer, PrinterLanguageType.CPCL);
            return true;
        }

        /// <summary>
        /// Для потока проверяем - является ли он наследником IWriteAndReadFromStream и если нет - создаем новый поток
        /// </summary>
        /// <param name="stream1">Потоко для проверки</param>
        /// <returns>null - если новый поток нельзя сделать IWriteAndReadFromStream</returns>
        static IWriteAndReadFromStream CheckIWriteAndReadFromStream(Stream stream1)
        {
            // Streams that already support write-then-read are used as they are; only a
            // NetworkStream gets wrapped. Any other stream type cannot be probed and yields null.
            IWriteAndReadFromStream stream = stream1 as IWriteAndReadFromStream;
            if (stream != null)
            {
                return stream;
            }
            NetworkStream network = stream1 as NetworkStream;

            if (network != null)
            {
                return new NetworkStreamWriteAndReadResponse(network);
            }
            return null;
        }

        /// <summary>
        /// Выделение из потока имени принтера
        /// </summary>
        /// <param name="stream1">Поток компьютер-принтер</param>
        /// <returns> Имя принтера или null</returns>
        public static PrinterModelAndLanguage GetModel(Stream stream1)
        {
            PrinterModelAndLanguage result = null;

            IWriteAndReadFromStream stream = CheckIWriteAndReadFromStream(stream1);
            if (stream == null)
            {
                return result;
            }

            // The order is ESC/POS, ZPL, CPCL. Each probe writes to the same stream, so a reply
            // left over from one probe could reach the next one; changing the order changes which
            // model is reported.
            if (ReadModelEscPos(stream, out result))
            {
                return result;
            }
            if (ReadModelZPL(stream, out result))
            {
                return result;
            }
            if (ReadModelCPCL(stream, out result))
            {
                return result;
            }
            return null;
        }
    }
}
