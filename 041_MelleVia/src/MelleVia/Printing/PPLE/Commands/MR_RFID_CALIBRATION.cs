/*
 * Defines the MR command, named "MR" by default or given a name and raw source line by the parser.
 */
namespace MelleVia.Printing.PPLE.Commands
{
    public class MR_RFID_CALIBRATION : PPLECommand
    {
        public MR_RFID_CALIBRATION()
        {
            Name = "MR";
        }
        public MR_RFID_CALIBRATION(string name, string sourceString)
        {
            Name = name;
            SourceString = sourceString;
        }
    }
}
