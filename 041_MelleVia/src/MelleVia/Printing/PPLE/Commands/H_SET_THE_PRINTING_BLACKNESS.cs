/*
 * Builds an H command, optionally carrying one value limited to 0 through 20.
 */
namespace MelleVia.Printing.PPLE.Commands
{
    public class H_SET_THE_PRINTING_BLACKNESS : PPLECommand
    {
        public H_SET_THE_PRINTING_BLACKNESS()
        {
            Name = "H";
        }
        public H_SET_THE_PRINTING_BLACKNESS(string name, string sourceString)
        {
            Name = name;
            SourceString = sourceString;
        }

        public H_SET_THE_PRINTING_BLACKNESS(int value) : this()
        {
            // Values over 20 are clamped, e.g. 35 is sent as "20", but negatives throw
            // ArgumentException instead of being clamped.
            if (value > 20)
            {
                value = 20;
            }
            else if (value < 0)
            {
                throw new System.ArgumentException("This comand accepts value from 0 to 20 inclusive");
            }
            StringParameters.Add(value.ToString());
        }
    }
}
