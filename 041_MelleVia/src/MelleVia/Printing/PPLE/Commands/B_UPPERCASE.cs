/*
 * Defines the B command, named "B" by default or given a name and raw source line by the parser.
 */
namespace MelleVia.Printing.PPLE.Commands
{
    public class B_Uppercase : PPLECommand
    {
        public B_Uppercase()
        {
            Name = "B";
        }

        public B_Uppercase( string name, string sourceString )
        {
            Name = name;
            SourceString = sourceString;
        }
    }
}
