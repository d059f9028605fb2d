/*
 * Builds an RF command whose typed constructor turns operation, data format, block numbers and
 * sizes into seven positional text parameters, with every enum written as its number.
 */
using System.Collections.Generic;

namespace MelleVia.Printing.PPLE.Commands
{
    public class RF_RFID_WRITE : PPLECommand
    {
        public enum RFID_OPERATION
        {
            Read = 0,
            Write = 1
        }

        public enum RFID_DATA_FORMAT
        {
            HEX = 0,
            ASCII = 1,
            EPC = 2
        }

        public enum WRTIE_IN_BLOCK
        {
            RESERVED = 0,
            EPC = 1,
            TID = 2,
            USER = 3
        }

       
        public RF_RFID_WRITE()
        {
            Name = "RF";
        }

        /// <summary>
        /// The chained this() sets Name to "RF" first; the passed name then overwrites it.
        /// </summary>
        public RF_RFID_WRITE(string name, string sourceString) : this()
        {
            Name = name;
            SourceString = sourceString;
        }

        public RF_RFID_WRITE( RFID_OPERATION operation, RFID_DATA_FORMAT dataFormat, int startingBlockNumber, int byteSizeOfRFIDData, WRTIE_IN_BLOCK block, string pcBits, string dataForWrite) : this()
        {
            // Order is fixed: operation, format, starting block, byte size, block, pcBits, data;
            // e.g. Write, ASCII, 2, 4, USER gives "1", "1", "2", "4", "3", then the two strings
            // unchanged.
            StringParameters.AddRange(new string[] {((int)operation).ToString(), ((int)dataFormat).ToString(), startingBlockNumber.ToString(), byteSizeOfRFIDData.ToString(), ((int)block).ToString(), pcBits, dataForWrite});
        }
    }
}
