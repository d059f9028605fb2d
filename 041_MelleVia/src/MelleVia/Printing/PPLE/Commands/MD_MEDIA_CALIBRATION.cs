/*
 * Defines the MD command, named "MD" by default or given a name and raw source line by the parser.
 */
namespace MelleVia.Printing.PPLE.Commands
{
    public class MD_MEDIA_CALIBRATION : PPLECommand
    {
        public MD_MEDIA_CALIBRATION()
        {
            Name = "MD";
        }
        public MD_MEDIA_CALIBRATION(string name, string sourceString)
        {
            Name = name;
            SourceString = sourceString;
        }
    }
}
