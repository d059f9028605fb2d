/*
 * Turns printer command text into an Instruction. CreateInstruction splits the source into
 * CRLF-separated lines, matches each line to the first prototype in AllKindOfCommands whose Name
 * begins it, builds a fresh instance of that type through reflection, then cuts each line's
 * remainder at commas into StringParameters. Labels are derived twice: as lists of parsed commands
 * bounded by GK commands, and as raw text between pairs of GK"SSGFX000" markers, repeated for a W
 * copy count. The static prototype collections are shared by all callers and only read here.
 * Further helpers extract or swap an embedded GM"SSGFX000" payload and render raw reply bytes as
 * text.
 */
using MelleVia.Printing.PPLE.Commands;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MelleVia.Printing.PPLE
{
    /// <summary>
    /// Holds shared static prototypes; the parser reads only their Name and runtime type and never
    /// hands these instances out.
    /// </summary>
    public static class PPLECommandsContainer
    {
        /// <summary>
        /// Order matters: DetermineCommands takes the first entry whose Name prefixes the line, so
        /// ZS, TD or WA sit before Z, T and W, which would otherwise claim those lines. StartsWith
        /// is case-sensitive, so q and Q stay distinct. A line matching no entry is dropped.
        /// </summary>
        public static List<PPLECommand> AllKindOfCommands = new List<PPLECommand>()
        {
            new GK_DELETE_GRAPHIC(),
            new GM(),
            new EI(),
            new EK(),
            new ES(),
            new FE(),
            new FI(),
            new FK(),
            new FR(),
            new FS(),
            new GG(),
            new GI(),
            new GW(),
            new JB(),
            new JB(),
            new JF(),
            new LE(),
            new LO(),
            new LW(),
            new WA(),
            new TD(),
            new TS(),
            new TT(),
            new UN(),
            new US(),
            new ZS(),
            new ZN(),
            new Z(),
            new N(),
            new Q(),
            new T(),
            new W(),
            new I(),
            new R(),
            new V(),
            new X(),
            new S(),
            new O(),
            new Q(),
            new q_Lowercase(),
            new B_Uppercase(),
            new b(),
            new C(),
            new H_SET_THE_PRINTING_BLACKNESS(),
            new U(),
        };

        /// <summary>
        /// Maps each CommandsType to one prototype for CreateCommand; it also carries HQ and RR,
        /// which the prefix list above does not contain.
        /// </summary>
        public static Dictionary<CommandsType, PPLECommand> CommandsContainer = new Dictionary<CommandsType, PPLECommand>()
        {
            {CommandsType.EI, new EI() },
            {CommandsType.EK, new EK() },
            {CommandsType.ES, new ES() },
            {CommandsType.FE, new FE() },
            {CommandsType.FI, new FI() },
            {CommandsType.FK, new FK() },
            {CommandsType.FR, new FR() },
            {CommandsType.FS, new FS() },
            {CommandsType.GG, new GG() },
            {CommandsType.GI, new GI() },
            {CommandsType.GK, new GK_DELETE_GRAPHIC() },
            {CommandsType.GM, new GM() },
            {CommandsType.GW, new GW() },
            {CommandsType.JB, new JB() },
            {CommandsType.JF, new JF() },
            {CommandsType.LE, new LE() },
            {CommandsType.LO, new LO() },
            {CommandsType.LW, new LW() },
            {CommandsType.WA, new WA() },
            {CommandsType.TD, new TD() },
            {CommandsType.TS, new TS() },
            {CommandsType.TT, new TT() },
            {CommandsType.UN, new UN() },
            {CommandsType.US, new US() },
            {CommandsType.ZS, new ZS() },
            {CommandsType.ZN, new ZN() },
            {CommandsType.HQ, new HQ() },
            {CommandsType.RR, new RR() },
            {CommandsType.T, new T() },
            {CommandsType.B, new B_Uppercase() },
            {CommandsType.b, new b() },
            {CommandsType.H, new H_SET_THE_PRINTING_BLACKNESS() },
            {CommandsType.I, new I() },
            {CommandsType.N, new N() },
            {CommandsType.O, new O() },
            {CommandsType.W, new W() },
            {CommandsType.Q, new Q() },
            {CommandsType.q, new q_Lowercase() },
            {CommandsType.R, new R() },
            {CommandsType.S, new S() },
            {CommandsType.U, new U() },
            {CommandsType.V, new V() },
            {CommandsType.X, new X() },
            {CommandsType.Z, new Z() },
        };

        /// <summary>
        /// Member case is significant: B and b, Q and q are separate members.
        /// </summary>
        public enum CommandsType
        {
            EI,
            EK,
            ES,
            FE,
            FI,
            FK,
            FR,
            FS,
            GG,
            GI,
            GK,
            GM,
            GW,
            JB,
            JF,
            LE,
            LO,
            LW,
            WA,
            TD,
            TS,
            TT,
            UN,
            US,
            ZS,
            ZN,
            HQ,
            RR,
            T,
            B,
            b,
            H,
            I,
            N,
            O,
            W,
            Q,
            q,
            R,
            S,
            U,
            V,
            X,
            Z
        }
    }



    /// <summary>
    /// Filled by PPLEParser.CreateInstruction; the backing lists start empty, so a fresh instance
    /// yields no null lists unless a setter assigns null.
    /// </summary>
    public class Instruction
    {
        private string _souceString;
        public string SourceString
        {
            get { return _souceString; }
            set { _souceString = value; }
        }

        public List<PPLECommand> ObjectCommands
        {
            get { return _commands; }
            set { _commands = value; }
        }
        /// <summary>
        /// Each inner list is one GK-bounded run of commands built by DetermineObjectLabels.
        /// </summary>
        public List<List<PPLECommand>> ObjectLabels
        {
            get { return _labels; }
            set { _labels = value; }
        }

        /// <summary>
        /// Text labels from DetermineStringLabels, each beginning with the setup text found before
        /// the first GK"SSGFX000".
        /// </summary>
        public List<string> StringLabels
        {
            get { return _labelsString; }
            set { _labelsString = value; }
        }

        private List<string> _labelsString = new List<string>();
        private List<PPLECommand> _commands = new List<PPLECommand>();
        private List<List<PPLECommand>> _labels = new List<List<PPLECommand>>();


        public Instruction()
        {

        }

        public Instruction(string sourceString)
        {
            SourceString = sourceString;
        }
    }

    public static class PPLEParser
    {
        //User when use need to create commands container
        public static PPLECommand CreateCommand(PPLECommandsContainer.CommandsType commandsType, params string[] parameters)
        {
            PPLECommand command;

            // The prototype only supplies its type and name; a key without an entry leaves command
            // null.
            PPLECommandsContainer.CommandsContainer.TryGetValue(commandsType, out command);

            // Resolves to the params overload, so Activator receives the name plus the whole array
            // as one second argument.
            return CreateCommandByType(command, parameters);
        }

        public static Instruction CreateInstruction(string sourceString)
        {
            var instruction = new Instruction(sourceString);

            // Must run in this order: DetermineParameters and the object-label pass read
            // ObjectCommands, which DetermineCommands fills; the string-label pass uses only
            // SourceString.
            DetermineCommands(instruction);
            DetermineParameters(instruction);
            DetermineLabels(instruction);

            return instruction;
        }


        public static void DetermineCommands(Instruction instruction)
        {
            // Splits only on CRLF; two commands separated by a bare LF stay on one line and are
            // matched as one. Empty lines match no name and vanish.
            var splitArrayInstruction = new Regex("\r\n").Split(instruction.SourceString);

            foreach (var specialCommand in splitArrayInstruction)
            {
                foreach (var command in PPLECommandsContainer.AllKindOfCommands)
                {
                    // The first prefix match wins and break stops the search, so each line yields
                    // at most one command.
                    if (specialCommand.StartsWith(command.Name))
                    {
                        // A new instance is built from the prototype's type, so the shared
                        // prototype never receives this line's source or parameters.
                        instruction.ObjectCommands.Add(CreateCommandByType(command, specialCommand));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Chosen by DetermineCommands because a single string fits this overload exactly; it needs
        /// a public (string name, string sourceString) constructor like the one each command class
        /// above declares.
        /// </summary>
        private static PPLECommand CreateCommandByType(PPLECommand command, string sourceString)
        {
            return (PPLECommand) Activator.CreateInstance(command.GetType(), command.Name, sourceString);
        }

        private static PPLECommand CreateCommandByType(PPLECommand command, params string[] paramaeters)
        {
            // Activator gets two arguments, the name and the string array itself, so the target
            // type needs a public constructor of shape (string, string[]); otherwise
            // CreateInstance throws MissingMethodException.
            return (PPLECommand) Activator.CreateInstance(command.GetType(), command.Name, paramaeters); 
        }



        public static void DetermineParameters(Instruction instruction)
        {
            if (instruction != null)
            {
                foreach (var command in instruction.ObjectCommands)
                {
                    // Drops exactly Name.Length characters, e.g. source "H10" with Name "H" leaves
                    // "10"; DetermineCommands only kept lines starting with that name.
                    var listParamsWithoutCommandName = command.SourceString.Substring(command.Name.Length);

                    // Every piece is kept, empty ones too: a bare "N" line gives one empty
                    // parameter, and commas inside quotes split as well. Running this twice on one
                    // instruction appends the pieces again.
                    foreach (var parametersPart in listParamsWithoutCommandName.Split(','))
                    {
                        command.StringParameters.Add(parametersPart);
                    }
                }
            }
        }

        public static void DetermineLabels(Instruction instruction)
        {
            // Any exception is swallowed. ObjectLabels is assigned first, so if the text pass
            // throws, ObjectLabels is already updated while StringLabels keeps its previous value,
            // the empty list on a new Instruction.
            try
            {

                if (instruction != null)
                {
                    instruction.ObjectLabels = DetermineObjectLabels(instruction);
                    instruction.StringLabels = DetermineStringLabels(instruction.SourceString);
                }

            }

            catch (Exception)
            {
            }
        }


        public static List<List<PPLECommand>> DetermineObjectLabels(Instruction instruction)
        {
            try
            {
                // i indexes the open group and only advances after a closing GK, so listLabels[i]
                // exists whenever it is written.
                int i = 0;
                bool labelIsCurrent = false;


                // Used only for its Name, "GK".
                PPLECommand end = new GK_DELETE_GRAPHIC();

                List<List<PPLECommand>> listLabels = new List<List<PPLECommand>>();

                // GK commands alternate between opening and closing a group, both ends included,
                // and commands outside a pair are skipped. For N, GK, q, GK, GK, X the result is
                // [[GK, q, GK], [GK, X]]: an unmatched last GK leaves its group open with
                // everything after it.
                foreach (var command in instruction.ObjectCommands)
                {
                    // A null entry makes the nullable bool null and .Value throw
                    // InvalidOperationException, which the catch rethrows.
                    if ((command?.Name.Equals(end.Name)).Value)
                    {
                        if (!labelIsCurrent)
                        {
                            listLabels.Add(new List<PPLECommand>());
                            listLabels[i].Add(command);
                            labelIsCurrent = true;
                        }
                        else
                        {
                            labelIsCurrent = false;
                            listLabels[i].Add(command);
                            i++;
                        }
                    }
                    else
                    {
                        if (labelIsCurrent)
                        {
                            listLabels[i].Add(command);
                        }
                    }
                }
                return listLabels;
            }

            catch (Exception)
            {
                throw;
            }

        }


        public static List<string> DetermineStringLabels(string sourceString)
        {
            try
            {
                List<string> listLables = new List<string>();

                // This marker is 12 characters long; labels are cut between successive pairs of
                // it.
                string imageCommandName = "GK\"SSGFX000\"";

                int startIndexOfFindCommandName = 0;
                int endIndexOfFindCommandName = 0;
                string currentLabel = null;
                int shiftIndexOfLabel = 0;
                int labelCopies = 1;

                // Setup text before the first marker; without any marker DetermineLabelParams
                // throws ArgumentOutOfRangeException.
                string labelParams = DetermineLabelParams(sourceString);
                // True when the source has no CRLF followed by W1; only then are copies multiplied
                // and rewritten.
                bool isPrintingLabelCopies = IsPrintingLabelCopies(sourceString);

                currentLabel = sourceString.Substring(0);

                // Reads the number after the first CRLF W, e.g. 3 for a W3 line.
                if (isPrintingLabelCopies)
                    labelCopies = DetermineLabelCopies(sourceString);

                // Each pass needs two markers: it takes the text from the start of the first
                // through the end of the second, then removes everything up to that end, so text
                // between pairs is dropped. Example: markers at 40 and 100 give a slice of 100 -
                // 40 + 12 = 72 characters covering 40..111, and Remove(0, 112) keeps the rest. A
                // lone final marker ends the loop.
                while (sourceString.IndexOf(imageCommandName) != -1)
                {
                    startIndexOfFindCommandName = sourceString.IndexOf(imageCommandName);
                    shiftIndexOfLabel = startIndexOfFindCommandName + imageCommandName.Length;
                    endIndexOfFindCommandName = sourceString.IndexOf(imageCommandName, shiftIndexOfLabel);

                    if (endIndexOfFindCommandName != -1)
                    {
                        currentLabel = sourceString.Substring(startIndexOfFindCommandName, endIndexOfFindCommandName - startIndexOfFindCommandName + imageCommandName.Length);

                        sourceString = sourceString.Remove(0, currentLabel.Length + startIndexOfFindCommandName);

                        // Each slice is stored labelCopies times with the setup prefix; with W3,
                        // two marker pairs give six entries.
                        for (int i = 0; i < labelCopies; i++)
                        {
                            listLables.Add(labelParams + currentLabel);
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                // Each entry's W line is then rewritten to W1 and the setup prefix is prepended
                // once more.
                if (isPrintingLabelCopies)
                    listLables = HandleLabelCopies(listLables, labelParams);


                return listLables;
            }

            catch (Exception)
            {
                throw;
            }

        }


        /// <summary>
        /// Returns everything before the first GK"SSGFX000", or an empty string when the text
        /// starts with it.
        /// </summary>
        private static string DetermineLabelParams(string label)
        {
            string imageCommand = "GK\"SSGFX000\"";
            return label.Substring(0, label.IndexOf(imageCommand));
        }

        /// <summary>
        /// For a header line GM"SSGFX000"5, then LF, then ABCDE, the count after the header's last
        /// quote is 5 and the five characters ABCDE are returned. int.Parse accepts a trailing CR,
        /// so CRLF headers also work; the length is counted in string characters.
        /// </summary>
        public static string GetOnlyImage(string label)
        {
            //индекс с которого начинается заливка файлом с картинкой
            var imageCommand = "GM\"SSGFX000\"";
            // This looks for GM, not the GK marker used for labels; if it is absent, IndexOf
            // returns -1 and the following calls throw ArgumentOutOfRangeException.
            var imageCommandIndex = label.IndexOf(imageCommand);

            //Достаем строку которая содержит мета информацию о файле
            var addCommandParams = label.Substring(imageCommandIndex, label.IndexOf('\n', imageCommandIndex) - imageCommandIndex);

            //Индекс с которого начинается количество байт
            var lenghtIndex = addCommandParams.LastIndexOf("\"");

            //Количество байт занимаемое файлом
            var imageBytesCount = int.Parse(addCommandParams.Substring(lenghtIndex + 1));

            //первый \n это как символ переноса на новую строчку. А второй \n находится в конце мета-информации файла
            return label.Substring(label.IndexOf('\n', imageCommandIndex) + 1, imageBytesCount);
        }

        /// <summary>
        /// The replaced span starts right after the header's last quote and runs through the
        /// payload, so it holds the count, the line break and the data: with GM"SSGFX000"5, LF,
        /// ABCDE the span is 5, LF, ABCDE, and toLabel XYZ turns it into 3, LF, XYZ, LF.
        /// </summary>
        public static string ReplaceImage(string label, string toLabel)
        {
            //индекс с которого начинается заливка файлом с картинкой
            var imageCommand = "GM\"SSGFX000\"";
            var imageCommandIndex = label.IndexOf(imageCommand);

            //Достаем строку которая содержит мета информацию о файле
            var addCommandParams = label.Substring(imageCommandIndex, label.IndexOf('\n', imageCommandIndex) - imageCommandIndex);

            //Индекс с которого начинается количество байт
            var lenghtIndex = addCommandParams.LastIndexOf("\"");

            //Количество байт занимаемое файлом
            var imageBytesCount = int.Parse(addCommandParams.Substring(lenghtIndex + 1));

            //Сама картинка
            var image = label.Substring(imageCommandIndex + lenghtIndex + 1, label.IndexOf('\n', imageCommandIndex) + imageBytesCount - imageCommandIndex - lenghtIndex);

            // The new count is toLabel.Length in characters, and a LF is appended after the data.
            toLabel = toLabel.Length + "\n" + toLabel + "\n";

            // String.Replace swaps every occurrence of that span in label, not only the one
            // located above.
            return label.Replace(image, toLabel);
        }

        private static List<string> HandleLabelCopies(IEnumerable<string> labels, string labelParams)
        {
            List<string> resultList = new List<string>();
            // For a label containing CRLF W3 CRLF, the +2 lands on W, the slice up to the next
            // CRLF is W3, and every W3 in the label becomes W1; Replace is global, so matching
            // text elsewhere in the label changes too.
            foreach (var label in labels)
            {
                //Нашли W
                int WParameterIndex = label.IndexOf("\r\nW") + 2;
                //Нашли индекс начала после W
                int _WParameterIndex = label.IndexOf("\r\n", WParameterIndex);
                //Вырезаем WВсё_Такое
                string cutW = label.Substring(WParameterIndex, _WParameterIndex - WParameterIndex);
                //Заменяем W кол-ва копий, изображения на W1 чтобы напечатать даже очень бесполезную копию
                string label_v_1 = label.Replace(cutW, "W1");
                //Добавляем параметры для попугаев из первоначального набора параметров
                resultList.Add(labelParams + label_v_1);
            }
            return resultList;
        }

        private static int DetermineLabelCopies(string sourceString)
        {
            // +3 skips CR, LF and W, so CRLF W3 CRLF parses to 3; any further text on that line,
            // such as a comma, makes int.Parse throw FormatException.
            var WParameterIndex = sourceString.IndexOf("\r\nW") + 3;
            var _WParameterIndex = sourceString.IndexOf("\r\n", WParameterIndex);
            return int.Parse(sourceString.Substring(WParameterIndex, _WParameterIndex - WParameterIndex));
        }

        private static bool IsPrintingLabelCopies(string sourceString)
        {
            // A plain substring test: a source with CRLF W3 returns true, one with CRLF W1 returns
            // false.
            return sourceString.IndexOf("\r\nW1") == -1;
        }

        /// <summary>
        /// получение текстового ответа от принтера, с учетом спец символов
        /// </summary>
        /// <param name="data">принятый массив</param>
        /// <param name="n">кол-во значащих байтов в массиве</param>
        /// <returns></returns>
        public static string GetStringAnswer(byte[] data, int n)
        {
            int i;
            StringBuilder asAnswer = new StringBuilder();
            // Reads only the first n bytes; n above data.Length throws IndexOutOfRangeException.
            for (i = 0; i < n; i++)
            {
                //если требуется конвертация кода символа в его вид
                if ((data[i] < 32) &&
                    (data[i] != 10) &&
                    (data[i] != 13))
                {
                    asAnswer.Append("<");
                    asAnswer.Append(data[i].ToString("X2"));
                    asAnswer.Append(">");
                }
                else
                {
                    // Convert.ToChar gives the char with the same code, so bytes 0 to 255 map one
                    // to one as in Latin-1.
                    asAnswer.Append(Convert.ToChar(data[i]));
                }
            }

            return asAnswer.ToString();
        }
    }
}
