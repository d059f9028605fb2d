using System;
using System.Threading;
using System.Runtime.InteropServices;

namespace Alnotor.Diagnostics.Script
{
    internal class CommandExecutorHelper
    {
        private const string SCAN_ACTION_COMMAND = "scan";
        private const string ENTER_STRING_ACTION_COMMAND = "enterstring";
        private const string PRESS_KEY_ACTION_COMMAND = "presskey";
        private const string SLEEP_ACTION_COMMAND = "sleep";

        private static CommandExecutorHelper _instance;
        public static CommandExecutorHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CommandExecutorHelper();
                }
                return _instance;
            }
        }

        CommandExecutorHelper()
        {
        }

        int _totalCallCounter;

        /// <summary>
        /// A script is ';'-separated commands, each ',' separated: name then one argument, e.g.
        /// "scan,123;sleep,500;presskey,13".
        /// </summary>
        public void Run(string scriptCommand)
        {
            string[] commands = scriptCommand.Split(';');
            foreach (var command in commands)
            {
                RunCommand(command);
            }
            _totalCallCounter++;
            // Prints memory on calls 1, 6, 11 and so on.
            if (_totalCallCounter % 5 == 1)
            {
                ExternalInterface.CoreUtils.PrintMemory("Command count: " + _totalCallCounter);
            }
        }

        private void RunCommand(string commandStr)
        {
            string[] parts = commandStr.Split(',');
            // Unknown command names are silently skipped.
            switch (parts[0].ToLower())
            {
                case SCAN_ACTION_COMMAND:
                    RunSimpleScan(parts);
                    break;
                case ENTER_STRING_ACTION_COMMAND:
                    RunEnterString(parts);
                    break;
                case PRESS_KEY_ACTION_COMMAND:
                    RunPressKey(parts);
                    break;
                case SLEEP_ACTION_COMMAND:
                    RunSleep(parts);
                    break;
                default:
                    break;
            }
        }

        //--------> SIMPLE SCAN
        private void RunSimpleScan(string[] p)
        {
            if (ExternalInterface.CoreUtils == null)
            {
                return;
            }
            string barcode = "";
            if (p != null && p.Length >= 2)
            {
                barcode = p[1];
            }
            // A missing or empty barcode argument takes the next barcode from BarcodesToScan.
            if (string.IsNullOrEmpty(barcode))
            {
                barcode = BarcodesToScan.Instance.GetNextBarcode();
            }
            ExternalInterface.CoreUtils.PerformScan(barcode);
        }
        //<---------

        //--------> ENTER STRING
        private void RunEnterString(string[] p)
        {
            if (p == null || p.Length <= 1)
            {
                return;
            }
            string str = p[1];
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            foreach (char c in str)
            {
                SendChar(c);
            }
        }

        private void SendChar(char c)
        {
            // Sends each char as a virtual-key code with key down then key up; the cast keeps only
            // the low byte.
            keybd_event((byte)c, 0, 0, 0);
            keybd_event((byte)c, 0, KEYEVENTF_KEYUP, 0);
        }

        [DllImport("coredll.dll", EntryPoint = "keybd_event")]
        public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        public const int KEYEVENTF_EXTENDEDKEY = 0x0001;    //If specified, the scan code was preceded by a prefix byte having the value 0xE0 (224).
        public const int KEYEVENTF_KEYUP = 0x0002;      //If specified, the key is being released. If not specified, the key is being depressed.
        public const int KEYEVENTF_UNICODE = 0x0004;   //If specified, wScan identifies a Unicode character which is to be sent to the foreground application.
        public const int KEYEVENTF_SCANCODE = 0x0008;       //If specified, wScan identifies the key and wVk is ignored.
        //<---------

        //--------> PRESS KEY
        private void RunPressKey(string[] p)
        {
            if (p == null || p.Length <= 1)
            {
                return;
            }
            string str = p[1];
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            // Argument is a decimal virtual-key code; a non-numeric value throws, caught by
            // ExternalInterface.
            int keyCode = int.Parse(str);

            keybd_event((byte)keyCode, 0, 0, 0);
            keybd_event((byte)keyCode, 0, KEYEVENTF_KEYUP, 0);
        }
        //<---------

        //--------> SLEEP
        private void RunSleep(string[] p)
        {
            if (p == null || p.Length <= 1)
            {
                return;
            }
            string str = p[1];
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            // Pause in milliseconds, blocking the thread that raised the action.
            int timeout = int.Parse(str);
            Thread.Sleep(timeout);
        }
        //<---------
    }
}
