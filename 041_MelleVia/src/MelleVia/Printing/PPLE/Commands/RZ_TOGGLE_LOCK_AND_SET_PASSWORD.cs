/*
 * Builds an RZ command from an action, a target block and a 32-bit value, with both enums written
 * as their numbers.
 */
using System.Collections.Generic;

namespace MelleVia.Printing.PPLE.Commands
{
    public class RZ_TOGGLE_LOCK_AND_SET_PASSWORD : PPLECommand
    {
        public enum RZ_ACTION
        {
            Unlock = 0,
            Lock = 1,
            UnlockPermanently = 2,
            LockPermanently = 3,
            SetPassword = 4
        }
        public enum RZ_BLOCK
        {
            KillPassword = 0,
            AccessPassword = 1,
            EPC = 2,
            TID = 3,
            USER = 4
        }



        public RZ_TOGGLE_LOCK_AND_SET_PASSWORD()
        {
            Name = "RZ";
        }
        public RZ_TOGGLE_LOCK_AND_SET_PASSWORD(string name, string sourceString)
        {
            Name = name;
            SourceString = sourceString;
        }

        public RZ_TOGGLE_LOCK_AND_SET_PASSWORD(RZ_ACTION action, RZ_BLOCK block, int data) : this()
        {
            // data becomes eight uppercase hex digits, zero-padded: 255 gives "000000FF" and -1
            // gives "FFFFFFFF" in two's complement; e.g. SetPassword on AccessPassword first adds
            // "4" and "1".
            StringParameters.AddRange(new string[] { ((int)action).ToString(), ((int)block).ToString(), data.ToString("X8") });
        }


    }
}
