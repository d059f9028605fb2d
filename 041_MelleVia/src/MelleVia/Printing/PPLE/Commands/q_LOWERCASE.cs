/*
 * Defines the lowercase q command, kept apart from Q because the parser's name matching is
 * case-sensitive.
 */
namespace MelleVia.Printing.PPLE.Commands
{
    public class q_Lowercase : PPLECommand
    {
        public q_Lowercase()
        {
            Name = "q";
        }

        public q_Lowercase(string name, string sourceString)
        {
            Name = name;
            SourceString = sourceString;
        }
    }
}
