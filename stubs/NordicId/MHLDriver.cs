// Stand-in for the Nordic ID MHL (terminal hardware) driver library of Windows CE terminals: a driver opened by name
// (here "Keyboard", whose settings 138 sets), kept as named values. Only the members the drivers call.
using System.Collections.Generic;

namespace NordicId
{
    public class MHLDriver
    {
        private readonly Dictionary<string, int> values = new Dictionary<string, int>();
        private bool open;

        public MHLDriver(string name)
        {
            open = name == "Keyboard";
        }

        public bool IsOpen()
        {
            return open;
        }

        public bool SetDword(string name, int value)
        {
            if (!open)
                return false;
            values[name] = value;
            return true;
        }

        public bool Close()
        {
            bool was = open;
            open = false;
            return was;
        }
    }
}
