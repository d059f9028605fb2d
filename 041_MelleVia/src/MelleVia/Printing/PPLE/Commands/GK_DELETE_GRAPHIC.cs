/*
 * Internal GK command; DetermineObjectLabels uses its Name "GK" to open and close label groups.
 */
namespace MelleVia.Printing.PPLE.Commands
{
    internal class GK_DELETE_GRAPHIC : PPLECommand
    {
        public GK_DELETE_GRAPHIC()
        {
            Name = "GK";
        }
        public GK_DELETE_GRAPHIC(string name, string sourceString) 
        {
            Name = name;
            SourceString = sourceString;
        }

    }
}
