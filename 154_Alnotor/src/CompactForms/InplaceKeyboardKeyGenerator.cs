/*
 * Turns key strings from an on-screen keyboard into synthetic input for whichever window has
 * focus. ProcessKeyCode is the entry point: strings starting with "#" go to
 * ProcessKeyNamedCommand, which runs a small set of editing actions. Any other string goes to
 * PostAnotherDirection, which sends a single letter through Win32 SendInput as a Unicode character
 * and passes everything else to SendKeys. The class keeps no state.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.CompactForms.WindowsInput.Native;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Класс отвечает за генерацию нажатий кнопок клавиатуры, которые вызываются поограммно на встроенной 
    /// клавиатуре
    /// </summary>
    public class InplaceKeyboardKeyGenerator
    {
        /// <summary>
        /// The size argument gets Marshal.SizeOf(INPUT), which lets Windows check that the
        /// marshalled struct layout matches what it expects.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern uint SendInput(uint numberOfInputs, INPUT[] inputs, int sizeOfInputStructure);
        public const string NAMED_COMMAND_PREFIX = "#";

        public static void PostCharKey(char s)
        {
            INPUT[] inputs = new INPUT[1];
            inputs[0].Type = (uint)InputType.INPUT_KEYBOARD;
            inputs[0].Data.Keyboard.KeyCode = 0;
            // With the UNICODE flag, Windows reads the UTF-16 code unit from Scan and requires
            // KeyCode to be 0.
            inputs[0].Data.Keyboard.Scan = s;
            inputs[0].Data.Keyboard.Flags = (uint)KeyboardFlag.UNICODE;
            inputs[0].Data.Keyboard.Time = 0;
            inputs[0].Data.Keyboard.ExtraInfo = IntPtr.Zero;

            SendInput((uint)inputs.Length, inputs, Marshal.SizeOf(typeof(INPUT)));
        }

        public static void PostKeyVKCode(int keycode)
        {
            INPUT[] inputs = new INPUT[1];
            inputs[0].Type = (uint)InputType.INPUT_KEYBOARD;
            // The int is cast to ushort, so values above 65535 wrap around.
            inputs[0].Data.Keyboard.KeyCode = (ushort)keycode;
            inputs[0].Data.Keyboard.Scan = 0;
            // Flags of 0 make this a key-down event identified by the virtual-key code alone.
            inputs[0].Data.Keyboard.Flags = 0;
            inputs[0].Data.Keyboard.Time = 0;
            inputs[0].Data.Keyboard.ExtraInfo = IntPtr.Zero;

            SendInput((uint)inputs.Length, inputs, Marshal.SizeOf(typeof(INPUT)));
        }
        
        public static void DoKeyClear()
        {
            System.Windows.Forms.SendKeys.Send("{BS}");
        }

        public static void DoKeySpace()
        {
            System.Windows.Forms.SendKeys.Send(" ");
        }
        public static void DoKeyClearAll()
        {
            // In SendKeys syntax, Home moves to the start of the line and Shift+End selects to its
            // end; Delete then removes the selection.
            System.Windows.Forms.SendKeys.Send("{HOME}+{END}{DELETE}");
        }

        public static void DoKeyEnter()
        {
        }

        static void PostAnotherDirection(string direction)
        {
            // For example, "a" goes through SendInput, while "1", "{TAB}" or "+" go to SendKeys
            // and follow its syntax ("+" there means Shift).
            if (!String.IsNullOrEmpty(direction) && direction.Length == 1 && Char.IsLetter(direction[0]))
            {
                PostCharKey(direction[0]);
            }
            else
            {
                System.Windows.Forms.SendKeys.Send(direction);
            }
        }

        /// <summary>
        /// Обработка простого нажатия кнопок в встроенной клавиатуре.
        /// </summary>
        /// <param name="direction">Код клавиши</param>
        public static void ProcessKeyCode(string direction)
        {
            // Null or empty input produces no keystroke.
            if (String.IsNullOrEmpty(direction))
                return;

            if (direction.StartsWith(NAMED_COMMAND_PREFIX))
            {
                // For example, "#clear" becomes "clear". The switch is case-sensitive, and names
                // it does not list do nothing.
                ProcessKeyNamedCommand(direction.Substring(NAMED_COMMAND_PREFIX.Length));
            }
            else
            {
                PostAnotherDirection(direction);
            }
        }

        /// <summary>
        /// обработка команд про специальные именованые клавиши, которым надо исключения делать при нажатии.
        /// </summary>
        /// <param name="directionName">имя настроенной клавиши</param>
        public static void ProcessKeyNamedCommand(string directionName)
        {
            switch (directionName)
            {
                case "clear":
                    DoKeyClear();
                    break;
                case "clearall":
                    DoKeyClearAll();
                    break;
                case "enter":
                    DoKeyEnter();
                    break;
                case "space":
                    DoKeySpace();
                    break;
            }
        }

    }
}
