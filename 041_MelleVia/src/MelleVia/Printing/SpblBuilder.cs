using System;
using System.Globalization;

namespace MelleVia.Printing
{
    /// <summary>
    /// Строитель последовательности команд для принтеров SATO (SPBL).
    /// </summary>
    /// <see cref="http://satous.com/fileuser/file/rfid/SATO_RZ400_RZ420_Programmers_Manual.pdf"/>
    public class SpblBuilder
    {
        /// <summary>
        /// A shared static buffer: building from two threads at once mixes up commands.
        /// </summary>
        private static string _command;

        /// <summary>
        /// Every builder method starts a fresh command wrapped in ESC A ... ESC Z.
        /// </summary>
        public static void Start()
        {
            const string CTRL_A = "\u001BA";
            _command = CTRL_A;
        }

        /// <summary>
        /// Returns null if Start was not called; the buffer is cleared so each command is returned
        /// once.
        /// </summary>
        public static string Stop()
        {
            if (_command == null)
                return null;

            const string CTRL_Z = "\u001BZ";
            Append(CTRL_Z);

            var res = _command;
            _command = null;
            return res;
        }

        public static Split_PC_EPC_Result Split_pc_epc(string pc_epc)
        {
            string pc = null;
            string epc = null;

            if (string.IsNullOrEmpty(pc_epc))
            {
                const string msg = "Строка, содержащая PC и EPC пустая или равна null.";

                return new Split_PC_EPC_Result(pc, epc, msg);
            }

            // The PC takes the first four hex characters; the string must be longer than that, so
            // at least one EPC character remains.
            const int start = 4;

            if (pc_epc.Length > start)
            {
                pc = pc_epc.Substring(0, start);
                epc = pc_epc.Substring(start);

                return new Split_PC_EPC_Result(pc, epc, null);
            }

            const string _msg = "Строка, содержащая PC и EPC имеет длину меньше ";

            return new Split_PC_EPC_Result(pc, epc, _msg + start);
        }

        /// <summary>
        /// Keeps the low nine bits of the PC, e.g. "3000" gives 0x3000 &amp; 0x1FF = 0, sent as
        /// "0".
        /// </summary>
        public static string GetToggleAndAttributesFrom(string pc)
        {
            const int val = 0x1ff;

            int result;

            bool tryParse = int.TryParse(pc, System.Globalization.NumberStyles.HexNumber, null, out result);

            return tryParse
                    ? (result & val).ToString("X")
                    : null;
        }

        /// <summary>
        /// Смещает метку на один плюс засект в точках до метки. В результате, после выполнения команды, принтер окажется на начале следующей метки.
        /// </summary>
        /// <returns>Строка команды.</returns>
        public static string MoveLabelForward()
        {
            Start();
            SpblBuilder.Add_MoveLabelForward();
            return SpblBuilder.Stop();
        }

        public static string MoveLabelAndReadTid(int points)
        {
            Start();
            SpblBuilder.Add_MoveLabelPoints(points);
            SpblBuilder.Add_ReadTid();
            return SpblBuilder.Stop();
        }

        /// <summary>
        /// A negative count moves the label backward, as the direction flag is chosen from the
        /// sign.
        /// </summary>
        public static string MoveLabel(int points)
        {
            /// для считывания tid нужно промотать метку вперед (если стоит зазор между метками) иначе номинально снепадает позиция метки на платтене считывания.
            /// чтобы не усложнять код и не вып. доп команды смотаем метку назад на расстояние зазора между метками.
            Start();
            Add_MoveLabelPoints(points);
            return SpblBuilder.Stop();
        }

        /// <summary>
        /// The absolute value is used, so this always moves forward.
        /// </summary>
        public static string MoveLabelForward(int points)
        {
            Start();
            Add_MoveLabelPoints(Math.Abs(points));
            return SpblBuilder.Stop();
        }

        public static string WriteEpc(string epc, string afi = null)
        {
            Start();
            SpblBuilder.Add_WriteEpc(epc, afi);
            return SpblBuilder.Stop();
        }

        /// <summary>
        /// Возвращает строку с командой, которая запрашивает epc и tid метки, с промоткой ленты в начало.
        /// </summary>
        /// <returns></returns>
        public static string ReadEpcTid()
        {
            // Query commands begin with DC2 and are sent without the ESC A/ESC Z frame.
            const string command = "\x12PJ,U1,U2,U4,NO";
            return command;
        }

        public static string ReadTid()
        {
            const string command = "\x12PJ,U2,NO";
            return command;
        }

        public static string SetPower(int writing, int reading)
        {
            Start();
            SpblBuilder.Add_SetPower(writing, reading);
            return SpblBuilder.Stop();
        }

        public static string GetStatus()
        {
            const string command = "\x12PG";
            return command;
        }

        public static string LabelPitchSize()
        {
            const string command = "\x12PN";
            return command;
        }

        public static string DeviceInfo()
        {
            const string command = "\x12PC";
            return command;
        }

        public static string SetSpeedMin()
        {
            return SetSpeed(2);
        }

        /// <summary>
        /// Устанавливает скорость в диапазоне 2 ... 10.
        /// </summary>
        public static string SetSpeed(byte speed)
        {
            int fromRangeValue;
            return SetSpeed(speed, out fromRangeValue);
        }

        /// <summary>
        /// Устанавливает скорость в диапазоне 2 ... 10.
        /// </summary>
        public static string SetSpeed(byte speed, out int fromRangeValue)
        {
            // Values outside 2..10 are clamped, e.g. 15 becomes 10 and 0 becomes 2; the value
            // actually used is returned.
            Start();

            if (speed < 2)
                fromRangeValue = 2;
            else if (speed > 10)
                fromRangeValue = 10;
            else
                fromRangeValue = speed;

            SpblBuilder.Add_PrintSpeed(fromRangeValue);
            return SpblBuilder.Stop();
        }

        /// <summary>
        /// Смещает метку на один плюс засект в точках до метки. В результате, после выполнения команды, принтер окажется на начале следующей метки.
        /// </summary>
        public static void Add_MoveLabelForward()
        {
            const string command = "\u001BIK0";
            Append(command);
        }

        /// <summary>
        /// Writes direction flag 1 for backward and 0 for forward, then the dot count, e.g. -24
        /// gives "ESC IK1,24".
        /// </summary>
        public static void Add_MoveLabelPoints(int points)
        {
            Append("\u001BIK");
            if (points < 0) 
                Append("1,");
            else 
                Append("0,");
            Append(Math.Abs(points).ToString());
        }

        public static void Add_ReadTid()
        {
            const string command = "\x12PJ,U2,NO";
            Append(command);
        }

        public static void Add_ReadEpcAndTid()
        {
            const string command = "\x12PJ,U1,U2,U4,NO";
            Append(command);
        }

        public static void Add_WriteEpc(string epc, string afi = null)
        {
            var e = "e:h";
            var command =
                e
                + ",epc:" + epc;

            // The afi field is added only when non-empty, and the command always ends with ";".
            if (!string.IsNullOrEmpty(afi))
                command +=
                    ",afi:" + afi;

            command += ";";
            Append("\u001BIP0" + command);
        }

        public static void Add_SetPower(int writing, int reading)
        {
            // Write power comes first, then read power, e.g. "ESC IP5200,180".
            Append("\u001BIP5" + writing + "," + reading);
        }

        /// <summary>
        /// Устанавливает скорость печати.
        /// </summary>
        /// <param name="speed">Это номер-представление скорости. У cl4nx номера 2,3,4,5 - соответствуют скоростям 2ips,3ips,4ips,5ips</param>
        public static void Add_PrintSpeed(int speed)
        {
            Append("\u001BCS" + speed);
        }

        /// <summary>
        /// Добавляет команду в буфер.
        /// </summary>
        private static void Append(string command)
        {
            _command += command;
        }
    }
}
